/*
 * Picks one banner network per run and starts rewarded videos through MovieReward_GALBETIAMana.
 * SetServerInfo supplies remote weights and SetTablet supplies the device kind. Once both are set,
 * or after about 10 seconds of capped frame time, Update waits 3 more seconds and calls
 * SelectBanner. SelectBanner draws a weighted random number and destroys the unused banner
 * objects. The first instance becomes the static inst, survives scene loads and passes two of the
 * disable flags on to their managers in Awake.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using UnityEngine.Events;

public class AdsMana : MonoBehaviour
{
    public static AdsMana inst = null;

    public bool Disabled_AdmobBanner;
    public bool Disabled_NendBanner;
    public bool Disabled_ADF;

    public MainParameMana mainParaMana;
    public MainGame mainC;

    public NativeAdMana nativeAdManaC;
    public GoogleAdsMana_Google_GALBETIA googleAdsC;
    public NendAdBanner appbankanerC;
    public NendAdBanner nendBanerC;
    public ADFMana_GALBETIA adfMana_TTKC;


    #region server管理
    //リモート設定
    int baGogl;
    /// <summary>
    /// Selection weights for AdMob, the appbankanerC banner and the nendBanerC banner; SelectBanner
    /// sums all three.
    /// </summary>
    int baApbn = 0;
    int baNend = 0;
    //ニフツクラウドからbaApbnとbaNendはserverManaがセットする

    bool isSetServerInfo;


    float loadTime;

    public void SetServerInfo(
        int baGogl = 10,
        int baApbn = 10,
        int baNend = 10,

        int dougaADF = 10,//動画
        int dougaAdmob = 10
        )
    {
        this.baGogl = baGogl;
        // Outside a Japanese system language both Nend weights become 0, so whenever baGogl is
        // positive every draw falls in the AdMob range.
        if (Application.systemLanguage != SystemLanguage.Japanese)
        {
            baApbn = 0;
            baNend = 0;
        }
        this.baApbn = baApbn;
        this.baNend = baNend;

        // The video weights are stored statically in MovieReward_GALBETIAMana and decide the
        // preferred video network.
        MovieReward_GALBETIAMana.SetServerInfo(dougaADF, dougaAdmob);

        isSetServerInfo = true;
    }
    bool isSetTablet;

    bool banaerGoogleKyousei;

    public void SetTablet(string s)
    {
        // Only the exact string "tb" forces the AdMob banner. Any call, whatever its value, counts
        // as the device kind being known.
        if (s == "tb")
        {
            banaerGoogleKyousei = true;
        }
        isSetTablet = true;
    }
    #endregion

    //動画広告

    public void dougaStart()
    {
        // The callbacks are, in order: play start, failed or not played, closed with reward,
        // closed without reward. The reward case opens the reward window with directSaiseiComp
        // true. Closing without reward shares the failure handler.
        MovieReward_GALBETIAMana.Show(() =>
        {
            mainC.windowUIMana.ParentDougaGetWindowStart(true);
        }
        , () =>
        {
            //動画失敗
            mainC.windowUIMana.ParentDougaSippai();
        }
        , () =>
        {
            mainC.windowUIMana.dougaGetWindowStart(true);
        }
        , () =>
        {
            mainC.windowUIMana.ParentDougaSippai();
        }
        );
    }

    public bool dougaHousyu(bool directSaiseiComp)
    {
        return mainC.windowUIMana.dougaGetWindowStart(directSaiseiComp);
    }

    void SelectBanner()
    {
        //バナーを選ぶ
        if (isSelectBanner)
        {
            return;
        }

        // With weights 10, 10 and 10, un is 0..29: 0-9 picks AdMob, 10-19 appbankanerC and 20-29
        // nendBanerC.
        int allace = baGogl + baApbn + baNend;
        int un = Random.Range(0, allace);

        // && binds tighter than ||, so AdMob is also chosen whenever Disabled_NendBanner is set or
        // SystemData.IsIphoneX returns true, even with Disabled_AdmobBanner set. In that case
        // StartBanner returns early on its own flag.
        if (
            ((un < baGogl) || banaerGoogleKyousei)
            && !Disabled_AdmobBanner
            || Disabled_NendBanner
            || SystemData.IsIphoneX()
            )
        {
            googleAdsC.StartBanner();
            Destroy(appbankanerC.gameObject);
            Destroy(nendBanerC.gameObject);
        }
        else if (un < baGogl + baApbn)
        {
            if (!Disabled_NendBanner)
            {
                appbankanerC.gameObject.SetActive(true);
            }
            else
            {
                Destroy(appbankanerC.gameObject);
            }
            Destroy(nendBanerC.gameObject);
            // After a Nend banner is chosen, the game UI adjusts its layout through chNendAspect.
            // The AdMob path does this later through chAdmobAspect, once its banner has loaded.
            mainC.mainGameUIC.chNendAspect();
        }
        else
        {
            if (!Disabled_NendBanner)
            {
                nendBanerC.gameObject.SetActive(true);
            }
            else
            {
                Destroy(nendBanerC.gameObject);
            }
            Destroy(appbankanerC.gameObject);
            mainC.mainGameUIC.chNendAspect();
        }
        // Once this is set, Update skips its whole block, so selection happens a single time, and
        // adRerode starts acting.
        isSelectBanner = true;

    }

    void Awake()
    {
        // Only the first instance registers and forwards the flags; a later duplicate is neither
        // stored nor destroyed here.
        if (inst == null)
        {
            inst = this;
            DontDestroyOnLoad(gameObject);
            if (Disabled_AdmobBanner)
            {
                googleAdsC.Disabled_AdmobBanner_ON();
            }
            if (Disabled_ADF)
            {
                adfMana_TTKC.Disabled_ADF_ON();
            }
        }
    }

    bool isSelectBanner;

    float initTimer;

    bool startOn;
    // Use this for initialization
    void Start ()
    {
        //バナー広告関連
        if (Disabled_NendBanner)
        {
        }
        if (Disabled_AdmobBanner)
        {
        }
        if (Disabled_ADF)
        {
        }
    }
	
    public void adRerode()//広告再生処理を再開させる
    {
        if(!isSelectBanner)
        {
            return;
        }
        // Resume is only sent to a Nend banner still active in the hierarchy, and only under the
        // Japanese system language that keeps the Nend weights nonzero.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            if (appbankanerC != null && appbankanerC.gameObject.activeInHierarchy)
            {
                appbankanerC.Resume();
            }
            else if (nendBanerC != null && nendBanerC.gameObject.activeInHierarchy)
            {
                nendBanerC.Resume();
            }
        }
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus)
        {
            //ポーズ状態に入る iOSのホームボタンを押したとき
        }
        else
        {
            //ポーズ状態から安定した再生状態へ iOSのアプリケーションをクリックした時にも呼びだされる
            adRerode();
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if(!isSelectBanner)
        { 
            if(!startOn)
            {
                float dtime = Time.deltaTime;
                // Frame time is capped at 0.2 s, so a single long frame advances the 10-second
                // wait by at most 0.2 s.
                if (dtime > 0.2f)
                {
                    dtime = 0.2f;
                }
                loadTime += dtime;
                if (loadTime > 10)
                {
                    startOn = true;
                }
                //次の条件を満たすか起動して10秒たつと起動　
                if (isSetServerInfo && isSetTablet)
                {
                    startOn = true;
                }
            }
            if(startOn)
            {
                // The 3-second delay uses uncapped frame time.
                initTimer += Time.deltaTime;
                if (initTimer > 3)
                {
                    SelectBanner();
                }
            }
        }
     }
}
