/*
 * Decides when interstitial ads may appear, and which source shows them. notInterTime is a
 * countdown in seconds. It is set in Start from language, a stored setting and the number of
 * rewarded movies watched in the last 24 hours. Each frame it runs down at the rate timeBairitu;
 * an interstitial is allowed once it goes below zero (below 45 for the login bonus). Game events
 * such as closing options, entering a new dungeon, the login bonus, resuming the app or a long
 * idle gap call showInter. showInter picks a ready source by mode and opens a pre-ad window. When
 * that window finishes, func shows the ad and restarts the countdown through
 * setNotInterTime_adAfter. Nothing in Update runs until 120 seconds pass or setBaseInter is
 * called.
 */
using UnityEngine;

public class AdsInterMana : MonoBehaviour {

    
    /// <summary>
    /// Static handle set in Awake; ADFManager reads it to lengthen the countdown.
    /// </summary>
    public static AdsInterMana inst = null;	//自分自身
    void Awake()
    {
        inst = this;
    }

    public MovieADManager moveAdMana;
    public GoogleAdsMana_GALBETIA googleAdsC;
    public ADFMana_GALBETIA adfMana_TTKC;

    private float googleInterLoadTime = 0f;
    private float nendInterLoadTime = 0f;

    /// <summary>
    /// Chooses the interstitial source: 0 movie only, 1 Google only, 2 nend only, 3 movie then
    /// Google, 4 like 3 but also loads nend. setBaseInter overwrites it.
    /// </summary>
    private int mode = 3;       //0が動画 1がAdmob 2がnend 3が両方 4が両方+nend
    /// <summary>
    /// Multiplier on the countdown speed; setAddTimeBairitu sets it from a percentage.
    /// </summary>
    private float timeBairitu = 1f;

    public void Start()
    {
        // Example: Japanese, stored setting not above 1, and three movie views in the last 24
        // hours gives 390 + (3*60+180) + 90 = 840 s before the first interstitial.
        notInterTime = 390f;

        if (Application.systemLanguage != SystemLanguage.Japanese)
        {
            notInterTime = 270f;
        }

        int adomde = (int)DataVFennozo81Wrapper.inst.getPto15(12);
        if (adomde > 1)
        {
            notInterTime = 540f;
        }

        // Count of rewarded views in the last 24 hours; each one delays interstitials further.
        float movieTimes = moveAdMana.getMovieAdTimeStanpList().Count;
        if (movieTimes == 0f)
        {
            // With no views the base is cut to three quarters, so 390 becomes 292.5.
            notInterTime *= 0.75f;
        }

        // Capped at 25, so at most 25*60 = 1500 s comes from views.
        if (movieTimes > 25f)
        {
            movieTimes = 25f;
        }

        if (movieTimes > 0f)
        {
            notInterTime += (movieTimes * 60f * 1f) + 180f;
        }

        if (movieTimes > 2f)
        {
            notInterTime += 90f;
        }

        if (movieTimes > 5f)
        {
            notInterTime += 45f;
        }

        if (movieTimes > 10f)
        {
            notInterTime += 45f;
        }
    }

    /// <summary>
    /// Seconds left before an interstitial may show. The 999 here is replaced in Start.
    /// </summary>
    private float notInterTime = 999f;
    private float notTouchTime = 0f;
    /// <summary>
    /// Longest gap between taps seen so far; on a tap, 600 s or more triggers an interstitial.
    /// </summary>
    private float notTouchTimeMax = 0f;

