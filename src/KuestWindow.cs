/*
 * Shows quest rewards per floor. Each call to ReInit sets the description and icon. On its first
 * call, ReInit also localizes the labels, clones the template block into five rows and destroys
 * the template. SetBlock then fills each row from parallel arrays, so it relies on the rows that
 * ReInit built.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward row with a floor label, reward text, a main image and icon images. SetBlock uses
/// icons 0 to 3.
/// </summary>
public class KuestHousyuBlock : MonoBehaviour {
	public TextMeshProUGUI Kai;

	public TextMeshProUGUI housyu;

	public Image mainImage;

	public Image[] ico;

}

public class KuestWindow : ExtWindow {
	public KuestHousyuBlock kuestHousyuBlockP;

	public KuestHousyuBlock[] kuestHousyuBlockA;

	public TextMeshProUGUI winTitleText;

	public TextMeshProUGUI setumeiText;

	public TextMeshProUGUI topFloorLabelText;

	public TextMeshProUGUI LeftTimeLabelText;

	public TextMeshProUGUI rewardLabelText;

	public Image mainICO;

	public Sprite sp1;

	public Sprite sp2;

	public TextMeshProUGUI numFloorText;

	public TextMeshProUGUI numTimeText;

	public Image[] getIco;

	public TextMeshProUGUI sumGetLabelText;

	public TextMeshProUGUI[] getNum;

	private bool isInit;

	public override void Open() {
		WinActiveTrueAndEscape();
	}

	public override void Close() {
		WinActiveFalse();
	}

	public void ReInit(int kuestMaxTime, bool isRekisen) {
		// Seconds become whole minutes, so 1800 gives "30".
		setumeiText.text = L.gTMP("新ダンジョンから10分後、n").Replace("[0]", kuestMaxTime / 60 + string.Empty);
		if(isRekisen) {
			mainICO.sprite = sp2;
		}else {
			mainICO.sprite = sp1;
		}
		if(!isInit) {
			isInit = true;
			winTitleText.text = L.gTMP("クエスト");
			topFloorLabelText.text = L.gTMP("最上階");
			LeftTimeLabelText.text = L.gTMP("残り時間");
			rewardLabelText.text = L.gTMP("報酬");
			sumGetLabelText.text = L.gTMP("獲得報酬");

			// For country 1 the reward font shrinks by 2 on the template before cloning, so every
			// row inherits it.
			if(L.getContry() == 1) {
				kuestHousyuBlockP.housyu.fontSize -= 2f;
			}
			GameObject templateObj = kuestHousyuBlockP.gameObject;
			Vector3 rowPos = templateObj.transform.localPosition;
			kuestHousyuBlockA = new KuestHousyuBlock[5];
			for(int i = 0; i < 5; i++) {
				KuestHousyuBlock newBlock = Object.Instantiate(kuestHousyuBlockP, templateObj.transform.parent);
				newBlock.transform.localPosition = rowPos;
				newBlock.transform.localScale = Vector3.one;
				// Row 0 sits at the template's position, and each following row sits 92 units
				// lower.
				rowPos.y -=92f;
				kuestHousyuBlockA[i] = newBlock;
			}
			templateObj.SetActive(false);
			Object.Destroy(templateObj.gameObject);
		}
	}

	public void SetBlock(
		int getFloorListID, int[] kuriaLine,
		int[] housyuCrystal, int[] housyuRedBoxTimes,
		int[] housyuRedBoxFloor, int[] getH) {
		int rowCount = kuestHousyuBlockA.Length;
		for(int i = 0; i < rowCount; i++) {
			// Row i reads index getFloorListID + i + 1, so getFloorListID 3 fills rows from
			// indexes 4 to 8. Each array needs at least getFloorListID + 6 entries.
			int listID = getFloorListID + i + 1;
			kuestHousyuBlockA[i].Kai.text = L.gTMP("[0]階").Replace("[0]", kuriaLine[listID] + string.Empty);
			string housyuStr = string.Empty;
			if(housyuCrystal[listID] != 0) {
				housyuStr = housyuStr + L.gTMP("クリスタル") + " x" + housyuCrystal[listID];
			}
			if(housyuRedBoxTimes[listID] != 0) {
				// The newline is added only when crystal text is already there.
				if(housyuStr != string.Empty) {
					housyuStr += "\n";
				}
				housyuStr = housyuStr + L.gTMP("[0]階相当のアイテム").Replace("[0]", housyuRedBoxFloor[listID] + string.Empty) + " x" + housyuRedBoxTimes[listID];
			}
			kuestHousyuBlockA[i].housyu.text = housyuStr;

			kuestHousyuBlockA[i].ico[0].enabled = false;
			kuestHousyuBlockA[i].ico[1].enabled = false;
			kuestHousyuBlockA[i].ico[2].enabled = false;
			kuestHousyuBlockA[i].ico[3].enabled = false;

			// Both rewards show icons 0 and 1, and crystal alone shows icon 2. Any other case
			// shows icon 3, including when both counts are zero.
			if(housyuCrystal[listID] != 0 && housyuRedBoxTimes[listID] != 0) {
				kuestHousyuBlockA[i].ico[0].enabled = true;
				kuestHousyuBlockA[i].ico[1].enabled = true;
			}else if(housyuCrystal[listID] != 0) {
				kuestHousyuBlockA[i].ico[2].enabled = true;
			}else {
				kuestHousyuBlockA[i].ico[3].enabled = true;
			}
		}

		// getH and getNum each need at least two entries.
		for(int i = 0; i < 2; i++) {
			getNum[i].text = "x" + getH[i];
		}
	}

	public void BUTTON_Close() {
		Close();
	}
}
