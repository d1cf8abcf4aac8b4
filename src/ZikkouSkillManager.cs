/*
 * Runs four timed skills, each tracked by a state code in skillOn: 0 locked, 3 ready, 1 active, 2
 * recharging, and 4 active but returning straight to ready. Start restores timers and states from
 * GEI slots 9 to 13, or from ES2 keys when slot values are -1, and skillDataSyori writes them
 * back. UPD batches frame time, advances every learned skill's timer and moves states from active
 * to recharging to ready. The button handlers move ready skills to active, and the paired On/Off
 * functions apply and remove each skill's effect through the other managers.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ZikkouSkillManager : MonoBehaviour {

    public MainGame mainC;
    public MyManager myManaC;
    public EnemyFloorManager enemyFloorManaC;
    public ParameMane parameManeC;
    public ListShopContentMane listShopContentManeC;
    public KakeraParameMane kakeraParaMana;
    public Save2Mana save2Mana;
    public TextMeshProUGUI[] skillText;
    public Button[] skillButton;
    public Image[] skillImage;

    /// <summary>
    /// Seconds spent in the current phase; counted against the active limit in states 1 and 4 and
    /// against the recharge limit in state 2.
    /// </summary>
    private float[] skillTime;
    /// <summary>
    /// Base active duration per skill, scaled by itemSkillTimeHatudouMax.
    /// </summary>
    private float[] skillTimeHatudouMax;
    /// <summary>
    /// Base recharge duration per skill, scaled by itemSkillTimeKaihukuMax.
    /// </summary>
    private float[] skillTimeKaihukuMax;
    // 各スキルのonoff
    private int[] skillOn;
    /// <summary>
    /// Multipliers set by updateItem; 1 leaves the base durations unchanged.
    /// </summary>
    private float[] itemSkillTimeHatudouMax;
    private float[] itemSkillTimeKaihukuMax;
    /// <summary>
    /// Frame time gathered until it passes 0.45 s, then applied to the timers in one batch.
    /// </summary>
    private float time;
    /// <summary>
    /// Sum of applied batches, used to save every 2.5 s even without a state change.
    /// </summary>
    private float time2;
    /// <summary>
    /// a100 marks a usable skill; a50 fades a skill that is recharging or just finished.
    /// </summary>
    private Color a100 = new Color(0.9f, 0.9f, 0.9f, 1f);
    private Color a50 = new Color(1f, 1f, 1f, 0.5f);

    private void Start() {
        int count = 4;
        skillTime = new float[count];
        // Only slot 10 is tested for -1; slots 11 to 13 are taken as read.
        skillTime[0] = (float)DataVFennozo81Wrapper.inst.getGEI(10);
        skillTime[1] = (float)DataVFennozo81Wrapper.inst.getGEI(11);
        skillTime[2] = (float)DataVFennozo81Wrapper.inst.getGEI(12);
        skillTime[3] = (float)DataVFennozo81Wrapper.inst.getGEI(13);
        // With no GEI value, the ES2 array is loaded and its key deleted after reading.
        if (skillTime[0] == -1f) {
            skillTime = ES2Load.LoadFloatArray(count, "skillTime");
            ES2Load.Delete("skillTime");
        }

        skillOn = new int[count];
        // Slot 9 packs the four states as decimal digits, skill 0 in the ones place; 2031 unpacks
        // to [1,3,0,2].
        int packed = (int)DataVFennozo81Wrapper.inst.getGEI(9);
        if (packed == -1) {
            skillOn = ES2Load.LoadIntArray(count, "skillOn");
            ES2Load.Delete("skillOn");
        } else {
            skillOn[0] = packed % 10;
            packed /= 10;
            skillOn[1] = packed % 10;
            packed /= 10;
            skillOn[2] = packed % 10;
            packed /= 10;
            skillOn[3] = packed % 10;
        }

        skillTimeHatudouMax = new float[count];
        // Every skill stays active for 30 s before modifiers.
        skillTimeHatudouMax[0] = 30f;
        skillTimeHatudouMax[1] = 30f;
        skillTimeHatudouMax[2] = 30f;
        skillTimeHatudouMax[3] = 30f;

        skillTimeKaihukuMax = new float[count];
        // Recharge takes 10, 15, 30 and 45 minutes for skills 0 to 3.
        skillTimeKaihukuMax[0] = 600f;
        skillTimeKaihukuMax[1] = 900f;
        skillTimeKaihukuMax[2] = 1800f;
        skillTimeKaihukuMax[3] = 2700f;

        itemSkillTimeHatudouMax = new float[count];
        itemSkillTimeKaihukuMax = new float[count];
        for (int i = 0; i < count; i++) {
            itemSkillTimeKaihukuMax[i] = itemSkillTimeHatudouMax[i] = 1f;
        }
    }

    public void updateItem() {
        for (int i = 0; i < 4; i++) {
            // Parameters 10 to 17 come in pairs per skill: the even one lengthens the active time
            // by percent, the odd one shortens recharge; 20 and 10 for skill 0 give 36 s active
            // and 540 s recharge.
            itemSkillTimeHatudouMax[i] = 1f + kakeraParaMana.getPara(10 + i * 2) * 0.01f;
            itemSkillTimeKaihukuMax[i] = 1f - kakeraParaMana.getPara(11 + i * 2) * 0.01f;
        }
    }

    public void skillDataSyori() {
        // Inverse of the unpacking in Start; it holds only while every state stays a single digit.
        int packed = skillOn[0] + skillOn[1] * 10 + skillOn[2] * 100 + skillOn[3] * 1000;
        DataVFennozo81Wrapper.inst.setGEI_NotSave(9, packed);
        DataVFennozo81Wrapper.inst.setGEI_NotSave(10, skillTime[0]);
        DataVFennozo81Wrapper.inst.setGEI_NotSave(11, skillTime[1]);
        DataVFennozo81Wrapper.inst.setGEI_NotSave(12, skillTime[2]);
        DataVFennozo81Wrapper.inst.setGEI_NotSave(13, skillTime[3]);
    }

    public void gameStart() {
        settingActiveSkill();
    }

    public void gameReset() {
        mainC.mainParaMana.errorCheckStr169 += "h";
        for (int i = 0; i < 4; i++) {
            skillTime[i] = 0f;
            skillOn[i] = 0;
            skillText[i].text = string.Empty;
            skillText[i].enabled = false;
        }
        // Every effect is switched off regardless of state, so settingActiveSkill can rebuild
        // states from zero, making learned skills ready.
        skill1OffFunc();
        skill2OffFunc();
        skill3OffFunc();
        skill4OffFunc();
        settingActiveSkill();
        mainC.mainParaMana.errorCheckStr169 += "h";
    }

    public int getSkillMode(int i) {
        return skillOn[i];
    }

    public bool isActiveSkill() {
        int s2 = skillOn[2];
        int s3 = skillOn[3];
        // True when any skill's effect is running (state 1 or 4); the order of the two checks does
        // not change the result.
        if (s2 == 1 || s2 == 4 || s3 == 1 || s3 == 4) {
            return true;
        }
        int s0 = skillOn[0];
        int s1 = skillOn[1];
        if (s0 == 1 || s0 == 4 || s1 == 1 || s1 == 4) {
            return true;
        }
        return false;
    }

    public void settingActiveSkill() {
        for (int i = 0; i < 4; i++) {
            // Slot i maps to skill parameter 6+i; level 0 means locked, so the slot is blacked
            // out, disabled and set to state 0.
            if (parameManeC.getSkillParame(6 + i, 0, false).lv == 0) {
                skillText[i].text = string.Empty;
                skillImage[i].color = Color.black;
                skillButton[i].targetGraphic.color = a50;
                skillButton[i].interactable = false;
                skillOn[i] = 0;
            } else {
                skillText[i].text = string.Empty;
                // A learned skill with no state yet becomes ready.
                if (skillOn[i] == 0) {
                    skillOn[i] = 3;
                }
                // Running skills have their effect reapplied, so restored states get their
                // modifiers back.
                if (skillOn[i] == 1 || skillOn[i] == 4) {
                    skillButton[i].interactable = true;
                    skillImage[i].color = a100;
                    skillButton[i].targetGraphic.color = a100;
                    if (i == 0) {
                        skill1OnFunc();
                    } else if (i == 1) {
                        skill2OnFunc();
                    } else if (i == 2) {
                        skill3OnFunc();
                    } else if (i == 3) {
                        skill4OnFunc();
                    }
                } else if (skillOn[i] == 3) {
                    skillButton[i].interactable = true;
                    skillImage[i].color = a100;
                    skillButton[i].targetGraphic.color = a100;
                } else {
                    skillText[i].enabled = true;
                    skillButton[i].interactable = false;
                    skillImage[i].color = a50;
                    skillButton[i].targetGraphic.color = a50;
                }
            }
        }
    }

    public void allSkillKaihuku() {
        for (int i = 0; i < skillOn.Length; i++) {
            if (parameManeC.getSkillParame(6 + i, 0, false).lv == 0) {
                continue;
            }
            // A recharging skill becomes ready at once with its timer cleared; an active skill is
            // marked 4 so UPD skips its recharge when the active time ends.
            if (skillOn[i] == 2) {
                skillOn[i] = 3;
                skillTime[i] = 0f;
                skillButton[i].interactable = true;
                skillImage[i].color = a100;
                skillButton[i].targetGraphic.color = a100;
                skillText[i].enabled = false;
                updateSkill();
            } else if (skillOn[i] == 1) {
                skillOn[i] = 4;
            }
        }
        skillDataSyori();
    }

    public int useSkillTimes() {
        int c = 0;

        for (int i = 0; i < skillOn.Length; i++) {
            if (parameManeC.getSkillParame(6 + i, 0, false).lv == 0) {
                continue;
            }
            // Counts learned skills that are active or recharging; states 3 and 4 are not counted.
            if (skillOn[i] == 1 || skillOn[i] == 2) {
                c++;
            }
        }
        return c;
    }

    private int hatudouSkillTimes() {
        int c = 0;
        for (int i = 0; i < skillOn.Length; i++) {
            if (parameManeC.getSkillParame(6 + i, 0, false).lv == 0) {
                continue;
            }
            // Only state 1 counts here, so a skill in state 4 does not keep this above zero.
            if (skillOn[i] == 1) {
                c++;
            }
        }
        return c;
    }

    public void updateSkill() {
        listShopContentManeC.lvUpButtonUpd();
    }

    public void kidouziParentTimeSkillKaihuku(double parentTimeSa) {
        // Elapsed time is scaled by 0.95, raised by 0.9 and clamped at zero: 100 adds 95.9 s, -2
        // adds nothing. All four timers grow, locked ones included; the next UPD handles any limit
        // passed.
        float add = (float)parentTimeSa;
        add *= 0.95f;
        add += 0.9f;
        if (add < 0f) {
            add = 0f;
        }
        for (int i = 0; i < 4; i++) {
            skillTime[i] += add;
        }
    }

    private void skillLastKaihukuStart() {
        // Runs when the last skill in state 1 ends its active time.
        mainC.windowUIMana.adsMana.nativeAdManaC.adStartOn();
    }

    public void UPD() {
        time += Time.deltaTime;
        // Timers move only once more than 0.45 s has gathered.
        if (time <= 0.45f) {
            return;
        }
        time2 += time;
        bool changed = false;
        for (int i = 0; i < 4; i++) {
            if (parameManeC.getSkillParame(6 + i, 0, false).lv == 0) {
                continue;
            }
            // The whole batch goes to each learned skill, so one long batch can pass a limit in
            // one step.
            skillTime[i] += time;
            // Effective limits; an active multiplier of 1.2 makes 30 s into 36 s.
            float hatudouMax = skillTimeHatudouMax[i] * itemSkillTimeHatudouMax[i];
            float kaihukuMax = skillTimeKaihukuMax[i] * itemSkillTimeKaihukuMax[i];

            if (skillOn[i] == 1 || skillOn[i] == 4) {
                // Active time is over: the timer resets before the effect is removed, so any
                // excess is not carried into recharge.
                if (skillTime[i] >= hatudouMax) {
                    skillButton[i].interactable = false;
                    skillTime[i] = 0f;
                    skillImage[i].color = a50;
                    skillButton[i].targetGraphic.color = a50;
                    if (i == 0) {
                        skill1OffFunc();
                    } else if (i == 1) {
                        skill2OffFunc();
                    } else if (i == 2) {
                        skill3OffFunc();
                    } else if (i == 3) {
                        skill4OffFunc();
                    }
                    // The timer is zero here, so the text shows the full recharge time.
                    skillText[i].text = timeStr(kaihukuMax - skillTime[i]);
                    // A skill marked by allSkillKaihuku goes straight to ready instead of
                    // recharging.
                    if (skillOn[i] == 4) {
                        skillTime[i] = 0f;
                        skillButton[i].interactable = true;
                        skillImage[i].color = a100;
                        skillButton[i].targetGraphic.color = a100;
                        skillText[i].enabled = false;
                        updateSkill();
                        skillOn[i] = 3;
                    } else {
                        skillOn[i] = 2;
                        // Checked after this skill left state 1, so it fires when this was the
                        // last one running.
                        if (hatudouSkillTimes() == 0) {
                            skillLastKaihukuStart();
                        }
                    }
                    changed = true;
                } else {
                    // Countdown of the remaining active time.
                    skillText[i].text = timeStr(hatudouMax - skillTime[i]);
                }
            } else if (skillOn[i] == 2) {
                if (skillTime[i] >= kaihukuMax) {
                    skillTime[i] = 0f;
                    skillButton[i].interactable = true;
                    skillImage[i].color = a100;
                    skillButton[i].targetGraphic.color = a100;
                    skillText[i].enabled = false;
                    updateSkill();
                    skillOn[i] = 3;
                    changed = true;
                } else {
                    skillText[i].text = timeStr(kaihukuMax - skillTime[i]);
                }
            }
        }
        // Saves on any state change, or after about 2.5 s of batches.
        if (changed || time2 >= 2.5f) {
            time2 = 0f;
            skillDataSyori();
        }
        time = 0f;
    }

    private string timeStr(float t) {
        // Splits seconds into minutes and seconds; 125.7 gives "2:5".
        int sec = (int)(t % 60f);
        int min = (int)t / 60;
        return min + ":" + sec;
    }

    public void skill1OnButton() {
        // Ignored until the game has started; only a ready skill (3) is activated, with its timer
        // restarted at zero.
        if (!mainC.gameStartOn) {
            return;
        }
        int idx = 0;
        if (skillOn[idx] == 3) {
            skillTime[idx] = 0f;
            skillOn[idx] = 1;
            skillText[idx].enabled = true;
            skill1OnFunc();
            AudioMana.ok();
        }
    }

    private void skill1OnFunc() {
        SkillParame param = parameManeC.getSkillParame(6, 0, false);
        // Both parameters are percentages turned into factors; i1 of 50 gives 1.5.
        myManaC.skillDopingOn(1f + param.i1 * 0.01f, 1f + param.i2 * 0.01f);
        updateSkill();
    }

    private void skill1OffFunc() {
        myManaC.skillDopingOff();
    }

    public void skill2OnButton() {
        if (!mainC.gameStartOn) {
            return;
        }
        int idx = 1;
        if (skillOn[idx] == 3) {
            skillTime[idx] = 0f;
            skillOn[idx] = 1;
            skillText[idx].enabled = true;
            skill2OnFunc();
            AudioMana.ok();
        }
    }

    private void skill2OnFunc() {
        // Skill 7's i1 percent becomes a factor; 25 gives 1.25.
        enemyFloorManaC.skillOugonkaOnFunc(1f + parameManeC.getSkillParame(7, 0, false).i1 * 0.01f);
        updateSkill();
    }

    private void skill2OffFunc() {
        enemyFloorManaC.skillOugonkaOffFunc();
    }

    public void skill3OnButton() {
        if (!mainC.gameStartOn) {
            return;
        }
        int idx = 2;
        if (skillOn[idx] == 3) {
            skillTime[idx] = 0f;
            skillOn[idx] = 1;
            skillText[idx].enabled = true;
            skill3OnFunc();
            AudioMana.ok();
        }
    }

    private void skill3OnFunc() {
        SkillParame param = parameManeC.getSkillParame(8, 0, false);
        // Passed as a fraction rather than a factor; i1 of 25 gives 0.25.
        myManaC.skillWapuOnFunc(param.i1 * 0.01f);
        updateSkill();
    }

    private void skill3OffFunc() {
        myManaC.skillWapuOffFunc();
    }

    public void skill4OnButton() {
        if (!mainC.gameStartOn) {
            return;
        }
        int idx = 3;
        if (skillOn[idx] == 3) {
            skillTime[idx] = 0f;
            skillOn[idx] = 1;
            skillText[idx].enabled = true;
            skill4OnFunc();
            AudioMana.ok();
        }
    }

    private void skill4OnFunc() {
        SkillParame param = parameManeC.getSkillParame(9, 0, false);
        // i1 is truncated to an int and i2 passed as its reciprocal; i2 of 4 gives 0.25.
        myManaC.skillHeroMutekiOnFunc((int)param.i1, 1f / param.i2);
        updateSkill();
        myManaC.ReSetHeriOKTimes();
    }

    private void skill4OffFunc() {
        myManaC.skillHeroMutekiOffFunc();
        // ReSetHeriOKTimes is called after both switching on and switching off.
        myManaC.ReSetHeriOKTimes();
    }

}
