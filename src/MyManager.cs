using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes and pools the units (My): heroes from taps, soldiers on their addTime timers, fairies from
/// the shop, and forwards the active skills to the units that are alive.
/// </summary>
public class MyManager : MonoBehaviour
{
	public MainGame mainC;
	public KakeraParameMane kakeraParaMana;
	public Effect effectC;
	public AudioMana seC;
	public DebugFuncMana debugFuncMana;

	/// <summary>Parent of every unit.</summary>
	public GameObject myObjLayer;

	/// <summary>The unit template; copies are made under myObjLayer when the pool is empty.</summary>
	public My PMy;

	// ============================================================
	[HideInInspector] public float item6KaitanSpeed = 1;
	[HideInInspector] public float item7BaersakaNouryoku = 1;
	[HideInInspector] public int item41MazinMukouDame = 0;
	[HideInInspector] public float item42Wapu = 0;
	[HideInInspector] public float item43WapuMazin = 0;
	[HideInInspector] public float item45MazinSpeed = 0;
	[HideInInspector] public float item52allAttackMazin = 0;
	private float item40MazinKakuritu = 0;
	public void updateItem()
	{
		// Percentages become rates: a value of 20 gives 1.2 for the multipliers and 0.2 for the
		// chances. item41 is a count of hits and item45 a flat speed.
		item6KaitanSpeed = 1 + kakeraParaMana.getPara(6) * 0.01f;
		item7BaersakaNouryoku = 1 + kakeraParaMana.getPara(7) * 0.01f;
		item40MazinKakuritu = kakeraParaMana.getPara(40) * 0.01f;
		item41MazinMukouDame = (int)kakeraParaMana.getPara(41);
		item42Wapu = kakeraParaMana.getPara(42) * 0.01f;
		item43WapuMazin = kakeraParaMana.getPara(43) * 0.01f;
		item45MazinSpeed = kakeraParaMana.getPara(45);
		item52allAttackMazin = kakeraParaMana.getPara(52) * 0.01f;
	}
	// ============================================================

	/// <summary>
	/// Every unit ever made. The collision thread reads it, so it is only ever replaced by a longer
	/// copy, and the reference is stored before the count grows.
	/// </summary>
	private My[] myObjA = new My[0];
	private int myObjTimes = 0;
	private Stack<My> notUseMy = new Stack<My>();

	/// <summary>Live units per floor, counted by ManaCollider2 for ManaCollider3.</summary>
	[HideInInspector] public int[] myFloorTiems;

	private dataMyPrame heroParame;
	private dataMyPrame[] myParame;
	private float[] myAddTime = new float[0];
	private readonly dataMyPrame dowahuParame = new dataMyPrame(-1, false, null);

	/// <summary>Heroes from taps that are alive now; fairies and soldiers are not counted.</summary>
	private int heroTimes = 0;
	/// <summary>Soldiers that are alive now, for the count on screen.</summary>
	private int soldierTimes = 0;
	private int heroOkTimes = 5;
	private int heroOkTimesNow = 5;
	private float berserkerKakuritu = 0;

	private bool skillDoping = false;
	private float skillDopingSyutugen = 1;
	private float skillDopingSpeed = 1;
	private float skillWapuKakuritu = 0;
	private bool skillHeroMuteki = false;
	private int skillHeroMutekiPlus = 0;
	private float skillHeroMutekiKankaku = 1;
	private float skillHeroMutekiTime = 0;
	private float dowahuTime = 0;
	private float dowahuKankaku = 1;
	private float dowahuSyoukanTime = 0;

	private const float dowahuTimeMax = 100;

	/// <summary>Same as DataVFennozo81Wrapper.bestFloor: the floor number shown, floor index + 1.</summary>
	public int bestFloor
	{
		get { return DataVFennozo81Wrapper.bestFloor; }
		set { DataVFennozo81Wrapper.bestFloor = value; }
	}

	public void gameStart()
	{
		myFloorTiems = new int[mainC.enemyFloorMana.floorOnEnemy.Length];
	}

