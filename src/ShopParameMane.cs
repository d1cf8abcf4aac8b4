/*
 * Builds display data for eight shop entries and applies each entry's effect when it is bought.
 * getData reuses one ShopParame per content id from a pool, computes the coin reward for entry 0,
 * and then setShopStrData fills the name, description, crystal cost and store price text. lvUP
 * grants the effect of an entry bought in game, while Buy_Success grants fire swords after a store
 * purchase. Start registers the instance with UnityIAP_Mediator so that purchase callbacks can
 * reach it.
 */
using System;
using UnityEngine;

public class ShopParameMane : MonoBehaviour
{
	public MainGame mainC;
	public MyManager myManaC;
	public MainParameMana mainParaMana;
	public EnemyFloorManager enemyFloorMane;
	public ZikkouSkillManager zikkouSkillManager;
	public ParameMane parameMana;
	public Effect effect;

	/// <summary>
	/// Crystal costs of the four fire sword entries, indexed in step with fireSordTimes.
	/// </summary>
	int[] crystalTimes = new int[]{10, 50, 110, 300};
	/// <summary>
	/// Fire sword counts; content ids 4 to 7 use index id minus 4, and store purchases use the
	/// store int id directly.
	/// </summary>
	public int[] fireSordTimes = new int[]{1, 5, 12, 35};

	/// <summary>
	/// Eight slots, so getData takes content ids 0 to 7.
	/// </summary>
	ShopParame[] poolShopParame = new ShopParame[8];

	/// <summary>
	/// Read by getCrystalTimes, which returns 0 for any id past the end.
	/// </summary>
	int[] crystalTimesB = new int[]{10, 65, 140, 400, 600};


	void Start()
	{
		UnityIAP_Mediator.inst.SetShopParameMane(this);
	}

