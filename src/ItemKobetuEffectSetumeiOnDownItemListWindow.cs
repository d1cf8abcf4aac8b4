/*
 * Shows a panel listing the items under external power-up and lets the player change them.
 * OpenCheck opens the panel only while the power-up is on and writes the whole list at once.
 * BUTTON_Option opens a popup whose button, if a change is allowed and isCrUP(20) passes, runs the
 * change and subtracts 20. The new list then goes to Update, which types it out behind the header.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemKobetuEffectSetumeiOnDownItemListWindow : MonoBehaviour {
	public RectTransform rtf;

	public Image itemIco;

	public TextMeshProUGUI setumeiTMP;

	private float time;

	/// <summary>
	/// fastStr holds text already fully shown; plusAnimeStr holds text still being revealed.
	/// </summary>
	private string fastStr;

	private string plusAnimeStr;

	private void Update() {
		if(plusAnimeStr.Length == 0) {
			return;
		}
		time += Time.deltaTime;
		// One character appears every 0.03 s. After 0.1 s, shownCount is 3.33, which is truncated
		// to 3 characters.
		float shownCount = time / 0.03f;
		if(shownCount <= plusAnimeStr.Length) {
			setumeiTMP.text = fastStr + plusAnimeStr.Substring(0, (int)shownCount);
		} else {
			fastStr += plusAnimeStr;
			setumeiTMP.text = fastStr;
			plusAnimeStr = string.Empty;
		}
	}

	private string GetGaibuItemNameStr() {
		string nameStr = string.Empty;
		// Each entry is indented four spaces and ends with a newline. With no items the result is
		// empty.
		for(int i = 0; i < KakeraParameMane.GetItemGaibuPowerUPMana().GetCurrentItemTimes(); i++) {
			nameStr = nameStr + "    " + KakeraParameMane.GetItemGaibuPowerUPMana().GetCurrentItemStr(i) + "\n";
		}
		return nameStr;
	}

	public void OpenCheck() {
		if(!KakeraParameMane.GetItemGaibuPowerUPMana().IsItemON()) {
			return;
		}
		gameObject.SetActive(value: true);
		fastStr = string.Empty;
		plusAnimeStr = string.Empty;
		fastStr = fastStr + L.gTMP("強化中のアイテム") +"<size=90%>\n";
		fastStr += GetGaibuItemNameStr();
		// One item or none gives a height of 86; two or more give 114.
		if(KakeraParameMane.GetItemGaibuPowerUPMana().GetCurrentItemTimes() <= 1) {
			rtf.SetH(86f);
		} else {
			rtf.SetH(114f);
		}
		setumeiTMP.text = fastStr;
	}

	public void Close() {
		if(gameObject.activeSelf) {
			gameObject.SetActive(value: false);
		}
	}

	public void BUTTON_Option() {
		ItemParame itemParame = StaticMana.inst.kakeraParameMane.GetDataFromIID(58);
		string itemName = itemParame.GetName();
		string buttonStr = "<sprite=\"GALBETIAEmoji\" index=4>x20";
		string message = string.Empty;
		message = message + "<size=35%>\n</size>" + L.gTMP("強化中のアイテム") + "<size=90%>\n";
		message += GetGaibuItemNameStr();
		message = message + "<size=45%>\n\n<size=82%>" + L.gTMP("強化中のアイテムを変更することができます");
		message += "<size=55%>\n\n</size>";
		// The placeholder is filled with 2, and the line turns red when the change count has run
		// out.
		string changeTimesStr = "<size=80%>" + L.gTMP("n回まで変更可能").Replace("[0]", 2.ToString());
		if(!KakeraParameMane.GetItemGaibuPowerUPMana().IsChangeOK_Times()) {
			changeTimesStr = "<color=#FF2D54>" + changeTimesStr + "</color>";
		}
		message += changeTimesStr;
		if(!KakeraParameMane.GetItemGaibuPowerUPMana().IsChangeOK_Floor()) {
			message = message + "\n<color=#FF2D54>" + L.gTMP("前回の記録がn階以上必要").Replace("[0]", 100.ToString()) + "</color>";
		}
		// The callback checks both conditions again at press time, so nothing changes or is
		// charged unless they still hold.
		CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(itemName, message, buttonStr, delegate {
			if(!MainGame.inst.mainParaMana.isCrUP(20)) {
				return;
			}
			if(!KakeraParameMane.GetItemGaibuPowerUPMana().IsChangeOK()) {
				return;
			}
			Debug.Log("変更処理");
			KakeraParameMane.GetItemGaibuPowerUPMana().Change();
			fastStr = string.Empty;
			plusAnimeStr = string.Empty;
			fastStr = fastStr + L.gTMP("強化中のアイテム") + "<size=90%>\n";
			plusAnimeStr += GetGaibuItemNameStr();
			// Resetting time makes Update type the new list from its first character.
			time = 0f;
			setumeiTMP.text = fastStr;
			MainGame.inst.mainParaMana.addCrP(-20);
		});
		// The button is greyed out in advance when either check fails.
		if(!KakeraParameMane.GetItemGaibuPowerUPMana().IsChangeOK()) {
			commonPopWindow.button1.interactable = false;
		}
		if(!MainGame.inst.mainParaMana.isCrUP(20)) {
			commonPopWindow.button1.interactable = false;
		}
		commonPopWindow.SetWH(540f, 440f);
		commonPopWindow.close.gameObject.SetActive(value: true);
		// The escape handler is replaced so the back key calls BUTTON_close.
		AndroidEscapeFunc.RemoveEscapeFunc(commonPopWindow.gameObject);
		AndroidEscapeFunc.AddEscapeFunc(commonPopWindow.gameObject, commonPopWindow.BUTTON_close);
	}
}
