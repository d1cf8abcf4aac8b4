/*
 * Runs the option menu. It opens the top option window once the game has started, saving first,
 * and sends button presses to the sub-windows (info, credit, report, support), the volume bars and
 * the level-up button style toggle. BUTTON_Close is the one back handler, registered with
 * AndroidEscapeFunc. From a sub-window it reopens the top window through optionStart and records
 * the page that was left in optionLastPage. From the top window it hides the whole screen and may
 * open the review prompt. GameStart fills the version and ID texts and the volume bars, and Update
 * refreshes the info window twice a second.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class OptionMana : MonoBehaviour {
    public MainParameMana mainParaMana;
    public MainGameUI mainGaUIC;            //v2.2.0
    public AdsMana adsMana;                 //v2.9.0
    public Image bgmBar, seBar;
    public SnsFunc snsFuncC;
    public Text var_id;
    public Text my_id;
    public GameObject optionBack, windowOption;
    public Option_CreditMana windowCredit;
    public GameObject windowInfo;
    public GameObject windowOuen, windowHoukoku;
    public GameObject wallBackObj;
    public GameObject bottomMenuBlackWall;                  //v2.6.3
    public ItemGetWindow takarabakoWindow;      //v0.9.9
    public TMPro.TextMeshProUGUI lvupButtonText;    //v1.2.0

    public TMPro.TextMeshProUGUI[] labeTMPList;     //言語対策

    /// <summary>
    /// Every optionStart resets this to 1. BUTTON_Close then overwrites it when returning from a
    /// sub-window. Only the value 2 is ever read, when the top window closes.
    /// </summary>
    private int optionLastPage;             //情報:2 クレジット:3 応援:4 障害報告:5
    /// <summary>
    /// Decides in BUTTON_Close whether leaving the support window returns to the top menu or closes
    /// the whole option screen.
    /// </summary>
    private bool ouenFromShop;              //ショップメッセージから来た場合のフラグ。

    private float infoUpdateTime;           //v1.1.2

    public InfoWindow infoWindowC;      //v2.1.0
    static UnityEngine.Events.UnityAction gw;


    void Start() {
        //言語対策
        labeTMPList[0].text = L.gTMP("ランキング");
        labeTMPList[1].text = L.gTMP("未実装");
        labeTMPList[2].text = L.gTMP("記録");
        labeTMPList[3].text = L.gTMP("クレジット");
        labeTMPList[4].text = L.gTMP("レビューB");
        labeTMPList[5].text = L.gTMP("不具合報告");
        labeTMPList[6].text = L.gTMP("面白ければぜ");
        labeTMPList[7].text = L.gTMP("クレジット");
        labeTMPList[8].text = L.gTMP("記録");
        labeTMPList[10].text = L.gTMP("不具合報告");
        labeTMPList[11].text = L.gTMP("プライバシーポリシー");
        labeTMPList[12].text = L.gTMP("シェア");
    }

    //MainGameUIからコールされる。
    public void GameStart() {
        AudioMana.inst.initVolume(bgmBar, seBar);

        // The version and ID texts are filled here but stay hidden until optionStart shows them.
        var_id.text = "Ver " + MainParameMana.currentVar;                          //バージョン       //v2.1.2

        var_id.gameObject.SetActive(false);
        my_id.text = PlayerIDMana.GetOutID();
        my_id.gameObject.SetActive(false);
    }

    //常時
    void Update() {
        //v1.1.2
        infoUpdateTime += Time.deltaTime;
        // At 60 fps about 30 frames pass before infoUpdFunc runs and the timer resets to zero.
        // Nothing checks whether the info window is visible, so this refresh runs whenever this
        // component is enabled.
        if (infoUpdateTime >= 0.5f) {
            infoWindowC.infoUpdFunc();
            infoUpdateTime = 0.0f;
        }
    }


    //委譲
    public void BUTTON_OptionOpen() {
        optionStart();
    }
    //オプション開始
    //v1.9.4大型　普段から遊んでいない人向けにオプションを開く前に、セーブを行う。
    public void optionStart() {
        //起動前は開かない
        if (!mainParaMana.mainC.gameStartOn) {
            // Returns before registering the back handler or saving, so the option button does
            // nothing until gameStartOn is set.
            return;
        }

        // optionStart is also re-entered from BUTTON_Close when leaving a sub-window, so this
        // registration runs on each of those returns as well.
        AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_Close);

        AudioMana.ok();
        var_id.gameObject.SetActive(true);
        my_id.text = PlayerIDMana.GetOutID();
        my_id.gameObject.SetActive(true);
        optionBack.SetActive(true);

        // Follows optionBack's real visibility in the hierarchy rather than a fixed true.
        bottomMenuBlackWall.SetActive(optionBack.activeInHierarchy);   //v2.6.3

        windowOption.SetActive(true);

        //キューストウィンドーが開いていれば閉じる v2.8.0
        MainGameUI.CloseBotMainListWindow();
        mainParaMana.mainC.kuestMana.ForceCloseKuestWindow();

        adsMana.nativeAdManaC.optionOpen();                         //v2.9.2
        // Saves on every entry to the top menu, including each return from a sub-window.
        mainParaMana.mainC.allSave();
        optionLastPage = 1;

        // Value 1 shows the direct label and any other value shows the normal one.
        // BUTTON_LVUPButtonTypeCH builds the same text after a toggle.
        string labText = "<size=95%>" + L.gTMP("LVUPボタンタイプ") + "</size>\n";
        if (DataVFennozoIranai.Inst.LVUPButtonType == 1) {
            labText += "[" + L.gTMP("ダイレクト") + "]";
        } else {
            labText += "[" + L.gTMP("通常") + "]";
        }
        lvupButtonText.text = labText;
    }

    //BGM音量
    public void BUTTON_BGM() {
        AudioMana.inst.bgmChVoluem(bgmBar);
        AudioMana.ok();
    }
    //SE音量
    public void BUTTON_SE() {
        AudioMana.inst.seChVoluem(seBar);
        AudioMana.ok();
    }
    //LVUPボタンタイプチェンジ v1.2.0
    public void BUTTON_LVUPButtonTypeCH() {
        // 1 becomes 0 and any other value becomes 1. The value is saved before the label and lists
        // are redrawn.
        if (DataVFennozoIranai.Inst.LVUPButtonType != 1) {
            DataVFennozoIranai.Inst.LVUPButtonType = 1;
        } else {
            DataVFennozoIranai.Inst.LVUPButtonType = 0;
        }
        DataVFennozoIranai.Inst.SAVE();

        string labText = "<size=95%>" + L.gTMP("LVUPボタンタイプ") + "</size>\n";
        if (DataVFennozoIranai.Inst.LVUPButtonType == 1) {
            labText += "[" + L.gTMP("ダイレクト") + "]";
        } else {
            labText += "[" + L.gTMP("通常") + "]";
        }
        lvupButtonText.text = labText;


        //兵士・冒険者 の UI を更新する　LVUP10 → 100 表記の表示を再描画するため
        mainGaUIC.bottomMainListWindowMana.listSoldierContentMana.AllUpdLVUP10100FromOption();
        mainGaUIC.bottomMainListWindowMana.listHeroContentMane.AllUpdLVUP10100FromOption();

        AudioMana.ok();
    }


    //ランキング
    public void BUTTON_Ranking() {
        AudioMana.ok();
    }
    //情報
    public void BUTTON_Info() {
        AudioMana.ok();
        infoStart();
        // The sub-window replaces the top window, so BUTTON_Close can tell the current page by
        // which window is active.
        windowOption.SetActive(false);
        windowInfo.SetActive(true);
    }
    //クレジット
    public void BUTTON_Credit() {
        AudioMana.ok();
        windowCredit.Open();
        windowOption.SetActive(false);
        windowCredit.gameObject.SetActive(true);
    }
    //応援して貰うウィンドウへ
    //v2.1.0
    public void BUTTON_Ouen() {
        AudioMana.ok();
        ouenFromShop = false;
        snsFuncC.rebyu();
    }

    //v2.1.0
    //シェアして貰う
    public void BUTTON_Shere() {
        AudioMana.ok();
        snsFuncC._GALBETIASnsMana.AllShare();
    }

    //障害報告　v0.9.8
    public void BUTTON_Houkoku() {
        AudioMana.ok();
        windowOption.SetActive(false);
        windowHoukoku.SetActive(true);
        var hug = windowHoukoku.GetComponent<HuguaiHoukokuNet>();
        hug.houkokuOpen();
    }
    //プライバシーポリシー v2.5.0
    public void BUTTON_PrivacyPolicy() {
        AudioMana.ok();

        string privacy = L.gTMP("プライバシーポリシー");
        string openwev = L.gTMP("ブラウザを開きます");

        // The callback opens the browser only when the confirm button is pressed.
        var win = OverloadWindowMana.inst.ComMesageButton1(privacy, openwev, L.gTMP("はい"), () => {
            string url = "http://privacy-app.example/?page_id=223";
            Application.OpenURL(url);
        });
        win.SetWH(520, 400);
        win.close.gameObject.SetActive(true);

        //v2.5.0 Escape対策
        AndroidEscapeFunc.RemoveEscapeFunc(win.gameObject);
        AndroidEscapeFunc.AddEscapeFunc(win.gameObject, win.BUTTON_close);
    }

    //ショップから応援ウィンドウを出す時に使う v2.1.0
    public void optionOuenFromShop() {
        AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_Close);

        // Set before optionStart so that a later close shuts the whole screen. BUTTON_Ouen clears
        // it again.
        ouenFromShop = true;
        optionStart();
        snsFuncC._GALBETIASnsMana.AllShare();
    }
    /// <summary>
    /// If the top window is open, this unregisters the back key and hides everything. Otherwise it
    /// re-registers the back key and returns from whichever sub-window is active, checked in the
    /// order info, credit, report, support.
    /// </summary>
    public void BUTTON_Close() {

        //オプションのトップが開いているか
        if (windowOption.activeInHierarchy) {
            //キーを消す
            AndroidEscapeFunc.RemoveEscapeFunc(gameObject);

            //オプションを閉じる ////////////////////////////////////
            AudioMana.ok();
            var_id.gameObject.SetActive(false);
            my_id.gameObject.SetActive(false);
            optionBack.SetActive(false);

            bottomMenuBlackWall.SetActive(optionBack.activeInHierarchy);   //v2.6.3

            windowOption.SetActive(false);

            adsMana.nativeAdManaC.optionClose();        //v2.9.2

            //情報から戻っていて、スキル実行中ではない場合 v2.9.0
            if (optionLastPage == 2 && takarabakoWindow.isReviewOpen_OptionCloseOrItemList && !mainGaUIC.mainC.zikkouSkillManeC.isActiveSkill()) {
                // Opens only when the last page was info, takarabakoWindow allows it, and no skill
                // is running.
                snsFuncC.rebyuOuenOpen();
            }
        } else {
            //オプションを閉じる　イベントを登録
            AndroidEscapeFunc.AddEscapeFunc(gameObject, BUTTON_Close);

            //情報のウィンドウが開いている場合トップへ戻る
            if (windowInfo.activeInHierarchy) {
                windowInfo.SetActive(false);
                optionStart();
                // Assigned after optionStart because optionStart resets the page to 1. The same
                // applies for 3 and 5 below.
                optionLastPage = 2;
            }
            //クレジットのウィンドウが開いている場合トップへ戻る
            else if (windowCredit.gameObject.activeSelf) {
                windowCredit.gameObject.SetActive(false);
                optionStart();
                optionLastPage = 3;
            }
            //報告のウィンドウが開いている場合トップへ戻る
            else if (windowHoukoku.activeInHierarchy) {
                windowHoukoku.SetActive(false);
                optionStart();
                optionLastPage = 5;
            }

            //応援のウィンドウが開いている場合トップへ戻る
            else if (windowOuen.activeInHierarchy) {
                // Coming from the options, this returns to the top window. Coming from the shop,
                // it hides the screen directly without showing the top window, but the back key
                // registered above remains.
                if (!ouenFromShop) {
                    windowOuen.SetActive(false);
                    optionStart();
                }
                //ショップから来たのであればオプションを閉じる
                else {
                    AudioMana.ok();
                    var_id.gameObject.SetActive(false);
                    my_id.gameObject.SetActive(false);
                    optionBack.SetActive(false);

                    bottomMenuBlackWall.SetActive(optionBack.activeInHierarchy);   //v2.6.3

                    windowOuen.SetActive(false);

                    adsMana.nativeAdManaC.optionClose();         //v2.9.2
                }
                // Runs in both cases, and page 4 is recorded either way.
                snsFuncC.closeWin();
                optionLastPage = 4;
            }
        }
    }
    //情報を開始 //v2.1.0
    void infoStart() {
        infoWindowC.infoStart();

        // Starting at 0.4 makes the first refresh come after about 0.1 seconds instead of 0.5.
        infoUpdateTime = 0.4f;          //開いてすぐ更新されるようにタイマーを進めておく
    }
}
