/*
 * Open builds the credit text from localized headings and bodies wrapped in TextMeshPro size and
 * color tags, then assigns it to setumei.
 */
using TMPro;
using UnityEngine;

public class Option_CreditMana : MonoBehaviour
{
	public TextMeshProUGUI setumei;

	public void Open()
	{
		setumei.text = L.gTMP("クレジットALL");
		string creditText = string.Empty;
		creditText += Size(140, L.gTMP("作者"));
		creditText += Size(30, "\n\n");
		creditText = creditText + "<color=#FFF>" + Size(120, L.gTMP("クレジット作者")) + "</color>";
		creditText += "\n\n";
		creditText += Size(132, L.gTMP("素材"));
		creditText += Size(30, "\n\n");
		creditText = creditText + "<color=#FFF>" + L.gTMP("クレジット素材") + "</color>";
		setumei.text = creditText;
	}

	/// <summary>
	/// Example: Size(140, "x") returns "&lt;size=140%&gt;x&lt;/size&gt;".
	/// </summary>
	private string Size(int p, string s)
	{
		return "<size=" + p + "%>" + s + "</size>";
	}
}
