using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the soldier list: level-up buttons, detail button, icon and stat texts. It has no
/// logic of its own.
/// </summary>
public class SoldierListContent : MonoBehaviour
{
	public ButtonScriptUpDownClick buttonCLVUP;
	public ButtonScriptUpDownClick buttonCLVUP10;
	public ButtonScriptUpDownClick buttonCLVUP100;
	public ButtonScriptUpDownClick buttonCSyousai;
	
	public Button buttonLVUP;
	public Button buttonLVUP10;
	public Button buttonLVUP100;
	public Button buttonSyousai;
	
	public Image contentListGauge;
	
	public Image imageIcon;
	public Image bikkuriIcon;
	
	public Text textLVUP10;
	public Text textLVUP100;
	public Text textName;
	public Text textLV;
	public Text textHP;
	public Text textATK;
	public Text textSPEED;
	public Text textAddTime;
	public Text textCost;
	public Text textLvUpTitle;
	
	public Text textPHP;
	public Text textPATK;
	public Text textPSPEED;
	public Text textPAddTime;
	
	public SoldierListContent_OnOff onOff;
	
}