    private float aaa;
    void Update()
    {
        if (initOk == false)
        {
            initTime += Time.deltaTime;
            // If setBaseInter is never called, the code waits 120 s after start before any loading
            // or counting begins.
            if (initTime > 120f)
            {
                initOk = true;
            }
        }

        if (initOk == false)
        {
            return;
        }

        if (mode == 3 || mode == 1 || mode == 4)
        {
            // A negative value marks the load as done, so the Google interstitial is requested at
            // most once, 24 s after initialisation.
            if (googleInterLoadTime >= 0f)
            {
                googleInterLoadTime += Time.deltaTime;
                if (googleInterLoadTime >= 24f)
                {
                    if (googleAdsC.getIsInterReady() == false)
                    {
                        googleAdsC.onInterLoad();
                    }

                    // Marked done even when the ad was already ready, so no later reload happens
                    // here.
                    googleInterLoadTime = -1f;
                }
            }
        }

        if (mode == 4 || mode == 2)
        {
            if (nendInterLoadTime >= 0f)
            {
                nendInterLoadTime += Time.deltaTime;
                // The nend load runs once, 36 s after initialisation, only in modes 2 and 4.
                if (nendInterLoadTime >= 36f)
                {
                    loadNendInter();
                    nendInterLoadTime = -1f;
                }
            }
        }

        notInterTime -= Time.deltaTime * timeBairitu;
        notTouchTime += Time.deltaTime;

        // This idle path does not check notInterTime; it depends only on the longest idle gap.
        if (Input.GetMouseButtonDown(0) == true)
        {
            if (notTouchTimeMax < notTouchTime)
            {
                notTouchTimeMax = notTouchTime;
            }
            notTouchTime = 0f;

            if (notTouchTimeMax >= 600f)
            {
                if (showInter() == true)
                {
                    // Cleared only when an ad actually opened, so later taps keep retrying while
                    // nothing is ready.
                    notTouchTimeMax = 0f;
                }
            }
        }
    }

    public MainGame mainC;

    /// <summary>
    /// Can only lengthen the countdown and never shortens it.
    /// </summary>
    public void setNotItnerTime(float setTime)
    {
        if (notInterTime < setTime)
        {
            notInterTime = setTime;
        }
    }

    public void setNotInterTime_adBefore()
    {
        // Holds interstitials back while the pre-ad window is open; func replaces this value when
        // the window finishes.
        notInterTime = 999f;
    }

    /// <summary>
    /// How many times the post-ad countdown has been set; later calls add more delay.
    /// </summary>
    private int adAfterFuncTimes = 0;
    public void setNotInterTime_adAfter()
    {
        // Example, third call (adAfterFuncTimes 2), Japanese, no views: 360 + 150 (even count) +
        // 2*30 = 570 s.
        notInterTime = 360f;

        if (Application.systemLanguage != SystemLanguage.Japanese)
        {
            notInterTime = 270f;
        }

        float movieTimes = moveAdMana.getMovieAdTimeStanpList().Count;
        if (movieTimes > 25f)
        {
            movieTimes = 25f;
        }

        if (movieTimes > 0f)
        {
            // Same view scaling as Start, but with 150 in place of 180.
            notInterTime += (movieTimes * 60f * 1f) + 150f;
        }

        if (movieTimes > 2f)
        {
            notInterTime += 90f;
        }

        if (movieTimes > 5f)
        {
            notInterTime += 45f;
        }

        if (movieTimes > 10f)
        {
            notInterTime += 45f;
        }

        if (adAfterFuncTimes >= 1)
        {
            if (adAfterFuncTimes % 2 == 0)
            {
                notInterTime += 150f;
            }
        }
        else if (adAfterFuncTimes == 0)
        {
            // Only the very first call adds 300 s; after that, every even count adds 150.
            notInterTime += 300f;
        }

        float adafti = adAfterFuncTimes;

        if (adafti > 10f)
        {
            adafti = 10f;
        }

        // The count is capped at 10, giving up to 300 s, and that amount is doubled from the fifth
        // call on.
        notInterTime += (adafti * 30f);

        if (adafti >= 5f)
        {
            notInterTime += (adafti * 30f);
        }


        adAfterFuncTimes++;

    }

    /// <summary>
    /// The parameter shadows the field, so the field is written through this.mode. Calling it also
    /// ends the 120 s initial wait at once.
    /// </summary>
    public void setBaseInter(int mode = 3)
    {
        //国外ならnendはしない
        if (Application.systemLanguage != SystemLanguage.Japanese)
        {
            // Outside Japanese system language, the nend modes 2 and 4 become mode 3.
            if (mode == 2)
            {
                mode = 3;
            }

            if (mode == 4)
            {
                mode = 3;
            }
        }

        //2,1は無しなら変更
        if (mode == 1 || mode == 2)
        {
            // Modes 1 and 2 also fall back to 3 whenever onNotLoadInter returns true.
            if (adfMana_TTKC.onNotLoadInter() == true)
            {
                mode = 3;
            }
        }

        this.mode = mode;
        initOk = true;
    }

