/*
 * Runs the daily time-limited battle: it persists the ranking state under ES2VarFennozo tag 98,
 * gates entry (one finished battle per day unless a rewarded video is watched, a server-time
 * check, and a blocked window around each UTC midnight), starts a run after a server POST, and
 * counts it down in Update. Entry flows openRankingWindow_newDungeon → optional movieStart →
 * openRankingWindow_moveiEnd → getTIMEC.StartFunc → receiveOpenRankingWindow_newDungeon →
 * selectWindow, then timeRankingStartPlay → receiveStartPlay → Update → endTimeRanking or
 * mukouTimeRanking. The caller's windowCloseFunc is kept between these steps and fired once by
 * notStart or closeSelect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeRankingMana : MonoBehaviour
{
    public TimeRankingNetworkMana timeRankingNetworkMana;
    public TimeRankingHousyuMana timeRankingHousyuMana = new TimeRankingHousyuMana();
    public TimeRankingResultMana timeRankingResultMana;

    public int todayBestFloor;
    public int startBattleDayID;
    public int lastEndBattleDayID;
    public int resDayID;
    public int resOkDayID;
    public int myLeague;
    public int best10Rank;
    public int best10Floor;
    public int rankingStartVar;

    public int nextMovieComp;

    public Text timeDisplayText;

    bool timeRankingON = false;
    float playTime;
    float playTimeMax;
    int type;

    /// <summary>
    /// Indexed by league 0..2, which is why Start clamps myLeague to that range.
    /// </summary>
    string[] leagueStr = new string[] { "C", "B", "A" };


    public string GetLeagueStr(int myLeague)
    {
        return leagueStr[myLeague];
    }

    public string getLeaguStr()
    {
        return L.g("[0]リーグ").Replace("[0]", leagueStr[myLeague]);
    }

    /// <summary>
    /// True only when a battle ended before dayID, results have not yet been taken for dayID, and
    /// dayID has reached resOkDayID; e.g. lastEndBattleDayID 100, resOkDayID 101, resDayID 0 gives
    /// true for dayID 101 and false for dayID 100.
    /// </summary>
    public bool isResOK(int dayID)
    {
        return lastEndBattleDayID != 0
            && lastEndBattleDayID < dayID
            && resOkDayID != 0
            && resDayID != dayID
            && !(dayID < resOkDayID)
            ;
    }

    public void save()
    {
        ES2VarFennozo.SaveTag(todayBestFloor, 98, "todayBestFloor");
        ES2VarFennozo.SaveTag(startBattleDayID, 98, "startBattleDayID");
        ES2VarFennozo.SaveTag(lastEndBattleDayID, 98, "lastEndBattleDayID");
        // The key "notResDayID" holds resDayID; Start reads the same key, so both must change
        // together.
        ES2VarFennozo.SaveTag(resDayID, 98, "notResDayID");
        ES2VarFennozo.SaveTag(resOkDayID, 98, "resOkDayID");
        ES2VarFennozo.SaveTag(myLeague, 98, "myLeague");
        ES2VarFennozo.SaveTag(best10Rank, 98, "best10Rank");
        ES2VarFennozo.SaveTag(best10Floor, 98, "best10Floor");
        ES2VarFennozo.SaveTag(nextMovieComp, 98, "nextMovieComp");
        ES2VarFennozo.SaveTag(rankingStartVar, 98, "rankingStartVar");
    }
    void Start()
    {
        todayBestFloor = ES2VarFennozo.LoadIntTag(0, 98, "todayBestFloor");
        startBattleDayID = ES2VarFennozo.LoadIntTag(0, 98, "startBattleDayID");
        lastEndBattleDayID = ES2VarFennozo.LoadIntTag(0, 98, "lastEndBattleDayID");
        resDayID = ES2VarFennozo.LoadIntTag(0, 98, "notResDayID");
        resOkDayID = ES2VarFennozo.LoadIntTag(0, 98, "resOkDayID");
        myLeague = ES2VarFennozo.LoadIntTag(0, 98, "myLeague");
        best10Rank = ES2VarFennozo.LoadIntTag(0, 98, "best10Rank");
        best10Floor = ES2VarFennozo.LoadIntTag(0, 98, "best10Floor");
        nextMovieComp = ES2VarFennozo.LoadIntTag(0, 98, "nextMovieComp");
        rankingStartVar = ES2VarFennozo.LoadIntTag(0, 98, "rankingStartVar");

        // A zero start version clears the stored best rank and floor.
        if (rankingStartVar == 0)
        {
            best10Rank = 0;
            best10Floor = 0;
        }

        if (myLeague < 0) myLeague = 0;
        if (myLeague > 2) myLeague = 2;
    }

    public bool getPlayNowTimeRanking()
    {
        return timeRankingON;
    }

    /// <summary>
    /// Last whole second shown; rewriting the text and checking the day happen only when this
    /// changes, not on every frame.
    /// </summary>
    int parentTimeDisuplayTextNum = 0;

    void Update()
    {
        if (timeRankingON)
        {
            // The countdown freezes while the game is not started, paused, or waiting for a quest
            // to start.
            if (!MainGame.inst.gameStartOn || MainGame.inst.pouse) return;
            if (MainGame.inst.kuestMana.kuestuStartMati) return;

            playTime += Time.deltaTime;
            var use = playTimeMax - playTime;

            if (use <= 0f)
            {
                endTimeRanking();
            }
            else
            {
                int sekundo = (int)use;
                if (parentTimeDisuplayTextNum != sekundo)
                {
                    timeDisplayText.text = sekundo + "秒";
                    parentTimeDisuplayTextNum = sekundo;


                    int toda = TRankTool.getDayID(GALBETIATime.getNowTime());
                    // A run that crosses into another day is voided without sending a floor.
                    if(toda!=startBattleDayID)
                    {
                        mukouTimeRanking();
                    }
                }
            }
        }
    }

    public TimeRankingWindow_housyu housyuWindow;
    public TimeRankingWindow_select selectWindow;

    /// <summary>
    /// Hides both ranking windows and fires the pending close callback through closeSelect.
    /// </summary>
    public void openMaintenanceWindow(int type)//type 0ネット 1メテナンス　2時刻不正
    {
        string mes = string.Empty;
        if (type == 0) mes = L.g("インターネットに接続して");
        else if (type == 1)
        {
            mes = L.g("メンテナンス中です。");
            mes += "<size=80%>\n\n" + L.gTMP("以下の問題がある可能性が") + "\n";
            mes += "・" + L.gTMP("前回のランキングから") + "\n";
            mes += "・" + L.gTMP("アプリのアップデートがある") + "\n";
            mes += "・" + L.gTMP("その他") + "\n";
        }
        else if (type == 2) mes = L.g("端末の時刻が正しくない");


        OverloadWindowMana.inst.ComMesageButton1(L.g("時間制限バトル"), mes, L.gTMP("閉じる"),null);

        AllLoadingScreen.inst.off();
        selectWindow.gameObject.SetActive(false);
        housyuWindow.gameObject.SetActive(false);
        closeSelect();
    }

    public void BUTTON_housyuWindow()
    {
        AudioMana.ok();
        AllLoadingScreen.inst.on();
        housyuWindow.openWindow();


        // Waits a random 1.2–2.0 s before asking for the current time; open_housyuList_rankUpdate
        // receives the mode and time.
        TRankTool.delay(1.2f + Random.value * 0.8f, () =>
        {
            MainGame.inst.mainParaMana.getTIMEC.StartFunc(timeRankingResultMana.open_housyuList_rankUpdate);
        });
        MainGameUI.CloseBotMainListWindow();
    }

    public void BUTTON_selectWindow()
    {
        openRankingWindow_newDungeon(null);
    }


    UnityEngine.Events.UnityAction windowCloseFunc;
    public void openRankingWindow_newDungeon(UnityEngine.Events.UnityAction windowCloseFunc)
    {
        this.windowCloseFunc = windowCloseFunc;

        int toda = TRankTool.getDayID(GALBETIATime.getNowTime());
        // A battle already finished today needs a watched video; nextMovieComp is reset to 0 when
        // the next run starts.
        if (toda == lastEndBattleDayID && nextMovieComp == 0)
        {

            var win = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(L.g("時間制限バトル"), L.g("1日に2回以上参加") + "\n" + L.g("動画広告を見ることで解除"),
                L.g("動画を見る"), L.gTMP("いいえ"), movieStart, notStart);
            win.SetWH(580, 420);
        }
        else
        {
            openRankingWindow_moveiEnd();
        }
    }




    void movieStart()
    {
        AllLoadingScreen.inst.on();

        MovieReward_GALBETIAMana.Show(null,null, movieStartEndCollBack, movieStartEndCollBack_NoComp);


    }

    void movieStartEndCollBack()
    {
        // Saved at once so the unlock survives a restart before the run starts.
        nextMovieComp = 1;
        save();

        AllLoadingScreen.inst.off();
        openRankingWindow_moveiEnd();
    }

    void movieStartEndCollBack_NoComp()
    {
        AllLoadingScreen.inst.off();
        notStart();
    }

    void openRankingWindow_moveiEnd()
    {
        AllLoadingScreen.inst.on();

        // Random 0.6–1.4 s delay, cut to 0.06–0.14 s when a battle already ended today.
        var time = 0.6f + Random.value * 0.8f;

        int toda2 = TRankTool.getDayID(GALBETIATime.getNowTime());
        if (toda2 == lastEndBattleDayID)
        {
            time *= 0.1f;
        }

        TRankTool.delay(time, () =>
        {
            MainGame.inst.mainParaMana.getTIMEC.StartFunc(receiveOpenRankingWindow_newDungeon);
        });

    }


    void receiveOpenRankingWindow_newDungeon(int mode, double time)
    {
        AllLoadingScreen.inst.off();

        // Mode 0 means no time was obtained; "yes" restarts the flow with the same close callback.
        if (mode == 0)
        {
            OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(L.g("時間制限バトル"), L.g("インターネットに接続して") + "\n" + L.g("時間制限バトルに参加しますか")
                , L.gTMP("はい"), L.gTMP("閉じる"), () => openRankingWindow_newDungeon(windowCloseFunc), notStart);
        }
        else
        {


            // A true result here is treated as a wrong device clock.
            if (GALBETIATime.CheckRightTime(GALBETIATime.getNowTime(), time))
            {
                OverloadWindowMana.inst.ComMesageButton1(L.g("時間制限バトル"), L.g("端末の時刻が正しくない"), L.gTMP("はい"), notStart);
                return;
            }

            // Start of the UTC day holding the server time; jikanSer2 is the next midnight.
            double jikanSer = time - time % 86400;
            double jikanSer2 = (time - time % 86400) + 86400;
            System.TimeSpan tiema
                   = System.TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.Now);
            double haifunSer = jikanSer2 + 300;
            double haifunSer2 = jikanSer2 - 1800;
            // Blocks from 1800 s before to 300 s after the next UTC midnight; e.g. time = 86400k +
            // 86000 lies between 86400k + 84600 and 86400(k+1) + 300. Times are shown shifted by
            // the device's current UTC offset.
            if (haifunSer > time && time > haifunSer2)
            {
                System.DateTime dateTime = GALBETIATime.FromUnixTime(haifunSer).Add(tiema);
                System.DateTime dateTime2 = GALBETIATime.FromUnixTime(haifunSer2).Add(tiema);
                OverloadWindowMana.inst.ComMesageButton1(L.g("時間制限バトル"), L.g("以下の時間は参加できません") + "\n" + dateTime2.ToString("HH:mm:ss") + " - " + dateTime.ToString("HH:mm:ss"), L.gTMP("はい"), notStart);
                return;
            }

            haifunSer = jikanSer + 300;
            haifunSer2 = jikanSer - 1800;
            // Same window around the current day's midnight, which catches the first 300 s after
            // it.
            if (haifunSer > time && time > haifunSer2)
            {
                System.DateTime dateTime = GALBETIATime.FromUnixTime(haifunSer).Add(tiema);
                System.DateTime dateTime2 = GALBETIATime.FromUnixTime(haifunSer2).Add(tiema);
                OverloadWindowMana.inst.ComMesageButton1(L.g("時間制限バトル"), L.g("以下の時間は参加できません") + "\n" + dateTime2.ToString("HH:mm:ss") + " - " + dateTime.ToString("HH:mm:ss"), L.gTMP("はい"), notStart);
                return;
            }


            selectWindow.Open();
            timeRankingResultMana.open_selectWindow(time);
        }
    }



    public void timeRankingStartPlay(int type)
    {
        this.type = type;
        AllLoadingScreen.inst.on();
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_S_KEY");
        // receiveStartPlay gets the reply, or null when the request fails.
        WWWMana.inst.POST(receiveStartPlay, TTKURL.url_aws + TTKURL.url_TiRaCurrentData, WWWMana.inst.tempDict);
    }

    void receiveStartPlay(Dictionary<string, string> dict)
    {
        AllLoadingScreen.inst.off();

        if (dict == null)
        {
            Debug.Log("時間制限バトル:ネットに接続してください");
            openMaintenanceWindow(0);
        }
        else if (dict.ContainsKey("date"))
        {
            double unixTime = TRankTool.getUnixTime(dict["time"]);
            int dayID = TRankTool.getDayID(unixTime);
            Debug.Log("時間制限バトル開始:" + unixTime + ":" + dayID);

            nextMovieComp = 0;




            startBattleDayID = dayID;
            rankingStartVar = MainParameMana.currentVarInt;


            // Results for this run become claimable from the next day on.
            resOkDayID = dayID + 1;
            save();

            // Any other type leaves playTimeMax at its previous value.
            if (type == 0)
            {
                playTimeMax = 600;
            }
            else if (type == 1)
            {
                playTimeMax = 1200;
            }

            timeDisplayText.transform.parent.gameObject.SetActive(true);
            timeDisplayText.text = string.Empty;

            playTime = 0;
            timeRankingON = true;

            closeSelect();
        }
        else
        {
            Debug.Log("時間制限バトル:現在参加できません");
            openMaintenanceWindow(1);
        }
    }


    void endTimeRanking() // バトル終了時に呼び出される
    {
        timeRankingON = false;
        timeDisplayText.text = "<size=25>" + L.g("終了") + "</size>\n<size=22>" + DataVFennozo81Wrapper.bestFloor + "</size>";

        // Only a new best for the day is sent and marks the day as ended; a run that does not beat
        // todayBestFloor changes no saved state.
        if (DataVFennozo81Wrapper.bestFloor > todayBestFloor)
        {
            todayBestFloor = DataVFennozo81Wrapper.bestFloor;
            timeRankingNetworkMana.sendFloor_startWWW(todayBestFloor);

            lastEndBattleDayID = startBattleDayID;
            resOkDayID = startBattleDayID + 1;

            save();
        }
        Debug.Log("バトル終了時の最上階:" + DataVFennozo81Wrapper.bestFloor);
    }
    /// <summary>
    /// Stops the run and shows it as void; nothing is sent or saved.
    /// </summary>
    void mukouTimeRanking()
    {
        timeRankingON = false;
        timeDisplayText.text = L.g("無効");
    }


    /// <summary>
    /// Fires and clears the callback so it runs at most once per opening.
    /// </summary>
    public void notStart()
    {
        if (windowCloseFunc != null) windowCloseFunc();
        windowCloseFunc = null;
    }

    public void closeSelect()
    {
        if (windowCloseFunc != null) windowCloseFunc();
        windowCloseFunc = null;

        selectWindow.gameObject.SetActive(false);
    }

}
