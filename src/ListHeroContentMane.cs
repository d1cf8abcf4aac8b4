using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolling list of the hero level and the hero skills (ParameMane content IDs 0 to 12). Each row
/// buys levels with coins; the new-dungeon row (11) starts the reset instead.
/// </summary>
public class ListHeroContentMane : ExtendsListContentMane
{
    public ParameMane parameMane;

    public MainParameMana mainParaMana;

    public SkillTounokakeraGraMan skillTounokakeraGraMane;

    public BottomMainListWindowMana bottomMainListWindowMana;

    // Row order by content ID: each skill sits after the one that unlocks it (12 after 2, 10
    // after 5), and the active skills and the new dungeon (backColor 2) come last.
    private static readonly int[] hyoujiZyun = new int[] { 0, 1, 2, 12, 3, 4, 5, 10, 6, 7, 8, 9, 11 };

    // Row background by SkillParame.backColor. ParameMane only gives 0 (hero and passive skills)
    // and 2 (active skills and the new dungeon).
    private static readonly Color[] backColorList = new Color[]
    {
        new Color(0.407843f, 0.454902f, 0.529412f),
        new Color(0.407843f, 0.454902f, 0.529412f),
        new Color(0.45f, 0.38f, 0.56f)
    };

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
        this.contentBack = new Image[tmpContentNum];
        this.imageIcon = new Image[tmpContentNum];
        this.bikkuriIcon = new Image[tmpContentNum];
        this.textLVUP10 = new Text[tmpContentNum];
        this.textLVUP100 = new Text[tmpContentNum];
        this.textName = new Text[tmpContentNum];
        this.textLV = new Text[tmpContentNum];
        this.textSetumei = new Text[tmpContentNum];
        this.textPrame = new Text[tmpContentNum];
        this.textZyouken = new Text[tmpContentNum];
        this.textCost = new Text[tmpContentNum];
        this.textLvUpTitle = new Text[tmpContentNum];
        this.textPPrame = new Text[tmpContentNum];
        for (int i = 0; i < tmpContentNum; i++)
        {
            UIScrollContent uiscrollContent = contentList[i];
            HeroListContent heroListContent = uiscrollContent.heroListContent;
            this.buttonLVUP[i] = heroListContent.buttonLVUP;
            this.buttonLVUP10[i] = heroListContent.buttonLVUP10;
            this.buttonLVUP100[i] = heroListContent.buttonLVUP100;
            this.contentBack[i] = heroListContent.contentBack;
            this.imageIcon[i] = heroListContent.imageIcon;
            this.bikkuriIcon[i] = heroListContent.bikkuriIcon;
            // Buttons carry the list index, not the content ID. Rows are recycled, so every
            // handler maps the index through getContentIDFromListID.
            ButtonScriptUpDownExit buttonScript = uiscrollContent.buttonScript1;
            buttonScript.buttonId = i;
            buttonScript.up = new ButtonScriptUpDownExit.upFunc(this.buttonUp);
            buttonScript.down = new ButtonScriptUpDownExit.downFunc(this.buttonDown);
            this.setButtonC(heroListContent.buttonCLVUP, i, new ButtonScriptUpDownClick.clickFunc(this.BUTTON_LVUP));
            this.setButtonC(heroListContent.buttonCLVUP10, i, new ButtonScriptUpDownClick.clickFunc(this.BUTTON_LVUP10));
            this.setButtonC(heroListContent.buttonCLVUP100, i, new ButtonScriptUpDownClick.clickFunc(this.BUTTON_LVUP100));
            this.textLVUP10[i] = heroListContent.textLVUP10;
            this.textLVUP100[i] = heroListContent.textLVUP100;
            this.textName[i] = heroListContent.textName;
            this.textLV[i] = heroListContent.textLV;
            this.textSetumei[i] = heroListContent.textSetumei;
            this.textPrame[i] = heroListContent.textPrame;
            this.textZyouken[i] = heroListContent.textZyouken;
            this.textCost[i] = heroListContent.textCost;
            this.textLvUpTitle[i] = heroListContent.textLvUpTitle;
            this.textPPrame[i] = heroListContent.textPPrame;
        }
        // setItemTimes takes the last index, not the count. Every row is always listed; a skill
        // not yet reachable shows as "? ? ? ?".
        this.uiScrollC.setItemTimes(ParameMane.contentIDMAX - 1);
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
        int id = hyoujiZyun[this.uiScrollC.getContentIDFromListID(listID)];
        SkillParame t = this.parameMane.getSkillParame(id);
        if (!this.isLvUpOK(t) || !this.mainParaMana.coinIsUP(t.coinNextCost))
        {
            AudioMana.ok();
            return;
        }
        // The new-dungeon row buys nothing: its cost is only the coins needed to leave, and the
        // reset that follows sets the coins anew.
        if (id == 11)
        {
            AudioMana.ok();
            MainGameUI.CloseBotMainListWindow();
            this.mainParaMana.SkillReset();
            return;
        }
        bool yesLvUp = false;
        if (id == 0)
        {
            yesLvUp = this.parameMane.LvUps_Hero(lvTimes);
        }
        else
        {
            // heroSkillLVUP checks only the coins, so the cap and the condition are checked again
            // after every level.
            for (int i = 0; i < lvTimes; i++)
            {
                if (this.parameMane.heroSkillLVUP(id) == -1)
                {
                    break;
                }
                yesLvUp = true;
                if (!this.isLvUpOK(this.parameMane.getSkillParame(id)))
                {
                    break;
                }
            }
        }
        if (yesLvUp)
        {
            Transform rowTransform = this.contentList[listID].transform;
            Vector3 localScale = rowTransform.localScale;
            // Scales the row up to 1.035 and eases it back to 1 over 0.12 s as level-up feedback.
            localScale.y = (localScale.x = 1.035f);
            rowTransform.localScale = localScale;
            rowTransform.DOScale(1f, 0.12f).SetEase(Ease.InExpo);
            AudioMana.buy();
            // Every row is redrawn: a level can reveal the next skill or meet another's condition.
            this.lvUpButtonUpd();
        }
        else
        {
            AudioMana.ok();
        }
    }

    private bool isMax(SkillParame t)
    {
        // A skill's values stop changing at maxlv (ParameMane.getSkillParame hands back the
        // cached entry from there), so the last level worth buying is maxlv - 1. 0 means no cap.
        return t.maxlv != 0 && t.lv + 1 >= t.maxlv;
    }

    private bool isLvUpOK(SkillParame t)
    {
        // A skill still shown as "? ? ? ?" has no description, as in heroBikkuriyouKakunin.
        if (t.contentID != 0 && t.setumei.Length == 0)
        {
            return false;
        }
        return this.parameMane.skillZyouken(t) && !this.isMax(t);
    }

    public override void itemUpdate(GameObject content, int listID, int contentID)
    {
        int id = hyoujiZyun[contentID];
        this.imageIcon[listID].sprite = this.skillTounokakeraGraMane.skill[id];
        this.setTextButtonUpdate(listID, id);
    }

    public void OnEnable()
    {
        // Refreshes all rows on enable, since the periodic refresh skips work while the object is
        // inactive.
        this.lvUpButtonUpd();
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
            this.setTextButtonUpdate(i, hyoujiZyun[this.uiScrollC.getContentIDFromListID(i)]);
        }
    }

    private void setTextButtonUpdate(int listID, int id)
    {
        SkillParame t = this.parameMane.getSkillParame(id);
        bool mieru = id == 0 || t.setumei.Length > 0;
        bool max = this.isMax(t);
        bool zyouken = this.parameMane.skillZyouken(t);
        this.contentBack[listID].color = backColorList[t.backColor];
        this.textName[listID].text = t.name;
        this.textSetumei[listID].text = t.setumei;
        if (id == 0)
        {
            // The hero row shows the hero's own stats, now and one level up.
            dataMyPrame hero = this.parameMane.GetHeroLVStat();
            dataMyPrame heroP1 = this.parameMane.GetHeroLVStatPlusLV1();
            this.textPrame[listID].text = "HP : " + L.Tani(hero.hp) + ", " + L.g("攻撃力") + " : " + L.Tani(hero.atk);
            this.textPPrame[listID].text = "→ HP : " + L.Tani(heroP1.hp) + ", " + L.g("攻撃力") + " : " + L.Tani(heroP1.atk);
        }
        else
        {
            this.textPrame[listID].text = t.prmae;
            // The next level's values are previewed while there is one to buy.
            if (!mieru || max || id == 11)
            {
                this.textPPrame[listID].text = string.Empty;
            }
            else
            {
                this.textPPrame[listID].text = "→ " + this.parameMane.getSkillParame(id, 1).prmae;
            }
        }
        // An unmet condition is drawn in the warning colour. A capped skill has no condition left
        // to show.
        if (max)
        {
            this.textZyouken[listID].text = string.Empty;
        }
        else if (zyouken || t.zyouken.Length == 0)
        {
            this.textZyouken[listID].text = t.zyouken;
        }
        else
        {
            this.textZyouken[listID].text = "<color=#933b37>" + t.zyouken + "</color>";
        }

        bool coinOK = this.mainParaMana.coinIsUP(t.coinNextCost);
        bool lvUpOK = this.isLvUpOK(t) && coinOK;
        this.buttonLVUP[listID].interactable = lvUpOK;
        this.buttonLVUP10[listID].interactable = lvUpOK;
        this.buttonLVUP100[listID].interactable = lvUpOK;
        // The new-dungeon row has no levels to buy in tens.
        bool direct = DataVFennozoIranai.Inst.LVUPButtonType == 1 && id != 11;
        this.buttonLVUP10[listID].gameObject.SetActive(direct);
        this.buttonLVUP100[listID].gameObject.SetActive(direct);
        this.textLVUP10[listID].text = "x10";
        this.textLVUP100[listID].text = "x100";
        // The mark shows on a skill that can be learned now. The new dungeon is left out, as in
        // heroBikkuriyouKakunin.
        this.bikkuriIcon[listID].enabled = t.lv == 0 && lvUpOK && id != 11;

        if (!mieru)
        {
            this.textLV[listID].text = string.Empty;
            this.textCost[listID].text = string.Empty;
            this.textLvUpTitle[listID].text = string.Empty;
            return;
        }
        this.textLV[listID].text = (id == 11) ? string.Empty : t.lv.ToString();
        if (max)
        {
            this.textCost[listID].text = string.Empty;
            this.textLvUpTitle[listID].text = "MAX";
            return;
        }
        // When the player can't afford the next level, its cost is drawn in a warning colour. The
        // cost is that of one level whatever the multiplier.
        if (coinOK)
        {
            this.textCost[listID].text = L.Tani(t.coinNextCost);
        }
        else
        {
            this.textCost[listID].text = "<color=#933b37>" + L.Tani(t.coinNextCost) + "</color>";
        }
        if (id == 11)
        {
            this.textLvUpTitle[listID].text = L.g("移動");
        }
        else if (t.lv == 0)
        {
            this.textLvUpTitle[listID].text = L.g("解禁");
        }
        else
        {
            int lvTimes = this.getLvUpTimes();
            // For example the x100 multiplier reads "LVUP x100".
            this.textLvUpTitle[listID].text = (lvTimes > 1) ? ("LVUP x" + lvTimes) : "LVUP";
        }
    }

    private float timeUpd;

    private Button[] buttonLVUP;

    private Button[] buttonLVUP10;

    private Button[] buttonLVUP100;

    private Image[] contentBack;

    private Image[] imageIcon;

    private Image[] bikkuriIcon;

    private Text[] textLVUP10;

    private Text[] textLVUP100;

    private Text[] textName;

    private Text[] textLV;

    private Text[] textSetumei;

    private Text[] textPrame;

    private Text[] textZyouken;

    private Text[] textCost;

    private Text[] textLvUpTitle;

    private Text[] textPPrame;
}
