using TMPro;
using UnityEngine;

public class Option_CreditMana : MonoBehaviour
{
	public TextMeshProUGUI setumei;

	public void Open()
	{
		setumei.text = L.gTMP("クレジットALL");
		string text = string.Empty;
		text += Size(140, L.gTMP("作者"));
		// Even the blank lines are sized, so the spacing scales with the heading.
		text += Size(30, "\n\n");
		text = text + "<color=#FFF>" + Size(120, L.gTMP("クレジット作者")) + "</color>";
		text += "\n\n";
		text += Size(132, L.gTMP("素材"));
		text += Size(30, "\n\n");
		text = text + "<color=#FFF>" + L.gTMP("クレジット素材") + "</color>";
		setumei.text = text;
	}

	/// <summary>
	/// Wraps s in a TextMeshPro size tag as a percentage, e.g. Size(120, "a") gives
	/// "&lt;size=120%&gt;a&lt;/size&gt;".
	/// </summary>
	private string Size(int p, string s)
	{
		return "<size=" + p + "%>" + s + "</size>";
	}
}
