/*
 * Uploads player statistics to three server endpoints from an Update loop that stays idle until
 * the device ID is available. A combined stats-and-player upload is tried every 11 seconds until
 * it succeeds once in the run, and is held back unless 120 seconds have passed since the last
 * success stored in save data. Stats-only and stats-with-items uploads are armed by the static
 * *_OnTimer calls, count down in Update and fire once on reaching zero. Each sender keeps its own
 * request object and skips sending while that object reports a request in progress.
 */
using System.Collections.Generic;
using UnityEngine;

/*ネットにプレイヤーの情報を送りまくる*/
public class ServerPlayer181 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the static entry points go through it, so an instance must have run Awake
    /// before they are called.
    /// </summary>
    static ServerPlayer181 inst;

    //通信
    private ReWWW reWWW_PlayerDataAndPlayer;
    private ReWWW reWWW_PlayerData;
    private ReWWW reWWW_PlayerDataAndPlayerItem;

    //PlayerData&Playerの送信間隔カウンター
    private float interval_PlayerDataAndPlayer;

    //各種送信数
    private int SendTimes_PlayerDataAndPlayer;
    private int SendTimes_PlayerData;
    private int SendTimes_PlayerDataAndPlayerItem;

    //送信カウンター
    private float playerDataSendTimer = -1;

    /// <summary>
    /// Countdowns in seconds; zero or below means idle, and -1 is the resting value at start and
    /// after a successful reply.
    /// </summary>
    private float playerDataAndPlayerItemSendTimer = -1;






    private void Awake()
    {
        inst = this;
    }

    void Update()
    {
        //GetMID依存
        if (GetMIDMana.inst == null) { return; }
        // Until the device ID is available nothing below runs and no countdown advances.
        if (!GetMIDMana.inst.IsGet()) { return; }


        /****PlayerData&Player***********************************/
        if (SendTimes_PlayerDataAndPlayer == 0)
        {
            interval_PlayerDataAndPlayer += Time.deltaTime;
            // Counted only while no combined upload has succeeded in this run, so after the first
            // success this block stops; before that it calls the sender every 11 seconds, and the
            // sender may still decline.
            if (interval_PlayerDataAndPlayer > 11f)
            {
                //送信判定OK
                interval_PlayerDataAndPlayer = 0;

                Send_PlayerDataAndPlayer();
            }
        }


        /****PlayerData*****************************************/
        if (playerDataSendTimer > 0f)
        {
            playerDataSendTimer -= Time.deltaTime;
            // Fires once: after the send the timer stays at or below zero, so nothing repeats
            // until an *_OnTimer call re-arms it. If the request object is busy the send is
            // skipped and that arming is lost.
            if (playerDataSendTimer <= 0f)
            {
                Send_PlayerData();
            }
        }


        /****PlayerData&PlayerItem******************************/
        if (playerDataAndPlayerItemSendTimer > 0f)
        {
            playerDataAndPlayerItemSendTimer -= Time.deltaTime;
            if (playerDataAndPlayerItemSendTimer <= 0f)
            {
                Send_PlayerDataAndPlayerItem();
            }
        }
    }


    //*****************************************

    //送信実行！
    private void Send_PlayerDataAndPlayer()
    {
        //(1)秒単位!


        //送信禁止
        bool noLastUpdTime = DataVFennozoIranai.Inst.ServerPlaDataPlaUPDUnixTime <= 0;

        //通信間隔120秒以上経った
        bool intervalOver = DataVFennozoIranai.Inst.ServerPlaDataPlaUPDUnixTime + 120.0 < GALBETIATime.getNowTime();

        // Sends when no success time is stored yet (0 or less) or more than 120 seconds have
        // passed since it. Example: last success at 1000 and now 1050 meets neither, so it returns
        // and the 11-second loop tries again.
        if (!noLastUpdTime && !intervalOver)
        {
            //送らない
            return;
        }

        if (!GetMIDMana.inst.IsGet()) { return; }

        //開始
        if (reWWW_PlayerDataAndPlayer == null)
        {
            // Created on first use and kept, so IsNow can tell whether this sender's previous POST
            // is still running.
            reWWW_PlayerDataAndPlayer = new ReWWW(TTKURL.url_GetPlayerData181AndPlayer181, 0);
        }

        //共通
        if (reWWW_PlayerDataAndPlayer.IsNow()) { return; }

        // Play time is the floor of slots 4 and 5 added, e.g. 100.7 + 20.6 sends "121"; the
        // dictionary is cleared because it is reused for every send.
        var dd = reWWW_PlayerDataAndPlayer.SendDict;
        dd.Clear();


        //鍵
        dd.Add("s_key", "YOUR_PLAYER_API_KEY");
        //ローカルMID
        dd.Add("s_mid", GetMIDMana.inst.GetMIDStr());
        //プレイヤー名。
        dd.Add("s_name", "none");
        //OS
        dd.Add("s_os", SystemData.GetOSStr());
        //国知っとく！
        dd.Add("s_lan", L.getContry() + "");


        //ローカルのゲームバージョン
        dd.Add("s_var", VerasionMana.currentVarInt + "");
        //一番最初のゲームバージョン
        dd.Add("s_fvar", VerasionMana.inst.firstVarInt + "");


        //プレイ時間
        dd.Add("s_PlayTime", System.Math.Floor(pto15(4) + pto15(5)) + "");
        //周回数
        dd.Add("s_RunTimes", pto15(6) + "");
        //リセット回数
        dd.Add("s_ResetTimes", pto15(7) + "");
        //最高到達階層
        dd.Add("s_BestFloor", DataVFennozo81Wrapper.bestFloorOrBestFloorSum + "");
        //使用クリスタル数
        dd.Add("s_UseCrystal", gei(4) + "");
        //フリークリスタル数
        dd.Add("s_FreeCrystal", gei(5) + "");
        //クリスタル残量
        dd.Add("s_LeftCrystal", DataVFennozo81Wrapper.crystalBfo25 + "");
        //クリスタル購入回数
        dd.Add("s_BuyCrystal", StaticMana.inst.mainParaMana.getCrystalBuyTimes() + "");
        //撃破数
        dd.Add("s_EnemyDead", gei(16) + "");
        //生成数
        dd.Add("s_EnamyMake", gei(18) + "");
        //所持アイテム種類数
        dd.Add("s_ItemTypeSum", times(DataVFennozo73.inst.itemID) + "");
        //所持アイテム強化数
        dd.Add("s_ItemLVSum", sum(DataVFennozo73.inst.itemLV) + "");
        //所持アイテム一覧
        dd.Add("s_Item", strArrayCh2(DataVFennozo73.inst.itemLV) + "");

        //送信！
        reWWW_PlayerDataAndPlayer.POST(Receive_PlayerDataAndPlayer, 2);
    }

    /// <summary>
    /// Success raises the count that stops the 11-second loop and stores the current time, saved so
    /// the 120-second gap also holds across restarts; any pending stats-only countdown returns to
    /// idle, since this upload carries the same counters. A null reply changes nothing, so the loop
    /// tries again.
    /// </summary>
    private void Receive_PlayerDataAndPlayer(Dictionary<string, string> dict)
    {
        //鍵を使わないURLなので、副鍵チェックはない。

        if (dict != null)
        {
            //成功!!
            SendTimes_PlayerDataAndPlayer++;

            //最後の更新
            DataVFennozoIranai.Inst.ServerPlaDataPlaUPDUnixTime = GALBETIATime.getNowTime();

            //セーブ
            DataVFennozoIranai.Inst.SAVE();

            playerDataSendTimer = -1f;
        }
    }

    //*******************************************************

    public static void SendPlayerData_OnTimer()
    {
        // Throws if no instance has set inst yet.
        inst._SendPlayerData_OnTimer();
    }

    void _SendPlayerData_OnTimer()
    {
        // Players with at least one crystal purchase wait 25 seconds, others 150 (2.5 × 60). Each
        // call restarts the countdown, so repeated calls within the delay push the send later and
        // produce one upload.
        if (StaticMana.inst.mainParaMana.getCrystalBuyTimes() >= 1)
        {
            //有料プレイヤー、高頻度
            playerDataSendTimer = 25f;
        }
        else
        {
            //無料プレイヤー、低頻度
            playerDataSendTimer = 2.5f * 60f;
        }
    }

    /// <summary>
    /// Sends the same counters as the combined upload, without name, OS, language, versions or item
    /// data.
    /// </summary>
    void Send_PlayerData()
    {
        //MIDが取れるかチェック
        if (!GetMIDMana.inst.IsGet()) { return; }

        //開始
        if (reWWW_PlayerData == null)
        {
            reWWW_PlayerData = new ReWWW(TTKURL.url_GetPlayerData181, 0);
        }


        //共通
        if (reWWW_PlayerData.IsNow()) { return; }

        var dd = reWWW_PlayerData.SendDict;
        dd.Clear();


        //鍵
        dd.Add("s_key", "YOUR_PLAYER_API_KEY");

        //ローカルMID
        dd.Add("s_mid", GetMIDMana.inst.GetMIDStr());


        //プレイ時間
        dd.Add("s_PlayTime", System.Math.Floor(pto15(4) + pto15(5)) + "");

        //周回数
        dd.Add("s_RunTimes", pto15(6) + "");

        //リセット回数
        dd.Add("s_ResetTimes", pto15(7) + "");

        //最高到達階層
        dd.Add("s_BestFloor", DataVFennozo81Wrapper.bestFloorOrBestFloorSum + "");

        //使用クリスタル数
        dd.Add("s_UseCrystal", gei(4) + "");

        //フリークリスタル数
        dd.Add("s_FreeCrystal", gei(5) + "");

        //クリスタル残量
        dd.Add("s_LeftCrystal", DataVFennozo81Wrapper.crystalBfo25 + "");

        //クリスタル購入回数
        dd.Add("s_BuyCrystal", StaticMana.inst.mainParaMana.getCrystalBuyTimes() + "");

        //撃破数
        dd.Add("s_EnemyDead", gei(16) + "");

        //生成数
        dd.Add("s_EnamyMake", gei(18) + "");

        //送信！
        reWWW_PlayerData.POST(Receive_PlayerData, 2);
    }

    private void Receive_PlayerData(Dictionary<string, string> dict)
    {
        //鍵を使わないURLなので、副鍵チェックはない。

        if (dict != null)
        {
            //成功!!
            SendTimes_PlayerData++;
            // The countdown has already passed zero by now; this puts it back at the resting
            // value.
            playerDataSendTimer = -1f;

        }

    }

    //*******************************************************
    //プレイヤーアイテムを追加でおくる

    public static void SendPlayerDataAndPlayerItem_OnTimer()
    {
        inst._SendPlayerDataAndPlayerItem_OnTimer();
    }

    void _SendPlayerDataAndPlayerItem_OnTimer()
    {
        // A fixed 7-second delay; calling again within it restarts the count.
        playerDataAndPlayerItemSendTimer = 7f;
    }




    //試合終了地点で毎回動く(それまでPlayerItemは送信しない)
    void Send_PlayerDataAndPlayerItem()
    {
        //MIDが取れるかチェック
        if (!GetMIDMana.inst.IsGet()) { return; }

        //開始
        if (reWWW_PlayerDataAndPlayerItem == null)
        {
            reWWW_PlayerDataAndPlayerItem = new ReWWW(TTKURL.url_GetPlayerData181AndPlayerItem181, 0);
        }

        //共通
        if (reWWW_PlayerDataAndPlayerItem.IsNow()) { return; }

        var dd = reWWW_PlayerDataAndPlayerItem.SendDict;
        dd.Clear();


        //鍵
        dd.Add("s_key", "YOUR_PLAYER_API_KEY");



        //ローカルMID
        dd.Add("s_mid", GetMIDMana.inst.GetMIDStr());




        //プレイ時間
        dd.Add("s_PlayTime", System.Math.Floor(pto15(4) + pto15(5)) + "");

        //周回数
        dd.Add("s_RunTimes", pto15(6) + "");

        //リセット回数
        dd.Add("s_ResetTimes", pto15(7) + "");

        //最高到達階層
        dd.Add("s_BestFloor", DataVFennozo81Wrapper.bestFloorOrBestFloorSum + "");

        //使用クリスタル数
        dd.Add("s_UseCrystal", gei(4) + "");

        //フリークリスタル数
        dd.Add("s_FreeCrystal", gei(5) + "");

        //クリスタル残量
        dd.Add("s_LeftCrystal", DataVFennozo81Wrapper.crystalBfo25 + "");

        //クリスタル購入回数
        dd.Add("s_BuyCrystal", StaticMana.inst.mainParaMana.getCrystalBuyTimes() + "");

        //撃破数
        dd.Add("s_EnemyDead", gei(16) + "");

        //生成数
        dd.Add("s_EnamyMake", gei(18) + "");

        //所持アイテム種類数
        dd.Add("s_ItemTypeSum", times(DataVFennozo73.inst.itemID) + "");

        //所持アイテム強化数
        dd.Add("s_ItemLVSum", sum(DataVFennozo73.inst.itemLV) + "");

        //所持アイテム一覧
        dd.Add("s_Item", strArrayCh2(DataVFennozo73.inst.itemLV) + "");

        //送信！
        reWWW_PlayerDataAndPlayerItem.POST(Receive_PlayerDataAndPlayerItem, 2);

    }

    /// <summary>
    /// Success raises this sender's count and returns any pending stats-only countdown to idle.
    /// </summary>
    private void Receive_PlayerDataAndPlayerItem(Dictionary<string, string> dict)
    {
        //鍵を使わないURLなので、副鍵チェックはない。

        if (dict != null)
        {
            //成功!!
            SendTimes_PlayerDataAndPlayerItem++;
            playerDataSendTimer = -1f;

        }

    }







    //******************************************
    private double pto15(int setnum)
    {
        // Reads slot setnum of the saved pto15 array; slots 4 and 5 are summed as play time, 6 and
        // 7 sent as run and reset counts.
        return DataVFennozo81.inst.pto15[setnum];
    }

    //******************************************
    private double gei(int setnum)
    {
        // Reads slot setnum of the saved gei array; slots 4, 5, 16 and 18 are sent as used
        // crystals, free crystals, defeats and creations.
        return DataVFennozo81.inst.gei[setnum];
    }

    //******************************************
    private int times(int[] t)
    {
        // Counts entries of 1 or more, e.g. [0,2,1,0] gives 2.
        int h = 0;
        for (int i = 0; i < t.Length; i++)
        {
            if (t[i] >= 1)
            {
                h++;
            }
        }
        return h;
    }

    //******************************************
    private int sum(int[] t, int p = 0)
    {
        // Adds entries from index p onward and skips -1, e.g. [3,-1,2] gives 5.
        int h = 0;
        for (int i = p; i < t.Length; i++)
        {
            if (t[i] != -1)
            {
                h += t[i];
            }
        }
        return h;
    }

    //******************************************
    private string strArrayCh2(int[] t)
    {
        // A null array yields a fixed error text instead of an exception.
        if (t == null) { return ("nullエラー"); }

        string s = "[";
        int x = 0;
        // Finds the last non-zero entry so trailing zeros are dropped: [3,0,5,0,0] sets x to 3 and
        // gives "[3,0,5]"; zeros before it stay, and an empty or all-zero array gives "[]".
        for (int i = t.Length - 1; i >= 0; i--)
        {
            if (t[i] != 0)
            {
                x = i + 1;
                break;
            }
        }

        for (int i = 0; i < x; i++)
        {
            s += t[i];
            if (x > i + 1)
            {
                s += ",";
            }
        }
        s += "]";

        return s;
    }

}