	/// <summary>
	/// Removes every unit. The markers give "f1f", the part of the good reset trail that
	/// MainParameMana compares after ParameMane's "e1234e".
	/// </summary>
	public void gameReset()
	{
		mainC.mainParaMana.errorCheckStr169 += "f";
		for (int i = 0; i < myObjTimes; i++)
		{
			My my = myObjA[i];
			if (my.on)
			{
				my.on = false;
				my.gameObject.SetActive(false);
				notUseMy.Push(my);
			}
		}
		heroTimes = 0;
		soldierTimes = 0;
		mainC.mainGameUIC.setHeroTimes(heroTimes, heroOkTimesNow);
		mainC.mainGameUIC.setSoldierTimes(soldierTimes);
		for (int i = 0; i < myAddTime.Length; i++)
		{
			myAddTime[i] = 0;
		}
		dowahuTime = dowahuSyoukanTime = skillHeroMutekiTime = 0;
		mainC.mainParaMana.errorCheckStr169 += "1";
		My.gameReset();
		mainC.mainParaMana.errorCheckStr169 += "f";
	}

	/// <summary>
	/// Called by MainGame.allSave just before DataVFennozo81 is saved. The only count kept here,
	/// the heroes made, goes into DataVFennozo81Wrapper.heroMakeSum at each summon, and the units
	/// themselves are not saved, so there is nothing left to write.
	/// </summary>
	public void saveFromAllSaveFunc()
	{
	}

	// ============================================================
	public void setParame(dataMyPrame p)
	{
		heroParame = p;
	}

	public void setParame(dataMyPrame[] p, int id)
	{
		myParame = p;
		if (myAddTime.Length != p.Length)
		{
			myAddTime = new float[p.Length];
		}
	}

	public dataMyPrame getLvMyHeroParame()
	{
		return heroParame;
	}

	public void setHeroOkTimes(int n)
	{
		heroOkTimes = n;
		ReSetHeriOKTimes();
	}

	/// <summary>Chance from 0 to 1 that a hero comes as a berserker.</summary>
	public void setBerserkerKakuritu(float f)
	{
		berserkerKakuritu = f;
	}

	/// <summary>0 no berserker yet, 1 berserker, 2 berserker and mazin.</summary>
	public int getHeroBsakaMazinNum()
	{
		if (berserkerKakuritu <= 0)
		{
			return 0;
		}
		if (item40MazinKakuritu <= 0)
		{
			return 1;
		}
		return 2;
	}

	public bool isSkillDowahuOn()
	{
		return dowahuTime > 0;
	}

	// ============================================================
	/// <summary>Tap summon: one hero where the player tapped, unless the hero limit is reached.</summary>
	public void makeMy(Vector3 pos)
	{
		if (makeHero(pos))
		{
			effectC.OnSyoukan(pos);
			seC.syoukan();
		}
	}

	private bool makeHero(Vector3 pos)
	{
		// The debug switch DebugFuncMana.isHeroMugenSyutugen lifts the limit.
		if (heroTimes >= heroOkTimesNow && !debugFuncMana.isHeroMugenSyutugen)
		{
			return false;
		}
		// Floor index i stands at y 128*i. A tap above the top floor reached puts the hero on that
		// floor instead.
		int floor = (int)(pos.y / 128);
		int topFloor = bestFloor - 1;
		if (floor > topFloor)
		{
			floor = topFloor;
			pos.y = mainC.enemyFloorMana.GetFloorY_EnemyOrMySetFloor_NotSetFloorData(floor);
		}
		pos.z = 0;
		// A berserker roll; a berserker becomes a mazin on a second roll with the item 40 chance.
		bool basaka = false, mazin = false;
		if (Random.value < berserkerKakuritu)
		{
			if (Random.value < item40MazinKakuritu)
			{
				mazin = true;
			}
			else
			{
				basaka = true;
			}
		}
		My my = getMy();
		my.setData(pos, floor, heroParame, false, basaka, mazin);
		heroTimes++;
		mainC.mainGameUIC.setHeroTimes(heroTimes, heroOkTimesNow);
		DataVFennozo81Wrapper.heroMakeSum++;
		return true;
	}

