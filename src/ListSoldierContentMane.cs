using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolling list of soldiers. It shows the unlocked soldiers and, last, the next one to unlock;
/// each row levels its soldier up with coins and opens the soldier detail window.
/// </summary>
public class ListSoldierContentMane : ExtendsListContentMane
{
    public ParameMane parameMane;

    public MainParameMana mainParaMana;

    public HeroGraMane heroGraMane;

    public BottomMainListWindowMana bottomMainListWindowMana;

    public SoldierDetailWindow soldierDetailWindow;

    private void Update()
    {
        this.timeUpd += Time.deltaTime;
        // Coins change all the time, so every 0.5 s the rows redraw which level-ups are affordable.
        if (this.timeUpd > 0.5f)
        {
            this.lvUpButtonUpd();
            this.timeUpd = 0f;
        }
    }

    public override void setContentList(UIScrollContent[] contentList)
    {
        this.contentList = contentList;
        int tmpContentNum = contentList.Length;
        // Every per-row array is sized to the number of list rows and indexed by list index.
        this.buttonLVUP = new Button[tmpContentNum];
        this.buttonLVUP10 = new Button[tmpContentNum];
        this.buttonLVUP100 = new Button[tmpContentNum];
        this.contentListGauge = new Image[tmpContentNum];
        this.imageIcon = new Image[tmpContentNum];
        this.bikkuriIcon = new Image[tmpContentNum];
        this.textLVUP10 = new Text[tmpContentNum];
        this.textLVUP100 = new Text[tmpContentNum];
        this.textName = new Text[tmpContentNum];
        this.textLV = new Text[tmpContentNum];
        this.textHP = new Text[tmpContentNum];
        this.textATK = new Text[tmpContentNum];
        this.textSPEED = new Text[tmpContentNum];
        this.textAddTime = new Text[tmpContentNum];
        this.textCost = new Text[tmpContentNum];
        this.textLvUpTitle = new Text[tmpContentNum];
        this.textPHP = new Text[tmpContentNum];
        this.textPATK = new Text[tmpContentNum];
        this.textPSPEED = new Text[tmpContentNum];
        this.textPAddTime = new Text[tmpContentNum];
        this.onOff = new SoldierListContent_OnOff[tmpContentNum];
        for (int i = 0; i < tmpContentNum; i++)
        {
            UIScrollContent uiscrollContent = contentList[i];
            SoldierListContent soldierListContent = uiscrollContent.soldierListContent;
            this.buttonLVUP[i] = soldierListContent.buttonLVUP;
            this.buttonLVUP10[i] = soldierListContent.buttonLVUP10;
            this.buttonLVUP100[i] = soldierListContent.buttonLVUP100;
            this.contentListGauge[i] = soldierListContent.contentListGauge;
            this.imageIcon[i] = soldierListContent.imageIcon;
            this.bikkuriIcon[i] = soldierListContent.bikkuriIcon;
            // Buttons carry the list index, not the soldier ID. Rows are recycled, so every
            // handler maps the index through getContentIDFromListID.
            ButtonScriptUpDownExit buttonScript = uiscrollContent.buttonScript1;
            buttonScript.buttonId = i;
            buttonScript.up = new ButtonScriptUpDownExit.upFunc(this.buttonUp);
            buttonScript.down = new ButtonScriptUpDownExit.downFunc(this.buttonDown);
            this.setButtonC(soldierListContent.buttonCLVUP, i, new ButtonScriptUpDownClick.clickFunc(this.BUTTON_LVUP));
            this.setButtonC(soldierListContent.buttonCLVUP10, i, new ButtonScriptUpDownClick.clickFunc(this.BUTTON_LVUP10));
            this.setButtonC(soldierListContent.buttonCLVUP100, i, new ButtonScriptUpDownClick.clickFunc(this.BUTTON_LVUP100));
            this.setButtonC(soldierListContent.buttonCSyousai, i, new ButtonScriptUpDownClick.clickFunc(this.BUTTON_Syousai));
            this.textLVUP10[i] = soldierListContent.textLVUP10;
            this.textLVUP100[i] = soldierListContent.textLVUP100;
            this.textName[i] = soldierListContent.textName;
            this.textLV[i] = soldierListContent.textLV;
            this.textHP[i] = soldierListContent.textHP;
            this.textATK[i] = soldierListContent.textATK;
            this.textSPEED[i] = soldierListContent.textSPEED;
            this.textAddTime[i] = soldierListContent.textAddTime;
            this.textCost[i] = soldierListContent.textCost;
            this.textLvUpTitle[i] = soldierListContent.textLvUpTitle;
            this.textPHP[i] = soldierListContent.textPHP;
            this.textPATK[i] = soldierListContent.textPATK;
            this.textPSPEED[i] = soldierListContent.textPSPEED;
            this.textPAddTime[i] = soldierListContent.textPAddTime;
            this.onOff[i] = soldierListContent.onOff;
        }
        // setItemTimes takes the last index, not the count.
        this.uiScrollC.setItemTimes(this.parameMane.getMySyuTimeMax() - 1);
        this.seigen();
    }

