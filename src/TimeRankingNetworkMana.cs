/*
 * Reports a finished time-limited battle's floor, or asks for the rank of the last battle day,
 * through POST requests on WWWMana. Replies store the floor or score, total players, rank and day
 * ID in fields. After a random delay of 2–3.5 seconds, rankUpdate turns these into a percentile
 * and pushes them to the reward window and result manager. Both requests reuse
 * WWWMana.inst.tempDict and clear it first. A null reply opens maintenance window 0 and an empty
 * reply opens window 1.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class TimeRankingNetworkMana : MonoBehaviour
{
	public TimeRankingMana mana;
	public bool sendTimeingNetField;
	public Tween dlayTween;
    /// <summary>
    /// These fields stay -1 until a reply arrives; rankUpdate and reRankUpdate return early while
    /// sendZumiFloor is not positive.
    /// </summary>
    private int sumPlayer = -1;
	private int rank = -1;
	public int sendZumiFloor = -1;
	private int getDayID = -1;
	public void sendFloor_startWWW(int floor)
	{
		// A floor equal to the last confirmed one is not sent again.
		if (floor == this.sendZumiFloor)
		{
			return;
		}
		Debug.Log("時間制限バトル終了 送信処理開始");
		if (!GetMIDMana.inst.IsGet())
		{
			this.mana.openMaintenanceWindow(1);
			return;
		}
		WWWMana.inst.tempDict.Clear();
		WWWMana.inst.tempDict.Add("s_key", "YOUR_SERVER_KEY");
		WWWMana.inst.tempDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
		WWWMana.inst.tempDict.Add("s_floor", floor + string.Empty);
		WWWMana.inst.tempDict.Add("s_league", this.mana.myLeague + string.Empty);
		WWWMana.inst.tempDict.Add("s_playMode", 1 + string.Empty);
		WWWMana.inst.POST(new UnityAction<Dictionary<string, string>>(this.receiveSendFloor), TTKURL.url_aws + TTKURL.url_TiRaSendFl, WWWMana.inst.tempDict, 0);
		// The window is updated right after the request is queued, before any reply comes back.
		this.mana.housyuWindow.rankUpdate_fast(floor);
	}
	private void receiveSendFloor(Dictionary<string, string> data)
	{
		// Only the null-reply path sets sendTimeingNetField to true. An empty or successful reply
		// clears it, and any other reply leaves it unchanged.
		if (data == null)
		{
			this.mana.openMaintenanceWindow(0);
			this.sendTimeingNetField = true;
		}
		else if (data.Count == 0)
		{
			this.mana.openMaintenanceWindow(1);
			this.sendTimeingNetField = false;
		}
		else if (data.ContainsKey("sendFloor"))
		{
			this.sendTimeingNetField = false;
			Debug.Log("時間制限バトル終了 データ受信");
			this.sendZumiFloor = int.Parse(data["sendFloor"]);
			this.sumPlayer = int.Parse(data["GetSum"]);
			this.rank = int.Parse(data["GetRank"]);
			this.getDayID = TRankTool.getDayID(data["time"]);
			// Killing the pending tween keeps at most one rankUpdate scheduled when replies arrive
			// close together.
			if (this.dlayTween != null)
			{
				this.dlayTween.Kill(false);
			}
			this.dlayTween = DOVirtual.DelayedCall(UnityEngine.Random.Range(2f, 3.5f), new TweenCallback(this.rankUpdate), true);
			ServerPlayer181.SendPlayerDataAndPlayerItem_OnTimer();
		}
	}
	public void rankUpdate()
	{		
		if (this.sendZumiFloor <= 0)
		{
			return;
		}
		Debug.Log("ランクアップデート");
		int sumPlayer = this.sumPlayer;
		int rank = this.rank;
		// Example: rank 10 of 200 players gives 10/200*99+1 = 5.95, so zyuni is 5.
		int zyuni = TRankTool.getZyuni(rank, sumPlayer);
		this.mana.housyuWindow.rankUpdate_fromNet(this.sendZumiFloor, zyuni);
		this.mana.timeRankingResultMana.rankUPDATE_GetResult(this.getDayID, this.sendZumiFloor, sumPlayer, rank);
	}
	/// <summary>
	/// Same as rankUpdate but refreshes only the reward window, not the result manager.
	/// </summary>
	public void reRankUpdate()
	{
		if (this.sendZumiFloor <= 0)
		{
			return;
		}
		int sumPlayer = this.sumPlayer;
		int rank = this.rank;
		int zyuni = TRankTool.getZyuni(rank, sumPlayer);
		this.mana.housyuWindow.rankUpdate_fromNet(this.sendZumiFloor, zyuni);
	}
	public void getRank_LastDayID_startWWW()
	{
		Debug.Log("最後にバトルしたDayIDから順位だけ取得　送信処理開始:DayID:" + this.mana.lastEndBattleDayID);
		if (!GetMIDMana.inst.IsGet())
		{
			this.mana.openMaintenanceWindow(1);
			return;
		}
		WWWMana.inst.tempDict.Clear();
		WWWMana.inst.tempDict.Add("s_key", "YOUR_SERVER_KEY");
		WWWMana.inst.tempDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
		WWWMana.inst.tempDict.Add("s_dayID", this.mana.lastEndBattleDayID + string.Empty);
		WWWMana.inst.tempDict.Add("s_league", this.mana.myLeague + string.Empty);
		WWWMana.inst.tempDict.Add("s_playMode", 1 + string.Empty);
		WWWMana.inst.POST(new UnityAction<Dictionary<string, string>>(this.receiveGetRank_LastDayID), TTKURL.url_aws + TTKURL.url_TiRaGetZyuni, WWWMana.inst.tempDict, 0);
		// -1 is passed here where the floor would go, since no floor is known before the reply.
		this.mana.housyuWindow.rankUpdate_fast(-1);
	}
	private void receiveGetRank_LastDayID(Dictionary<string, string> data)
	{
		if (data == null)
		{
			this.mana.openMaintenanceWindow(0);
		}
		else if (data.Count == 0)
		{
			this.mana.openMaintenanceWindow(1);
		}
		else if (data.ContainsKey("DataDelete"))
		{
			Debug.Log("getRank_LastDayIDデータなし");
			this.mana.timeRankingResultMana.rankUPDATE_GetResult();
		}
		else if (data.ContainsKey("GetScore"))
		{
			Debug.Log("最後にバトルしたDayIDから順位だけ取得　データ受信");
			// The returned score is stored as sendZumiFloor, so a score of 0 or less makes the
			// scheduled rankUpdate do nothing.
			this.sendZumiFloor = int.Parse(data["GetScore"]);
			this.sumPlayer = int.Parse(data["GetSum"]);
			this.rank = int.Parse(data["GetRank"]);
			this.getDayID = TRankTool.getDayID(data["time"]);
			if (this.dlayTween != null)
			{
				this.dlayTween.Kill(false);
			}
			this.dlayTween = DOVirtual.DelayedCall(UnityEngine.Random.Range(2f, 3.5f), new TweenCallback(this.rankUpdate), true);
		}
		else
		{
			Debug.Log("getRank_LastDayIDデータなし");
			this.mana.timeRankingResultMana.rankUPDATE_GetResult();
		}
	}
}
