/*
 * Reward window for the time ranking battle, showing today's best floor and rank, notes, and
 * reward lists read from mana. openWindow fills the texts and shows a loading rank. The rank later
 * arrives through rankUpdate_fromNet, or rankUpdate_fast resets it to loading. Every update path
 * ends in visiUPD, which chooses what to show from today's day ID and the battle IDs kept on mana.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;


public class TimeRankingWindow_housyu : MonoBehaviour
{

	public TimeRankingMana mana;

	public Text titleText;

	public Text bestFloorTitleText;
	public Text bestFloorText;
	public Text zyuniTitleText;
	public Text zyuniText;
	public Text tyuui1;
	public Text tyuui2;
	public Text tyuui3;
	public Text housyuItiranTitleText;//获取奖励—排名列表
	public Text tyuuiSetumeiText;//通知字
	public Text[] labelTextList;//标签文字
	public TextMeshProUGUI zyuniListTMP;
	


	public TextMeshProUGUI housyuListTMP;
	
	void Start ()
	{
		labelTextList[0].text=L.g("最高");
		labelTextList[1].text=L.g("順位");
		labelTextList[2].text=L.g("順位");
		labelTextList[3].text=L.g("報酬");
		zyuniListTMP.text=mana.timeRankingHousyuMana.GetZyuniListStr();
	}
	
	public void openWindow ()
	{
		gameObject.SetActive (true);
		// Registers BUTTON_close as the back key action and marks the window as blocking game
		// touches.
		AndroidEscapeFunc.AddEscapeFunc (gameObject, BUTTON_close);
		MainTuchCheck.inst.AddNotTouchObj (gameObject);
		visiUPD ();
		
		string tyuuiStr=string.Empty;
		tyuuiStr+=L.g("■")+L.g("報酬獲得時間")+" "+GALBETIATime.getTimeZoneOffSet()+"\n";
		// The [0] placeholder in this line is filled with 30.
		tyuuiStr+=L.g("■")+L.g("[0]%以上でランクが上がります。").Replace("[0]","30")+"\n";
		tyuuiStr+=L.g("■")+L.g("1日参加しないとランクが下が")+"\n";
		tyuuiStr+=L.g("■")+L.g("報酬は兵士スキル実装時に変更する予定で");
		tyuuiSetumeiText.text=tyuuiStr;
		
		
		tyuui3.text=L.g("データの取得に失敗")+"\n"+L.g("ランキングは終了するまで、インターネットに接続してください。");
		
		// The rank shows a loading text until rankUpdate_fromNet supplies a value.
		zyuniText.text="<size=24>"+L.g("読込中です")+"...</size>";
		
		
	}
	
	
	public void visiUPD ()
	{

		// There are three cases. Started and finished today shows the result headings. Started
		// today without an end shows the no-record text. No start today also adds the entry
		// requirement lines.
		int dayID=TRankTool.getDayID (GALBETIATime.getNowTime ());
		tyuui2.gameObject.SetActive (true);
		bestFloorTitleText.gameObject.SetActive (false);
		zyuniTitleText.gameObject.SetActive (false);
		tyuui1.gameObject.SetActive (false);

		Debug.Log ("dayID:" + dayID+" startBattleDayID:"+mana.startBattleDayID);
		if (dayID == mana.startBattleDayID) {
			if(mana.startBattleDayID==mana.lastEndBattleDayID){
				Debug.Log("参加済み-結果あり:"+dayID);
				tyuui2.gameObject.SetActive (false);
				bestFloorTitleText.gameObject.SetActive (true);
				zyuniTitleText.gameObject.SetActive (true);
				
			}else{
				Debug.Log("参加済み-結果なし");
				
				tyuui2.text=L.g("今日の記録はまだ");
				notKiroku();
				
				
				
			}
		} else {
			Debug.Log ("今日は一度も参加していない");
			tyuui2.text=L.g("今日の記録はまだ")+"\n"+L.g("時間制限バトルは新ダンジョンで")+"\n"+L.g("170階以上必要です");
			notKiroku();

		}
		
		
		
		
		titleText.text = L.g("制限時間") +":"+10+L.g("分")+"     "+ mana.getLeaguStr ();
		housyuItiranTitleText.text = L.g("報酬") + "     " + mana.getLeaguStr ();
		
		// The connection notice appears only while mana's network flag is set.
		if (mana.timeRankingNetworkMana.sendTimeingNetField == true) {
	
			tyuui3.gameObject.SetActive (true);
		} else {
		
			tyuui3.gameObject.SetActive (false);
		}

		housyuListTMP.text = mana.timeRankingHousyuMana.GetHousyuListStr(mana.myLeague);
		
	}
	
	public void BUTTON_close ()
	{
		AudioMana.ok ();
		gameObject.SetActive (false);
	}
	
	public void notKiroku ()//没记录的时候
	{
		tyuui2.gameObject.SetActive (true);
		bestFloorTitleText.gameObject.SetActive (false);
		zyuniTitleText.gameObject.SetActive (false);
		
	}
	
	/// <summary>
	/// The default of -1 keeps the current best floor text and only resets the rank to loading.
	/// </summary>
	public void rankUpdate_fast (int floor = -1)
	{
		if (floor != -1) {
			bestFloorText.text = floor + string.Empty;
		}
		zyuniText.text="<size=24>"+L.g("読込中です")+"...</size>";
		visiUPD ();
	}
	
	public void rankUpdate_fromNet (int floor, int zyuni)
	{
		
		bestFloorText.text = floor + string.Empty;
		// The rank is shown as a percentage, so 12 becomes 12%.
		zyuniText.text = zyuni + "%";
		
		visiUPD ();
		
	}
	
}