    private void setButtonC(ButtonScriptUpDownClick buttonC, int i, ButtonScriptUpDownClick.clickFunc click)
    {
        buttonC.buttonId = i;
        buttonC.up = new ButtonScriptUpDownClick.upFunc(this.buttonUp);
        buttonC.down = new ButtonScriptUpDownClick.downFunc(this.lvUpButtonDown);
        buttonC.click = click;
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

    public void BUTTON_LVUP(int t)
    {
        this.lvup(t, this.getLvUpTimes());
    }

    public void BUTTON_LVUP10(int t)
    {
        this.lvup(t, 10);
    }

    public void BUTTON_LVUP100(int t)
    {
        this.lvup(t, 100);
    }

    public void BUTTON_Syousai(int t)
    {
        int soldierID = this.uiScrollC.getContentIDFromListID(t);
        // A soldier still at level 0 has no details to show.
        if (this.parameMane.GetCurrentMyLV(soldierID) == 0)
        {
            return;
        }
        AudioMana.ok();
        this.soldierDetailWindow.Open(soldierID);
    }

    public void seigen()
    {
        // Rows run up to the first soldier still at level 0, so the next soldier to unlock is the
        // last row. With every soldier unlocked this is the soldier count, which setSeigenTime
        // clamps to the last index.
        this.seigenID = this.parameMane.getOnLvMy();
        this.uiScrollC.setSeigenTime(this.seigenID);
    }

    private int getLvUpTimes()
    {
        // The direct button type hides the multiplier button and shows the x10 and x100 buttons
        // instead, so there the plain button buys a single level.
        if (DataVFennozoIranai.Inst.LVUPButtonType == 1)
        {
            return 1;
        }
        return this.bottomMainListWindowMana.lvupbairitu;
    }

    private void lvup(int listID, int lvTimes)
    {
        int soldierID = this.uiScrollC.getContentIDFromListID(listID);
        // LvUps_My buys level after level until the count is reached or the coins run out.
        if (this.parameMane.LvUps_My(soldierID, lvTimes))
        {
            Transform rowTransform = this.contentList[listID].transform;
            Vector3 localScale = rowTransform.localScale;
            // Scales the row up to 1.035 and eases it back to 1 over 0.12 s as level-up feedback.
            localScale.y = (localScale.x = 1.035f);
            rowTransform.localScale = localScale;
            rowTransform.DOScale(1f, 0.12f).SetEase(Ease.InExpo);
            AudioMana.buy();
            // A first level unlocks the soldier and brings in the next soldier's row. seigen also
            // redraws every row with the new coin balance.
            this.seigen();
        }
        else
        {
            AudioMana.ok();
        }
    }

    public override void itemUpdate(GameObject content, int listID, int soldierID)
    {
        this.imageIcon[listID].sprite = this.heroGraMane.getSoldier(soldierID, 0);
        this.textName[listID].text = this.parameMane.GetMyLVStat(soldierID).soldierParam2.name;
        this.setTextButtonUpdate(listID, soldierID);
    }

    /// <summary>
    /// Re-applies the limit whenever the list is shown, since items can unlock soldiers while it
    /// is closed.
    /// </summary>
    public void OnEnable()
    {
        this.seigen();
    }

    /// <summary>
    /// Called by the option screen when the LV-up button type changes, to show or hide the x10
    /// and x100 buttons.
    /// </summary>
    public void AllUpdLVUP10100FromOption()
    {
        this.lvUpButtonUpd();
    }

    public void lvUpButtonUpd()
    {
        // contentList stays null until setContentList runs, so any refresh before that is skipped.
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
            this.setTextButtonUpdate(i, this.uiScrollC.getContentIDFromListID(i));
        }
    }

