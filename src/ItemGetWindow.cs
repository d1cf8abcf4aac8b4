/*
 * Shows the reward window for an item taken from a treasure box. onTakarabakoWindow stores a close
 * callback, opens the window and fills in the icon, name and description. It then sets one or both
 * public review flags, based on the item ID and level. Close does nothing until a callback has
 * been stored.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ItemGetWindow : ExtWindow {
	public bool isReviewOpen_ItemGetWindowClose;

	public bool isReviewOpen_OptionCloseOrItemList;

	public Text titleText;

	public TextMeshProUGUI setumeiText;

	public TextMeshProUGUI nameText;

	public Image icoImage;

	private UnityAction withCloseFunc;

	private bool isInit;

	private int konoKidouDenoTakarabakoGetCloseTimes;

	public override void Open() {
		WinActiveTrueAndEscape();
		if (!isInit) {
			isInit = true;
			// The localized title is written only on the first Open.
			titleText.text = L.g("アイテムを獲得しました！");
		}
	}

	public override void Close() {
		// With no stored callback, Close returns early and the window stays active.
		if(withCloseFunc == null) {
			return;
		}
		WinActiveFalse();
		withCloseFunc.Invoke();
	}

	public void BUTTON_Close() {
		Close();
	}

	public void onTakarabakoWindow(
		ItemParame item,
		Sprite ico,
		UnityAction withCloseFunc) {
		this.withCloseFunc = withCloseFunc;
		Open();
		icoImage.sprite = ico;
		setumeiText.text = item.setumei + "\n" + item.paraStr_NoGaibu;
		nameText.text = item.name;
		int itemID = item.itemID;
		// Only IDs of 20 or more, other than the six listed, enter here. For example, ID 21 at
		// level 8 of max 10 passes 8 >= 8.0 and sets the close flag. These flags are only ever set
		// to true here.
		if((itemID >= 20 && itemID != 24 && itemID != 33 && itemID != 36 && itemID != 39 && itemID != 44 && itemID != 46)) {
			if(item.lv == 1 || item.lv == item.lvmax) {
				isReviewOpen_OptionCloseOrItemList = true;
			}
			if(itemID == 23) {
				isReviewOpen_ItemGetWindowClose = true;
			} else if(itemID == 25) {
				isReviewOpen_ItemGetWindowClose = true;
			} else if(itemID == 26) {
				isReviewOpen_ItemGetWindowClose = true;
			} else if(itemID == 34) {
				isReviewOpen_ItemGetWindowClose = true;
			} else if(itemID == 35) {
				isReviewOpen_ItemGetWindowClose = true;
			} else if(itemID == 37) {
				isReviewOpen_ItemGetWindowClose = true;
			} else if(itemID == 38) {
				isReviewOpen_ItemGetWindowClose = true;
			} else if(itemID == 40) {
				isReviewOpen_ItemGetWindowClose = true;
			} else if(item.lv >= item.lvmax * 0.8f
			&& (itemID == 21 || itemID == 22 || itemID == 42 || itemID == 43)) {
				isReviewOpen_ItemGetWindowClose = true;
			}
		} else if(itemID == 39 && item.lv == item.lvmax) {
			isReviewOpen_OptionCloseOrItemList = true;
			isReviewOpen_ItemGetWindowClose = true;
		}
		BottomMainListWindowMana.CanvasRefresh();
	}
}
