/*
 * Fills and shows the detail panel for one soldier ID. It sets fixed labels, then name, icon,
 * level, HP, attack and speed from the level stats. Formula lines are built in the shared
 * GALBETIATemp.fStr64 builder, followed by one skill button per skill slot. Open registers the
 * panel with AndroidEscapeFunc and MainTuchCheck, while BUTTON_close removes it from MainTuchCheck
 * and hides it. BUTTON_SkillOpen shows a one-button CommonPopWindow through OverloadWindowMana.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SoldierDetailWindow : MonoBehaviour
{
    public Canvas overloadWindowRootCanvas;
    int initNum = 0;

    public Image icoImage;
    public TextMeshProUGUI textName;
    public TextMeshProUGUI textLV;
    public TextMeshProUGUI textHP;
    public TextMeshProUGUI textATK;
    public TextMeshProUGUI textSPEED;
    public TextMeshProUGUI textKHP;
    public TextMeshProUGUI textKATK;
    public TextMeshProUGUI textTATK;
    public TextMeshProUGUI textTSPEED;
    public TextMeshProUGUI textLStatus;
    public TextMeshProUGUI textLSSkile;
    public InfoItem soldierSkillButtonP;
    public SoldierSkillMana soldierSkillMana;
    public TextMeshProUGUI textSolSkillSetumei;

    List<InfoItem> soldierSkillButtonLIst = new List<InfoItem>();
    public void Open(int soldierID)
    {

        // Runs on the first Open only; the increment and decrement leave sortingOrder at its
        // starting value.
        if (initNum != 1)
        {
            initNum = 1;
            overloadWindowRootCanvas.sortingOrder++;
            overloadWindowRootCanvas.sortingOrder--;
        }
        BottomMainListWindowMana.CanvasRefresh();
        this.gameObject.SetActive(true);
        AndroidEscapeFunc.AddEscapeFunc(this.gameObject, BUTTON_close);
        MainTuchCheck.inst.AddNotTouchObj(base.gameObject);

        textLStatus.text = L.gTMP("ステータス");
        textLSSkile.text = L.gTMP("兵士スキル");
        textTATK.text = L.g("攻撃力");
        textTSPEED.text = L.g("移動速度");
        string setumeiStr=string.Empty;
        setumeiStr += L.g("■") + L.gTMP("兵士スキルは現在[0]です。").Replace("[0]", "<color=#66DDFF>"+L.g("未実装")+"</color>") + "\n";
        setumeiStr += "　"+ L.gTMP("(ランキング報酬で取得予定)");
        textSolSkillSetumei.text = setumeiStr;

        dataMyPrame lvStat = MainGame.inst.parameMane.GetMyLVStat(soldierID);
        SoldierParam2 param2 = lvStat.soldierParam2;
        textName.text = param2.name;
        icoImage.sprite = MainGame.inst.heroGraMane.getSoldier(soldierID, 0);
        textLV.text = lvStat.lv.ToString();
        textHP.text = L.Tani(lvStat.hp) + "";
        textATK.text = L.Tani(lvStat.atk) + "";

        // The shared builder is cleared before each formula so HP text cannot carry into the
        // attack line.
        GALBETIATemp.fStr64.Clear();
        // The HP formula appears only when a multiplier exceeds 1. For example, kHP2 1.25 and kHP3
        // 1 give "= " plus L.Tani(kHP1), then " x " plus L.Tani(125) and "%"; otherwise the field
        // is empty.
        if (param2.kHP2 > 1f || param2.kHP3 > 1f)
        {
            GALBETIATemp.fStr64.Append("= ").Append(L.Tani(param2.kHP1));
            if (param2.kHP2 > 1f)
                GALBETIATemp.fStr64.Append(" x ").Append(L.Tani(Mathf.Floor(param2.kHP2*100f))).Append("%");
            if (param2.kHP3 > 1f)
                GALBETIATemp.fStr64.Append(" x ").Append(L.Tani(Mathf.Floor(param2.kHP3*100f))).Append("%");
        }
        textKHP.text = GALBETIATemp.fStr64.ToString();

        GALBETIATemp.fStr64.Clear();
        // kATK2 above 0 turns the base into a bracketed sum kATK1 + kATK2 with size tags; kATK3
        // and kATK4 then add percentage factors the same way as HP.
        if (param2.kATK2 > 0 || param2.kATK3 > 1f || param2.kATK4 > 1f)
        {
            if (param2.kATK2 > 0)
            {
                GALBETIATemp.fStr64.Append("= (<size=50%> </size>").Append(L.Tani(param2.kATK1))
                    .Append("<size=80%> + </size>").Append(L.Tani(param2.kATK2)).Append("<size=50%> </size>)");
            }
            else
            {
                GALBETIATemp.fStr64.Append("=").Append(L.Tani(param2.kATK1));
            }

            if (param2.kATK3 > 1f)
                GALBETIATemp.fStr64.Append(" x ").Append(L.Tani(Mathf.Floor(param2.kATK3 * 100f))).Append("%");
            if (param2.kATK4 > 1f)
                GALBETIATemp.fStr64.Append(" x ").Append(L.Tani(Mathf.Floor(param2.kATK4 * 100f))).Append("%");
        }
        textKATK.text = GALBETIATemp.fStr64.ToString();
        // Speed is stored times 100: 250 shows as "2.50", with separators taken from the current
        // culture.
        textSPEED.text = (lvStat.speed / 100f).ToString("N2") + "";


        //ボタンのスキル
        soldierSkillButtonP.gameObject.SetActive(false);
        int skillMaxTimes=soldierSkillMana.GetSkillMaxTimes(soldierID);
        List<int> _list = soldierSkillMana.GetList(soldierID);
        for (int i = 0; i < soldierSkillButtonLIst.Count; i++) { soldierSkillButtonLIst[i].gameObject.SetActive(false); }
        // Clones made while the template is hidden start inactive. The list only grows, and each
        // new button i sits i*80 right of the template, e.g. i 2 at +160.
        for (int i = soldierSkillButtonLIst.Count; i < skillMaxTimes; i++)
        {
            soldierSkillButtonLIst.Add(Instantiate(soldierSkillButtonP, soldierSkillButtonP.transform.parent));
            soldierSkillButtonLIst[i].transform.setLocalX(soldierSkillButtonP.transform.localPosition.x + (i * 80));
        }
        // Only the first skillMaxTimes buttons are shown again; extras left from a soldier with
        // more slots stay hidden from the loop above.
        for(int i = 0; i < skillMaxTimes; i++)
        {
            soldierSkillButtonLIst[i].gameObject.SetActive(true);
            soldierSkillButtonLIst[i].lv.text = string.Empty;
        }
    }


    public void BUTTON_close()
    {
        AudioMana.ok();
        MainTuchCheck.inst.RemoveNotTouchObj(this.gameObject);
        this.gameObject.SetActive(false);
    }

    public void BUTTON_SkillOpen()
    {
        CommonPopWindow com = OverloadWindowMana.inst.ComMesageButton1("兵士スキル", "クリティカル\n攻撃力UP", L.gTMP("閉じる"), null);
        // The resize must follow ComMesageButton1, whose init resets the window to 540x500.
        com.SetWH(500f, 320f);
    }
}