	private void makeSoldier(dataMyPrame p)
	{
		// Soldiers start on floor 0, or on the top floor when the warp skill hits.
		int floor = 0;
		bool wapu = Random.value < skillWapuKakuritu;
		if (wapu)
		{
			floor = bestFloor - 1;
		}
		Vector3 pos = getFloorStartPos(floor);
		My my = getMy();
		my.setData(pos, floor, p);
		soldierTimes++;
		mainC.mainGameUIC.setSoldierTimes(soldierTimes);
		if (skillDoping)
		{
			my.skillDopingOn(skillDopingSpeed);
		}
		if (wapu)
		{
			effectC.OnWapu(pos);
		}
		else
		{
			effectC.OnMiniSyoukan(pos);
		}
	}

	private void makeDowahu()
	{
		int floor = bestFloor - 1;
		Vector3 pos = getFloorStartPos(floor);
		My my = getMy();
		my.setData(pos, floor, dowahuParame, true);
		effectC.OnMiniSyoukan(pos);
	}

	/// <summary>
	/// Where a unit arrives on a floor: even floors walk left, so it comes in on the right, and odd
	/// floors the other way.
	/// </summary>
	private Vector3 getFloorStartPos(int floor)
	{
		float x = 120;
		if (floor % 2 == 1)
		{
			x = -120;
		}
		return new Vector3(x, mainC.enemyFloorMana.GetFloorY_EnemyOrMySetFloor_NotSetFloorData(floor), 0);
	}

	private My getMy()
	{
		if (notUseMy.Count > 0)
		{
			return notUseMy.Pop();
		}
		My my = Instantiate(PMy, myObjLayer.transform);
		if (myObjTimes == myObjA.Length)
		{
			My[] objA = new My[myObjA.Length + 64];
			System.Array.Copy(myObjA, objA, myObjTimes);
			myObjA = objA;
		}
		myObjA[myObjTimes] = my;
		myObjTimes++;
		return my;
	}

	/// <summary>Called by My when it removes itself; the unit goes back to the pool.</summary>
	public void deadMy(int id, My my)
	{
		// My clears on right after this call, so a second removal in the same update is ignored.
		if (!my.on)
		{
			return;
		}
		// -1 hero, -2 berserker, -3 mazin; -9 fairies and soldiers (0 and up) are not limited.
		if (id < 0 && id != -9)
		{
			heroTimes--;
			mainC.mainGameUIC.setHeroTimes(heroTimes, heroOkTimesNow);
		}
		else if (id >= 0)
		{
			soldierTimes--;
			mainC.mainGameUIC.setSoldierTimes(soldierTimes);
		}
		notUseMy.Push(my);
	}

	// ============================================================
	public void UPD()
	{
		if (!mainC.gameStartOn || mainC.pouse)
		{
			return;
		}
		float dt = Time.deltaTime;

		// Each unlocked soldier comes out every addTime seconds; doping runs the timers faster.
		if (myParame != null)
		{
			for (int i = 0; i < myParame.Length; i++)
			{
				dataMyPrame p = myParame[i];
				if (p.lv == 0)
				{
					continue;
				}
				myAddTime[i] += dt * skillDopingSyutugen;
				if (myAddTime[i] >= p.addTime)
				{
					myAddTime[i] = 0;
					makeSoldier(p);
				}
			}
		}

		// Ultimate summon: while the finger stays down, a hero comes every skillHeroMutekiKankaku
		// seconds at the finger.
		if (skillHeroMuteki && mainC.mouseDown)
		{
			skillHeroMutekiTime += dt;
			while (skillHeroMutekiTime >= skillHeroMutekiKankaku)
			{
				skillHeroMutekiTime -= skillHeroMutekiKankaku;
				Vector3 mPos = Input.mousePosition;
				mPos.z = 10;
				mPos = mainC.gameCamera.ScreenToWorldPoint(mPos);
				if (mPos.x > -170 && mPos.x < 170 && mPos.y > 0 && makeHero(mPos))
				{
					effectC.OnSyoukan_YusyanoTe(mPos);
				}
			}
		}
		else
		{
			skillHeroMutekiTime = 0;
		}

		// Fairies from the shop: one every dowahuKankaku seconds on the top floor until the time
		// runs out.
		if (dowahuTime > 0)
		{
			dowahuTime -= dt;
			dowahuSyoukanTime += dt;
			while (dowahuSyoukanTime >= dowahuKankaku)
			{
				dowahuSyoukanTime -= dowahuKankaku;
				makeDowahu();
			}
		}
	}