    private void setTextButtonUpdate(int listID, int soldierID)
    {
        dataMyPrame t = this.parameMane.GetMyLVStat(soldierID);
        dataMyPrame tP1 = this.parameMane.GetMyLVStatPlusLV1(soldierID);
        this.textLV[listID].text = t.lv.ToString();
        this.textHP[listID].text = L.Tani(t.hp);
        this.textATK[listID].text = L.Tani(t.atk);
        // Speed is held in hundredths, so 250 shows as "2.50".
        this.textSPEED[listID].text = (t.speed / 100f).ToString("N2");
        this.textAddTime[listID].text = t.addTime.ToString("N2");
        // The P texts preview the stats one level up.
        this.textPHP[listID].text = "→ " + L.Tani(tP1.hp);
        this.textPATK[listID].text = "→ " + L.Tani(tP1.atk);
        this.textPSPEED[listID].text = "→ " + (tP1.speed / 100f).ToString("N2");
        this.textPAddTime[listID].text = "→ " + tP1.addTime.ToString("N2");

        BigDoubleGALBETIA cost = t.coinNextCost;
        bool coinOK = this.mainParaMana.coinIsUP(cost);
        // When the player can't afford the next level, its cost is drawn in a warning colour and
        // the buttons are disabled. The cost is that of one level whatever the multiplier.
        if (coinOK)
        {
            this.textCost[listID].text = L.Tani(cost);
        }
        else
        {
            this.textCost[listID].text = "<color=#933b37>" + L.Tani(cost) + "</color>";
        }
        this.buttonLVUP[listID].interactable = coinOK;
        this.buttonLVUP10[listID].interactable = coinOK;
        this.buttonLVUP100[listID].interactable = coinOK;
        // The gauge fills as the coins approach the cost of the next level.
        float wariai = (float)BigDoubleGALBETIA.GetWariai(DataVFennozo7.inst.coinExp, cost);
        this.contentListGauge[listID].fillAmount = (wariai > 1f) ? 1f : wariai;

        bool direct = DataVFennozoIranai.Inst.LVUPButtonType == 1;
        this.buttonLVUP10[listID].gameObject.SetActive(direct);
        this.buttonLVUP100[listID].gameObject.SetActive(direct);
        this.textLVUP10[listID].text = "x10";
        this.textLVUP100[listID].text = "x100";

        // A soldier still at level 0 is drawn in the off colours with its detail button locked,
        // and the mark shows once it can be unlocked, as soldierBikkuriyouKakunin does for the
        // bottom button.
        if (t.lv == 0)
        {
            this.onOff[listID].off();
            this.onOff[listID].activeFlase();
            this.textLvUpTitle[listID].text = L.g("解禁");
            this.bikkuriIcon[listID].enabled = coinOK;
        }
        else
        {
            this.onOff[listID].on();
            this.onOff[listID].activeTrue();
            int lvTimes = this.getLvUpTimes();
            // For example the x100 multiplier reads "LVUP x100".
            this.textLvUpTitle[listID].text = (lvTimes > 1) ? ("LVUP x" + lvTimes) : "LVUP";
            this.bikkuriIcon[listID].enabled = false;
        }
    }

    private float timeUpd;

    private Button[] buttonLVUP;

    private Button[] buttonLVUP10;

    private Button[] buttonLVUP100;

    private Image[] contentListGauge;

    private Image[] imageIcon;

    private Image[] bikkuriIcon;

    private Text[] textLVUP10;

    private Text[] textLVUP100;

    private Text[] textName;

    private Text[] textLV;

    private Text[] textHP;

    private Text[] textATK;

    private Text[] textSPEED;

    private Text[] textAddTime;

    private Text[] textCost;

    private Text[] textLvUpTitle;

    private Text[] textPHP;

    private Text[] textPATK;

    private Text[] textPSPEED;

    private Text[] textPAddTime;

    private SoldierListContent_OnOff[] onOff;

    private int seigenID;
}
