/*
 * Shows a slider that sets an offset below the best floor, stored as a positive number. Open sets
 * the labels once and then calls numberSet, which builds the slider range and up to five tick
 * labels from skill parameter 12. While the window is open, Update polls the top info bar and the
 * slider, and redraws the target floor in red when the current count is above it. Close saves the
 * negated slider value only when it has changed and passes it to the floor manager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class AutoHuinOpWindow : ExtWindow {
	public MainGame mainC;
	TopInfoUITextMana topInfoUITextMana;

	public TextMeshProUGUI bestFloor;
	public TextMeshProUGUI HuiinFloor;

	public TextMeshProUGUI n1;
	TextMeshProUGUI[] n;
	public Slider slider;
	public RectTransform sliderRT;

	public TextMeshProUGUI tyuui;
	
	public TextMeshProUGUI setumeiText;
	public TextMeshProUGUI titleText;
	public TextMeshProUGUI bestFloorLabelText;
	public TextMeshProUGUI huinLabelText;

	float baseY = 38f;


	bool isInit;
	


	//キャッシュ
	float redTime;
	/// <summary>
	/// These cached values are compared each frame, so the text is rebuilt only when something
	/// changes.
	/// </summary>
	int bestFloorNum;
	int getHuiinNum;
	int currentHuiin;



	public override void Open() {
		WinActiveTrueAndEscape();
		
		
		// Update does nothing until this block has set topInfoUITextMana.
		if(!isInit) {
			isInit = true;
			
			topInfoUITextMana = mainC.
				mainGameUIC._TopInfoUIMana.topInfoUITextMana;
			Debug.Log(topInfoUITextMana);

			setumeiText.text = L.g("封印を調整す");
			titleText.text = L.gTMP("モンスター自動封印");
			bestFloorLabelText.text = L.gTMP("最上階");
			huinLabelText.text = L.gTMP("封印");
			
		}

		numberSet();
	}

	public override void Close() {
		
		// The slider holds negative values, so a slider value of -2 is stored as 2.
		int huin = -getHuiinNum;
		if(DataVFennozo81Wrapper.autoHuinNum != huin) {
			DataVFennozo81Wrapper.autoHuinNum = huin;
			
			DataVFennozo81.inst.DelaySAVE(0.3f);
		}
		
		mainC.enemyFloorMana.activeFloorMinAutoSet(huin);
		mainC.windowUIMana.autoHuinOptionClose();

		WinActiveFalse();
	}
	public void BUTTON_Close() {
		Close();
	}

	void numberSet() {
		// The tick labels are cloned from n1 only once and are reused on later opens.
		if(n == null) {
			int max = 5;
			n = new TextMeshProUGUI[max];
			n[0] = n1;
			for(int i = 1; i < max; i++) {
				n[i] = GameObject.Instantiate(n1);
				n[i].transform.SetParent(n1.transform.parent);
				n[i].transform.localScale = Vector3.one;
			}
		}


		SkillParame p = mainC.parameMane.getSkillParame(
			12, 
			0, false);

		int min = (int)p.i1;
		int max2 = (int)p.i2;

		
		// With min=1 and max2=3, m is 3, per is 0, 0.5 and 1, and the labels read -3, -2 and -1.
		int s = min - max2;
		int m = max2 - min + 1;

		slider.minValue = -max2;
		slider.maxValue = -min;
		slider.value = -DataVFennozo81Wrapper.autoHuinNum;
		
		Vector3 sizeD = sliderRT.sizeDelta;

		int maxTmp = n.Length;

		// Ticks are capped at the five labels; any extra labels are hidden below.
		if(m > maxTmp) {
			m = maxTmp;
		}

		for(int i = 0; i < m; i++) {
			Vector3 pos = n[i].rectTransform.localPosition;

			float sLen = sizeD.x;

			float leftX = -sLen * 0.5f;
			float per = (float)i / (m-1);
			pos.x = leftX + sLen * per;
			pos.y = baseY;
			n[i].rectTransform.localPosition = pos;
			

			n[i].gameObject.SetActive(true);

			n[i].text = "-" + ((int)(max2 + (s) * (per)));
		}

		for(int i = m; i < maxTmp; i++) {
			n[i].gameObject.SetActive(false);
		}
		
	}

	void Update() {
		if(!mainC.gameStartOn) {
			return;
		}
		if(!isInit) {
			return;
		}
		int bestFloorNow = topInfoUITextMana.GetVisibleTextBestFloor();
		int huinTimes = topInfoUITextMana.GetVisibleTextHuinTimes();


		bool isIsSet = false;
		if(bestFloorNum != bestFloorNow) {
			isIsSet = true;
			
			bestFloorNum = bestFloorNow;
		}
		if(currentHuiin != huinTimes) {
			isIsSet = true;
			currentHuiin = huinTimes;
		}

		if(getHuiinNum != (int)slider.value) {
			getHuiinNum = (int)slider.value;
			// Setting this above 1 makes the red text show at once when the slider moves.
			redTime = 1.1f;
			isIsSet = true;
		}

		// A nonzero redTime keeps the redraw running so that it can keep counting up.
		if(isIsSet || redTime != 0f) {
			bestFloor.text = bestFloorNum + string.Empty;

			int huinSetFloor = bestFloorNum + getHuiinNum;
			// With a best floor of 50, a slider value of -3 and a count of 48, the target floor is
			// 47, so the text turns red.
			if(currentHuiin > huinSetFloor) {
				redTime += Time.deltaTime;
				if(redTime > 1f) {
					tyuui.text = "<color=#ee98aa>" +
						L.g("一度封印した階は") + "</color>";
					HuiinFloor.text = "<color=#d05060>" +
						(bestFloorNum + getHuiinNum) + "</color>";
				}
			}
			else {
				tyuui.text = L.g("一度封印した階は");
				HuiinFloor.text = (bestFloorNum + getHuiinNum) + string.Empty;
				redTime = 0f;
			}

			
		}
		else {
			redTime = 0f;
		}

	}

}