	/// <summary>
	/// Runs on the collision thread: counts the live units on every floor that has a live enemy.
	/// It only reads the units and writes myFloorTiems, which ManaCollider3 reads between passes.
	/// </summary>
	public void ManaCollider2(bool[] floorOnEnemy)
	{
		int[] floorTimes = myFloorTiems;
		for (int i = 0; i < floorTimes.Length; i++)
		{
			floorTimes[i] = 0;
		}
		// The array is read before the count, so the count never runs past a newer, longer array.
		My[] objA = myObjA;
		int times = myObjTimes;
		if (times > objA.Length)
		{
			times = objA.Length;
		}
		for (int i = 0; i < times; i++)
		{
			My my = objA[i];
			if (object.ReferenceEquals(my, null) || !my.on || my.dead)
			{
				continue;
			}
			int floor = my.currentFloorNum;
			if (floorOnEnemy[floor])
			{
				floorTimes[floor]++;
			}
		}
	}

	// ============================================================
	/// <summary>Skill doping: soldiers come out syutugen times as often and move speed times as fast.</summary>
	public void skillDopingOn(float syutugen, float speed)
	{
		skillDoping = true;
		skillDopingSyutugen = syutugen;
		skillDopingSpeed = speed;
		for (int i = 0; i < myObjTimes; i++)
		{
			My my = myObjA[i];
			if (my.on && my.myID >= 0)
			{
				my.skillDopingOn(speed);
			}
		}
	}

	public void skillDopingOff()
	{
		skillDoping = false;
		skillDopingSyutugen = skillDopingSpeed = 1;
		for (int i = 0; i < myObjTimes; i++)
		{
			My my = myObjA[i];
			if (my.on && my.myID >= 0)
			{
				my.skillDopingOff();
			}
		}
	}

	/// <summary>Skill warp: each new soldier goes straight to the top floor with this chance.</summary>
	public void skillWapuOnFunc(float kakuritu)
	{
		skillWapuKakuritu = kakuritu;
	}

	public void skillWapuOffFunc()
	{
		skillWapuKakuritu = 0;
	}

	/// <summary>
	/// Skill ultimate summon: plus more heroes may be out at once, and a held finger summons one
	/// every kankaku seconds. The caller applies the limit with ReSetHeriOKTimes.
	/// </summary>
	public void skillHeroMutekiOnFunc(int plus, float kankaku)
	{
		skillHeroMuteki = true;
		skillHeroMutekiPlus = plus;
		skillHeroMutekiKankaku = kankaku;
		skillHeroMutekiTime = 0;
	}

	public void skillHeroMutekiOffFunc()
	{
		skillHeroMuteki = false;
		skillHeroMutekiPlus = 0;
	}

	public void ReSetHeriOKTimes()
	{
		heroOkTimesNow = heroOkTimes + skillHeroMutekiPlus;
		mainC.mainGameUIC.setHeroTimes(heroTimes, heroOkTimesNow);
	}

	/// <summary>
	/// Shop fairies: for 100 s a fairy comes on the top floor every kankaku seconds, with 1 HP and
	/// the hero's attack times 6 plus 1000, as the shop text says.
	/// </summary>
	public void skillTibiYuusyaOnFunc(float kankaku)
	{
		dowahuParame.hp.set(1);
		dowahuParame.atk.set(heroParame.atk);
		dowahuParame.atk.kakeru(6);
		dowahuParame.atk.plu(1000);
		dowahuParame.speed = heroParame.speed;
		dowahuKankaku = kankaku;
		dowahuTime = dowahuTimeMax;
		dowahuSyoukanTime = 0;
	}
}