	/// <summary>
	/// Writes text and costs into t according to its contentID; an unmatched id leaves every string
	/// empty and the crystal cost at 0. Entry 0 reads t.i1, so getData must compute it first.
	/// </summary>
	void setShopStrData(ShopParame t)
	{
		int contentID = t.contentID;
		string shopName = string.Empty;
		string setumei = string.Empty;
		string cost = string.Empty;
		int daiyaCost = 0;

		if(contentID == 0)
		{
			shopName = L.g("究極コイン");
			setumei = L.g("[0]のコインを獲得する");
			setumei = setumei.Replace("[0]", L.Tani(t.i1));
			daiyaCost = 10;
		}
		else if(contentID == 1)
		{
			shopName = L.g("妖精召喚");
			setumei = L.g("100秒間、妖精を最上階で大量に召喚する");
			dataMyPrame prame = parameMana.GetHeroLVStat();
			BigDoubleGALBETIA dowahuAtk = GALBETIATemp.bigDouble1.set(prame.atk);
			// Fairy attack shown is hero attack × 6 + 1000, for example 500 becomes 4000.
			dowahuAtk.kakeru(6);
			dowahuAtk.plu(1000);
			setumei += "\nHP : "+1+
					", "+L.g("攻撃力")+" : "+L.Tani(dowahuAtk);
			daiyaCost = 10;
		}
		else if(contentID == 2)
		{
			shopName = L.g("スキル回復");
			setumei = L.g("全スキルを回復する。");
			// Costs 4 crystals per skill use so far, for example 3 uses cost 12.
			daiyaCost = zikkouSkillManager.useSkillTimes()*4;
		}
		else if(contentID == 3)
		{
			shopName = L.g("応援");
			// No crystal cost is set here, so this entry shows 0.
			setumei = L.g("面白ければぜ");
		}
		else if(contentID == 4)
		{
			// Entries 4 to 7 differ only in a (0 to 3), which picks the count, crystal cost and
			// store price; entry 4 alone leaves the count out of its name.
			int a = 0;
			int lv = StaticMana.inst.kakeraParameMane.GetDataFromIID(46).lv;
			shopName = L.g("ファイアソード");
			setumei = L.g("ファイアソードを[0]個購");
			setumei += "\n"+L.g("勇者と兵士の攻n");
			// Shows item 46's current bonus and, in color, the bonus at the level reached after
			// buying, first as a percentage and then as a flat value.
			setumei += "\n<size=19>   +"+L.Tani(myManaC.kakeraParaMana.getPara2_LV(46, lv))
					+"% → <color=#66DDFF>+"+L.Tani(myManaC.kakeraParaMana.getPara2_LV(46, lv+fireSordTimes[a]))+"%</color>";
			setumei += "\n   +"+L.Tani(myManaC.kakeraParaMana.getPara_LV(46, lv))
					+" → <color=#66DDFF>+"+L.Tani(myManaC.kakeraParaMana.getPara_LV(46, lv+fireSordTimes[a]))+"</color></size>";
			setumei = setumei.Replace("[0]", fireSordTimes[a]+string.Empty);

			// The store price stays empty until the store has reported its prices.
			if(UnityIAP_Mediator.inst.IsCostAvailable)
				cost = UnityIAP_Mediator.inst.GetCostStr(a);
			daiyaCost = crystalTimes[a];
		}
		else if(contentID == 5)
		{
			int a = 1;
			int lv = StaticMana.inst.kakeraParameMane.GetDataFromIID(46).lv;
			shopName = L.g("ファイアソード")+" x[0]";
			shopName= shopName.Replace("[0]", fireSordTimes[a]+string.Empty);
			setumei = L.g("ファイアソードを[0]個購");
			setumei += "\n"+L.g("勇者と兵士の攻n");
			setumei += "\n<size=19>   +"+L.Tani(myManaC.kakeraParaMana.getPara2_LV(46, lv))
					+"% → <color=#66DDFF>+"+L.Tani(myManaC.kakeraParaMana.getPara2_LV(46, lv+fireSordTimes[a]))+"%</color>";
			setumei += "\n   +"+L.Tani(myManaC.kakeraParaMana.getPara_LV(46, lv))
					+" → <color=#66DDFF>+"+L.Tani(myManaC.kakeraParaMana.getPara_LV(46, lv+fireSordTimes[a]))+"</color></size>";
			setumei = setumei.Replace("[0]", fireSordTimes[a]+string.Empty);

			if(UnityIAP_Mediator.inst.IsCostAvailable)
				cost = UnityIAP_Mediator.inst.GetCostStr(a);
			daiyaCost = crystalTimes[a];
		}
		else if(contentID == 6)
		{
			int a = 2;
			int lv = StaticMana.inst.kakeraParameMane.GetDataFromIID(46).lv;
			shopName = L.g("ファイアソード")+" x[0]";
			shopName= shopName.Replace("[0]", fireSordTimes[a]+string.Empty);
			setumei = L.g("ファイアソードを[0]個購");
			setumei += "\n"+L.g("勇者と兵士の攻n");
			setumei += "\n<size=19>   +"+L.Tani(myManaC.kakeraParaMana.getPara2_LV(46, lv))
					+"% → <color=#66DDFF>+"+L.Tani(myManaC.kakeraParaMana.getPara2_LV(46, lv+fireSordTimes[a]))+"%</color>";
			setumei += "\n   +"+L.Tani(myManaC.kakeraParaMana.getPara_LV(46, lv))
					+" → <color=#66DDFF>+"+L.Tani(myManaC.kakeraParaMana.getPara_LV(46, lv+fireSordTimes[a]))+"</color></size>";
			setumei = setumei.Replace("[0]", fireSordTimes[a]+string.Empty);

			if(UnityIAP_Mediator.inst.IsCostAvailable)
				cost = UnityIAP_Mediator.inst.GetCostStr(a);
			daiyaCost = crystalTimes[a];
		}
		else if(contentID == 7)
		{
			int a = 3;
			int lv = StaticMana.inst.kakeraParameMane.GetDataFromIID(46).lv;
			shopName = L.g("ファイアソード")+" x[0]";
			shopName= shopName.Replace("[0]", fireSordTimes[a]+string.Empty);
			setumei = L.g("ファイアソードを[0]個購");
			setumei += "\n"+L.g("勇者と兵士の攻n");
			setumei += "\n<size=19>   +"+L.Tani(myManaC.kakeraParaMana.getPara2_LV(46, lv))
					+"% → <color=#66DDFF>+"+L.Tani(myManaC.kakeraParaMana.getPara2_LV(46, lv+fireSordTimes[a]))+"%</color>";
			setumei += "\n   +"+L.Tani(myManaC.kakeraParaMana.getPara_LV(46, lv))
					+" → <color=#66DDFF>+"+L.Tani(myManaC.kakeraParaMana.getPara_LV(46, lv+fireSordTimes[a]))+"</color></size>";
			setumei = setumei.Replace("[0]", fireSordTimes[a]+string.Empty);

			if(UnityIAP_Mediator.inst.IsCostAvailable)
				cost = UnityIAP_Mediator.inst.GetCostStr(a);
			daiyaCost = crystalTimes[a];
		}


		// These writes go into the pooled object, so every reference getData handed out for this
		// id sees them.
		t.name = shopName;
		t.setumei = setumei;
		t.daiyaCost = daiyaCost;
		t.strCost = cost;
	}

