/*
 * One day panel of the login bonus. Set works out crystal, red and gold counts from the day,
 * buleItemLV (1 to 3) and page, then fills one or two icon slots. SetDay labels the day, and
 * CurrentOnAnime highlights the panel.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LoguinBonusPlusDayPanalOne : MonoBehaviour {
	public TextMeshProUGUI dayText;

	public Image backUIImage;

	public Image overUIImage;

	public Image[] icoImageA;

	public TextMeshProUGUI[] kazuTextA;

	public Sprite redSp;

	public Sprite goldSp;

	public int getCry;

	public int getRed;

	public int GetGold;

	private int tDay = -1;

	public void Set(int day, int buleItemLV, int page) {
		for(int i = 0; i < icoImageA.Length; i++) {
			icoImageA[i].gameObject.SetActive(false);
		}

		// Three caps: page capped at 5, and page/5 and page/10 each capped at 5. Page 23 gives 5,
		// 4 and 2.
		int pageBonus = page;
		if(pageBonus > 5) {
			pageBonus = 5;
		}
		int pageBonus5 = page / 5;
		if(pageBonus5 > 5) {
			pageBonus5 = 5;
		}
		int pageBonus10 = page / 10;
		if(pageBonus10 > 5) {
			pageBonus10 = 5;
		}

		// Each level has a base crystal count for other days and larger rewards on days 3, 4, 8,
		// 9, 12, 13 and 14. A level outside 1 to 3 keeps the field values already held.
		if(buleItemLV == 1) {
			getRed = 0;
			GetGold = 0;
			getCry = 8;
			if(day == 3) {
				getCry = 12;
			} else if(day == 4) {
				getCry = 12;
				getRed = 1;
			} else if(day == 8) {
				getCry = 12;
			} else if(day == 9) {
				// At level 1, day 9, page 23, this gives 16 crystals and 4 red.
				getCry = 12 + pageBonus5;
				getRed = 2 + pageBonus10;
			} else if(day == 12) {
				getCry = 15;
			} else if(day == 13) {
				getCry = 20;
			} else if(day == 14) {
				getCry = 20 + pageBonus;
				GetGold = 1;
			}
		}
		else if(buleItemLV == 2) {
			getRed = 0;
			GetGold = 0;
			getCry = 9;
			if(day == 3) {
				getCry = 14;
			} else if(day == 4) {
				getCry = 14;
				getRed = 3;
			} else if(day == 8) {
				getCry = 14;
			} else if(day == 9) {
				getCry = 14 + pageBonus5;
				getRed = 3 + pageBonus10;
			} else if(day == 12) {
				getCry = 18;
			} else if(day == 13) {
				getCry = 20;
			} else if(day == 14) {
				getCry = 20 + pageBonus;
				GetGold = 2;
			}
		}
		else if(buleItemLV == 3) {
			getRed = 0;
			GetGold = 0;
			getCry = 10;
			if(day == 3) {
				getCry = 15;
			} else if(day == 4) {
				getCry = 15;
				getRed = 5;
			} else if(day == 8) {
				getCry = 15;
			} else if(day == 9) {
				getCry = 15 + pageBonus5;
				getRed = 5 + pageBonus10;
			} else if(day == 12) {
				getCry = 20;
			} else if(day == 13) {
				getCry = 20;
			} else if(day == 14) {
				getCry = 20 + pageBonus;
				GetGold = 3;
			}
		}

		// Red wins over gold, though no day in these tables gives both.
		if(getRed >= 1) {
			C1R1();
		} else if(GetGold >= 1) {
			C1G1();
		} else {
			C1();
		}
	}

	public void SetDay(int day) {
		// The label is rebuilt only when the day changes and shows day + 1, so day 0 reads as day
		// 1. tDay starts at -1, so the first call always writes.
		if(tDay != day) {
			dayText.text = L.gTMP("[0]日目").Replace("[0]", day + 1 + string.Empty);
			tDay = day;
		}
	}

	private void C1() {
		icoImageA[0].gameObject.SetActive(true);
		kazuTextA[0].text = "x" + getCry;
	}

	private void C1R1() {
		icoImageA[1].gameObject.SetActive(true);
		kazuTextA[1].text = "x" + getCry;

		icoImageA[2].gameObject.SetActive(true);
		// Slot 2 switches between the red and gold sprites; slot 0 is used only when crystals show
		// alone.
		icoImageA[2].sprite = redSp;
		kazuTextA[2].text = "x" + getRed;
	}

	private void C1G1() {
		icoImageA[1].gameObject.SetActive(true);
		kazuTextA[1].text = "x" + getCry;

		icoImageA[2].gameObject.SetActive(true);
		icoImageA[2].sprite = goldSp;
		kazuTextA[2].text = "x" + GetGold;
	}

	public void CurrentOnAnime() {
		DOVirtual.DelayedCall(0.1f, delegate {
			// After a 0.1 s delay, the panel moves to last sibling so its enlarged form draws over
			// its neighbours.
			transform.SetAsLastSibling();
			transform.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.5f).SetEase(Ease.InCirc);
			backUIImage.DOColor(GALBETIAColor.c1111, 0.5f);
		});
	}
}
