/*
 * Runs a scrolling shop list. setContentList caches each row's widgets and wires its buttons with
 * the row index. itemUpdate and the refresh methods then fill each row from the ShopParame found
 * by its content ID. Content IDs 0–2 are bought with daiyaCost through mainParaMana, ID 3 opens a
 * screen in the option manager, and IDs 4 and up have both a daiyaCost button and a second
 * purchase button that goes through a server check and UnityIAP_Mediator. That second path is
 * throttled by kakinKankakuTime, which Update counts down. It keeps the chosen item in lvup2ttttt
 * so that the asynchronous callbacks fireSordWindStart and lvup2buy can use it later.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ListShopContentMane : ExtendsListContentMane
{
    public ShopParameMane shopParameMane;

    public MainParameMana mainParaMana;

    public SkillTounokakeraGraMan skillTounokakeraGraMane;

    public MyManager myManaC;

    public MainGameUI mainUIC;

    /// <summary>
    /// kakinKankakuTime is lowered every frame with no floor, so once the wait has expired it stays
    /// negative, which is what lvup2 checks for. timeUpd collects elapsed time; once past 0.5 s the
    /// rows for content IDs 0 and 1 are refreshed and the timer restarts from 0, dropping any
    /// overshoot.
    /// </summary>
    private void Update()
    {
        this.kakinKankakuTime -= Time.deltaTime;
        this.timeUpd += Time.deltaTime;
        if (this.timeUpd > 0.5f)
        {
            this.ButtonUpd_id1id2();
            this.timeUpd = 0f;
        }
    }

    /// <summary>
    /// All cached arrays are indexed by list ID, the row slot, not by shop item. Each button script
    /// gets buttonId = i, so every callback receives the row index, and lvup/lvup2 turn it into a
    /// content ID with uiScrollC.getContentIDFromListID.
    /// </summary>
    public override void setContentList(UIScrollContent[] contentList)
    {
        this.contentList = contentList;
        int tmpContentNum = contentList.Length;
        this.buttonLVUP = new Button[tmpContentNum];
        this.buttonIcon = new Image[tmpContentNum];
        this.imageIcon = new Image[tmpContentNum];
        this.imageIconRT = new RectTransform[tmpContentNum];
        this.textName = new Text[tmpContentNum];
        this.textSetumei = new Text[tmpContentNum];
        this.textCost = new Text[tmpContentNum];
        this.textKounyu2Cost = new Text[tmpContentNum];
        this.textLvUpTitle = new Text[tmpContentNum];
        this.textKounyu2Title = new Text[tmpContentNum];
        this.buttonKounyu2Obj = new GameObject[tmpContentNum];
        for (int i = 0; i < tmpContentNum; i++)
        {
            UIScrollContent uiscrollContent = contentList[i];
            ShopListContent shopListContent = uiscrollContent.shopListContent;
            this.buttonLVUP[i] = shopListContent.buttonLVUP;
            this.buttonIcon[i] = shopListContent.buttonIcon;
            this.imageIcon[i] = shopListContent.imageIcon;
            this.imageIconRT[i] = shopListContent.imageIconRT;
            // The row body only forwards press and release to the scroll controller and has no
            // click handler.
            ButtonScriptUpDownExit buttonScript = uiscrollContent.buttonScript1;
            buttonScript.buttonId = i;
            buttonScript.up = new ButtonScriptUpDownExit.upFunc(this.buttonUp);
            buttonScript.down = new ButtonScriptUpDownExit.downFunc(this.buttonDown);
            // Both purchase buttons share the row's press handling, so pressing them behaves like
            // pressing the row for the scroller before the click fires.
            ButtonScriptUpDownClick buttonCLVUP = shopListContent.buttonCLVUP;
            buttonCLVUP.buttonId = i;
            buttonCLVUP.up = new ButtonScriptUpDownClick.upFunc(this.buttonUp);
            buttonCLVUP.down = new ButtonScriptUpDownClick.downFunc(this.lvUpButtonDown);
            buttonCLVUP.click = new ButtonScriptUpDownClick.clickFunc(this.buttonClick);
            ButtonScriptUpDownClick buttonCKounyu = shopListContent.buttonCKounyu2;
            buttonCKounyu.buttonId = i;
            buttonCKounyu.up = new ButtonScriptUpDownClick.upFunc(this.buttonUp);
            buttonCKounyu.down = new ButtonScriptUpDownClick.downFunc(this.lvUpButtonDown);
            buttonCKounyu.click = new ButtonScriptUpDownClick.clickFunc(this.buttonClick2);
            this.textName[i] = shopListContent.textName;
            this.textSetumei[i] = shopListContent.textSetumei;
            this.textCost[i] = shopListContent.textCost;
            this.textKounyu2Cost[i] = shopListContent.textKounyu2Cost;
            this.textLvUpTitle[i] = shopListContent.textLvUpTitle;
            this.textKounyu2Title[i] = shopListContent.textKounyu2Title;
            this.buttonKounyu2Obj[i] = shopListContent.buttonKounyuu2Obj;
        }
        this.uiScrollC.setItemTimes(7);
        this.seigen();
    }

    public void buttonUp(int t)
    {
        this.uiScrollC.buttonUp();
    }

    public void buttonDown(int t)
    {
        this.uiScrollC.buttonDown();
    }

    public void lvUpButtonDown(int t)
    {
        this.buttonDown(t);
    }

    /// <summary>
    /// The confirmation sound plays after lvup even when lvup returned early or the cost could not
    /// be paid.
    /// </summary>
    public void buttonClick(int t)
    {
        this.lvup(t);
        AudioMana.ok();
    }

    public void buttonClick2(int t)
    {
        this.lvup2(t);
        AudioMana.ok();
    }

    public void seigen()
    {
    }

    /// <summary>
    /// Branches by content ID. Trace: ID 1 is refused with a warning while isSkillDowahuOn is true,
    /// and ID 2 does nothing when its daiyaCost is 0. Otherwise, for IDs 0–2, an affordable cost
    /// pops the row to scale 1.035, tweens it back to 1 over 0.12 s, deducts the cost and levels
    /// the item up.
    /// </summary>
    private void lvup(int listID)
    {
        int num = this.uiScrollC.getContentIDFromListID(listID);
        ShopParame shopParame = this.shopParameMane.getData(num);
        if (num <= 2)
        {
            if (num == 1)
            {
                if (this.myManaC.isSkillDowahuOn())
                {
                    this.mainUIC.setKeikoku(L.gTMP("使用中です"));
                    return;
                }
            }
            else if (num == 2 && shopParame.daiyaCost == 0)
            {
                return;
            }
            bool flag = this.mainParaMana.isCrUP(shopParame.daiyaCost);
            if (flag)
            {
                Transform transform = this.contentList[listID].transform;
                Vector3 localScale = transform.localScale;
                localScale.y = (localScale.x = 1.035f);
                transform.localScale = localScale;
                transform.DOScale(1f, 0.12f).SetEase(Ease.InExpo);
                this.mainParaMana.addCrP(-shopParame.daiyaCost, -1, string.Empty);
                this.shopParameMane.lvUP(num);
            }
            // Rows 0–2 are refreshed whether or not the purchase happened, so their buttons follow
            // the new balance.
            this.lvUpButtonUpd_daiyaKounyuUpd();
            return;
        }
        // ID 3 has no cost; its button only opens the option screen.
        if (num <= 3)
        {
            this.mainParaMana.windowUIMana.optionMana.optionOuenFromShop();
            return;
        }
        // For IDs 4 and up, fireSordTimes is indexed by content ID minus 4. If the value from
        // getPto15(11) plus that amount reaches 10000, a popup is shown instead; for example 9950
        // + 50 = 10000 is refused.
        int num2 = (int)DataVFennozo81Wrapper.inst.getPto15(11);
        if (num2 + this.shopParameMane.fireSordTimes[num - 4] >= 10000)
        {
            CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(string.Empty, L.g("これ以上購入できません。"), L.gTMP("閉じる"), null);
            commonPopWindow.SetWH(540f, 400f);
            return;
        }
        bool flag2 = this.mainParaMana.isCrUP(shopParame.daiyaCost);
        if (flag2)
        {
            // Here the level-up comes before the deduction and the list window is closed, with no
            // row refresh.
            this.shopParameMane.lvUP(num);
            this.mainParaMana.addCrP(-shopParame.daiyaCost, -1, string.Empty);
            MainGameUI.CloseBotMainListWindow();
        }
    }

    /// <summary>
    /// Content IDs below 4 have no second purchase button.
    /// </summary>
    private void lvup2(int listID)
    {
        int num = this.uiScrollC.getContentIDFromListID(listID);
        if (num < 4)
        {
            return;
        }
        int num2 = num - 4;
        // A tap is ignored while the 4 s wait is still running. Setting it here, before the limit
        // checks below, means a refused or interrupted attempt also starts a new wait.
        if (this.kakinKankakuTime >= 0f)
        {
            return;
        }
        this.kakinKankakuTime = 4f;
        // The item index is stored for fireSordWindStart and lvup2buy, which run later from
        // callbacks and get no arguments for it.
        this.lvup2ttttt = num2;
        ShopParame shopParame = this.shopParameMane.getData(num);
        int num3 = this.shopParameMane.fireSordTimes[num2];
        int num4 = (int)DataVFennozo81Wrapper.inst.getPto15(12);
        int num5 = (int)DataVFennozo81Wrapper.inst.getPto15(11);
        // Two limits apply to the current amount: getPto15(12) plus it must stay below 999 and
        // getPto15(11) plus it below 10000.
        if (num4 + num3 >= 999 || num5 + num3 >= 10000)
        {
            CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton1(string.Empty, L.g("これ以上購入できません。"), L.gTMP("閉じる"), null);
            commonPopWindow.SetWH(540f, 400f);
            return;
        }
        // An empty strCost or GetMIDMana not yet reporting IsGet shows a wait message instead of
        // starting the purchase.
        if (shopParame.strCost == string.Empty || !GetMIDMana.inst.IsGet())
        {
            MainGameUI.CloseBotMainListWindow();
            string text = L.g("読込中です");
            text = text + "\n" + L.g("しばらくお待ちください");
            CommonPopWindow commonPopWindow2 = OverloadWindowMana.inst.ComMesageButton1(L.g("ファイアソード"), text, L.gTMP("閉じる"), null);
            commonPopWindow2.SetWH(540f, 420f);
            return;
        }
        MainGameUI.CloseBotMainListWindow();
        if (this.shopParameMane.mainC.windowUIMana.notNetWarning(false, false))
        {
            return;
        }
        // Opens the loading canvas with a value between 0.75 and 1.05, since Random.value lies in
        // [0, 1]. Its callback sends the server request, whose answer arrives in
        // fireSordWindStart.
        LoadBackCanvas.inst.Open(0.75f + UnityEngine.Random.value * 0.3f, delegate
        {
            GetKakinSerber.inst.Send_First(new GetKakinSerber.Func1(this.fireSordWindStart));
        });
    }

    /// <summary>
    /// The loading canvas is closed for every outcome. Only mode 1 leads to the confirmation
    /// window; any other mode shows a wait message.
    /// </summary>
    private void fireSordWindStart(int mode, double a)
    {
        LoadBackCanvas.inst.Close(true);
        if (mode == 1)
        {
            int num = this.lvup2ttttt;
            KakeraParameMane kakeraParaMana = this.myManaC.kakeraParaMana;
            ShopParame shopParame = this.shopParameMane.getData(num + 4);
            int num2 = this.shopParameMane.fireSordTimes[num];
            // Compares the current level of kakera item 46 with that level plus the amount on
            // offer; for example level 5 with amount 10 shows the values at level 5 and at level
            // 15.
            int lv = StaticMana.inst.kakeraParameMane.GetDataFromIID(46, false).lv;
            string text = L.g("[0] を購入しますか？");
            text = text + "\n   " + L.g("勇者と兵士の攻");
            text = text + "\n   " + L.g("攻撃力") + " : ";
            text = text + "\n   +" + L.Tani((double)kakeraParaMana.getPara2_LV(46, lv)) + "% → <color=#66DDFF>+" + L.Tani((double)kakeraParaMana.getPara2_LV(46, lv + num2)) + "%</color>";
            text = text + "\n   +" + L.Tani((double)kakeraParaMana.getPara_LV(46, lv)) + " → <color=#66DDFF>+" + L.Tani((double)kakeraParaMana.getPara_LV(46, lv + num2)) + "</color>";
            string text2 = L.g("ゲームをある程度進めるとク");
            int num3 = (int)kakeraParaMana.getPara_LV(2, 3);
            int num4 = (int)kakeraParaMana.getPara_LV(30, 1);
            int num5 = (int)kakeraParaMana.getPara2_LV(46, 5);
            // Placeholders [0] and [3] get num3, [1] and [4] get num4, [2] and [5] get num5, and
            // [6] their sum; for example 10, 20 and 5 give 35. They are replaced before text2 is
            // appended, so the later replace of [0] on text cannot reach them.
            text2 = text2.Replace("[0]", num3.ToString() + string.Empty);
            text2 = text2.Replace("[1]", num4.ToString() + string.Empty);
            text2 = text2.Replace("[2]", num5.ToString() + string.Empty);
            text2 = text2.Replace("[3]", num3.ToString() + string.Empty);
            text2 = text2.Replace("[4]", num4.ToString() + string.Empty);
            text2 = text2.Replace("[5]", num5.ToString() + string.Empty);
            text2 = text2.Replace("[6]", (num3 + num4 + num5).ToString() + string.Empty);
            text = text + "\n\n<size=20>" + text2 + "</size>";
            text = text.Replace("[0]", " " + L.g("ファイアソード") + "x" + num2.ToString() + " ");
            // The buy button is labelled with strCost and calls lvup2buy; the close button calls
            // lvup2No.
            CommonPopWindow commonPopWindow = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(L.g("ファイアソード"), text, " " + shopParame.strCost + "  ", L.gTMP("閉じる"), new UnityEngine.Events.UnityAction(this.lvup2buy), new UnityEngine.Events.UnityAction(this.lvup2No));
            commonPopWindow.SetWH(540f, 700f);
            commonPopWindow.SetTextAutoMax(24f);
        }
        else
        {
            string text3 = L.g("読込中です");
            text3 = text3 + "\n" + L.g("しばらくお待ちください。");
            CommonPopWindow commonPopWindow2 = OverloadWindowMana.inst.ComMesageButton1(L.g("ファイアソード"), text3, L.gTMP("閉じる"), null);
            commonPopWindow2.SetWH(540f, 420f);
        }
    }

    private void lvup2buy()
    {
        // Passes the stored index, content ID minus 4, not the content ID itself.
        UnityIAP_Mediator.inst.Buy(this.lvup2ttttt);
    }

    private void lvup2No()
    {
        // Declining restarts the 4 s wait, so the button cannot be tapped again at once.
        this.kakinKankakuTime = 4f;
    }

    /// <summary>
    /// Icon sprite and scale come from arrays indexed by content ID, while the widgets are picked
    /// by list ID. The second purchase button is shown only for IDs 4 and up.
    /// </summary>
    public override void itemUpdate(GameObject content, int listID, int contentID)
    {
        this.imageIcon[listID].sprite = this.skillTounokakeraGraMane.shop[contentID];
        float d = this.skillTounokakeraGraMane.shopScale[contentID];
        this.imageIconRT[listID].localScale = new Vector3(d, d, 1f);
        ShopParame data = this.shopParameMane.getData(contentID);
        this.setTextButtonUpdate(listID, contentID, data);
        if (contentID < 4)
        {
            this.buttonKounyu2Obj[listID].SetActive(false);
        }
        else
        {
            this.buttonKounyu2Obj[listID].SetActive(true);
        }
    }

    public void OnEnable()
    {
        this.lvUpButtonUpd();
    }

    /// <summary>
    /// Refreshes every row. Like the two narrower refreshes below, it does nothing before
    /// setContentList has run or while the object is inactive in the hierarchy.
    /// </summary>
    public void lvUpButtonUpd()
    {
        if (this.contentList == null)
        {
            return;
        }
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        int tmpContentNum = this.contentList.Length;
        for (int i = 0; i < tmpContentNum; i++)
        {
            int contentIDFromListID = this.uiScrollC.getContentIDFromListID(i);
            ShopParame data = this.shopParameMane.getData(contentIDFromListID);
            this.setTextButtonUpdate(i, contentIDFromListID, data);
        }
    }

    /// <summary>
    /// Limited to content IDs 0 and 1; Update calls it every half second.
    /// </summary>
    public void ButtonUpd_id1id2()
    {
        if (this.contentList == null)
        {
            return;
        }
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        int tmpContentNum = this.contentList.Length;
        for (int i = 0; i < tmpContentNum; i++)
        {
            int contentIDFromListID = this.uiScrollC.getContentIDFromListID(i);
            if (contentIDFromListID <= 1)
            {
                ShopParame data = this.shopParameMane.getData(contentIDFromListID);
                this.setTextButtonUpdate(i, contentIDFromListID, data);
            }
        }
    }

    /// <summary>
    /// Limited to content IDs 0–2; lvup calls it after a daiyaCost purchase attempt.
    /// </summary>
    public void lvUpButtonUpd_daiyaKounyuUpd()
    {
        if (this.contentList == null)
        {
            return;
        }
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        int tmpContentNum = this.contentList.Length;
        for (int i = 0; i < tmpContentNum; i++)
        {
            int contentIDFromListID = this.uiScrollC.getContentIDFromListID(i);
            if (contentIDFromListID <= 2)
            {
                ShopParame data = this.shopParameMane.getData(contentIDFromListID);
                this.setTextButtonUpdate(i, contentIDFromListID, data);
            }
        }
    }

    private void lvUpButtonUpd2(int listID, ShopParame t)
    {
    }

    /// <summary>
    /// For IDs 0–2 and 4 and up, the main button is interactable only when isCrUP accepts
    /// daiyaCost; otherwise the cost is shown in a red color tag. ID 3 is always interactable, with
    /// no cost text and the icon hidden. IDs 4 and up also fill the second button's cost from
    /// strCost.
    /// </summary>
    private void setTextButtonUpdate(int listID, int contentID, ShopParame t)
    {
        this.textName[listID].text = t.name;
        this.textSetumei[listID].text = t.setumei;
        if (contentID <= 2)
        {
            if (this.mainParaMana.isCrUP(t.daiyaCost))
            {
                this.buttonLVUP[listID].interactable = true;
                this.textCost[listID].text = t.daiyaCost.ToString();
            }
            else
            {
                this.textCost[listID].text = "<color=#933b37>" + t.daiyaCost + "</color>";
                this.buttonLVUP[listID].interactable = false;
            }
            this.buttonIcon[listID].enabled = true;
            this.textLvUpTitle[listID].text = L.g("購入");
        }
        else if (contentID == 3)
        {
            this.buttonLVUP[listID].interactable = true;
            this.textCost[listID].text = string.Empty;
            this.buttonIcon[listID].enabled = false;
            this.textLvUpTitle[listID].text = L.g("応援");
        }
        else if (contentID >= 4)
        {
            if (this.mainParaMana.isCrUP(t.daiyaCost))
            {
                this.buttonLVUP[listID].interactable = true;
                this.textCost[listID].text = t.daiyaCost.ToString();
            }
            else
            {
                this.textCost[listID].text = "<color=#933b37>" + t.daiyaCost + "</color>";
                this.buttonLVUP[listID].interactable = false;
            }
            this.textKounyu2Cost[listID].text = t.strCost + string.Empty;
            this.buttonIcon[listID].enabled = true;
            this.textLvUpTitle[listID].text = L.g("購入");
            this.textKounyu2Title[listID].text = L.g("購入");
        }
        this.lvUpButtonUpd2(listID, t);
    }

    /// <summary>
    /// Half-second accumulator used by Update.
    /// </summary>
    private float timeUpd;

    private Button[] buttonLVUP;

    private Button[] buttonKounyu2;

    private Image[] buttonIcon;

    private Image[] imageIcon;

    private RectTransform[] imageIconRT;

    private Text[] textName;

    private Text[] textSetumei;

    private Text[] textCost;

    private Text[] textKounyu2Cost;

    private Text[] textLvUpTitle;

    private Text[] textKounyu2Title;

    private GameObject[] buttonKounyu2Obj;

    private int seigenID;

    /// <summary>
    /// Starts at -1, so the first second-purchase tap goes through immediately; each attempt sets
    /// it to 4.
    /// </summary>
    private float kakinKankakuTime = -1f;

    /// <summary>
    /// Stays -1 until the first lvup2 call passes the throttle; then it holds content ID minus 4.
    /// </summary>
    private int lvup2ttttt = -1;
}
