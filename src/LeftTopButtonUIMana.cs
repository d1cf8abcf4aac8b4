/*
 * Controls the top-left bonus buttons. Each check or ON method either shows its button with a
 * fade-in animation or hides it. The BUTTON_ handlers play a sound, open the matching window or
 * bonus and hide the button; most of them first require mainC.gameStartOn. The red box shows while
 * undelivered items remain. Gold level 1 follows floor records. Gold level 2 reads a saved stack,
 * whose head is removed only when the window manager calls back.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LeftTopButtonUIMana : MonoBehaviour {
	public MainGame mainC;

	public TakarabakoBounsButton buttonObj_BoxRed;

	public TakarabakoBounsButton buttonObj_BoxGoldLV1;

	public TakarabakoBounsButton buttonObj_BoxGoldLV2;

	public TakarabakoBounsButton buttonObj_BoxGreen;
	public TakarabakoBounsButton buttonObj_HoutiKidouBonus;
	public TakarabakoBounsButton buttonObj_timeLimitRanking;
	public TakarabakoBounsButton buttonObj_kuesuto;

	private void Awake() {
		// The quest button is hidden in Awake, before this object's Start hides the others.
		buttonObj_kuesuto.gameObject.SetActive(false);
	}

	private void Start() {
		buttonObj_BoxRed.gameObject.SetActive(false);
		buttonObj_BoxGreen.gameObject.SetActive(false);
		buttonObj_BoxGoldLV1.gameObject.SetActive(false);
		buttonObj_BoxGoldLV2.gameObject.SetActive(false);
		buttonObj_HoutiKidouBonus.gameObject.SetActive(false);
		buttonObj_timeLimitRanking.gameObject.SetActive(false);
	}

	private void OnAnime(TakarabakoBounsButton button) {
		button.gameObject.SetActive(true);
		// Running tweens are killed first, the mark's scale tween on its transform too, so a
		// repeated call restarts the animation instead of stacking tweens. A delayed scale call
		// still waiting from the last call is not killed.
		button.back.DOKill();
		button.ico.DOKill();
		button.bikkuri.DOKill();
		button.bikkuri.transform.DOKill();
		// This color is transparent black, so each element fades in from
		// invisible.
		Color clearBlack = new Color(0f, 0f, 0f, 0f);
		button.ico.color = clearBlack;
		button.back.color = clearBlack;
		button.bikkuri.transform.setScale(0f);
		// The back fades in over 0.45 s, then the back and icon tint to white over 0.2 s. After
		// another 0.25 s, the mark scales up with an overshoot.
		button.back.DOFade(1f, 0.45f).OnComplete(delegate {
			button.back.DOColor(new Color(1f, 1f, 1f), 0.2f);
			button.ico.setColorA(1f);
			button.ico.DOColor(new Color(1f, 1f, 1f), 0.2f);
			DOVirtual.DelayedCall(0.25f, delegate {
				button.bikkuri.transform.DOScale(1f, 0.4f).SetEase(Ease.OutBack);
			});
		});
	}

	/// <summary>
	/// Quicker variant in which the mark fades by color instead of scaling. Its transform tweens
	/// are not killed here.
	/// </summary>
	private void OnAnimeFast(TakarabakoBounsButton button) {
		button.gameObject.SetActive(true);
		button.back.DOKill();
		button.ico.DOKill();
		button.bikkuri.DOKill();
		Color clearBlack = new Color(0f, 0f, 0f, 0f);
		button.ico.color = clearBlack;
		button.back.color = clearBlack;
		button.bikkuri.color = clearBlack;
		button.back.DOFade(1f, 0.18f).OnComplete(delegate {
			button.back.DOColor(new Color(1f, 1f, 1f), 0.38f);
			button.ico.setColorA(1f);
			button.ico.DOColor(new Color(1f, 1f, 1f), 0.38f);
			button.bikkuri.DOColor(new Color(1f, 1f, 1f), 0.38f);
		});
	}

	public void BoxRed_ONOFFCheck() {
		if(ItemFuncExtends.inst.getNotGetItemTimes() != 0) {
			// If items remain but the game has not started, the button is left as it is rather
			// than shown or hidden.
			if(!mainC.gameStartOn) {
				return;
			}
			OnAnime(buttonObj_BoxRed);
		} else {
			buttonObj_BoxRed.gameObject.SetActive(false);
		}
	}

	public void BUTTON_BoxRed() {
		if(!mainC.gameStartOn) {
			return;
		}
		if(ItemFuncExtends.inst.getNotGetItemTimes() != 0) {
			AudioMana.ok();
			mainC.mainParaMana.getOnGetItem();
		}
		// Checking again after delivery hides the button once the count reaches zero.
		BoxRed_ONOFFCheck();
	}

	public void BoxGoldLV1_ONOFFCheck() {
		int enemyDropGoldItemNextFloor = mainC.enemyFloorMana.getEnemyDropGoldItemNextFloor(DataVFennozo81Wrapper.notUserGetGoldItemBestFloor);
		// The button shows when the best total floor has reached the next drop floor and that
		// floor differs from the stored one.
		if(DataVFennozo81Wrapper.getGoldItemBestSumFloor >= enemyDropGoldItemNextFloor && DataVFennozo81Wrapper.notUserGetGoldItemBestFloor != enemyDropGoldItemNextFloor) {
			OnAnime(buttonObj_BoxGoldLV1);
		} else {
			buttonObj_BoxGoldLV1.gameObject.SetActive(false);
		}
	}

	public void BUTTON_BoxGoldLV1() {
		if(!mainC.gameStartOn) {
			return;
		}
		AudioMana.ok();
		int enemyDropGoldItemNextFloor = mainC.enemyFloorMana.getEnemyDropGoldItemNextFloor(DataVFennozo81Wrapper.notUserGetGoldItemBestFloor);
		mainC.windowUIMana.onGoldTakarabakoWindow(enemyDropGoldItemNextFloor,1);
		buttonObj_BoxGoldLV1.gameObject.SetActive(false);
	}

	public void BoxGoldLV2_ONOFFCheck() {
		bool hasStack = false;
		if(DataVFennozo73.inst.boxGoldLV2Stack.Count >= 1) {
			hasStack = true;
		}
		if(hasStack) {
			OnAnime(buttonObj_BoxGoldLV2);
		} else {
			buttonObj_BoxGoldLV2.gameObject.SetActive(false);
		}
	}

	public void BUTTON_BoxGoldLV2() {
		if(!mainC.gameStartOn) {
			return;
		}
		if(DataVFennozo73.inst.boxGoldLV2Stack.Count == 0) {
			return;
		}
		AudioMana.ok();
		// An entry's last three digits are a random seed and the rest is a floor. For 250123, the
		// seed is 123 and the floor is 250. Subtracting 100 gives 150, which is scaled by two
		// random values in 0 to 1 and raised by 100, giving a result from 100 to 250.
		int boxFloor = DataVFennozo73.inst.boxGoldLV2Stack[0];
		int seed = boxFloor % 1000;
		// The global random state is saved and then restored at the end, so this seeding leaves
		// other draws untouched. The same entry always gives the same floor.
		Random.State state = Random.state;
		Random.InitState(seed);
		boxFloor /= 1000;
		boxFloor -= 100;
		boxFloor = (int)((boxFloor * Random.value) * Random.value) + 100;
		// Floors under 100 in the entry can push the result below 99, and it is then raised to 99.
		if(boxFloor < 99) {
			boxFloor = 99;
		}
		mainC.windowUIMana.onGoldTakarabakoWindow(boxFloor,2);
		// The entry stays on the stack here. BoxGlodLV2Close_FromWindowUIMana removes it and saves
		// the stack.
		buttonObj_BoxGoldLV2.gameObject.SetActive(false);
		Random.state = state;
	}

	public void BoxGlodLV2Close_FromWindowUIMana() {
		if(DataVFennozo73.inst.boxGoldLV2Stack.Count >= 1) {
			DataVFennozo73.inst.boxGoldLV2Stack.RemoveAt(0);
			DataVFennozo73.inst.SAVEFAST_boxGoldLV2Stack();
		}
	}

	public void BoxGreen_ON() {
		// The animation runs only when the button is not already visible, so repeated calls do not
		// restart it.
		if(!buttonObj_BoxGreen.gameObject.activeInHierarchy) {
			OnAnime(buttonObj_BoxGreen);
		}
	}

	public void BUTTON_BoxGreen() {
		if(!mainC.gameStartOn) {
			return;
		}
		AudioMana.ok();
		mainC.mainParaMana.loginBonusMana.LoguinBonusOpenCheckStart();
		buttonObj_BoxGreen.gameObject.SetActive(false);
	}

	public void HoutiKidouBonus_ON() {
		if(!buttonObj_HoutiKidouBonus.gameObject.activeInHierarchy) {
			OnAnimeFast(buttonObj_HoutiKidouBonus);
		}
	}

	public void HoutiKidouBonus_OFF() {
		if(buttonObj_HoutiKidouBonus.gameObject.activeInHierarchy) {
			buttonObj_HoutiKidouBonus.gameObject.SetActive(false);
		}
	}

	public void BUTTON_HoutiKidouBonus() {
		AudioMana.ok();
		mainC.KidouBounsFromButton();
		buttonObj_HoutiKidouBonus.gameObject.SetActive(false);
	}

	public void TimeLimitRanking_ON() {
		buttonObj_timeLimitRanking.gameObject.SetActive(true);
	}

	public void TimeLimitRanking_OFF() {
		buttonObj_timeLimitRanking.gameObject.SetActive(false);
	}

	public void Kuesuto_ON() {
		buttonObj_kuesuto.gameObject.SetActive(true);
	}

	public void Kuesuto_OFF() {
		buttonObj_kuesuto.gameObject.SetActive(false);
	}
}
