using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the shop list: buy button, second (real-money) buy button, icon and texts. It has no
/// logic of its own.
/// </summary>
public class ShopListContent : MonoBehaviour
{
	public ButtonScriptUpDownClick buttonCLVUP;
	public ButtonScriptUpDownClick buttonCKounyu2;
	
	public Button buttonLVUP;
	public GameObject buttonKounyuu2Obj;
	
	public Image buttonIcon;
	public Image imageIcon;
	public RectTransform imageIconRT;
	
	public Text textName;
	public Text textSetumei;
	public Text textCost;
	public Text textKounyu2Cost;
	public Text textLvUpTitle;
	public Text textKounyu2Title;
	
}
