/*
 * Derives hero and soldier hp, attack, speed and next-level coin cost from a level number through
 * closed-form growth curves. Both public methods run in the same order. They compute base hp and
 * atk at the requested level, then a banded cost rate, then the growth curve one level higher,
 * whose 45/55 hp/atk blend prices the next level. They return early when only the cost is wanted,
 * and otherwise apply skill and kakera multipliers. Every threshold term goes through g, which
 * turns a level into a linear ramp past each multiple of a step size. kakeraParaMana must be
 * assigned for any call, and parameMana for full ones.
 */
using UnityEngine;
/// <summary>
/// Computes per-level stats and the coin cost of the next level for the hero and for soldiers,
/// writing them into a dataMyPrame the caller supplies. The GALBETIATemp values are shared scratch
/// storage, so nothing else may use them while a calculation is running.
/// </summary>
public class ParameHeroMyMana: MonoBehaviour
{

    /// <summary>
    /// Read only on the full (non-coinOnly) path: skill 5 for hp/atk percentages, skill 10 for the
    /// hero's share of soldier attack, and skill 4 for the soldier interval cut.
    /// </summary>
    public ParameMane parameMana;

    /// <summary>
    /// Read on every call, including coinOnly ones, because the cost discount comes from
    /// getPara(21) for the hero and getPara(22) for soldiers.
    /// </summary>
    public KakeraParameMane kakeraParaMana;

    /// <summary>
    /// GetHeroLVStat adds skill 10's i1 percent of this value to hero attack after all hero
    /// multipliers, so it is not scaled by them. Nothing in this class changes it after
    /// construction, and while it stays zero that bonus is zero.
    /// </summary>
    private readonly BigDoubleGALBETIA allSolderATK;

