/*
 * Runs the game's pop-up windows from one component: a shared dimming backdrop, treasure and gold
 * box windows, a crystal reward after a saved wait stamp, an idle-coin window that pays when
 * closed, login bonus, a confirmation shown before an ad, no-network warnings, and message windows
 * limited by a saved count per id. Callers raise the backdrop with wallBackObjOn and lower it with
 * wallBackObjClosePointRemove, and Update adds a periodic sweep. Pop-ups from OverloadWindowMana
 * are kept together with their randID, so a later call can tell whether that same instance is
 * still showing. Most openers first close the bottom list window and the quest window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using System;

public class WindowUIMana : MonoBehaviour
{
    public OptionMana optionMana;
    public MyManager myMana;
    public MainParameMana mainParaMana;
    public MainGameUI mainGaUIC;
    public AdsMana adsMana;
    public SnsFunc snsFuncC;


    /// <summary>
    /// Builds up frame time so the backdrop check in Update runs once every 1.5 seconds instead of
    /// every frame.
    /// </summary>
    float wallBackCheckTime = 0f;
    public GameObject wallBackObj;
    /// <summary>
    /// Number of open windows that asked for the backdrop; wallBackObjOn adds one and
    /// wallBackObjClosePointRemove takes one away, hiding the backdrop at zero.
    /// </summary>
    int wallBackObjClosePoint = 0;


    public ItemGetWindow takarabakoWindow;
    /// <summary>
    /// Counts treasure window closes in this run only; it is never saved and decides when the
    /// review prompt may appear.
    /// </summary>
    int konoKidouDenoTakarabakoGetCloseTimes = 0;
    public GoldItemGetWindow goldTakarabakoWindow;

    public DougaAdKakuninWindow dougaAdKakuninWindow;
    /// <summary>
    /// Coin amount held while the idle-coin window is open; houtiCoinWindowClose pays it out, and
    /// houtiCoinWindowKyouseiClose zeroes it first so that path pays nothing.
    /// </summary>
    readonly BigDoubleGALBETIA getHoutiCoinOnWindowClose = new BigDoubleGALBETIA(0);//0

    
    /// <summary>
    /// Makes Update try the crystal reward window once, on the first frame, without saving.
    /// </summary>
    bool firstRunCheckMovieReward = false;//初回のみ
    public BlueSuisyouAnime blueSuisyouAnime;
    
    CommonPopWindow dougaGetWindow;
    /// <summary>
    /// Holds the randID the window had when it was opened; comparing it with the window's current
    /// randID keeps later calls from acting on a different pop-up.
    /// </summary>
    int dougaGetWindowID = 0;

    CommonPopWindow houtiCoinGetWindow;
    int houtiCoinGetWindowID = 0;


    /// <summary>
    /// Action for the pre-ad confirmation button; each onInterAdBeforeWinStart call replaces it.
    /// </summary>
    UnityAction onInterAdBeforFunc1;



    public delegate void notNetWarning_syousai_func(int mode);
    /// <summary>
    /// Pending caller callback for notNetWarning_syousai; it is called with 0 (offline) or 1
    /// (online) and then cleared.
    /// </summary>
    public notNetWarning_syousai_func tbFunc = null;
    /// <summary>
    /// Loaded on first use; maps a message id to how many times that message has been shown, saved
    /// under "neMeTimesL".
    /// </summary>
    Dictionary<int, int> neMeTimes;

    public MassageWindow massageWindowC;
    public AutoHuinOpWindow autoHuinOpWindowC;
    /// <summary>
    /// Link for the open message window, read by onMessageURL.
    /// </summary>
    string messageURL = string.Empty;

    public void gameStart()
    {
        optionMana.GameStart();
        UNM_AppUpd_AppNew_Mess.inst.CheckApdUPD_GameStart_FirstServer();
        
    }



    private void Update()
    {
        wallBackCheckTime += Time.deltaTime;
        if (wallBackCheckTime >= 1.5f)
        {

            // The sweep resets the count and hides the backdrop whenever the message, auto option
            // and gold box windows are all hidden, even if the count is still positive.
            if (wallBackObjClosePoint > 0 || wallBackObj.activeInHierarchy)
            {
                if (
                    massageWindowC.gameObject.activeInHierarchy == false &&
                   autoHuinOpWindowC.gameObject.activeInHierarchy == false &&
                   goldTakarabakoWindow.gameObject.activeInHierarchy == false)
                {
                    wallBackObjClosePoint = 0;
                    wallBackObj.SetActive(false);
                }
            }

            wallBackCheckTime = 0;
        }

        // Passing false means the first-frame call opens the crystal window only if a saved stamp
        // is at least 40 time units old.
        if (firstRunCheckMovieReward == false)
        {
            firstRunCheckMovieReward = true;
            dougaGetWindowStart(false);
        }
        }

    void wallBackObjOn() {
        wallBackObj.SetActive(true);
        wallBackObjClosePoint++;
    }

    void wallBackObjClosePointRemove() {
        wallBackObjClosePoint--;
        // Clamping to zero keeps extra removals from leaving the count negative.
        if (wallBackObjClosePoint <= 0) {
            wallBackObj.SetActive(false);
            wallBackObjClosePoint = 0;
        }
    }


    //宝箱ウィンドウプレゼント箱
    public void onTakarabakoWindow(ItemParame item, Sprite ico) {
        // WithTakarabakoWindowClose is passed as the close callback, so every treasure close
        // reaches the review counter.
        takarabakoWindow.onTakarabakoWindow(item, ico, WithTakarabakoWindowClose);

    }

    void WithTakarabakoWindowClose() {
        konoKidouDenoTakarabakoGetCloseTimes++;

        // Example: an item ID type sum of 2000 gives 9 + 3 = 12, so the review prompt is
        // considered on the 12th close and on every 23rd close, and it opens only if the window's
        // review flag is set and resetTimes is at least 3.
        int good = 9 + (int)(ItemFuncExtends.inst.getItemIDTypeSum() * 0.0015f);
        if (konoKidouDenoTakarabakoGetCloseTimes == good || konoKidouDenoTakarabakoGetCloseTimes % 23 == 0) {
            if (konoKidouDenoTakarabakoGetCloseTimes > 5) {
                if (takarabakoWindow.isReviewOpen_ItemGetWindowClose && DataVFennozo81Wrapper.resetTimes >= 3) {
                    optionMana.snsFuncC.rebyuOuenOpen();
                }
            }
        }
    }


    //金箱の処理
    public void onGoldTakarabakoWindow(int floor, int boxLV) {
        MainGameUI.CloseBotMainListWindow();
        // The backdrop raised here is released in goldTakarabakoWindowClose.
        wallBackObjOn();

        mainParaMana.mainC.kuestMana.ForceCloseKuestWindow();
        goldTakarabakoWindow.setStart(floor, boxLV);
    }

    public void goldTakarabakoWindowClose(int boxLV) {
        AudioMana.ok();
        
        // Only levels 1 and 2 update the left-top box buttons; any other level just plays the
        // sound and releases the backdrop.
        if (boxLV == 1) {
            mainGaUIC.leftTopButtonUIMana.BoxGoldLV1_ONOFFCheck();
        } else if (boxLV == 2) {
            mainGaUIC.leftTopButtonUIMana.BoxGlodLV2Close_FromWindowUIMana();
            mainGaUIC.leftTopButtonUIMana.BoxGoldLV2_ONOFFCheck();
        }

        wallBackObjClosePointRemove();
    }



    public void dougaWindowStart() {
        dougaAdKakuninWindow.Open();
    }

    public void ParentDougaGetWindowStart(bool save) {
        // A stamp is written only when none is stored (<= 0), so repeat calls keep the earliest
        // one; the time is cast to int and made non-negative.
        if (DataVFennozo81Wrapper.dougaGetMati <= 0) {//初回データ
            int no = (int)GALBETIATime.getNowTime();
            if (no < 0) {
                no *= -1;
            }
            DataVFennozo81Wrapper.dougaGetMati = no;
        }

        if (save) {
            DataVFennozo81.inst.SAVE();
        }
    }

    public void ParentDougaSippai() {
        // Clearing the stamp makes dougaGetWindowStart return false until a new stamp is recorded.
        DataVFennozo81Wrapper.dougaGetMati = 0;
        DataVFennozo81.inst.SAVE();
    }

    public bool dougaGetWindowStart(bool directSaiseiComp) {
        // Returns true only when it opens the window; with no stamp, or with the previous window
        // still active, nothing happens.
        if (DataVFennozo81Wrapper.dougaGetMati <= 0) {

            return false;
        }

        //すでに起動中
        if (dougaGetWindow != null && dougaGetWindow.randID == dougaGetWindowID && dougaGetWindow.gameObject.activeInHierarchy) {
            return false;
        }

        int no = (int)GALBETIATime.getNowTime();
        if (no < 0) {
            no *= -1;
        }

        // Example: stamp 1000 and now 1030 gives ms 30, under 40, so it waits unless
        // directSaiseiComp is true.
        int ms = no - DataVFennozo81Wrapper.dougaGetMati;
        if (ms < 40 && directSaiseiComp == false) {//まだすこし時間が必要
            return false;
        }

        // If parameter 55 is below 1, the roll is skipped and the player gets exactly one crystal
        // and no items.
        float liveValue = mainParaMana.kakeraParaMana.getPara(55);
        // Example: liveValue 150 gives js 0.5, so xra = 0.25·r1 + 0.5·r2 stays in [0, 0.75];
        // values below 100 make js negative and pull the rolls down.
        float js = liveValue * 0.01f - 1;//-1

        int getcry = 1;
        int getitem = 0;
        if (liveValue >= 1) {
            float xra = js * UnityEngine.Random.value * 0.5f + 0.5f * UnityEngine.Random.value;
            float itra = js * UnityEngine.Random.value * 0.8f + 0.2f * UnityEngine.Random.value;
            // Crystals start at 2, gain one above 0.3 and one above 0.7, then random cuts bring 3
            // or more down to 2 (25%) and 4 down to 3 (20%).
            getcry++;
            if (xra > 0.3f) {
                getcry++;
            }
            if (xra > 0.7f) {
                getcry++;
            }
            if (getcry > 2 && UnityEngine.Random.value < 0.25f) {
                getcry = 2;
            }
            if (getcry > 3 && UnityEngine.Random.value < 0.2f) {
                getcry = 3;
            }
            if (getcry > 4) {
                getcry = 4;
            }


            // Items: a 5% bonus, plus one each for itra above 0.5 and above 0.95, then random
            // cuts; the result is 0 to 3.
            if (UnityEngine.Random.value < 0.05f) {
                getitem++;
            }
            if (itra > 0.5f) {
                getitem++;
            }
            if (itra > 0.95f) {
                getitem++;
            }
            if (getitem > 1 && UnityEngine.Random.value < 0.25f) {
                getitem = 1;
            }
            if (getitem > 2 && UnityEngine.Random.value < 0.5f) {
                getitem = 2;
            }
            if (getitem > 3) {
                getitem = 3;
            }
        }

        // The stamp is cleared before the window is shown, so one stamp pays out only once.
        DataVFennozo81Wrapper.dougaGetMati = 0;

        MainGameUI.CloseBotMainListWindow();

        mainParaMana.mainC.kuestMana.ForceCloseKuestWindow();

        

        string gg = L.g("クリスタル獲得！");
        string em = string.Empty;

        // getcry is at least 2 whenever liveValue >= 1, so the else branch is the low-parameter
        // case with a single crystal.
        if (getcry >= 2) {
            em = L.gTMP("以下を獲得しました");
            string dsh =string.Empty;
            dsh += " <sprite=\"GALBETIAEmoji\" index=4> x " + getcry;
            if (getitem != 0) {
                dsh += "\n <sprite=\"GALBETIAEmoji\" index=6> x " + getitem;
            }
            em += "\n" + dsh;

            // Rewards are granted when the window opens; its close action only plays the crystal
            // animation.
            mainParaMana.addCrP(getcry);
            if (getitem >= 1) {
                mainParaMana.GetBoxRed_SiteiTimes(getitem);
            }
        } else {
            em = L.g("クリスタルを獲得しました！");
            mainParaMana.addCrP(1);
        }



        string ok = L.gTMP("閉じる");

        CommonPopWindow com = OverloadWindowMana.inst.ComMesageButton1(gg, em, ok, () => {
            if (getcry >= 2) {
                blueSuisyouAnime.AnimeOn(getcry, getitem);
            }
        });//動画完了
        com.SetWH(540, 360);
        com.SetIco(44, 44, IcoGraMana.inst.icoDougaGetWindow);
        com.SetLineSpacing(0);
        dougaGetWindow = com;
        dougaGetWindowID = com.randID;

        return true;
    }





    //コイン獲得プレゼント箱
    public void houtiCoinKakutokuWindow(BigDoubleGALBETIA getCoin,string errorStr="") {

        //タイムランキングプレイ中の場合には開けない
        if (mainParaMana.timeRankingMana.getPlayNowTimeRanking()) {
            // While a time ranking is being played, neither the window nor the amount is set.
            return;
        }

        //すでに起動中
        if (houtiCoinGetWindow != null && houtiCoinGetWindow.randID == houtiCoinGetWindowID && houtiCoinGetWindow.gameObject.activeInHierarchy) {
            // The active coin window is force closed before the stored amount is overwritten.
            houtiCoinGetWindow.ForceClose();
        }




        getHoutiCoinOnWindowClose.set(getCoin);


        MainGameUI.CloseBotMainListWindow();

        mainParaMana.mainC.kuestMana.ForceCloseKuestWindow();

      

        string gg = L.g("コイン獲得！");
        string em = L.g("[0]コインを獲得しました！");
        em = em.Replace("[0]", L.Tani(getCoin));



        // A non-empty errorStr is appended to the message, relabels the button "close" and makes
        // the window 40 units taller.
        string derre = em + errorStr;

        string ok = L.gTMP("獲得");
        if (errorStr != string.Empty) {
            ok = L.gTMP("閉じる");
        }

        CommonPopWindow com = OverloadWindowMana.inst.ComMesageButton1(gg, derre, ok, houtiCoinWindowClose);
        com.SetWH(540, 320 + (errorStr != string.Empty ? 40 : 0));
        com.SetTextSize(26);
        com.SetIco(56, 56, IcoGraMana.inst.icoHoutiCoinWindow);
        houtiCoinGetWindow = com;
        houtiCoinGetWindowID = com.randID;

    }

    public void houtiCoinWindowKyouseiClose() {
        // The amount is zeroed before the force close, so closing this way gives no coins.
        getHoutiCoinOnWindowClose.set(0);
        if (houtiCoinGetWindow != null && houtiCoinGetWindow.randID == houtiCoinGetWindowID && houtiCoinGetWindow.gameObject.activeInHierarchy) {
            houtiCoinGetWindow.ForceClose();
        }
    }


    //コイン獲得プレゼント箱から手動で閉じる
    void houtiCoinWindowClose() {
        // Pays only a positive amount, then drops the window reference and zeroes the amount.
        if (getHoutiCoinOnWindowClose > 0) {
            mainParaMana.addCoinP(getHoutiCoinOnWindowClose);
        }

        houtiCoinGetWindow = null;
        getHoutiCoinOnWindowClose.set(0);
    }







    //ログインボーナス
    public void roguinBounasuKakutokuWindowStart(int day, bool uketorizumi = false, bool noNet = false) {
        // noNet takes priority, then unclaimed (plus or normal bonus), then already claimed; only
        // the two normal windows get the close callback that starts native ads.
        if (noNet) {
            mainParaMana.loginBonusMana.NormalRoguinBonusNoNetWinStart();
        } else if (uketorizumi == false) {
            if (mainParaMana.loginBonusMana.IsPlusBonus()) {
                mainParaMana.loginBonusMana.PlusLoginBonusWinStart(day);
            } else {
                mainParaMana.loginBonusMana.NormalRoguinBonusGetWinStart(day, roguinBounasuKakutokuWindowClose);
            }
        } else {
            mainParaMana.loginBonusMana.NormalRoguinBonusNoGetWinStart(roguinBounasuKakutokuWindowClose);
        }

        MainGameUI.CloseBotMainListWindow();

    }

    void roguinBounasuKakutokuWindowClose() {

        adsMana.nativeAdManaC.adStartOn();

    }


    //場面広告
    public void onInterAdBeforeWinStart(UnityAction func1) {
        string ao111 = L.g("広告を再生しま");
        string yess = L.gTMP("はい");

        // The action is stored so onInterAdBeforeWinB1, the button handler, can run it later.
        onInterAdBeforFunc1 = func1;

        CommonPopWindow com = OverloadWindowMana.inst.ComMesageButton1(string.Empty, ao111, yess, onInterAdBeforeWinB1);
        com.SetIco(56, 56, IcoGraMana.inst.icoOnInterAdBeforWindow);
        com.SetWH(540, 380);
        AndroidEscapeFunc.SetFuncNull(com.gameObject);
        MainGameUI.CloseBotMainListWindow();
    }
    public void onInterAdBeforeWinB1() {
        onInterAdBeforFunc1();
    }






    //インターネット接続がない時に警告する
    public bool notNetWarning(bool offNet, bool syousaiNet) {
        // syousaiNet only prints a hint to use notNetWarning_syousai; the result is unchanged.
        if (syousaiNet) {
            print("notNetWarning_syousaiを使え");
        }

        // Returns true and shows the warning when offNet forces it or the device reports no
        // reachability.
        if (offNet || Application.internetReachability == NetworkReachability.NotReachable) {
            OpenNotNetWarningWindow();
            return true;
        }
        return false;

    }
    //インターネット接続がない時に警告する
    public void notNetWarning_syousai(notNetWarning_syousai_func func) {
        tbFunc = func;

        // On Android an unreachable state triggers a network time query whose result arrives at
        // notNetWarning_syousai_OnNetTime; other platforms are treated as offline right away with
        // mode 0.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            if (Application.platform == RuntimePlatform.Android) {
                mainParaMana.getTIMEC.StartFunc(notNetWarning_syousai_OnNetTime);
            } else {
                notNetWarning_syousai_OnNetTime(0, 0);
            }
        } else {
            tbFunc(1);
            tbFunc = null;
        }
    }

    void notNetWarning_syousai_OnNetTime(int mode, double time) {
        // Mode 0 shows the warning and reports 0; any other mode reports 1 with no warning.
        if (mode == 0) {
            OpenNotNetWarningWindow();
            tbFunc(0);
            tbFunc = null;
        } else {//ネットの情報取得
            tbFunc(1);
            tbFunc = null;
        }
    }

    void OpenNotNetWarningWindow() {
        string kkk = L.g("エラー");
        string mmm = L.g("インターネットに接続して");
        string ok = L.gTMP("閉じる");
        CommonPopWindow com = OverloadWindowMana.inst.ComMesageButton1(kkk, mmm, ok, null);
        com.SetWH(600, 380);
    }






    //メッセージ用ウィンドウ
    public void onMessegeWindow(int id,int hyouziTimes,string setimeiStr,string yesStr,string noStr,string url="0") {
        if (neMeTimes == null) {
            neMeTimes = ES2Load.LoadDictInt("neMeTimesL");
        }

        // Example: with hyouziTimes 3 the message shows while its count is 0, 1 or 2 and never
        // after the third showing.
        if (neMeTimes.ContainsKey(id) == false || neMeTimes[id] < hyouziTimes) {
            // "0" and "1" are codes for the localized yes and close labels; a noStr of "0" means
            // no second button.
            if (yesStr == "0") {
                yesStr = L.g("はい");
            } else if (yesStr == "1") {
                yesStr = L.g("閉じる");
            }

            if (noStr == "1") {
                noStr = L.g("閉じる");
            }
            


            // The count is raised and saved before the window opens, so it counts as shown even if
            // never answered.
            if (neMeTimes.ContainsKey(id)) {
                neMeTimes[id]++;
            } else {
                neMeTimes.Add(id, 1);
            }
            ES2Load.Save(neMeTimes, "neMeTimesL");

            messageURL = url;

            // An empty url or the default "0" leaves the yes button without a link handler.
            if (messageURL != string.Empty && messageURL != "0") {
                if (noStr == "0") {
                    massageWindowC.setStart(setimeiStr, yesStr, onMessageURL);
                } else {
                    massageWindowC.setStart(setimeiStr, yesStr, noStr, onMessageURL);
                }
            } else {
                if (noStr == "0") {
                    massageWindowC.setStart(setimeiStr, yesStr, null);
                } else {
                    massageWindowC.setStart(setimeiStr, yesStr, noStr, null);
                }
            }


            

            MainGameUI.CloseBotMainListWindow();//宝箱・スキル開花ウィンドウを閉じる
            // The backdrop is released by onMessageURL, messegeWindowClose or messegeWindowNo.
            wallBackObjOn();
        }
    }

    public void onMessageURL() {
        // An empty link after unescaping skips opening but still hides the window and releases the
        // backdrop.
        messageURL = WWW.UnEscapeURL(messageURL);
        if (messageURL != string.Empty) {
            Application.OpenURL(messageURL);
        }

        massageWindowC.gameObject.SetActive(false);
        wallBackObjClosePointRemove();
    }

    //メッセージ用ウィンドウ
    public void onMessegeWindow(string setimeiStr, string yesStr) {
        // This overload neither counts showings nor raises the backdrop.
        massageWindowC.setStart(setimeiStr, yesStr, null);
        MainGameUI.CloseBotMainListWindow();//宝箱・スキル開花ウィンドウを閉じる
    }

    public void messegeWindowClose() {
        AudioMana.ok();

        // The backdrop is released only when the window's yes handler returns true.
        if (massageWindowC.onYesFunc()) {
            wallBackObjClosePointRemove();
        }
    }

    public void messegeWindowNo() {
        AudioMana.ok();

        if (massageWindowC.onNoFunc()) {
            wallBackObjClosePointRemove();
        }
    }



    public void onZitouHuinOption() {
        MainGameUI.CloseBotMainListWindow();
        // The backdrop raised here is released by autoHuinOptionClose, or by the Update sweep once
        // the window is hidden.
        wallBackObjOn();
        autoHuinOpWindowC.Open();
    }

    public void autoHuinOptionClose() {
        wallBackObjClosePointRemove();
    }


}
