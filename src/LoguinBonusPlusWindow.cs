/*
 * Shows a daily login bonus window built on a 15-panel grid, with each page covering 15
 * consecutive days. Open first builds or refreshes the panels and labels them with the days of the
 * current page. It then writes a title and a reward summary from the current day's panel and
 * covers earlier days with an overlay. When parentRenzoku exceeds renzoku, overlays up to
 * parentRenzoku's slot are shown and then faded out one at a time through DOTween delayed calls.
 * Otherwise the current panel's animation starts at once.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class LoguinBonusPlusWindow : MonoBehaviour
{
	public LoguinBonusPlusDayPanalOne panelOneP;

	public TextMeshProUGUI titleText;

	public TextMeshProUGUI setumeiText;

	public TextMeshProUGUI updateTimeText;

	/// <summary>
	/// Page and slot arithmetic in SetDay and Open uses both this length and the literal 15, so the
	/// two must stay equal.
	/// </summary>
	private readonly LoguinBonusPlusDayPanalOne[] panelOneA = new LoguinBonusPlusDayPanalOne[15];

	private Color baseBackUIImageColor;

	private bool isInit;

	private LoguinBonusPlusDayPanalOne currentPanel;

	/// <summary>
	/// The first call clones the template 15 times into a 5-column grid and then destroys the
	/// template. Later calls only re-run Set on the existing clones.
	/// </summary>
	private void Init(int buleItemLV, int page)
	{
		if (!isInit)
		{
			isInit = true;
			// Adding the local UTC offset to a UTC midnight gives the local clock time at which
			// the UTC day changes; for example, +9 h shows 09:00:00. With a zero offset the label
			// is left unchanged.
			DateTime midnightUtc = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			TimeSpan utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
			if (utcOffset.TotalSeconds != 0.0)
			{
				updateTimeText.text = L.g("更新時間") + " " + midnightUtc.Add(utcOffset).ToString("HH:mm:ss");
			}
			Vector2 basePos = panelOneP.transform.localPosition;
			for (int i = 0; i < panelOneA.Length; i++)
			{
				LoguinBonusPlusDayPanalOne newPanel = UnityEngine.Object.Instantiate<LoguinBonusPlusDayPanalOne>(panelOneP, panelOneP.transform.parent);
				// Example: i = 7 lands in column 2, row 1, at base + (270, -145).
				newPanel.transform.setLocal(basePos.x + (i % 5) * 135f, basePos.y - (i / 5) * 145f);
				newPanel.Set(i, buleItemLV, page);
				panelOneA[i] = newPanel;
			}
			// Read before the template is destroyed so Open can reset each clone's background to
			// it.
			baseBackUIImageColor = panelOneP.backUIImage.color;
			UnityEngine.Object.Destroy(panelOneP.gameObject);
		}
		else
		{
			for (int j = 0; j < panelOneA.Length; j++)
			{
				panelOneA[j].Set(j, buleItemLV, page);
			}
		}
	}

	private void SetDay(int renzoku)
	{
		// Example: renzoku 17 gives page 1, so the panels receive day values 15 to 29.
		int page = renzoku / panelOneA.Length;
		for (int i = 0; i < panelOneA.Length; i++)
		{
			panelOneA[i].SetDay(i + page * 15);
		}
	}

	public LoguinBonusPlusDayPanalOne GetCurrentPanel()
	{
		return currentPanel;
	}

	public void Open(int parentRenzoku, int renzoku, int buleItemLV)
	{
		int coverLast;
		int page = renzoku / panelOneA.Length;
		Init(buleItemLV, page);
		SetDay(renzoku);
		base.gameObject.SetActive(true);
		AndroidEscapeFunc.AddEscapeFunc(base.gameObject, BUTTON_Close);
		MainTuchCheck.inst.AddNotTouchObj(base.gameObject);
		// Stays -1 unless parentRenzoku > renzoku, and decides which overlay rule the loop below
		// uses.
		int revealLast = -1;
		int dayIndex;
		if (parentRenzoku > renzoku)
		{
			dayIndex = renzoku % 15;
			coverLast = dayIndex - 1;
			// Example: parentRenzoku 3 and renzoku 1 give dayIndex 1 and revealLast 3, so panels 0
			// to 3 start covered.
			revealLast = parentRenzoku % 15;
		}
		else
		{
			dayIndex = renzoku % 15;
			coverLast = dayIndex - 1;
		}

		currentPanel = panelOneA[dayIndex];

		titleText.text = L.g("デイリーボーナス") + " ( " + L.gTMP("[0]日目").Replace("[0]", (renzoku + 1) + "") + " )";
		string setumei = L.gTMP("以下を獲得しました") + "\n";
		// getCry is always listed. getRed takes precedence over GetGold, so at most one further
		// amount follows.
		setumei = setumei + " <sprite=\"GALBETIAEmoji\" index=4> x " + currentPanel.getCry;

		if (currentPanel.getRed >= 1)
		{
			setumei += "     ";
			setumei = setumei + " <sprite=\"GALBETIAEmoji\" index=6> x " + currentPanel.getRed;
		}
		else if (currentPanel.GetGold >= 1)
		{
			setumei += "     ";
			setumei = setumei + " <sprite=\"GALBETIAEmoji\" index=8> x " + currentPanel.GetGold;
		}
		setumeiText.text = setumei;

		for (int i = 0; i < panelOneA.Length; i++)
		{
			LoguinBonusPlusDayPanalOne dayPanel = panelOneA[i];
			dayPanel.transform.setScale(1f);
			// Without a reveal, only panels before the current day stay covered. With one, every
			// panel up to revealLast stays covered until its fade runs.
			if (revealLast < 0)
			{
				if (i <= coverLast)
				{
					dayPanel.overUIImage.gameObject.SetActive(true);
				}
				else
				{
					dayPanel.overUIImage.gameObject.SetActive(false);
				}
			}
			else if (i <= revealLast)
			{
				dayPanel.overUIImage.gameObject.SetActive(true);
			}
			else
			{
				dayPanel.overUIImage.gameObject.SetActive(false);
			}
			// Alpha is reset to 0.5 on each open because earlier fades left it at 0.
			dayPanel.overUIImage.setColorA(0.5f);
			dayPanel.backUIImage.color = baseBackUIImageColor;
		}
		// Reveals run backwards from revealLast down to panel 0, one step apart. Only panel 0 plays the
		// current-day animation when it finishes.
		if (parentRenzoku > renzoku)
		{
			// From parentRenzoku 2 the first fade waits 0.6 s, and steps shorten at 5 and 10.
			// Example: revealLast 3 and parentRenzoku 3 start panels 3, 2, 1, 0 at 0.6, 1.0, 1.4
			// and 1.8 s.
			float startDelay = 0.12f;
			if (parentRenzoku >= 2)
			{
				startDelay = 0.6f;
			}
			float stepTime = 0.4f;
			if (parentRenzoku >= 5)
			{
				stepTime = 0.375f;
			}
			if (parentRenzoku >= 10)
			{
				stepTime = 0.35f;
			}
			int stepCount = 0;
			for (int k = revealLast; k >= 0; k--)
			{
				// A per-iteration local, so each delegate captures its own panel rather than the
				// shared k.
				LoguinBonusPlusDayPanalOne panel = panelOneA[k];
				if (k == 0)
				{
					DOVirtual.DelayedCall(startDelay + stepCount * stepTime, delegate
					{
						panel.overUIImage.DOFade(0f, stepTime).SetEase(Ease.InCirc).OnComplete(panel.CurrentOnAnime);
					});
				}
				else
				{
					DOVirtual.DelayedCall(startDelay + stepCount * stepTime, delegate
					{
						panel.overUIImage.DOFade(0f, stepTime).SetEase(Ease.InCirc);
					});
				}
				stepCount++;
			}
		}
		else
		{
			// With no reveal, the current panel is uncovered and animates immediately.
			currentPanel.overUIImage.gameObject.SetActive(false);
			currentPanel.CurrentOnAnime();
		}
	}

	/// <summary>
	/// Builds a three-level help text from localized lines and shows it in a one-button popup of
	/// 570×530 with 23 pt text.
	/// </summary>
	public void BUTTON_Setume()
	{
		string hedder = L.gTMP("デイリーボーナス");
		string message = string.Empty;
		message += L.gTMP("予言の書");
		message += " LV1\n";
		message = message + "  -" + L.gTMP("ログインボーナスを強化する") + "\n\n";
		message += L.gTMP("予言の書");
		message += " LV2\n";
		message = message + "  -<size=95%>" + L.gTMP("獲得できる数を増や") + "\n</size>\n";
		message += L.gTMP("予言の書");
		message += " LV3\n";
		message = message + "  -<size=95%>" + L.gTMP("獲得できる数を増や") + "\n</size>  -<size=95%>" + L.gTMP("ログインしなくても、");
		CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(hedder, message, L.gTMP("閉じる"), null);
		commonPopWindow.SetTextSize(23f);
		commonPopWindow.SetWH(570f, 530f);
	}

	public void BUTTON_Close()
	{
		AudioMana.ok();
		base.gameObject.SetActive(false);
	}
}
