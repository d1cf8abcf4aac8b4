/*
 * Takes the server time for the reward and selection windows, decides whether to download the last
 * day's ranking or only refresh it, and applies a downloaded result. Applying a result records the
 * best rank, moves the league, pays out rewards, saves through mana and shows the reward window.
 * lastRankUPDATE, set on each result, keeps refetches on the last played day at least 180 s apart.
 */
using UnityEngine;

public class TimeRankingResultMana : MonoBehaviour
{
    public TimeRankingMana mana;

    double lastRankUPDATE;



    public void open_housyuList_rankUpdate(int mode, double unixTime)
    {
        if (mode == 0)
        {
            mana.openMaintenanceWindow(0);


        }
        else
        {
            // A true result is treated as a wrong device clock and shows maintenance type 2.
            if (GALBETIATime.CheckRightTime(GALBETIATime.getNowTime(), unixTime))
            {
                mana.openMaintenanceWindow(2);
                return;
            }



            var dayID = TRankTool.getDayID(unixTime);
            if (mana.isResOK(dayID))
            {
                Debug.Log("open_housyuList_rankUpdate-getRank_LastDayID1");
                mana.timeRankingNetworkMana.getRank_LastDayID_startWWW(); //新しい結果の受け取りと表示
            }
            else if (dayID == mana.lastEndBattleDayID && GALBETIAMath.adsSa(GALBETIATime.getNowTime(), lastRankUPDATE) >= 60 * 3)
            {
                Debug.Log("open_housyuList_rankUpdate-getRank_LastDayID2");
                mana.timeRankingNetworkMana.getRank_LastDayID_startWWW(); //新しい結果の受け取りと表示
            }
            else
            {
                Debug.Log("open_housyuList_rankUpdate");
                mana.timeRankingNetworkMana.reRankUpdate();
                AllLoadingScreen.inst.off();
            }
        }
    }
    public void open_selectWindow(double unixTime)
    {
        var dayID = TRankTool.getDayID(unixTime);
        if (mana.isResOK(dayID))
        {
            AllLoadingScreen.inst.on();
            mana.timeRankingNetworkMana.getRank_LastDayID_startWWW(); //新しい結果の受け取りと表示
        }
    }

    public void rankUPDATE_GetResult()
    {
        lastRankUPDATE = GALBETIATime.getNowTime();
        AllLoadingScreen.inst.off();
    }

    public void rankUPDATE_GetResult(int dayID, int sendZumiFloor, int sumPlayer, int rank)
    {
        Debug.Log("rankUPDATE_GetResult データあり isResOK:" + mana.isResOK(dayID));


        lastRankUPDATE = GALBETIATime.getNowTime();
        AllLoadingScreen.inst.off();


        if (mana.isResOK(dayID))
        {
            // Presumably clears the network manager's record of the floor sent.
            mana.timeRankingNetworkMana.sendZumiFloor = -1;

            var zyuni = TRankTool.getZyuni(rank, sumPlayer);

            // best10Rank 0 means none yet; a lower zyuni is better.
            if (mana.best10Rank == 0 || zyuni < mana.best10Rank)
            {
                mana.best10Rank = zyuni;
                mana.best10Floor = sendZumiFloor;
            }




            // Rewards use the league held before any decay or move.
            var getHD = mana.timeRankingHousyuMana.GetHousyu(mana.myLeague, zyuni);


            int taisyou = mana.myLeague;
            string mes1 = string.Empty;

            // Each extra day since the last claimed result drops the league: a gap of 2 costs one
            // league, 3 costs two, 4 or more three, floored at C; e.g. league 2, resDayID 100,
            // dayID 103 gives 0 and " → C".
            int takaiHi = dayID - mana.resDayID; //何日ナンボン遅れて参加しても良いようにする
            if (takaiHi >= 2)
            {
                if (taisyou != 0)
                {
                    if (takaiHi == 2) taisyou--;
                    else if (takaiHi == 3) taisyou -= 2;
                    else taisyou -= 3;

                    if (taisyou < 0) taisyou = 0;

                    mes1 = " → " + mana.GetLeagueStr(taisyou);
                }
            }

            int leaguBefo = taisyou;
            // zyuni 30 or lower promotes and 70 or higher demotes, then clamps to 0..2.
            if (zyuni <= 30) taisyou++;
            else if (zyuni >= 70) taisyou--;

            if (taisyou > 2) taisyou = 2;
            else if (taisyou < 0) taisyou = 0;


            string mes2 = string.Empty;

            // With no decay text the arrow is always added, so an unchanged league B reads "B →
            // B".
            if (leaguBefo != taisyou || mes1 == string.Empty)
            {
                mes2 = " → " + mana.GetLeagueStr(taisyou);
            }
            string mes = mana.GetLeagueStr(mana.myLeague) + mes1 + mes2;

            mana.myLeague = taisyou;
            // Marks this day as claimed so isResOK turns false and the reward cannot be paid
            // twice.
            mana.resDayID = dayID;
            mana.todayBestFloor = 0; //ハイブリッドのせいでリセット




            if (getHD != null)
            {
                if (getHD.crystal >= 1)
                {
                    MainGame.inst.mainParaMana.addCrP(getHD.crystal);
                }
                if (getHD.redBox >= 1)
                {
                    MainGame.inst.mainParaMana.GetBoxRed_SiteiTimes(getHD.redBox, sendZumiFloor);
                }
                if (getHD.goldBoxLV2 >= 1)
                {
                    // One level 2 gold box is given per count, each tied to the sent floor.
                    for (int i = 0; i < getHD.goldBoxLV2; i++)
                    {
                        MainGame.inst.mainParaMana.GetBoxGoldLV2(sendZumiFloor);
                    }
                }
            }

            mana.save();






            var mesLimitTim = L.g("制限時間") + ":" + 10 + L.g("分");


            SelectOneWindow_HousyuKakutokuWindow.inst.openTimeRankingRes(mesLimitTim, sendZumiFloor, zyuni, mes, getHD);

            // Refreshes both windows after the league and claim state change.
            mana.housyuWindow.visiUPD();
            mana.selectWindow.visiUPD();
        }
    }
}
