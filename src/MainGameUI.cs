/*
 * Drives the main game screen's UI: it caches sub-managers in Awake, relays coin, floor, count and
 * crystal values to them, and handles game start and reset. Update throttles the bottom-UI refresh
 * and animates keikokuText after setKeikoku shows it. chAdmobAspect turns a saved or given ratio
 * into a vertical offset for the top info panel. When a list window closes, onListClose saves the
 * game and may open the review prompt, counting closes in listCloseTimes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using TMPro;
using DG.Tweening;
using Sirenix.OdinInspector;

public class MainGameUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so the static CloseBotMainListWindow can reach the live instance.
    /// </summary>
    static MainGameUI inst = null;

    public MainGame mainC;
    public MainParameMana mainParaMana;
    EnemyFloorManager enemyFloorMane;
    public KakeraParameMane kakeraParaMana;
    public ParameMane parameMane;
    public WindowUIMana windowUIMana;
    public LeftTopButtonUIMana leftTopButtonUIMana;
    TopInfoUITextMana topInfoUITextMana;
    public TopInfoUIMana _TopInfoUIMana;
    public BottomMainListWindowMana bottomMainListWindowMana;
    public MainBottomUIMana mainBottomUIMana;
    public TextMeshProUGUI keikokuText;
    public Button bottomButton3;
    public Button bottomButton4;
    /// <summary>
    /// Last offset passed to _TopInfoUIMana.ChangePosY; compared so the panel is only moved when
    /// the value changes.
    /// </summary>
    public float tMBUIRTposZureY;

    public static float DownMenuZureY = 0f;

    /// <summary>
    /// Resting position of keikokuText, read from its transform the first time setKeikoku runs
    /// while this is still zero.
    /// </summary>
    Vector3 keikokuBaseV3 = Vector3.zero;

    /// <summary>
    /// Set by any chAdmobAspect call, so Start skips its default call if the offset was already
    /// applied.
    /// </summary>
    bool initChAdmobAspect = false;

    private void Awake()
    {
        inst = this;

        bottomMainListWindowMana.gameObject.SetActive(false);
        // mainC and _TopInfoUIMana are dereferenced here, so both must be assigned before Awake
        // runs.
        enemyFloorMane = mainC.enemyFloorMana;

        topInfoUITextMana = _TopInfoUIMana.topInfoUITextMana;
    }

    void Start()
    {
        if (!initChAdmobAspect)
        {
            chAdmobAspect();
        }

        bottomMainListWindowMana.GameStart();
        keikokuText.enabled = false;
    }

    public void gameStart2()
    {
        leftTopButtonUIMana.BoxRed_ONOFFCheck();
        leftTopButtonUIMana.BoxGoldLV1_ONOFFCheck();
        leftTopButtonUIMana.BoxGoldLV2_ONOFFCheck();

        if (DataVFennozo81Wrapper.resetTimes >= 1)
        {
            leftTopButtonUIMana.TimeLimitRanking_ON();
        }
    }

    public void gameReset()
    {
        // A character is appended before and after the reset steps, in fixed order.
        mainParaMana.errorCheckStr169 += "l";

        bottomMainListWindowMana.GameReset();

        mainParaMana.errorCheckStr169 += "1";

        setBestFloor(DataVFennozo81Wrapper.bestFloor);

        if (DataVFennozo81Wrapper.resetTimes >= 1)
        {
            leftTopButtonUIMana.TimeLimitRanking_ON();
        }

        mainParaMana.errorCheckStr169 += "l";
    }

    public void chNendAspect()
    {
        chAdmobAspect(6.4f);
    }

    private float getDensityDpi()
    {
        try
        {
            AndroidJavaClass javaUtil = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject javaActivity = javaUtil.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject javaDm = new AndroidJavaObject("android.util.DisplayMetrics");
            AndroidJavaObject javaWmg = javaActivity.Call<AndroidJavaObject>("getWindowManager");
            AndroidJavaObject javaDisplay = javaWmg.Call<AndroidJavaObject>("getDefaultDisplay");
            javaDisplay.Call("getMetrics", javaDm);

            return javaDm.Get<float>("density");
        }
        catch
        {
            return 1f;
        }
    }

    /// <summary>
    /// A positive t is stored and saved; otherwise the saved ratio is used. Ratios above 6.4 are
    /// compressed, then clamped to 4..6.8 and mapped linearly, so the offset ranges from 84.8 at 4
    /// down to 10.6 at 6.8. Example: t = 7 becomes 5.12 + 1.4 = 6.52, then (8 - 6.52) / 4 = 0.37,
    /// minus 0.2 = 0.17, times 106 = 18.02.
    /// </summary>
    public void chAdmobAspect(float t = -1f)
    {
        initChAdmobAspect = true;
        if(t > 0f)
        {
            DataVFennozo13.inst.admobAspectRatio = t;
            DataVFennozo13.inst.DelaySAVE();
        }
        else
        {
            t = DataVFennozo13.inst.admobAspectRatio;
        }
        if(t > 6.4f)
        {
            // Continuous at 6.4, since 5.12 + 6.4 * 0.2 = 6.4, so larger ratios move the offset
            // less.
            t = 5.1200004f + t * 0.2f;
        }
        if(t > 6.8f)
        {
            t = 6.8f;
        }
        if(t > 8f)
        {
            t = 8f;
        }
        if(t < 4f)
        {
            t = 4f;
        }
        t = 8f - t;
        t = t / 4f;
        t = t - 0.2f;
        t = t * 106f;
        if(t < 0f)
        {
            t *= 0.75f;
        }
        if(tMBUIRTposZureY != t)
        {
            tMBUIRTposZureY = t;
            _TopInfoUIMana.ChangePosY(tMBUIRTposZureY);
        }
    }

    void Update()
    {
        gameStartTime += Time.deltaTime;
        childUIUpdateTime += Time.deltaTime;
        // Children are refreshed at most every 0.02 s and receive the accumulated time, not one
        // frame's delta.
        if (childUIUpdateTime >= 0.02f)
        {
            mainBottomUIMana.UPD(childUIUpdateTime);
            bottomMainListWindowMana.shopCrystalBonusUIMana.CrystalTextUPD(childUIUpdateTime);
            childUIUpdateTime = 0f;
        }

        if(keikokuOn)
        {
            keikokuTime += Time.deltaTime;
            // Alpha starts at 1 and drops faster over time: at 1 s it is (1 - 0.15 - 0.25) * 0.5 +
            // 0.5 = 0.8, and near 1.45 s it falls under 0.08, hiding the text.
            float keikokuTimeAlpha = (1f - keikokuTime * 0.15f - keikokuTime * keikokuTime * keikokuTime * keikokuTime * keikokuTime * 0.25f) * 0.5f + 0.5f;

            if(keikokuTimeAlpha > 0.08f)
            {
                float keikokuTimeAlphaMini = 1f - keikokuTimeAlpha;
                Vector3 tmpv3 = keikokuBaseV3;
                // The text rises both as it fades and steadily at 30 units per second.
                tmpv3.y += keikokuTimeAlphaMini * 50f + keikokuTime * 30f;

                keikokuText.transform.localPosition = tmpv3;
                // Alpha is written only once below 0.9, so the text stays at the full alpha set by
                // setKeikoku at first.
                if(keikokuTimeAlpha < 0.9f)
                {
                    Color tmpcol = keikokuText.color;
                    tmpcol.a = keikokuTimeAlpha;
                    keikokuText.color = tmpcol;
                }
            }
            else
            {
                keikokuText.enabled = false;
                keikokuOn = false;
            }
        }
    }

    public void setCoin(BigDoubleGALBETIA coin)
    {
        topInfoUITextMana.SetCoin(coin);
    }

    public void setHeroTimes(int times, int syoukan)
    {
        topInfoUITextMana.SetHeroTimes(times, syoukan);
    }

    public void setSoldierTimes(int times)
    {
        topInfoUITextMana.SetSoldierTimes(times);
    }

    public void setBestFloor(int floor)
    {
        topInfoUITextMana.SetBestFloor(floor);
    }

    public void setHuinTimes(int times)
    {
        topInfoUITextMana.SetHuinTimes(times);
    }

    public void setKeikoku(string str)
    {
        keikokuText.enabled = true;
        keikokuText.text = str;
        keikokuTime = 0f;
        keikokuOn = true;
        // The base is cached once, so a repeated warning during an animation restarts from the
        // resting spot, not the raised one.
        if (keikokuBaseV3 == Vector3.zero)
        {
            keikokuBaseV3 = keikokuText.transform.localPosition;
        }
        keikokuText.transform.localPosition = keikokuBaseV3;
        Color tmpcol = keikokuText.color;
        tmpcol.a = 1f;
        keikokuText.color = tmpcol;
    }

    public void setCrystalValue(int crystal)
    {
        kakeraParaMana.setCrystalValue(crystal);
        bottomMainListWindowMana.shopCrystalBonusUIMana.SetCrystalDisplyChange(crystal);

        enemyFloorMane.updateItem50_whenCrystalCh();

    }

    bool keikokuOn = false;
    float keikokuTime = 0f;


    public void onListClose(bool fromShop, BottomMainListWindowMana.WindowType closeWinType, bool fromBottomUI)
    {        
        // Counts every close; the review checks below use this count modulo 3 and 5.
        listCloseTimes++;
        mainC.allSaveFromMenuCloseFunc();
        if(fromBottomUI)
        {
            AdsMana.inst.nativeAdManaC.listClose();
        }

        //rebyu
        if (closeWinType == BottomMainListWindowMana.WindowType.ItemWindow)
        {
            if(windowUIMana.takarabakoWindow.isReviewOpen_OptionCloseOrItemList && !mainC.zikkouSkillManeC.isActiveSkill())
            {
                bool rebyuOpen = false;

                // Example: on the third close, with resetTimes 12 and bestFloor 8, the prompt
                // opens. resetTimes 0 passes the modulo test but fails the resetTimes >= 1 check.
                if(listCloseTimes % 3 == 0)
                {
                    if(DataVFennozo81Wrapper.resetTimes % 12 == 0 || DataVFennozo81Wrapper.resetTimes == 2)
                    {
                        if(DataVFennozo81Wrapper.resetTimes >= 1 && DataVFennozo81Wrapper.bestFloor >= 5 && DataVFennozo81Wrapper.bestFloor <= 11)
                        {
                            rebyuOpen = true;
                        }
                    }
                }

                // A second path, off Android only: every fifth close once bestFloorSum reaches
                // 150, regardless of the first rule.
                if(DataVFennozo81Wrapper.bestFloorSum >= 150 && listCloseTimes % 5 == 0 && Application.platform != RuntimePlatform.Android)
                {
                    rebyuOpen = true;
                }

                if (rebyuOpen)
                {
                    windowUIMana.snsFuncC.rebyuOuenOpen();
                }
            }
        }
    }


    public static void CloseBotMainListWindow()
    {
        // Does nothing if no instance has run Awake yet.
        if (inst != null)
        {
            // Passes NoneWindow with false, the same call used to switch list windows, here
            // selecting none.
            inst.bottomMainListWindowMana.ListWindowClick(BottomMainListWindowMana.WindowType.NoneWindow, false);
        }
    }

    float gameStartTime;
    float childUIUpdateTime = 0f;

    int listCloseTimes = 0;
}
