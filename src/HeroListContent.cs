using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the hero list (the hero level or one hero skill): level-up buttons, icon and texts.
/// It has no logic of its own.
/// </summary>
public class HeroListContent : MonoBehaviour
{
	public ButtonScriptUpDownClick buttonCLVUP;
	public ButtonScriptUpDownClick buttonCLVUP10;
	public ButtonScriptUpDownClick buttonCLVUP100;
	
	public Button buttonLVUP;
	public Button buttonLVUP10;
	public Button buttonLVUP100;
	
	public Image contentBack;
	public Image imageIcon;
	public Image bikkuriIcon;
	
	public Text textLVUP10;
	public Text textLVUP100;
	public Text textName;
	public Text textLV;
	public Text textSetumei;
	public Text textPrame;
	public Text textZyouken;
	public Text textCost;
	public Text textLvUpTitle;
	
	public Text textPPrame;
	
}