    public ParameHeroMyMana()
    {
        this.allSolderATK = new BigDoubleGALBETIA(0.0);
    }
    /// <summary>
    /// Returns allSolderATK, the value whose skill-10 percentage GetHeroLVStat adds to the hero's
    /// attack.
    /// </summary>
    public BigDoubleGALBETIA GetAllSoderATK()
    {
        return this.allSolderATK;
    }
    /// <summary>
    /// Fills StatDataClass for hero level lv: hp and atk at lv first, then the cost of the next
    /// level. With coinOnly the method stops there, leaving coinDataOnly true, hp and atk without
    /// skill or kakera rates, and speed untouched.
    /// </summary>
    public void GetHeroLVStat(dataMyPrame StatDataClass, int lv, bool coinOnly = false)
    {
        dataMyPrame haniwaDataMyPrame = StatDataClass;
        // Set true up front and cleared only after the early return, so a cost-only fill can be
        // told apart from a full one.
        haniwaDataMyPrame.coinDataOnly = true;
        haniwaDataMyPrame.lv = lv;
        double costLv = lv;
        double lvValue = lv;
        double nextLv = lv + 1;
        float speedValue;

        // lv itself plus the triangular number lv*(lv+1)/2 scaled by 0.45, plus g ramps every 10
        // and 50 levels measured at lv+1. At lv 0 this is 0; at lv 1 it is 1 + 1*2*0.5*0.45 =
        // 1.45, since both ramps are zero below level 10.
        double growthBase = lvValue + lvValue * nextLv * 0.5 * 0.45;
        growthBase += this.g(nextLv, 10.0, 0.4, 0.0) + this.g(nextLv, 50.0, 0.4, 0.0);
        // tenStep is lv rounded down to a multiple of ten (47 gives 40); lvBonus grows by 0.5 per
        // full thousand levels, so lv 2500 gives 1 + 2*0.5 = 2.0.
        double tenStep = (int)(lvValue * 0.1) * 10.0;
        double lvBonus = 1.0 + (int)(lvValue * 0.001) * 0.5;
        // bigDouble1 accumulates eleven (1 + g) factors for thresholds 100 through 1,000,000. Each
        // factor is exactly 1 until lv+1 reaches its threshold, so below level 99 the product
        // stays 1; the later factors' slopes grow with the cube or fourth power of lv.
        GALBETIATemp.bigDouble1.set(1.0);
        // This first factor's slope also rises with tenStep, and its pp of 0.5 adds a flat 0.5 for
        // each multiple of 100 already passed.
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 100.0, 1.5 + lvValue * 0.007 + tenStep * 0.008, 0.5));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 500.0, 1.75 + lvValue * 0.002, 0.0));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 1000.0, 1E-07 * lvValue * lvValue * lvValue, 100.0));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 2000.0, 1E-06 * lvValue * lvValue * lvValue, 1000.0));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 10000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 10000.0));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 20000.0, 0.01 * lvValue * lvValue * lvValue, 1000.0));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 50000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 10000.0));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 100000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1000000.0));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 200000.0, 0.01 * lvValue * lvValue * lvValue, 10000.0));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 500000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1000000.0));
        GALBETIATemp.bigDouble1.kakeru(1.0 + this.g(nextLv, 1000000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1.0E+08));
        // hp multiplier = product * growthBase * 0.46 + 1. bigDouble1 must still hold the product
        // here and again for the attack multiplier, so it cannot be reused before then.
        GALBETIATemp.bigDouble2.set(GALBETIATemp.bigDouble1);
        GALBETIATemp.bigDouble2.kakeru(growthBase * 0.46);
        GALBETIATemp.bigDouble2.plu(1.0);
        // hp = (3 + 0.0276*lv + lvBonus) * lvBonus * multiplier + 2*lv - 4. At lv 0 this is 4*1*1
        // - 4 = 0; at lv 1 it is 4.0276 * 1.667 - 2, about 4.71.
        haniwaDataMyPrame.hp.set(3.0 + lvValue * 0.0276 + lvBonus);
        haniwaDataMyPrame.hp.kakeru(lvBonus);
        haniwaDataMyPrame.hp.kakeru(GALBETIATemp.bigDouble2);
        haniwaDataMyPrame.hp.plu(lvValue * 2.0 - 4.0);
        GALBETIATemp.bigDouble2.set(GALBETIATemp.bigDouble1);
        GALBETIATemp.bigDouble2.kakeru(growthBase * 0.45);
        GALBETIATemp.bigDouble2.plu(1.0);
        // Same shape for attack with 0.45, 0.0252 and an offset of 2*lv - 2: lv 1 gives 1.0252 *
        // (1 + 1.45*0.45) + 0, about 1.69, and lv 0 gives -1.
        haniwaDataMyPrame.atk.set(1.0 + lvValue * 0.0252);
        haniwaDataMyPrame.atk.kakeru(lvBonus);
        haniwaDataMyPrame.atk.kakeru(GALBETIATemp.bigDouble2);
        haniwaDataMyPrame.atk.plu(lvValue * 2.0 - 2.0);
        double growthMul;
        double costRate;
        // costRate interpolates linearly from rateFrom at lvFrom to rateTo at lvTo within the band
        // holding costLv; levels at or below 0 use 1.0. Example lv 50 falls in 20..98: 1.77 +
        // (30/78)*1.23, about 2.243.
        if (costLv <= 0.0)
        {
            costRate = 1.0;
        }
        else
        {
            double rateFrom = 1.0;
            double rateTo = 1.0;
            double lvFrom = 1.0;
            double lvTo = 1.0;
            if (costLv <= 8.0)
            {
                rateFrom = 1.0;
                rateTo = 1.2;
                lvFrom = 1.0;
                lvTo = 8.0;
            }
            else
            {
                if (costLv <= 19.0)
                {
                    rateFrom = 1.3;
                    rateTo = 1.75;
                    lvFrom = 9.0;
                    lvTo = 19.0;
                }
                else
                {
                    if (costLv <= 98.0)
                    {
                        rateFrom = 1.77;
                        rateTo = 3.0;
                        lvFrom = 20.0;
                        lvTo = 98.0;
                    }
                    else
                    {
                        // In the bands 99..105 and 499..505 rateFrom is above rateTo, so the rate
                        // starts high and falls across those seven levels.
                        if (costLv <= 105.0)
                        {
                            rateFrom = 5.0;
                            rateTo = 2.6;
                            lvFrom = 99.0;
                            lvTo = 105.0;
                        }
                        else
                        {
                            if (costLv <= 498.0)
                            {
                                rateFrom = 2.62;
                                rateTo = 3.6;
                                lvFrom = 106.0;
                                lvTo = 498.0;
                            }
                            else
                            {
                                if (costLv <= 505.0)
                                {
                                    rateFrom = 7.0;
                                    rateTo = 4.5;
                                    lvFrom = 499.0;
                                    lvTo = 505.0;
                                }
                                else
                                {
                                    if (costLv <= 998.0)
                                    {
                                        rateFrom = 4.5;
                                        rateTo = 7.5;
                                        lvFrom = 506.0;
                                        lvTo = 998.0;
                                    }
                                    else
                                    {
                                        // Past 998 the band repeats every thousand levels, shifted
                                        // by 3.3 each time. thousands = floor(lv/1000) - 1 clamped
                                        // at 0, so 999 through 1999 all use 999..1998, and 2500
                                        // gives 1: 11.3 + (501/999)*3.5, about 13.06.
                                        double thousands = (int)(costLv / 1000.0) - 1.0;
                                        if (thousands < 0.0)
                                        {
                                            thousands = 0.0;
                                        }
                                        rateFrom = 8.0 + thousands * 3.3;
                                        rateTo = 11.5 + thousands * 3.3;
                                        lvFrom = 999.0 + thousands * 1000.0;
                                        lvTo = 1998.0 + thousands * 1000.0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            costRate = rateFrom + (costLv - lvFrom) / (lvTo - lvFrom) * (rateTo - rateFrom);
        }
        // The growth curve is re-evaluated for lv+1, with ramps measured at lv+2, this time as a
        // plain double product, to price the step to the next level.
        lvValue = lv + 1;
        nextLv = lvValue + 1.0;
        double nextGrowthBase = lvValue + lvValue * nextLv * 0.5 * 0.45;
        nextGrowthBase += this.g(nextLv, 10.0, 0.4, 0.0) + this.g(nextLv, 50.0, 0.4, 0.0);
        tenStep = (int)(lvValue * 0.1) * 10.0;
        lvBonus = 1.0 + (int)(lvValue * 0.001) * 0.5;
        growthMul = 1.0;
        growthMul *= 1.0 + this.g(nextLv, 100.0, 1.5 + lvValue * 0.007 + tenStep * 0.008, 0.5);
        growthMul *= 1.0 + this.g(nextLv, 500.0, 1.75 + lvValue * 0.002, 0.0);
        growthMul *= 1.0 + this.g(nextLv, 1000.0, 1E-07 * lvValue * lvValue * lvValue, 100.0);
        growthMul *= 1.0 + this.g(nextLv, 2000.0, 1E-06 * lvValue * lvValue * lvValue, 1000.0);
        growthMul *= 1.0 + this.g(nextLv, 10000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 10000.0);
        growthMul *= 1.0 + this.g(nextLv, 20000.0, 0.01 * lvValue * lvValue * lvValue, 1000.0);
        growthMul *= 1.0 + this.g(nextLv, 50000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 10000.0);
        growthMul *= 1.0 + this.g(nextLv, 100000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1000000.0);
        growthMul *= 1.0 + this.g(nextLv, 200000.0, 0.01 * lvValue * lvValue * lvValue, 10000.0);
        growthMul *= 1.0 + this.g(nextLv, 500000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1000000.0);
        growthMul *= 1.0 + this.g(nextLv, 1000000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1.0E+08);
        // Overwrites bigDouble1 and bigDouble2 with next-level hp and atk bases; the hero's hp and
        // atk fields already hold their results, so nothing they need is lost.
        GALBETIATemp.bigDouble1.set(3.0 + lvValue * 0.0276 + lvBonus);
        GALBETIATemp.bigDouble1.kakeru((1.0 + nextGrowthBase * growthMul * 0.46) * lvBonus);
        GALBETIATemp.bigDouble1.plu(lvValue * 2.0 - 4.0);
        GALBETIATemp.bigDouble2.set(1.0 + lvValue * 0.0252);
        GALBETIATemp.bigDouble2.kakeru((1.0 + nextGrowthBase * growthMul * 0.45) * lvBonus);
        GALBETIATemp.bigDouble2.plu(lvValue * 2.0 - 2.0);
        // The cost basis is a 45/55 blend of next-level hp and atk, summed into bigDouble3.
        GALBETIATemp.bigDouble1.kakeru(0.45);
        GALBETIATemp.bigDouble2.kakeru(0.55);
        GALBETIATemp.bigDouble3.set(GALBETIATemp.bigDouble1).plu(GALBETIATemp.bigDouble2);
        // getPara(21) is a percent discount: 10 gives a factor of 0.9.
        float costDiscount = 1f - this.kakeraParaMana.getPara(21) * 0.01f;
        // coinNextCost = floor((costRate * blend - 4) * discount).
        haniwaDataMyPrame.coinNextCost.set(costRate);
        haniwaDataMyPrame.coinNextCost.kakeru(GALBETIATemp.bigDouble3);
        haniwaDataMyPrame.coinNextCost.mainasu(4.0);
        haniwaDataMyPrame.coinNextCost.kakeru(costDiscount);
        haniwaDataMyPrame.coinNextCost.floor();
        // Cost-only callers stop here; kakeraParaMana has already been read, but parameMana has
        // not.
        if (coinOnly)
        {
            return;
        }
        haniwaDataMyPrame.coinDataOnly = false;
        // lv/10 is integer division, so speed rises by one every ten levels: lv 250 gives 125.
        speedValue = 100 + lv / 10;
        // Each threshold T rewrites x as T + (x - T)/2, halving the excess, and later thresholds
        // act on the already-softened value. Example lv 1000: 200 becomes 160 past 120, then 150
        // past 140, and no later threshold applies; anything still above 225 is capped.
        if (speedValue > 120f)
        {
            speedValue = speedValue * 0.5f + 60f;
        }
        if (speedValue > 140f)
        {
            speedValue = speedValue * 0.5f + 70f;
        }
        if (speedValue > 160f)
        {
            speedValue = speedValue * 0.5f + 80f;
        }
        if (speedValue > 180f)
        {
            speedValue = speedValue * 0.5f + 90f;
        }
        if (speedValue > 200f)
        {
            speedValue = speedValue * 0.5f + 100f;
        }
        if (speedValue > 210f)
        {
            speedValue = speedValue * 0.5f + 105f;
        }
        if (speedValue > 220f)
        {
            speedValue = speedValue * 0.5f + 110f;
        }
        if (speedValue > 225f)
        {
            speedValue = 225f;
        }
        // Skill 5's i1 and i2 are percent bonuses to hp and atk; skill 10's i1 is the percentage
        // of allSolderATK added to attack.
        SkillParame skillParame = this.parameMana.getSkillParame(5, 0, false);
        float hpSkillRate = 1f + skillParame.i1 * 0.01f;
        float atkSkillRate = 1f + skillParame.i2 * 0.01f;
        SkillParame skillParame2 = this.parameMana.getSkillParame(10, 0, false);
        float atkBonusRate = this.kakeraParaMana.getPara2(46) * 0.01f;
        // Kakera percentages are summed before multiplying: hp uses entries 1, 29 and 31, atk uses
        // 2, 30 and 32 plus getPara2(46). Entry 46 through getPara is also a flat attack bonus.
        float hpKakeraRate = 1f + this.kakeraParaMana.getPara(1) * 0.01f + this.kakeraParaMana.getPara(29) * 0.01f + this.kakeraParaMana.getPara(31) * 0.01f;
        float atkKakeraRate = 1f + this.kakeraParaMana.getPara(2) * 0.01f + this.kakeraParaMana.getPara(30) * 0.01f + this.kakeraParaMana.getPara(32) * 0.01f + atkBonusRate;
        // Tubo percentages act as separate factors: entry 48 for attack, 49 for hp.
        float atkTuboRate = 1f + this.kakeraParaMana.getPara48_49_50_tubo(48) * 0.01f;
        float hpTuboRate = 1f + this.kakeraParaMana.getPara48_49_50_tubo(49) * 0.01f;
        float atkFlat = this.kakeraParaMana.getPara(46);
        float speedRate = 1f + this.kakeraParaMana.getPara(3) * 0.01f;

        // Attack gets the flat bonus before the rate multiply, so the flat amount is scaled too;
        // the soldier share is added after it and is not scaled.
        haniwaDataMyPrame.hp.kakeru(hpSkillRate * hpKakeraRate * hpTuboRate);
        haniwaDataMyPrame.atk.plu(atkFlat);
        haniwaDataMyPrame.atk.kakeru(atkSkillRate * atkKakeraRate * atkTuboRate);
        // bigDouble1 is free to reuse here because coinNextCost is already final.
        GALBETIATemp.bigDouble1.set(this.allSolderATK);
        GALBETIATemp.bigDouble1.kakeru(skillParame2.i1 * 0.01f);
        haniwaDataMyPrame.atk.plu(GALBETIATemp.bigDouble1);

        // The hero takes getPara(3) as a percentage multiplier on speed.
        haniwaDataMyPrame.speed = speedValue * speedRate;
    }
    /// <summary>
    /// Fills StatDataClass for a soldier of level lv from param's base values, in the same order as
    /// the hero. It computes base hp/atk, then a banded cost using CoinP1 and CoinP2, and returns
    /// early on coinOnly. Otherwise it goes on to speed, spawn interval and multipliers, and
    /// records hp/atk parts when soldierParam2 is present.
    /// </summary>
    public void GetMyLVStat(DataMy.Param param, dataMyPrame StatDataClass, int lv, bool coinOnly = false)
    {
        dataMyPrame dataMyPrame = StatDataClass;
        SoldierParam2 soldierParam = dataMyPrame.soldierParam2;
        dataMyPrame.coinDataOnly = true;
        dataMyPrame.lv = lv;
        // costLv keeps the requested level for the cost bands, while lv becomes a zero-based
        // index: 0 and 1 both map to 0, 5 maps to 4.
        double costLv = lv;
        if (lv == 0)
        {
            lv = 1;
        }
        lv--;
        float addTimeValue;
        float speedValue;

        double lvValue = lv;
        double nextLv = lvValue + 1.0;
        double secondLv = lvValue + 2.0;
        // Same shape as the hero's with a 0.025 triangular coefficient and ramps at 10 (0.5 per
        // level past, plus 0.2 per multiple passed) and 50, measured at index+2. At index 0 all of
        // it is 0; lvBonus here grows by a whole 1 per thousand levels.
        double growthBase = lvValue + lvValue * nextLv * 0.5 * 0.025;
        growthBase += this.g(secondLv, 10.0, 0.5, 0.2) + this.g(secondLv, 50.0, 0.45, 0.0);
        double lvBonus = 1.0 + (int)(lvValue * 0.001) * 1.0;
        double expBonus = 1.0;
        // expBonus is a double product of eleven threshold factors, each exactly 1 until index+2
        // reaches its threshold.
        expBonus *= 1.0 + this.g(secondLv, 100.0, 5.0 + lvValue * 0.0075, 0.5);
        expBonus *= 1.0 + this.g(secondLv, 500.0, 5.0 + lvValue * 0.001, 0.0);
        expBonus *= 1.0 + this.g(secondLv, 1000.0, 0.0001 * lvValue * lvValue * lvValue * lvValue, 10000.0);
        expBonus *= 1.0 + this.g(secondLv, 2000.0, 0.001 * lvValue * lvValue * lvValue * lvValue, 100000.0);
        expBonus *= 1.0 + this.g(secondLv, 10000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1000000.0);
        expBonus *= 1.0 + this.g(secondLv, 20000.0, 0.01 * lvValue * lvValue * lvValue, 100000.0);
        expBonus *= 1.0 + this.g(secondLv, 50000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1000000.0);
        expBonus *= 1.0 + this.g(secondLv, 100000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1.0E+08);
        expBonus *= 1.0 + this.g(secondLv, 200000.0, 0.01 * lvValue * lvValue * lvValue, 1000000.0);
        expBonus *= 1.0 + this.g(secondLv, 500000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1.0E+08);
        expBonus *= 1.0 + this.g(secondLv, 1000000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1.0E+10);
        // hp = (Hp*lvBonus + 0.0082*index + 4*lvBonus) * (1 + growthBase*expBonus*0.388) + 2*index
        // + 16; for levels 0 and 1 this is Hp + 20, and attack likewise is Atk + 15.
        dataMyPrame.hp.set(param.Hp * lvBonus + lvValue * 0.0082 + lvBonus * 4.0);
        dataMyPrame.hp.kakeru(1.0 + growthBase * expBonus * 0.388);
        dataMyPrame.hp.plu(lvValue * 2.0 + 16.0);
        dataMyPrame.atk.set(param.Atk * lvBonus + lvValue * 0.006 + lvBonus * 4.0);
        dataMyPrame.atk.kakeru(1.0 + growthBase * expBonus * 0.365);
        dataMyPrame.atk.plu(lvValue * 2.0 + 11.0);
        double costRate;
        // Same interpolation as the hero but with soldier bands, keyed on costLv. Example costLv
        // 30 in 20..48: 1.71 + (10/28)*0.39, about 1.849.
        if (costLv <= 0.0)
        {
            costRate = 1.0;
        }
        else
        {
            double rateFrom = 1.0;
            double rateTo = 1.0;
            double lvFrom = 1.0;
            double lvTo = 1.0;
            if (costLv <= 4.0)
            {
                rateFrom = 0.9;
                rateTo = 1.05;
                lvFrom = 1.0;
                lvTo = 4.0;
            }
            else
            {
                if (costLv <= 8.0)
                {
                    rateFrom = 1.1;
                    rateTo = 1.2;
                    lvFrom = 5.0;
                    lvTo = 8.0;
                }
                else
                {
                    if (costLv <= 19.0)
                    {
                        rateFrom = 1.3;
                        rateTo = 1.7;
                        lvFrom = 9.0;
                        lvTo = 19.0;
                    }
                    else
                    {
                        if (costLv <= 48.0)
                        {
                            rateFrom = 1.71;
                            rateTo = 2.1;
                            lvFrom = 20.0;
                            lvTo = 48.0;
                        }
                        else
                        {
                            if (costLv <= 98.0)
                            {
                                rateFrom = 2.12;
                                rateTo = 2.5;
                                lvFrom = 49.0;
                                lvTo = 98.0;
                            }
                            else
                            {
                                // 99..105 falls from 4.0 to 2.82, and 106..139 keeps falling from
                                // 2.8 to 2.5 before the rate climbs again.
                                if (costLv <= 105.0)
                                {
                                    rateFrom = 4.0;
                                    rateTo = 2.82;
                                    lvFrom = 99.0;
                                    lvTo = 105.0;
                                }
                                else
                                {
                                    if (costLv <= 139.0)
                                    {
                                        rateFrom = 2.8;
                                        rateTo = 2.5;
                                        lvFrom = 106.0;
                                        lvTo = 139.0;
                                    }
                                    else
                                    {
                                        if (costLv <= 598.0)
                                        {
                                            rateFrom = 2.5;
                                            rateTo = 3.0;
                                            lvFrom = 140.0;
                                            lvTo = 598.0;
                                        }
                                        else
                                        {
                                            if (costLv <= 998.0)
                                            {
                                                rateFrom = 3.02;
                                                rateTo = 4.2;
                                                lvFrom = 599.0;
                                                lvTo = 998.0;
                                            }
                                            else
                                            {
                                                // Past 998 each further thousand shifts the band by
                                                // 1.2; 2500 uses 1999..2998, giving 4.8 +
                                                // (501/999)*1.4, about 5.50.
                                                double thousands = (int)(costLv / 1000.0) - 1.0;
                                                if (thousands < 0.0)
                                                {
                                                    thousands = 0.0;
                                                }
                                                rateFrom = 3.6 + thousands * 1.2;
                                                rateTo = 5.0 + thousands * 1.2;
                                                lvFrom = 999.0 + thousands * 1000.0;
                                                lvTo = 1998.0 + thousands * 1000.0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            costRate = rateFrom + (costLv - lvFrom) / (lvTo - lvFrom) * (rateTo - rateFrom);
        }

        // lvValue becomes index + 1, which equals the requested level for any lv of 1 or more, one
        // above the index used for current stats. It keeps this value for the rest of the method.
        lvValue = lv + 1;
        nextLv = lvValue + 1.0;
        secondLv = lvValue + 2.0;
        growthBase = lvValue + lvValue * nextLv * 0.5 * 0.025;
        growthBase += this.g(secondLv, 10.0, 0.5, 0.2) + this.g(secondLv, 50.0, 0.45, 0.0);
        lvBonus = 1.0 + (int)(lvValue * 0.001) * 1.0;
        expBonus = 1.0;
        expBonus *= 1.0 + this.g(secondLv, 100.0, 5.0 + lvValue * 0.0075, 0.5);
        expBonus *= 1.0 + this.g(secondLv, 500.0, 5.0 + lvValue * 0.001, 0.0);
        expBonus *= 1.0 + this.g(secondLv, 1000.0, 0.0001 * lvValue * lvValue * lvValue * lvValue, 10000.0);
        expBonus *= 1.0 + this.g(secondLv, 2000.0, 0.001 * lvValue * lvValue * lvValue * lvValue, 100000.0);
        expBonus *= 1.0 + this.g(secondLv, 10000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1000000.0);
        expBonus *= 1.0 + this.g(secondLv, 20000.0, 0.01 * lvValue * lvValue * lvValue, 100000.0);
        expBonus *= 1.0 + this.g(secondLv, 50000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1000000.0);
        expBonus *= 1.0 + this.g(secondLv, 100000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1.0E+08);
        expBonus *= 1.0 + this.g(secondLv, 200000.0, 0.01 * lvValue * lvValue * lvValue, 1000000.0);
        expBonus *= 1.0 + this.g(secondLv, 500000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1.0E+08);
        expBonus *= 1.0 + this.g(secondLv, 1000000.0, 0.01 * lvValue * lvValue * lvValue * lvValue, 1.0E+10);

        // Unlike the current stats, these next-level bases add only 2*lvValue, without the +16 and
        // +11 offsets.
        GALBETIATemp.bigDouble1.set(param.Hp * lvBonus + lvValue * 0.0082 + lvBonus * 4.0);
        GALBETIATemp.bigDouble1.kakeru(1.0 + growthBase * expBonus * 0.388);
        GALBETIATemp.bigDouble1.plu(lvValue * 2.0);
        GALBETIATemp.bigDouble2.set(param.Atk * lvBonus + lvValue * 0.006 + lvBonus * 4.0);
        GALBETIATemp.bigDouble2.kakeru(1.0 + growthBase * expBonus * 0.365);
        GALBETIATemp.bigDouble2.plu(lvValue * 2.0);
        GALBETIATemp.bigDouble1.kakeru(0.45);
        GALBETIATemp.bigDouble2.kakeru(0.55);
        GALBETIATemp.bigDouble3.set(GALBETIATemp.bigDouble1).plu(GALBETIATemp.bigDouble2);
        float costDiscount = 1f - this.kakeraParaMana.getPara(22) * 0.01f;
        // coinNextCost = floor((CoinP1 * costRate * blend + CoinP2) * (1 - getPara(22) percent)).
        dataMyPrame.coinNextCost.set(param.CoinP1);
        dataMyPrame.coinNextCost.kakeru(costRate);
        dataMyPrame.coinNextCost.kakeru(GALBETIATemp.bigDouble3);
        dataMyPrame.coinNextCost.plu(param.CoinP2);
        dataMyPrame.coinNextCost.kakeru(costDiscount);
        dataMyPrame.coinNextCost.floor();
        if (coinOnly)
        {
            return;
        }
        dataMyPrame.coinDataOnly = false;
        // lvStep equals the requested level, at least 1. speedStep = floor(lvStep/(10 +
        // 0.05*lvStep) + 0.05) approaches 20: level 100 gives floor(6.72) = 6, level 1000 gives
        // floor(16.72) = 16.
        float lvStep = lv + 1;
        float speedStep = Mathf.Floor(lvStep / (10f + lvStep * 0.05f) + 0.05f);
        speedValue = param.Speed + speedStep;
        // Speed at or above 180 has its excess over 180 halved; it is then capped at param.Speed +
        // 55, and that cap is softened the same way if it is 180 or more.
        if (speedValue >= 180f)
        {
            speedValue = speedValue * 0.5f + 90f;
        }
        if ((speedValue > param.Speed + 55f))
        {
            speedValue = param.Speed + 55f;
            if (speedValue >= 180f)
            {
                speedValue = speedValue * 0.5f + 90f;
            }
        }
        // Each speed step shortens AddTime by 0.1, but not below 75% of AddTime plus 0.5: AddTime
        // 10 with step 6 gives 9.4, above the floor of 8.0.
        addTimeValue = param.AddTime - speedStep * 0.1f;
        if ((addTimeValue < param.AddTime * 0.75f + 0.5f))
        {
            addTimeValue = param.AddTime * 0.75f + 0.5f;
        }

        // Skill 5 gives hp and atk percentages as for the hero; skill 4's i1 is a percentage cut
        // to the interval.
        SkillParame skillParame = this.parameMana.getSkillParame(5, 0, false);
        SkillParame skillParame2 = this.parameMana.getSkillParame(4, 0, false);
        float hpSkillRate = 1f + skillParame.i1 * 0.01f;
        float atkSkillRate = 1f + skillParame.i2 * 0.01f;
        float addTimeSkillRate = 1f - skillParame2.i1 * 0.01f;
        float atkBonusRate = this.kakeraParaMana.getPara2(46) * 0.01f;
        float hpKakeraRate = 1f + this.kakeraParaMana.getPara(1) * 0.01f + this.kakeraParaMana.getPara(29) * 0.01f + this.kakeraParaMana.getPara(31) * 0.01f;
        float atkKakeraRate = 1f + this.kakeraParaMana.getPara(2) * 0.01f + this.kakeraParaMana.getPara(30) * 0.01f + this.kakeraParaMana.getPara(32) * 0.01f + atkBonusRate;
        float atkTuboRate = 1f + this.kakeraParaMana.getPara48_49_50_tubo(48) * 0.01f;
        float hpTuboRate = 1f + this.kakeraParaMana.getPara48_49_50_tubo(49) * 0.01f;
        float atkFlat = this.kakeraParaMana.getPara(46);
        // Entries 34/35 and 37/38 are extra hp/atk percentages that apply only from level 1000 and
        // 10000. The check uses lvValue as set for the next-level pass, that is the requested
        // level, not the zero-based index.
        float hp1000Rate = 1f + this.kakeraParaMana.getPara(34) * 0.01f;
        float atk1000Rate = 1f + this.kakeraParaMana.getPara(35) * 0.01f;
        float hp10000Rate = 1f + this.kakeraParaMana.getPara(37) * 0.01f;
        float atk10000Rate = 1f + this.kakeraParaMana.getPara(38) * 0.01f;
        if (lvValue < 1000.0)
        {
            hp1000Rate = (atk1000Rate = 1f);
        }
        if (lvValue < 10000.0)
        {
            hp10000Rate = (atk10000Rate = 1f);
        }
        // Unlike the hero, entry 3 is added to soldier speed as a flat amount; entry 4 is a
        // percentage cut to the interval.
        float speedFlat = this.kakeraParaMana.getPara(3);
        float addTimeRate = 1f - this.kakeraParaMana.getPara(4) * 0.01f;
        // Both extra rates stay 1 here, yet they enter the products and are stored in
        // soldierParam.
        float hpExtraRate = 1f;
        float atkExtraRate = 1f;
        float hpTotalRate = hpSkillRate * hpKakeraRate * hpTuboRate * hp1000Rate * hp10000Rate;
        // Before hp is scaled, soldierParam receives what GetDoubleA returns for the base hp given
        // the previous kHP1, together with the total and extra rates.
        if (soldierParam != null)
        {
            soldierParam.kHP1 = dataMyPrame.hp.GetDoubleA(soldierParam.kHP1);
            soldierParam.kHP2 = hpTotalRate;
            soldierParam.kHP3 = hpExtraRate;
        }
        dataMyPrame.hp.kakeru(hpTotalRate * hpExtraRate);
        float atkTotalRate = atkSkillRate * atkKakeraRate * atkTuboRate * atk1000Rate * atk10000Rate;
        // kATK2 holds the flat bonus, which is added before the rate multiply, matching the order
        // of the two attack lines below.
        if (soldierParam != null)
        {
            soldierParam.kATK1 = dataMyPrame.atk.GetDoubleA(soldierParam.kATK1);
            soldierParam.kATK2 = atkFlat;
            soldierParam.kATK3 = atkTotalRate;
            soldierParam.kATK4 = atkExtraRate;
        }
        dataMyPrame.atk.plu(atkFlat);
        dataMyPrame.atk.kakeru(atkTotalRate * atkExtraRate);
        dataMyPrame.speed = speedValue + speedFlat;
        // The interval is multiplied by both percentage cuts and then held at a minimum of 0.5.
        dataMyPrame.addTime = addTimeValue * addTimeSkillRate * addTimeRate;
        if ((dataMyPrame.addTime < 0.5f))
        {
            dataMyPrame.addTime = 0.5f;
        }
    }
    /// <summary>
    /// Returns p times the sum, over each multiple k*n not above lv1, of (lv1 - k*n), plus pp for
    /// each multiple of n below lv1. steps*(lv1 - (steps+1)*n/2) is that sum in closed form.
    /// Example g(25, 10, 0.4, 0): steps 2, (15 + 5) * 0.4 = 8. Below n both counts are 0, so the
    /// result is 0.
    /// </summary>
    private double g(double lv1, double n, double p = 1.0, double pp = 0.0)
    {
        double prevSteps = (int)((lv1 - 1.0) * (1.0 / n));
        double steps = (int)(lv1 * (1.0 / n));
        return steps * (lv1 - (steps + 1.0) * 0.5 * n) * p + prevSteps * pp;
    }
}