    public void setAddTimeBairitu(int num = 100)
    {
        // Percent to multiplier: 100 gives 1.0, 50 makes the countdown run at half speed.
        timeBairitu = num * 0.01f;
    }

    private int show_listCloseCount = 0;
    public bool show_listClose(int listNum)
    {
        return false;
    }

    public void show_takarabakoWindowClose()
    {
    }

    public void show_dougaWindowClose()
    {
    }


    private int show_optionCloseTimes = 0;
    public void show_optionClose(int optionLastPage)
    {
        // The close counter grows only while the countdown has expired, so closes made earlier do
        // not count.
        if (notInterTime < 0f)
        {
            show_optionCloseTimes++;
            if (show_optionCloseTimes >= 2)
            {
                // Only odd counts from 3 on (the 3rd, 5th, 7th... close after expiry) can show an
                // ad. Skipped ones still use up their count.
                if ((show_optionCloseTimes % 2) == 1)
                {
                    // Option pages 4 and 5 never trigger an interstitial.
                    if (optionLastPage != 4)
                    {
                        if (optionLastPage != 5)
                        {
                            int zkm17 = mainC.zikkouSkillManeC.getSkillMode(2);
                            int zkm18 = mainC.zikkouSkillManeC.getSkillMode(3);
                            // Skill modes 1 or 4 in slots 0–3 block the ad.
                            if (zkm17 == 1 || zkm17 == 4 || zkm18 == 1 || zkm18 == 4)
                            {
                            }
                            else
                            {
                                int zkm29 = mainC.zikkouSkillManeC.getSkillMode(0);
                                int zkm30 = mainC.zikkouSkillManeC.getSkillMode(1);
                                if (zkm29 == 1 || zkm29 == 4 || zkm30 == 1 || zkm30 == 4)
                                {
                                }
                                else
                                {
                                    showInter();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void show_newDungeon()
    {

        if (notInterTime < 0f)
        {
            // Example, Japanese: 6 qualifies (6 % 3 == 0) and 5 does not; outside Japanese, 22
            // qualifies through % 2.
            int resetTimes = DataVFennozo81Wrapper.resetTimes;
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                if (resetTimes >= 5)
                {
                    if (resetTimes % 3 == 0 || resetTimes % 7 == 0 || resetTimes % 22 == 0)
                    {
                        // Even on a qualifying count, there is a 5% chance of no ad.
                        if (Random.value < 0.95f)
                        {
                            showInter();
                        }
                    }
                }
            }
            else
            {
                if (resetTimes >= 5)
                {
                    if (resetTimes % 2 == 0 || resetTimes % 11 == 0)
                    {
                        if (Random.value < 0.95f)
                        {
                            showInter();
                        }
                    }
                }
            }
        }
    }

    public void show_roguinBounus()
    {
        // The threshold here is 45 s rather than zero, so the login bonus can show an ad slightly
        // before the countdown ends.
        if (notInterTime < 45f)
        {
            // Players with bestFloor below 38 never get this ad.
            if (mainC.myMana.bestFloor < 38)
            {
                return;
            }

            int zkm17 = mainC.zikkouSkillManeC.getSkillMode(2);
            int zkm18 = mainC.zikkouSkillManeC.getSkillMode(3);
            if (zkm17 == 1 || zkm17 == 4 || zkm18 == 1 || zkm18 == 4)
            {
                return;
            }

            int zkm29 = mainC.zikkouSkillManeC.getSkillMode(0);
            int zkm30 = mainC.zikkouSkillManeC.getSkillMode(1);
            if (zkm29 == 1 || zkm29 == 4 || zkm30 == 1 || zkm30 == 4)
            {
                return;
            }

            // 80% chance once every other check passes.
            if (Random.value < 0.80f)
            {
                showInter();
            }
        }
    }

    double backTime = -1;
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            // Stores the pause moment so that resuming can measure time spent away.
            backTime = GALBETIATime.getNowTime();
        }
        else
        {
            if (notInterTime < 0f)
            {
                double nowTime = GALBETIATime.getNowTime();
                double gap = nowTime - backTime;
                // Only a gap longer than 360 s, and then only with 50% chance, tries an
                // interstitial.
                if (gap > 360d)
                {
                    if (Random.value < 0.50f)
                    {
                        showInterEasyScene();
                    }
                }
            }
        }
    }

    private bool showInterEasyScene()
    {
        // In mode 4 with Japanese language, nend is opened directly without a readiness check.
        if (mode == 4)
        {
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                startWindow(2);
                setNotInterTime_adBefore();
                return true;
            }
        }
        return showInter();
    }

    /// <summary>
    /// Returns true only when a pre-ad window was started; on false the countdown is left as it
    /// was, so the next trigger can try again.
    /// </summary>
    private bool showInter()
    {
        if (mode == 3 || mode == 4)
        {
            // Modes 3 and 4 prefer the movie interstitial and fall back to Google when it is not
            // ready.
            if (ADFInterMovieMana.inst != null)
            {
                if (ADFInterMovieMana.inst.getIsReady() == true)
                {
                    startWindow(0);
                    setNotInterTime_adBefore();
                    return true;
                }
            }

            if (googleAdsC.getIsInterReady() == true)
            {
                startWindow(1);
                setNotInterTime_adBefore();
                return true;
            }
        }
        else if (mode == 0)
        {
            if (ADFInterMovieMana.inst != null)
            {
                if (ADFInterMovieMana.inst.getIsReady() == true)
                {
                    startWindow(0);
                    setNotInterTime_adBefore();
                    return true;
                }
            }
        }
        else if (mode == 1)
        {
            if (googleAdsC.getIsInterReady() == true)
            {
                startWindow(1);
                setNotInterTime_adBefore();
                return true;
            }
        }
        else if (mode == 2)
        {
            // Mode 2 does not check readiness and always opens the nend window.
            startWindow(2);
            setNotInterTime_adBefore();
            return true;
        }
        return false;
    }

    private int adnum = -1;
    private void startWindow(int adnum)
    {
        // Stored because the window calls func later without arguments, and func needs to know
        // which source to show.
        this.adnum = adnum;
        winUIMana.onInterAdBeforeWinStart(func);
    }

    public void func()
    {
        SA.Analytics.Google.Manager.Client.SendEventHit("AD", "interstitial", string.Empty, -1, false);
        // adnum 0 only sets a request flag; ADFInterMovieMana plays the movie in a later Update
        // once it is ready.
        if (adnum == 0)
        {
            ADFInterMovieMana.inst.showFunc();
            setNotInterTime_adAfter();
        }
        else if (adnum == 1)
        {
            googleAdsC.onInterShow();
            setNotInterTime_adAfter();
        }
        else if (adnum == 2)
        {
            showNendInter();
            setNotInterTime_adAfter();
        }
    }

    public WindowUIMana winUIMana;

    private void showNendInter()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            NendUnityPlugin.AD.NendAdInterstitial.Instance.Show("YOUR_NEND_SPOT_ID_A");
        }
        else
        {
            NendUnityPlugin.AD.NendAdInterstitial.Instance.Show("YOUR_NEND_SPOT_ID_B");
        }
    }

    private bool loadNendInterFunc = false;
    private void loadNendInter()
    {
        // Once per session: the flag is set even on platforms that load nothing.
        if (loadNendInterFunc == true)
        {
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            NendUnityPlugin.AD.NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY_A", "YOUR_NEND_SPOT_ID_A");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            NendUnityPlugin.AD.NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY_B", "YOUR_NEND_SPOT_ID_B");
        }

        loadNendInterFunc = true;
    }


    //初期機関待機
    private bool initOk = false;
    private float initTime = 0f;
}