	public ShopParame getData(int contentID)
	{
		// Created on first request and reused afterwards.
		if(poolShopParame[contentID]==null)
			poolShopParame[contentID] = new ShopParame();
		ShopParame t = poolShopParame[contentID];
		t.contentID = contentID;

		if(contentID == 0)
		{
			// Multiplier is 1 + item 19's parameter × 0.0005, clamped to 1 to 3; a parameter of
			// 2000 gives 2.
			double para = 1+mainParaMana.kakeraParaMana.getPara(19)*0.0005f;
			if(para<1)
				para = 1;
			if(para>3)
				para=3;
			enemyFloorMane.getCoin(DataVFennozo81Wrapper.bestFloor, 0, false, false, false, t.i1);
			// After getCoin, t.i1 is scaled by 280 × multiplier and raised by 100000; a value of
			// 10 with multiplier 2 becomes 105600.
			t.i1.kakeru(280*para);
			t.i1.plu(1e5);
		}
		setShopStrData(t);
		return t;
	}

	/// <summary>
	/// Applies an entry bought in game: 0 adds coins, 1 summons fairies, 2 restores skills, 3 does
	/// nothing, and 4 to 7 add fireSordTimes[id − 4] swords.
	/// </summary>
	public void lvUP(int contentID)
	{
		if(contentID == 0)
		{
			effect.OnKyuukyokuGetCoin();
			// The coin reward is recomputed through getData at the moment of purchase.
			mainParaMana.addCoinP(getData(0).i1);
		}
		else if(contentID == 1)
		{
			myManaC.skillTibiYuusyaOnFunc(0.1f);
		}
		else if(contentID == 2)
		{
			zikkouSkillManager.allSkillKaihuku();
		}
		else if(contentID >= 4)
		{
			int add = contentID-4;
			mainParaMana.getItem46FromShop(fireSordTimes[add]);
		}
	}

	public void Buy_Success(int storeIntID, UnityEngine.Events.UnityAction lastIAPFunc)
	{
		// lastIAPFunc is passed on so that the mediator finishes the store purchase only after the
		// items are granted.
		mainParaMana.getItem46FromStore_Success(fireSordTimes[storeIntID], lastIAPFunc);
	}

	public int getCrystalTimes(int storeID)
	{
		if(storeID>=crystalTimesB.Length)
			return 0;
		return crystalTimesB[storeID];
	}
}

public class SkillParame
{
	public int contentID, lv, maxlv;
	public float i1, i2;
	public int zyoukeni1;
	/// <summary>
	/// Readonly keeps the same object, and setPrame overwrites its value in place.
	/// </summary>
	public readonly BigDoubleGALBETIA coinNextCost = new BigDoubleGALBETIA(0);
	public int backColor;
	public string name, setumei, prmae, zyouken;

	public SkillParame setPrame(int contentID, int lv, float i1, float i2, BigDoubleGALBETIA coin, int zyoukeni1=0, int maxlv=0)
	{
		this.contentID = contentID;
		this.lv = lv;
		this.i1 = i1;
		this.i2 = i2;
		this.zyoukeni1 = zyoukeni1;
		this.maxlv = maxlv;
		// Copies coin into coinNextCost and rounds it down; returning this allows chained calls.
		coinNextCost.set(coin);
		coinNextCost.floor();
		return this;
	}
}
