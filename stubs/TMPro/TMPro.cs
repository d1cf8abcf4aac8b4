// Stand-in for TextMeshPro: text components that hold their text and layout settings.
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions { TopLeft = 257 }

	public abstract class TMP_Text : Graphic
	{
		public string text = "";
		public float fontSize = 36f, fontSizeMin, fontSizeMax, lineSpacing;
		public bool enableAutoSizing;
		public TextAlignmentOptions alignment = TextAlignmentOptions.TopLeft;
		public void SetCharArray(char[] sourceText) { text = new string(sourceText).TrimEnd('\0'); }
	}

	public class TextMeshProUGUI : TMP_Text { }
	public class TextMeshPro : TMP_Text { }
}
