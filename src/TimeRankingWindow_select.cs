/*
 * Selection window for the 10 and 20 minute time ranking battles, built on ExtWindow. Open shows
 * it with back key handling and fills all texts, and Close hides it and tells mana. The start
 * buttons pass League.S10 or League.S20 to mana, while both reward buttons open the same reward
 * window.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeRankingWindow_select : ExtWindow
{

	public TimeRankingMana mana;

	public Text titleText;
	public Text leagueText;
	public Text setumeiText;
	public Text sankaSetumei1Text;
	public Text sankaSetumei2Text;
	public Text seigen10Title;
	public Text seigen10Setumei;
	public Text seigen20Title;
	public Text seigen20Setumei;
	public Text seigen20Mizissou;
	public ButtonW seigen10SankaButton;
	public ButtonW seigen20SankaButton;
	public ButtonW seigen10HousyuButton;
	public ButtonW seigen20HousyuButton;

	public override void Open ()
	{
		WinActiveTrueAndEscape ();
		openRankingSelect ();
	}

	public override void Close ()
	{
		WinActiveFalse ();
		mana.closeSelect ();
	}

	private void openRankingSelect ()
	{
		titleText.text = L.g ("時間制限バトル");

		string setumeiStr = string.Empty;
		setumeiStr += L.g ("時間制限内で最上階を競う") + "\n";
		setumeiStr += L.g ("順位に応じて、報酬を") + "\n";
		setumeiStr += L.g ("報酬獲得時間") + " " + GALBETIATime.getTimeZoneOffSet () + "\n";
		setumeiStr += L.g ("更新時間") + " " + GALBETIATime.getTimeZoneOffSet () + "\n";
		setumeiStr += L.g ("報酬は未実装です") + L.g ("アップデートで追加します");
		this.setumeiText.text = setumeiStr;
		
		sankaSetumei1Text.text = L.g ("参加するバトルを選んでください");
		sankaSetumei2Text.text = L.g ("更新時間まで、違うバトルに参加することができません。");
		// The note about not switching battles is hidden when the window opens.
		sankaSetumei2Text.gameObject.SetActive (false);
		
		seigen10Title.text = L.g ("制限時間") +":"+10+L.g("分");
		seigen20Title.text = L.g ("制限時間") +":"+20+L.g("分");
		
		seigen10SankaButton.buttonText.text = L.g ("参加");
		seigen20SankaButton.buttonText.text = L.g ("参加");
		seigen10HousyuButton.buttonText.text = L.g ("報酬");
		seigen20HousyuButton.buttonText.text = L.g ("報酬");
		
		seigen20Mizissou.text = L.g ("未実装") + "\n" + L.g ("アップデートで追加します");
		
		visiUPD ();
	}
	
	public void visiUPD ()
	{
		leagueText.text = mana.getLeaguStr ();

		// A best rank of 0 means no record and is shown as dashes. Otherwise, for example, rank 15
		// at floor 200 reads as the best label, then 15%, then 200 with the floor word in
		// brackets.
		if (mana.best10Rank != 0) {
			seigen10Setumei.text = L.g ("最高") + " " + mana.best10Rank + "%(" + mana.best10Floor + L.g ("階") + ")";
		} else {
			seigen10Setumei.text = L.g ("最高") + " -%(-)";
		}
		
		// The 20 minute battle always shows dashes here.
		seigen20Setumei.text = L.g ("最高") + " -%(-)";
		
		
	}
	
	public void BUTTON_close ()
	{
		Close ();
	}
	
	public void BUTTON_housyu1MRanking ()
	{
		mana.housyuWindow.openWindow ();
	}
	
	public void BUTTON_start1MRanking ()
	{
		mana.timeRankingStartPlay (League.S10);
	}
	
	public void BUTTON_housyu2MRanking ()
	{
		mana.housyuWindow.openWindow ();

	}
	
	public void BUTTON_start2MRanking ()
	{
		mana.timeRankingStartPlay (League.S20);
	}
	
}
