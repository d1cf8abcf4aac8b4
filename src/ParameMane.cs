/*
 * Keeps cached stat records for the hero, for each soldier type and for the 13 skill slots in step
 * with the level arrays in DataVFennozo7.inst, and performs coin-paid level ups. firstInit must
 * allocate the two skill caches before Start, which sizes the per-soldier arrays from dataMy.param
 * and builds every record. Level-up methods check and spend coins through mainParaMana, raise a
 * level, recompute the affected records through parameHeroMyMana, push them to myMana and schedule
 * a delayed save. getSkillParame computes a skill's values and cost for a level, setSkillStrData
 * fills its display text, and setSkillPrameStat caches both and applies the skill's effect. Two
 * small helpers follow: a static player ID store and a camera bounds reader.
 */
using System;
using UnityEngine;

using System.Runtime.CompilerServices;

public class ParameMane : MonoBehaviour {
	// ============================================================
	[HideInInspector] public float item0BerserkerKakuritu = 1;	//のインベで算出
	[HideInInspector] public float item8Skill1 = 1;
	[HideInInspector] public float item9Skill2 = 1;
	/// <summary>
	/// Call after kakeraParaMana values change. It refreshes the three multipliers, then
	/// force-rebuilds skills 3, 6 and 7, the only ones that read them. Because the forced rebuild
	/// skips the hero and soldier refresh, that refresh runs once at the end.
	/// </summary>
	public void updateItem() {
		item0BerserkerKakuritu = 1 + kakeraParaMana.getPara(0) * 0.01f;
		item8Skill1 = 1 + kakeraParaMana.getPara(8) * 0.01f;
		item9Skill2 = 1 + kakeraParaMana.getPara(9) * 0.01f;
		
		setSkillPrameStat(3, true);
		setSkillPrameStat(6, true);
		setSkillPrameStat(7, true);
		
		UpdateMyAndHeroPrameStat(mySyuTimesMax);
	}
	// ============================================================
	public MainGame mainC;
	public MainParameMana mainParaMana;
	public MyManager myMana;
	public EnemyFloorManager enemyFloorMane;
	public ParameHeroMyMana parameHeroMyMana;
	public DataMy dataMy;
	// ------------------------------------------------------------
	// ------------------------------------------------------------
	// ------------------------------------------------------------
	private int mySyuTimesMax;
	// --------------------
	private SkillParame[] lvSkillParame;
	/// <summary>
	/// The record for each skill id at its stored level and at one level above. getSkillParame
	/// reuses either entry while its lv matches, so both are rebuilt whenever heroSkillLV changes.
	/// </summary>
	private SkillParame[] lvNextSkillParame;
	// --------------------
	private dataMyPrame lvHeroParame;
	/// <summary>
	/// The hero record at the current level, and a next-level preview that GetHeroLVStatPlusLV1
	/// fills only when asked.
	/// </summary>
	private dataMyPrame lvHeroParameP1;
	// --------------------
	// --------------------
	private dataMyPrame[] lvMyParame;
	/// <summary>
	/// One record per soldier type at its stored level. The P1 array holds next-level previews,
	/// recomputed lazily by GetMyLVStatPlusLV1.
	/// </summary>
	private dataMyPrame[] lvMyParameP1;
	/// <summary>
	/// One entry per soldier type carrying its localized name. Only the current-level records in
	/// lvMyParame are given one.
	/// </summary>
	private SoldierParam2[]/*mySyuTimesMax*/ soldierParam2;
	// ------------------------------------------------------------
	public KakeraParameMane kakeraParaMana;
	// ------------------------------------------------------------
	public const int contentIDMAX = 13;
	
	/// <summary>
	/// Makes the migration below run at most once per component, even if called again.
	/// </summary>
	private bool dataLoad_dataRefactoringOK = false;
	/// <summary>
	/// Moves level arrays kept under separate ES2 keys into DataVFennozo7.inst when the instance
	/// has none, then schedules a save. An old key is deleted only when loading it did not throw,
	/// so a failed load leaves the old data in place.
	/// </summary>
	public void dataLoad_dataRefactoring() {
		if(dataLoad_dataRefactoringOK) { return; }
		dataLoad_dataRefactoringOK = true;
		
		// Slot 0 of heroSkillLV is the hero's own level; GetCurrentHeroLV reads it and LvUp_Hero
		// raises it. Migration applies when the array is missing or slot 0 is 0, and afterwards
		// slot 0 is forced to at least 1, the same starting level gameReset sets.
		if(DataVFennozo7.inst.heroSkillLV == null || DataVFennozo7.inst.heroSkillLV[0] == 0) {
			bool err = false;
			try {
				DataVFennozo7.inst.heroSkillLV = ES2Load.LoadIntArray(contentIDMAX, "heroSkillLV");
				DataVFennozo7.inst.DelaySAVE(0.1f);
			}catch {
				err = true;
			}
			if(!err) {
				ES2Sousa.Delete("heroSkillLV");
			}
			if(DataVFennozo7.inst.heroSkillLV[0] == 0) {
				DataVFennozo7.inst.heroSkillLV[0] = 1;
			}
		}
		// -----------------------
		if(DataVFennozo7.inst.lvMy == null || DataVFennozo7.inst.lvMy.Length == 0 ) {
			bool err = true;
			if(DataVFennozo7.inst.lvMy != null) {
				for(int i=0;i<DataVFennozo7.inst.lvMy.Length;i++) {
					if(DataVFennozo7.inst.lvMy[i] != 0) {
						err = false;
						break;
					}
				}
			}
			if(err) {
				bool err2 = false;
				try {
					DataVFennozo7.inst.lvMy = ES2Load.LoadIntArray(dataMy.param.Count, "lvMy");
					DataVFennozo7.inst.DelaySAVE(0.1f);
				}catch {
					err2 = true;
				}
				if(!err2) {
					ES2Sousa.Delete("lvMy");
				}
			}
		}
	}
	// ============================================================
	public void firstInit() {
		// Both caches start with every entry null. Start and gameReset write into them through
		// setSkillPrameStat, so this must have run before either.
		lvSkillParame = new SkillParame[contentIDMAX];
		lvNextSkillParame = new SkillParame[contentIDMAX];
	}
	// ============================================================
	// Use this for initialization
	void Start () {
		// The unit count comes from the data table. Every per-unit array below, and
		// DataVFennozo7.inst.lvMy, is expected to have this length.
		mySyuTimesMax = dataMy.param.Count;
		
		soldierParam2 = new SoldierParam2[mySyuTimesMax];
		// ------------------------------------------------------------
		lvHeroParame = new dataMyPrame(-1, true, null);
		lvHeroParameP1 = new dataMyPrame(-1, false, null);
		
		lvMyParame = new dataMyPrame[mySyuTimesMax];
		lvMyParameP1 = new dataMyPrame[mySyuTimesMax];
		// -------------------------
		for(int i=0;i<contentIDMAX;i++) {
			// Ascending order means the prerequisite each skill's text reads (a lower id, and
			// skill 2 for skill 12) is already cached when that skill is built. The forced flag
			// bypasses stale cache entries and defers the hero and soldier refresh to the single
			// call below.
			setSkillPrameStat(i, true);
		}
		// -------------------------
		for(int i=0;i<mySyuTimesMax;i++) {
			soldierParam2[i] = new SoldierParam2();
			DataMy.Param param = dataMy.param[i];
			soldierParam2[i].name = L.g_my(param.Name);
			// The current-level record takes its type index and name holder; the preview is built
			// without a holder.
			lvMyParame[i] = new dataMyPrame(i, true, soldierParam2[i]);
			lvMyParameP1[i] = new dataMyPrame(i, false, null);
		}
		
		// -------------------------
		UpdateMyAndHeroPrameStat(mySyuTimesMax);
	}
	// ============================================================
	// ============================================================
	// ============================================================
	public void gameReset() {
		// mainParaMana.errorCheckStr169 gets one marker character after each step, so the string
		// shows how far the reset got.
		mainParaMana.errorCheckStr169 += "e";
		
		// -----------------------
		DataVFennozo7.inst.heroSkillLV = new int[contentIDMAX];
		DataVFennozo7.inst.heroSkillLV[0] = 1;
		mainParaMana.errorCheckStr169 += "1";
		lvSkillParame = new SkillParame[contentIDMAX];
		lvNextSkillParame = new SkillParame[contentIDMAX];
		mainParaMana.errorCheckStr169 += "2";
		// Every soldier type goes back to level 0. getOnLvMy resumes its scan from tOnLvMy, so the
		// reset also sets tOnLvMy back to 0 at the end; otherwise it would keep reporting the old
		// unlock position.
		DataVFennozo7.inst.lvMy = new int[mySyuTimesMax];
		mainParaMana.errorCheckStr169 += "3";
		// -------------------------
		for(int i=0;i<contentIDMAX;i++) {
			setSkillPrameStat(i, true);
		}
		mainParaMana.errorCheckStr169 += "4";
		// -------------------------
		UpdateMyAndHeroPrameStat(mySyuTimesMax);
		//分身ファランクス分のLVが6になったりしてエラーになっていた、これ以外は直ってります
		tOnLvMy = 0;
		mainParaMana.errorCheckStr169 += "e";
	}
	// ============================================================
	// ============================================================
	// ============================================================
	public bool heroBikkuriyouKakunin() {
		// Returns true when something on the hero side can be bought now. First it checks the hero
		// level-up, but only while the hero is at level 1. Then it checks every skill from 1 to 12
		// except 11 that is still at level 0, is affordable and passes skillZyouken. A non-empty
		// description is also required, which excludes skills whose text setSkillStrData blanked
		// because their prerequisite is still locked.
		int maxhi = contentIDMAX;
		// ------------------------
		//お金に届くなら条件に関係が無いので、最初最初調べます 
		{
			SkillParame tP = getSkillParame(0);
			if(tP.lv == 1) {
				if(mainParaMana.coinIsUP(tP.coinNextCost)) {
					return true;
				}
			}
		}
		
		
		for(int i=1;i<maxhi;i++) {
			if(i == 11) {
				continue;
			}
			SkillParame tP = getSkillParame(i);
			if(tP.lv == 0) {
				if( mainParaMana.coinIsUP(tP.coinNextCost) ) {
					if(skillZyouken(tP)) {
						if(tP.setumei.Length > 0) {
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	// ------------------------
	public bool soldierBikkuriyouKakunin() {
		// Starts two below the last first-locked index, clamped at 0; tOnLvMy = 5 starts at 3. It
		// checks only the first soldier type still at level 0 and returns whether that one is
		// affordable. tOnLvMy changes only in getOnLvMy and gameReset.
		int tSta = tOnLvMy-2;
		if(tSta < 0) {
			tSta = 0;
		}
		for(int i=tSta; i<mySyuTimesMax; i++) {
			if(lvMyParame[i].lv == 0) {
				if(mainParaMana.coinIsUP(lvMyParame[i].coinNextCost)) {
					return true;
				}
				break;
			}
		}
		return false;
	}
	// ============================================================
	public bool LvUps_Hero(int lvtimes) {
		// Buys up to lvtimes hero levels and stops at the first one the coins can't cover. With
		// lvtimes = 10 and coins for 3 levels, it raises 3 and returns true. Each step refreshes
		// only the cost; the full hero refresh, skill 0's record and the save run once after at
		// least one success.
		int oldLv = GetCurrentHeroLV();
		bool yesLvUp=false;
		for(int i=0; i<lvtimes; i++) {
			if(LvUp_Hero()) {
				yesLvUp = true;
			}else{
				break;
			}
		}
		if(yesLvUp) {
			UpdateHeroPrameStat(false);
			setSkillPrameStat(0, false);
			if(oldLv == 0) {		//0LVにあった人は→
				setSkillPrameStat(1, false);//1はレベルの概念がないので、1スキルだけを再処理
			}
			DataVFennozo7.inst.DelaySAVE(1.2f);
		}
		
		return yesLvUp;
	}
	// ------------------------
	private bool LvUp_Hero() {
		// The cost is the current hero record's next-level cost. UpdateHeroPrameStat(true) must
		// therefore refresh it after the increment, before the next loop pass reads it again.
		BigDoubleGALBETIA tCo = GetHeroLVStat().coinNextCost;
		if(mainParaMana.coinIsUP(tCo)) {
			mainParaMana.reduceCoinP(tCo);
			
			DataVFennozo7.inst.heroSkillLV[0]++;
			UpdateHeroPrameStat(true);
			return true;
		}
		return false;
	}
	// ============================================================
	public int heroSkillLVUP(int id) {
		// Returns the new level, or -1 when the coins don't cover the cost, in which case nothing
		// changes. Skill 12 is rebuilt after every skill 2 purchase because its hidden state reads
		// skill 2's level. On a first purchase (level now 1) the skill gated behind this one is
		// rebuilt so its text appears: 5 opens 10, 9 opens 11, 12 opens none, and any other id
		// opens id + 1.
		BigDoubleGALBETIA tCo = getSkillParame(id).coinNextCost;
		if(mainParaMana.coinIsUP(tCo)) {
			mainParaMana.reduceCoinP(tCo);
			
			DataVFennozo7.inst.heroSkillLV[id]++;
			
			DataVFennozo7.inst.DelaySAVE(1.2f);
			
			setSkillPrameStat(id, false);
			if(id == 2) {
				setSkillPrameStat(12, false);		//12を計算させる
			}
			
			if(DataVFennozo7.inst.heroSkillLV[id] == 1) {
				if(id == 5) {
					setSkillPrameStat(10, false);		//名声初期化
				}else if(id == 9) {
					setSkillPrameStat(11, false);		//11は引継ぎ
				}else if(id == 12) {
				}else{
					setSkillPrameStat(id+1, false);		//次のを再計算させる
				}
			}
			
			return DataVFennozo7.inst.heroSkillLV[id];
		}
		return -1;
	}
	
	// ============================================================
	// ------------------------
	public bool LvUps_My(int id, int lvtimes) {
		// Follows the same batch pattern as LvUps_Hero for soldier type id. Afterwards the
		// soldier's full record is rebuilt, the attack total is summed again, the hero is
		// refreshed and a save is scheduled.
		bool yesLvUp=false;
		for(int i=0; i<lvtimes; i++) {
			if(LvUp_My(id)) {
				yesLvUp = true;
			}else{
				break;
			}
		}
		if(yesLvUp) {
			UpdateMyPrameStat(id, false);
			UpdateAllAtkON_HeroPrameStat();
			DataVFennozo7.inst.DelaySAVE(1.2f);
		}
		
		return yesLvUp;
	}
	// ------------------------
	private bool LvUp_My(int id) {
		// id indexes both lvMyParame and lvMy, so it must lie in 0..mySyuTimesMax-1. Each step
		// passes true, leaving the full rebuild to LvUps_My.
		BigDoubleGALBETIA tCo = lvMyParame[id].coinNextCost;
		if(mainParaMana.coinIsUP(tCo)) {
			mainParaMana.reduceCoinP(tCo);
			
			DataVFennozo7.inst.lvMy[id]++;
			UpdateMyPrameStat(id, true);
			
			return true;
		}
		return false;
	}
	// ============================================================
	public void myLvUpItem25_47Senyou()
	{
		
		// ========================
		mainParaMana.errorCheckStr169 += "J";
		// getPara(25) sets the first N soldier types to level 1, with N clamped to both
		// lvMy.Length and mySyuTimesMax. Then getPara(47) + getPara(56) points are spread as
		// random level gains over those same N types, in steps that shrink as the points run low.
		// With 3500 points the result is 13 gains of 200 (leaving 900), 10 of 50 (leaving 400), 15
		// of 20 (leaving 100) and 100 single gains, 3500 levels in all.
		int item25 = (int)kakeraParaMana.getPara(25);
		if(DataVFennozo7.inst == null) {
			mainParaMana.errorCheckStr169 += "A";
		}
		if(DataVFennozo7.inst.lvMy == null) {
			mainParaMana.errorCheckStr169 += "B";
			DataVFennozo7.inst.lvMy = new int[mySyuTimesMax];
		}
		if(DataVFennozo7.inst.lvMy.Length == 0) {
			mainParaMana.errorCheckStr169 += "C";
		}
		if(DataVFennozo7.inst.lvMy.Length != mySyuTimesMax) {
			mainParaMana.errorCheckStr169 += "D";
		}
		// ------------------------
		if(item25 > DataVFennozo7.inst.lvMy.Length) {
			mainParaMana.errorCheckStr169 += "E";
			item25 = DataVFennozo7.inst.lvMy.Length;
		}
		if(item25 > mySyuTimesMax) {
			mainParaMana.errorCheckStr169 += "F";
			item25 = mySyuTimesMax;
		}
		mainParaMana.errorCheckStr169 += "a";
		for(int i=0; i<item25; i++) {
			DataVFennozo7.inst.lvMy[i] = 1;
		}
		mainParaMana.errorCheckStr169 += "b";
		// ========================
		int item47para = (int)kakeraParaMana.getPara(47);
		int reinkarLv = (int)kakeraParaMana.getPara(56);		//★★★ギルガメサス☆武勇伝用
		item47para += reinkarLv;
		mainParaMana.errorCheckStr169 += "c";
		if(item47para >= 1 ) {
			// Points above 69999 are dropped, which bounds the number of loop passes.
			if(item47para > 69999 ) {
				item47para = 69999;
			}
			
			int mosLength = DataVFennozo7.inst.lvMy.Length;
			mainParaMana.errorCheckStr169 += "d";
			if(item47para >= 3000 ) {
				for(;;) {
					// The int overload of Random.Range excludes its upper bound, so a pick is
					// 0..item25-1. The two checks that follow fall back to index 0 for any pick
					// outside item25 or the array.
					int tNum = UnityEngine.Random.Range(0, item25);	//47で表示可能なユニットが対象=item25で数えてるので
					if(tNum >= item25) { tNum = 0; }
					if(tNum < 0 || tNum >= mosLength) { tNum = 0; }
					DataVFennozo7.inst.lvMy[tNum] += 200;
					item47para -= 200;
					if(item47para <= 1000) {
						break;
					}
				}
			}
			mainParaMana.errorCheckStr169 += "e";
			if(item47para >= 800 ) {
				for(;;) {
					int tNum = UnityEngine.Random.Range(0, item25);
					if(tNum >= item25) { tNum = 0; }
					if(tNum < 0 || tNum >= mosLength) { tNum = 0; }
					DataVFennozo7.inst.lvMy[tNum] += 50;
					item47para -= 50;
					if(item47para <= 400) {
						break;
					}
				}
			}
			mainParaMana.errorCheckStr169 += "f";
			if(item47para >= 300 ) {
				for(;;) {
					int tNum = UnityEngine.Random.Range(0, item25);
					if(tNum >= item25) { tNum = 0; }
					if(tNum < 0 || tNum >= mosLength) { tNum = 0; }
					DataVFennozo7.inst.lvMy[tNum] += 20;
					item47para -= 20;
					if(item47para <= 100) {
						break;
					}
				}
			}
			mainParaMana.errorCheckStr169 += "g";
			for(;;) {
				int tNum = UnityEngine.Random.Range(0, item25);
				if(tNum >= item25) { tNum = 0; }
				if(tNum < 0 || tNum >= mosLength) { tNum = 0; }
				DataVFennozo7.inst.lvMy[tNum] ++;
				item47para--;
				if(item47para <= 0) {
					break;
				}
			}
			mainParaMana.errorCheckStr169 += "h";
		}
		// ========================
		UpdateMyAndHeroPrameStat(item25);
		mainParaMana.errorCheckStr169 += "i";
		DataVFennozo7.inst.DelaySAVE(1.1f);
		mainParaMana.errorCheckStr169 += "J";
	}
	// ============================================================
	// ============================================================
	private int tOnLvMy = 0;
	/// <summary>
	/// Returns the index of the first soldier type still at level 0, or mySyuTimesMax when every
	/// type is unlocked. Levels [3,1,0,0] give 2. The scan resumes from the previous result instead
	/// of 0, which relies on levels only returning to 0 through gameReset.
	/// </summary>
	public int getOnLvMy() {
		for(; tOnLvMy<mySyuTimesMax; tOnLvMy++) {
			if(DataVFennozo7.inst.lvMy[tOnLvMy] == 0) {
				break;
			}
		}
		
		return tOnLvMy;
	}
	
	
	/// <summary>
	/// Weights each soldier type's level by 0.5 + 0.065 × its index, so later types count more.
	/// Level 10 adds 5 on type 0 and 11.5 on type 10.
	/// </summary>
	public double omomitukiSumLV() {
		//図鑑用だから一応ですけどちょっとクソ評価寄り
		int syu = DataVFennozo7.inst.lvMy.Length;
		double re = 0;
		for(int i=0; i<syu; i++) {
			re += DataVFennozo7.inst.lvMy[i] * (0.5f + i * 0.065f);
		}
		return re;
	}
	// ============================================================
	// ============================================================
	private void setSkillStrData(SkillParame t) {
		// Sets t's background index, localized name, description, value line and unlock line from
		// its id. A skill shows "? ? ? ?" with empty text while its prerequisite is still at level
		// 0: 1 for 2, 2 for 3, 4 for 5, 5 for 10, 6 for 7, 7 for 8, 8 for 9 and 9 for 11. Skill 12
		// stays hidden until skill 2 passes level 4. The prerequisite is read through
		// getSkillParame, so its cached record should already be current.
		int backColor=0;
		
		int id = t.contentID;
		string skillName = string.Empty,
			setumei = string.Empty,
			prmae = string.Empty,
			zyouken = string.Empty;
		if(id == 0) {
			backColor = 0;
			skillName = L.g("勇者");
		}else if(id == 1) {
			backColor = 0;
			skillName = L.g("召喚");
			setumei = L.g("同時に") + "\n";
			prmae = L.g("勇者の数") + " : [0]";
		}else if(id == 2) {
			backColor = 0;
			skillName = L.g("モンスター封印");
			setumei = L.g("封印した");
			prmae = L.g("階数") + " : [0]";
			zyouken = L.g("条件") + " : " + L.g("最上階が[0]以上");
			if(getSkillParame(1).lv == 0) {
				skillName = "? ? ? ?";
				zyouken = prmae = setumei = string.Empty;
			}
		}else if(id == 12) {
			backColor = 0;
			skillName = L.g("モンスター自動封印");
			setumei = L.g("最上階レベルに");
			prmae = L.g("自動") +" : [0] - [1]";
			zyouken = L.g("条件") + " : " + L.g("最上階が[0]以上");
			
			if(getSkillParame(2).lv <= 4) {
				skillName = "? ? ? ?";
				zyouken = prmae = setumei = string.Empty;
			}
		}else if(id == 3) {
			backColor = 0;
			skillName = L.g("勇者バーサーカー");
			setumei = L.g("能力が大幅に");
			prmae = L.g("出現確率") + " : [0]%";
			zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
			if(getSkillParame(2).lv == 0) {
				skillName = "? ? ? ?";
				zyouken = prmae = setumei = string.Empty;
			}
		}else if(id == 4) {
			backColor = 0;
			skillName = L.g("育成速度");
			setumei = L.g("兵士の出現速度が増加") + "\n";
			prmae = L.g("出現速度") + " : [0]%";
		}else if(id == 5) {
			backColor = 0;
			skillName = L.g("パワーアップ");
			setumei = L.g("勇者と兵士のHPと攻撃力が増加") + "\n";
			prmae = "HP : [0]%, " + L.g("攻撃力") + " : [1]%";
			if(getSkillParame(4).lv == 0) {
				skillName = "? ? ? ?";
				zyouken = prmae = setumei = string.Empty;
			}
		}else if(id == 10) {
			backColor = 0;
			skillName = L.g("名声");
			setumei = L.g("全兵士の攻撃力に") + "\n";
			prmae = L.g("増加率") + " : [0]%";
			if(getSkillParame(5).lv == 0) {
				skillName = "? ? ? ?";
				zyouken = prmae = setumei = string.Empty;
			}
		}else if(id == 6) {
			backColor = 2;
			skillName = L.g("スキル ドーピング");
			setumei = L.g("一定時間、兵士の出現速度と");
			prmae = L.g("出現速度") + " : [0]%" + ", " + L.g("移動速度") + " : [1]%";
			zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
		}else if(id == 7) {
			backColor = 2;
			skillName = L.g("スキル 金の雨");
			setumei = L.g("一定時間、敵の落とす獲得コイン");
			prmae = L.g("増加率") + " : [0]%";
			zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
			if(getSkillParame(6).lv == 0) {
				skillName = "? ? ? ?";
				zyouken = prmae = setumei = string.Empty;
			}
		}else if(id == 8) {
			backColor = 2;
			skillName = L.g("スキル ワープ");
			setumei = L.g("一定時間、兵士を最上階に");
			prmae = L.g("ワープ確率") + " : [0]%";
			zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
			if(getSkillParame(7).lv == 0) {
				skillName = "? ? ? ?";
				zyouken = prmae = setumei = string.Empty;
			}
		}else if(id == 9) {
			backColor = 2;
			skillName = L.g("スキル 究極召喚");
			setumei = L.g("一定時間、兵士を最上階に");
			setumei = L.g("一定時間、同時に召喚できる数が");
			prmae = L.g("増加同時召喚数") + " : [0]" + ", " + L.g("1秒毎の召喚数") + " : [1]";
			zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
			if(getSkillParame(8).lv == 0) {
				skillName = "? ? ? ?";
				zyouken = prmae = setumei = string.Empty;
			}
		}else if(id == 11) {
			backColor = 2;
			skillName = L.g("別世界");
			setumei = L.g("装備アイテムを引き継ぎ");
			zyouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
			if(getSkillParame(9).lv == 0) {
				skillName = "? ? ? ?";
				zyouken = prmae = setumei = string.Empty;
			}
		}
		
		{
			// [0] is always replaced with i1, so a level-0 skill shows its zeroed value. [1] is
			// replaced only when i2 is not -1; getSkillParame leaves -1 for skills with a single
			// value.
			prmae = prmae.Replace("[0]", ""+t.i1);
		}
		
		if(t.i2 != -1) {
			prmae = prmae.Replace("[1]", ""+t.i2);
		}
		t.backColor = backColor;
		t.name = skillName;
		t.setumei = setumei;
		t.prmae = prmae;
		
		if(t.zyoukeni1 != 0) {
			zyouken = zyouken.Replace("[0]", ""+t.zyoukeni1);
			t.zyouken = zyouken;
		}else{
			//スキルなら最初から0が入ってる可能性があるので、空にする
			t.zyouken = string.Empty;
		}
	}
	// ============================================================
	private void setSkillPrameStat(int contenID, bool kyouseiUp_kaisizi=false) {
		// Builds and caches the records for the stored level and the one above, then applies the
		// current record to the game. Skill 1 passes i1 to myMana.setHeroOkTimes, 2 sets the floor
		// minimum, 12 the auto floor, and 3 the rate as a fraction (i1 × 0.01). Unless forced, 0
		// and 10 also refresh the hero, and every other id refreshes all soldiers and the hero. At
		// level 1 or below, ids 6–9 also have mainC.zikkouSkillManeC.settingActiveSkill run.
		SkillParame tP = getSkillParame(contenID, 0, kyouseiUp_kaisizi);
		setSkillStrData(tP);
		lvSkillParame[contenID] = tP;
		
		SkillParame tP1 = getSkillParame(contenID, 1, kyouseiUp_kaisizi);
		setSkillStrData(tP1);
		lvNextSkillParame[contenID] = tP1;
		
		if(contenID == 0) {
			if(!kyouseiUp_kaisizi) {
				UpdateHeroPrameStat();
			}
		}else if(contenID == 1) {
			// ----------- 召喚
			myMana.setHeroOkTimes((int)tP.i1);
		}else if(contenID == 2) {
			// ----------- モンスター封印
			enemyFloorMane.activeFloorMinOn((int)tP.i1);
		}else if(contenID == 12) {
			// ----------- モンスター自動封印
			
			int hutSet = 0;
			// i1 is the lowest auto floor and i2 the highest. A stored choice in autoHuinNum (-1
			// means none) is clamped into that range: at level 1 the range is 16..18, so 25
			// becomes 18 and 3 becomes 16. At level 0, i1 is 0 and 0 is sent.
			int jc1 = (int)tP.i1;
			if(jc1 != 0) {
				hutSet = jc1;
				int lvMax = (int)tP.i2;
				if(DataVFennozo81Wrapper.autoHuinNum != -1) {
					hutSet = DataVFennozo81Wrapper.autoHuinNum;
					if(hutSet < jc1) {
						hutSet = jc1;
					}
					if(hutSet > lvMax) {
						hutSet = lvMax;
					}
				}
				
				
			}
			enemyFloorMane.activeFloorMinAutoSet(hutSet);
			
			
			
		}else if(contenID == 3) {
			// ----------- バーサーカー
			myMana.setBerserkerKakuritu(tP.i1 * 0.01f);
		}else if(contenID == 10) {
			// ----------- 名声
			if(!kyouseiUp_kaisizi) {					//ここちゅパワー君と育成速度君はパラメータに連動してるだけで　完全に見た目だけの数字なので  名声だけ計算
				UpdateHeroPrameStat();
			}
		}else{
			if(!kyouseiUp_kaisizi) {
				UpdateMyAndHeroPrameStat(mySyuTimesMax);
				
				if(tP.lv <= 1) {
					if(contenID >= 6 && contenID <= 9) {
						mainC.zikkouSkillManeC.settingActiveSkill();
					}
				}
				
			}
			
		}
	}
	// ============================================================
	// ============================================================
	// ============================================================
	// ============================================================
	public SkillParame getSkillParame(int contenID, int plusLv = 0, bool kyouseiUp=false) {
		// Returns the record for skill contenID at its stored level plus plusLv. Unless forced, a
		// cached current or next record is reused when its lv matches, or when its nonzero maxlv
		// is at or below the requested level. Otherwise a new record is computed with its values,
		// next-level coin cost, unlock value and flag. Display text is not filled here;
		// setSkillPrameStat adds it.
		int tLv = DataVFennozo7.inst.heroSkillLV[contenID] + plusLv;
		
		if(!kyouseiUp) {
			if(lvSkillParame[contenID] != null) {
				SkillParame tD = lvSkillParame[contenID];
				if(tD.lv == tLv || ( tD.maxlv != 0 && tD.maxlv <= tLv ) ) {
					return tD;
				}
			}
			
			if(lvNextSkillParame[contenID] != null) {
				SkillParame tD = lvNextSkillParame[contenID];
				if(tD.lv == tLv || ( tD.maxlv != 0 && tD.maxlv <= tLv ) ) {
					return tD;
				}
			}
		}
		
		int tLvOne_0 = tLv + 0;
		int tLvOne_1 = tLv + 1;
		int tLvOne_m = tLv - 1;
		int zyoukenLv = 0;
		int zyoukenLvFlg = 0;
		SkillParame tP = new SkillParame();
		BigDoubleGALBETIA tCoin = tP.coinNextCost;
		float item1=-1, item2=-1.0f;
		
		// Skill 0's cost comes from the hero records, either the current one or the +1 preview.
		// Any other level only logs an error and keeps the record's initial cost.
		if(contenID == 0) {
			if(GetHeroLVStat().lv == tLv) {
				tCoin.set(GetHeroLVStat().coinNextCost);
			}else if(GetHeroLVStatPlusLV1().lv == tLv) {
				tCoin = GetHeroLVStatPlusLV1().coinNextCost;
			}else{
				Debug.LogError("エラー:"+tLv+" "+GetHeroLVStat().lv+" "+GetHeroLVStatPlusLV1().lv);
			}
		}else if(contenID == 1) {
			// At level 2, i1 = 9 and the cost is 9.04³ × 500 − 16000 − 3000, about 350,382.
			item1 = 5 + tLv * 2;
			tCoin.set( Math.Pow(8 + tLv*0.5 + tLv*tLv*0.01, tLvOne_1) * 500 - 4000 * (tLv*tLv) - 3000);
			zyoukenLvFlg = 101;
		}else if(contenID == 2) {
			item1 = tLv * 10;
			if(tLv == 0) {
				item1 = 0;
			}
			// The unlock floor is 16 + 10 × level, never below 20. The cost is 12 times the coin
			// value enemyFloorMane gives for that floor, so level 3 has i1 = 30 and floor 46.
			zyoukenLv = 16 + tLv*10;
			if(zyoukenLv < 20) {
				zyoukenLv = 20;
			}
			zyoukenLvFlg = 6;
			tCoin.set( enemyFloorMane.getCoin(zyoukenLv).getDouble() * 12);
		}else if(contenID == 12) {
			// Level 1 gives the range 16..18 and level 2 gives 15..22. The cost floor uses integer
			// division in tLv/2, so level 2 gives 58 + 24 + 21 × 4 = 166.
			item1 = 17 - tLv;
			item2 = 16 + tLv*2 + tLv*(tLv-1);
			if(tLv == 0) {
				item1 = item2 = 0;
			}
			
			if(tLv == 0) {
				zyoukenLv = 70;
			}
			zyoukenLvFlg = 9;
			tCoin.set( enemyFloorMane.getCoin(58 + tLv*12 + (20 + tLv/2) * (tLv*tLv)).getDouble() * 12);
		}else if(contenID == 3) {
			// The rate grows in three linear pieces: level 5 gives 4, level 10 gives 5 and level
			// 20 gives 6.5. It is then scaled by item0BerserkerKakuritu and truncated to two
			// decimals.
			if(tLv <= 5) {
				item1 = 1.5f + (tLv * 0.5f);
			}else if(tLv <= 15) {
				item1 = 4 + (tLv-5) * 0.2f;
			}else{
				item1 = 6 + (tLv-15) * 0.1f;
			}
			item1 *= item0BerserkerKakuritu;
			item1 = (int)(item1 * 100) * 0.01f;
			
			if(tLv == 0) {
				item1 = 0;
			}
			
			tCoin.set( Math.Pow(28, tLvOne_1) * 100 + 7200 + 490000);
			if(tLv == 0) {
				zyoukenLv = 50;				//解禁条件L50
			}
			zyoukenLvFlg = 31;
		}else if(contenID == 4) {
			// Four linear pieces with shrinking slope: level 3 gives 6, level 7 gives 10, level 27
			// gives 20 and level 32 gives 21.
			if(tLv <= 3) {
				item1 = tLv * 2;
			}else if(tLv <= 7) {
				item1 = 6 + (tLv-3) * 1;
			}else if(tLv <= 27) {
				item1 = 10 + (tLv-7) * 0.5f;
			}else{
				item1 = 20 + (tLv-27) * 0.2f;
			}
			tCoin.set( Math.Pow(30, tLvOne_1) * 2000 - 10000 );
			zyoukenLvFlg = 53;
		}else if(contenID == 5) {
			item1 = tLv * 10;
			item2 = tLv * 10;
			tCoin.set( Math.Pow(24, tLvOne_1) * 1000 + 56000);
			zyoukenLvFlg = 201;
		}else if(contenID == 10) {
			item1 = 1 + tLv * 1;
			if(tLv == 0) {
				item1 = 0;
			}
			tCoin.set(Math.Pow(75, tLvOne_1) * 20000);
			zyoukenLvFlg = 151;
		}else if(contenID == 6) {
			// tLvOne_m is level − 1, so level 1 gives 50 and 30 before item8Skill1 scales them. i2
			// is capped at 60 after scaling.
			item1 = (50 + tLvOne_m *10 ) * item8Skill1;
			item2 = (30 + tLvOne_m *3 ) * item8Skill1;
			if(item2 > 60) {
				item2 = 60;
			}
			if(tLv == 0) {
				item1 = item2 = 0;
			}
			tCoin.set( Math.Pow(5 + tLv + tLv*(tLv-1)*0.5, tLvOne_1) * 2000 + 10000);
			if(tLv == 0) {
				zyoukenLv = 30;
			}
			zyoukenLvFlg = 21;
		}else if(contenID == 7) {
			item1 = (100 + tLvOne_m *10 ) * item9Skill2;
			if(tLv == 0) {
				item1 = 0;
			}
			tCoin.set( Math.Pow(6 + tLv, tLvOne_1) * 150000 + 100000);
			if(tLv == 0) {
				zyoukenLv = 70;
			}
			zyoukenLvFlg = 121;
		}else if(contenID == 8) {
			// Level 10 gives 67 and level 11 gives 70; from there each level adds 2 instead of 3.
			if(tLv <= 10) {
				item1 = 40 + (tLvOne_m *3 );
			}else{
				item1 = 70 + ((tLvOne_m-10) *2 );
			}
			if(tLv == 0) {
				item1 = 0;
			}
			tCoin.set( Math.Pow(12 + tLv, tLvOne_1) * 50000000);
			if(tLv == 0) {
				zyoukenLv = 100;
			}
			zyoukenLvFlg = 17;
		}else if(contenID == 9) {
			item1 = 50 + (tLvOne_m *5 );
			item2 = 10 + (tLvOne_m *1 );
			if(tLv == 0) {
				item1 = item2 = 0;
			}
			tCoin.set( Math.Pow(8 + tLv + tLv*tLv*0.3, tLvOne_1) * 50000000000);
			if(tLv == 0) {
				zyoukenLv = 400;
			}
			zyoukenLvFlg = 81;
			
		}else if(contenID == 11) {
			// The cost is flat at every level, and the unlock value of 500 applies only at level
			// 0.
			item1 = item2 = 0;
			tCoin.set( 10000000000000 );
			if(tLv == 0) {
				zyoukenLv = 500;
			}
		}
		
		
		
		// The record keeps the requested level, while each cost formula above is raised to the
		// power level + 1.
		tP.setPrame(contenID, tLvOne_0, item1, item2, tCoin, zyoukenLv, zyoukenLvFlg);
		return tP;
	}
	// ============================================================
	public bool skillZyouken(SkillParame t) {
		// Compares the record's unlock value with progress, where equal counts as met. Skills 2
		// and 12 use the best floor reached; 3, 6, 7, 8, 9 and 11 use the hero level. Every other
		// id always passes.
		int zk = t.zyoukeni1;
		int contentID = t.contentID;
		if(contentID == 2) {
			if(zk > DataVFennozo81Wrapper.bestFloor) {
				return false;
			}
		}else if(contentID == 12) {
			if(zk > DataVFennozo81Wrapper.bestFloor) {
				return false;
			}
		}else if(contentID == 3) {
			if(zk > DataVFennozo7.inst.heroSkillLV[0]) {
				return false;
			}
		}else if(contentID == 6) {
			if(zk > DataVFennozo7.inst.heroSkillLV[0]) {
				return false;
			}
		}else if(contentID == 7) {
			if(zk > DataVFennozo7.inst.heroSkillLV[0]) {
				return false;
			}
		}else if(contentID == 8) {
			if(zk > DataVFennozo7.inst.heroSkillLV[0]) {
				return false;
			}
		}else if(contentID == 9) {
			if(zk > DataVFennozo7.inst.heroSkillLV[0]) {
				return false;
			}
		}else if(contentID == 11) {
			if(zk > DataVFennozo7.inst.heroSkillLV[0]) {
				return false;
			}
		}
		return true;
	}
	// ------------------------
	// ============================================================
	// ============================================================
	private void UpdateMyAndHeroPrameStat(int myIDMax) {
		// Rebuilds soldier records 0..myIDMax-1 only, then sums attack again and refreshes the
		// hero.
		for(int i=0; i<myIDMax; i++) {
			UpdateMyPrameStat( i, false);
		}
		UpdateAllAtkON_HeroPrameStat();
	}
	public void UpdateAllAtkON_HeroPrameStat() {
		// The total lives in the object owned by parameHeroMyMana and is zeroed and rebuilt in
		// place. Soldier types at level 0 add nothing.
		BigDoubleGALBETIA atkAll = parameHeroMyMana.GetAllSoderATK();
		atkAll.set(0);
		for(int i=0;i<lvMyParame.Length;i++) {
			if(lvMyParame[i].lv == 0) { continue; }		//解禁してない兵士は除く
			
			atkAll.plu( lvMyParame[i].atk );
		}
		
		UpdateHeroPrameStat(false);
	}
	// ============================================================
	private void UpdateHeroPrameStat(bool coinOnly = false) {
		// Fills lvHeroParame in place for the stored hero level, then passes it to myMana.
		parameHeroMyMana.GetHeroLVStat(lvHeroParame, DataVFennozo7.inst.heroSkillLV[0], coinOnly);
		//---
		myMana.setParame(lvHeroParame);
	}
	// ============================================================
	private void UpdateMyPrameStat(int id, bool coinOnly = false) {
		DataMy.Param param = dataMy.param[id];
		// Fills the soldier's record in place from its data row and stored level, then passes the
		// array and id to myMana.
		parameHeroMyMana.GetMyLVStat(param, lvMyParame[id], DataVFennozo7.inst.lvMy[id], coinOnly);
		//---
		myMana.setParame(lvMyParame, id);
	}
	// ------------------------
	// ------------------------
	// ------------------------
	public dataMyPrame GetMyLVStat(int id) {
		// Returns the cached record without recomputing it; a level mismatch is only logged.
		if(lvMyParame[id].lv != DataVFennozo7.inst.lvMy[id]) {
			Debug.Log("エラー:991");
		}
		return lvMyParame[id];
	}
	public dataMyPrame GetMyLVStatPlusLV1(int id) {
		// The preview is recomputed only when it isn't already for the current level + 1, so
		// repeated calls reuse it.
		int lv1 = lvMyParame[id].lv + 1;
		if(lvMyParameP1[id].lv != lv1) {
			DataMy.Param param = dataMy.param[id];
			parameHeroMyMana.GetMyLVStat(param, lvMyParameP1[id], lv1, false);
		}
		
		return lvMyParameP1[id];
	}
	public dataMyPrame GetHeroLVStat() {
		// Rebuilds the hero record first when it is stale against the stored hero level.
		if(lvHeroParame.lv != DataVFennozo7.inst.heroSkillLV[0]) {
			UpdateHeroPrameStat();
		}
		return lvHeroParame;
	}
	public dataMyPrame GetHeroLVStatPlusLV1() {
		// Like GetMyLVStatPlusLV1, the hero preview is rebuilt only when it doesn't already match
		// the stored level + 1.
		int lv1 = DataVFennozo7.inst.heroSkillLV[0] + 1;
		if(lvHeroParameP1.lv != lv1) {
			parameHeroMyMana.GetHeroLVStat(lvHeroParameP1, lv1, false);
		}
		return lvHeroParameP1;
	}
	
	public int GetCurrentMyLV(int id) {
		return DataVFennozo7.inst.lvMy[id];
	}
	public int GetCurrentHeroLV() {
		return DataVFennozo7.inst.heroSkillLV[0];
	}
	public int getMySyuTimeMax() {
		return mySyuTimesMax;
	}
}
// ============================================================
// ============================================================
// ============================================================
public class PlayerIDMana {
	/// <summary>
	/// The ID is cached for the whole process after the first GetID; -1 means it is not loaded yet.
	/// </summary>
	private static double tPlayerID = -1;
	public static double GetID() {
		if(tPlayerID != -1) {
			return tPlayerID;
		}
		
		// Slot 1 of the wrapper is read first, with -1 meaning unset. The fallback order is the
		// ES2 "playerID" key, then a new ID when that yields 0. Whenever a fallback is used, the
		// old key is deleted and the value is saved into the wrapper, so later runs read it from
		// there.
		double re = DataVFennozo81Wrapper.inst.getPto15(1);
		
		bool del = false;
		if(re == -1) {
			re = ES2Load.LoadDouble(0, "playerID", false);
			del = true;
		}
		if(re == 0) {
			// A new ID is IDtoUnixTime seconds × 1,000,000 plus a random 0..999998, because
			// Random.Range with ints excludes 999999.
			re = IDtoUnixTime(System.DateTime.Now) * 1000000 + UnityEngine.Random.Range(0, 999999);
			del = true;
		}
		if(del) {
			ES2Load.Delete("playerID");
			DataVFennozo81Wrapper.inst.setPto15Save(1, re);			//日付的な★★
		}
		
		tPlayerID = re;
		return tPlayerID;
	}
	public static string GetOutID() {
		double iko = GetID();
		double mid = GetMIDMana.inst.GetMID(false);
		
		double amari = iko;
		if(amari < 0) {
			amari *= -1;
		}
		amari /= 100;
		amari += 7;
		amari *= 3;
		
		amari += 8;
		amari *= 7;
		amari += 3;
		amari %= 1000;
		if( amari >= 0 && amari < 1000 ) {
			amari = 628;
		}
		string ts = (int)amari + string.Empty;
		
		// A MID from GetMIDMana that is not positive yields an empty string.
		if(mid <= 0) {
			return string.Empty;
		}
		return "ID " + mid + " " + ts;
	}
	
	public static int GetSaveCheckID() {
		double iko = GetID();
		if(iko < 0) {
			iko *= -1;
		}
		// Keeps the last two integer digits of |ID| and maps 0 to 1, so the result is 1..99:
		// 1234567 gives 67 and 1200 gives 1.
		int ko = (int)(iko % 100);
		
		if(ko < 1 ) {
			ko = 1;
		}else if(ko > 99) {
			ko = 99;
		}
		return ko;
	}
	// ============================================================
	private static double IDtoUnixTime(DateTime dateTime) {
		// Whole seconds elapsed in UTC since a fixed base. If the clock is before that base, it
		// falls back to seconds since GALBETIATime.UnixEpoch.
		dateTime = dateTime.ToUniversalTime();
		double re = Math.Floor(dateTime.Subtract(new DateTime(2012, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
		if(re < 0) {
			re = Math.Floor(dateTime.Subtract(GALBETIATime.UnixEpoch).TotalSeconds);
		}
		return re;
	}
}
// ============================================================
// ============================================================
// ============================================================
public class CamrraScriptExt : MonoBehaviour {
	[SerializeField] private Camera cameraCmponent;
	/// <summary>
	/// World positions of the two viewport points read in init, plus the width and height between
	/// them.
	/// </summary>
	public Vector2 cameraMin;
	public Vector2 cameraMax;
	public float cameraW;
	public float cameraH;
	
	// Use this for initialization
	private bool isInit = false;
	/// <summary>
	/// Computes the bounds once; later calls return at once, so the values reflect the camera at
	/// the first call only.
	/// </summary>
	public void init () {
		if(isInit) { return; }
		isInit = true;
		
		cameraMin = cameraCmponent.ViewportToWorldPoint(GALBETIATemp.v2_00);
		cameraMax = cameraCmponent.ViewportToWorldPoint(GALBETIATemp.v2_11);
		cameraW = cameraMax.x - cameraMin.x;
		cameraH = cameraMax.y - cameraMin.y;
	}
}
// ============================================================
