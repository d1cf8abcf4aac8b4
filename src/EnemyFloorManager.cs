using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 敵とフロアのマネージャ。Builds the floors through FloorMana, keeps the enemy grid of every open
/// floor (spawn, respawn, seal), pays coins and drops for kills, and raises the best floor.
/// Floor numbers here are indices from 0; DataVFennozo81Wrapper.bestFloor is the count of floors
/// reached, so the top floor reached is bestFloor - 1.
/// </summary>
public class EnemyFloorManager : MonoBehaviour
{
    public MainGame mainC;
    public FloorMana floorMana;
    public KakeraParameMane kakeraParaMana;
    public AudioMana seC;

    /// <summary>敵のプレハブ</summary>
    public Enemy PEnemy;

    /// <summary>床の数。DataVFennozo13.enemyDropItemInfo と同じ長さ</summary>
    const int floorMax = 2405;
    /// <summary>1階の敵の数。階段に一番近い最後の1体がフロアボス</summary>
    const int enemyFloorTimes = 3;
    /// <summary>1階の高さ。FloorMana が床を128ずつ積む</summary>
    const float floorHigh = 128;
    /// <summary>入口側の最初の敵のx座標と敵の間隔</summary>
    const float enemyFirstX = 75, enemyKankaku = 75;
    /// <summary>全滅した階に敵が戻るまでの秒数</summary>
    const float saiSyutugenTime = 3;
    /// <summary>ワープ先の階の敵の登場アニメの速さ</summary>
    const float kousokuBaisoku = 3;
    const float takarabakoKakuritu = 0.03f;
    const double takarabakoCoinBairitu = 10;
    /// <summary>金の宝箱は100階から10階ごと</summary>
    const int goldItemFirstFloor = 99;

    /// <summary>床オブジェクト。FloorMana が作って入れる</summary>
    [HideInInspector] public GameObject[] floorA;
    /// <summary>床番号オブジェクト。FloorMana が作って入れる</summary>
    [HideInInspector] public GameObject[] floorNumA;

    /// <summary>これより下の階は封印中で敵がいない</summary>
    [HideInInspector] public int activeFloorMin = 0;
    /// <summary>開いている階の数。これ以上の階の床はスケール0で隠れている</summary>
    [HideInInspector] public int activeFloorMax = 1;

    /// <summary>階ごとの敵。配列は作り直さないので My が持ち続けてよい</summary>
    [HideInInspector] public Enemy[][] enemyObjC;
    /// <summary>フロアボスを倒した階。上限の階でも勇者が通れる</summary>
    [HideInInspector] public bool[] enemyFloorBossDeadOn;
    /// <summary>生きている敵がいる階。ManaCollider1 がスレッドで作る</summary>
    [HideInInspector] public bool[] floorOnEnemy;

    Transform enemyObjLayerTF;
    /// <summary>階が全滅してからの時間</summary>
    float[] floorNullTime;
    /// <summary>床が伸びて現れる途中の階</summary>
    List<int> floorOpenAnime = new List<int>();
    float collider3Time;

    /// <summary>gameStart 前に来た封印は値だけ覚えて、gameStart で反映する</summary>
    bool gameStartOK;
    /// <summary>スキル2 モンスター封印の階数</summary>
    int huinFloor;
    /// <summary>スキル12 モンスター自動封印: 最上階から何階下まで残すか。0で無し</summary>
    int autoHuin;

    float item50CoinBairitu = 1;
    bool skillOugonka;
    float skillOugonkaBairitu = 1;

    // ============================================================
    public void firstInit()
    {
        floorA = new GameObject[floorMax];
        floorNumA = new GameObject[floorMax];
        enemyObjC = new Enemy[floorMax][];
        for (int i = 0; i < floorMax; i++)
        {
            enemyObjC[i] = new Enemy[enemyFloorTimes];
        }
        enemyFloorBossDeadOn = new bool[floorMax];
        floorOnEnemy = new bool[floorMax];
        floorNullTime = new float[floorMax];

        int bestFloor = DataVFennozo81Wrapper.bestFloor;
        activeFloorMax = bestFloor;
        // Every floor below the top one reached was climbed through, so its boss fell once.
        for (int i = 0; i < bestFloor - 1 && i < My.zissouFloor_okFloor; i++)
        {
            enemyFloorBossDeadOn[i] = true;
        }
    }

    public void firstInit2()
    {
        floorMana.FirstInit2FromEneFloorMana();
        GameObject enemyObjLayer = new GameObject();
        enemyObjLayer.name = "enemyObj";
        enemyObjLayerTF = enemyObjLayer.transform;
        //到達した階の床はすぐに作る
        floorMana.SetFloorFast(activeFloorMax);
    }

    public void gameStart()
    {
        gameStartOK = true;
        applyActiveFloorMin();
        for (int f = activeFloorMin; f < activeFloorMax; f++)
        {
            spawnFloor(f, 1);
        }
        collider3Time = UpdateMana.TimeSUM;

        mainC.mainGameUIC.setBestFloor(DataVFennozo81Wrapper.bestFloor);
        mainC.mainGameUIC.setHuinTimes(activeFloorMin);
    }

    /// <summary>
    /// 新しいダンジョン。Every enemy goes, the floors above the first are hidden again, the best
    /// floor goes into the lifetime record and restarts at 1. The letters added to errorCheckStr169
    /// mark the steps for the reset report.
    /// </summary>
    public void gameReset()
    {
        MainParameMana mainParaMana = mainC.mainParaMana;
        mainParaMana.errorCheckStr169 += "g";
        for (int f = 0; f < activeFloorMax; f++)
        {
            Enemy[] enemyA = enemyObjC[f];
            for (int k = 0; k < enemyA.Length; k++)
            {
                if (enemyA[k] != null)
                {
                    // Removed without the kill report, so nothing is paid for them.
                    enemyA[k].deadAnimeStartFromDead();
                    Destroy(enemyA[k].gameObject);
                    enemyA[k] = null;
                }
            }
        }
        mainParaMana.errorCheckStr169 += "1";

        mainParaMana.errorCheckStr169 += "g";
        Array.Clear(enemyFloorBossDeadOn, 0, enemyFloorBossDeadOn.Length);
        Array.Clear(floorOnEnemy, 0, floorOnEnemy.Length);
        Array.Clear(floorNullTime, 0, floorNullTime.Length);
        mainParaMana.errorCheckStr169 += "2";

        //1階より上の床を隠す
        mainParaMana.errorCheckStr169 += "g";
        for (int f = 1; f < activeFloorMax; f++)
        {
            setFloorScaleY(f, 0);
        }
        mainParaMana.errorCheckStr169 += "3";

        //記録を通算に移してから戻す
        mainParaMana.errorCheckStr169 += "g";
        mainParaMana.errorCheckStr169 += "4";
        if (DataVFennozo81Wrapper.bestFloor > DataVFennozo81Wrapper.bestFloorSum)
        {
            DataVFennozo81Wrapper.bestFloorSum = DataVFennozo81Wrapper.bestFloor;
        }
        mainParaMana.errorCheckStr169 += "1";
        DataVFennozo81Wrapper.bestFloor = 1;
        mainParaMana.errorCheckStr169 += "2";
        DataVFennozo81Wrapper.getItemBestFloor = 0;
        mainParaMana.errorCheckStr169 += "3";
        // Kills (16) and spawns (18) of this dungeon go into the lifetime totals (17, 19).
        DataVFennozo81Wrapper.inst.setGEI_NotSave(17, DataVFennozo81Wrapper.inst.getGEI(16) + DataVFennozo81Wrapper.inst.getGEI(17));
        DataVFennozo81Wrapper.inst.setGEI_NotSave(16, 0);
        mainParaMana.errorCheckStr169 += "4";
        DataVFennozo81Wrapper.inst.setGEI_NotSave(19, DataVFennozo81Wrapper.inst.getGEI(18) + DataVFennozo81Wrapper.inst.getGEI(19));
        DataVFennozo81Wrapper.inst.setGEI_NotSave(18, 0);
        mainParaMana.errorCheckStr169 += "5";

        //宝箱の配置もやり直す
        DataVFennozo13.inst.enemyDropItemInfo = new int[floorMax];
        mainParaMana.errorCheckStr169 += "a";
        activeFloorMin = 0;
        mainParaMana.errorCheckStr169 += "b";
        activeFloorMax = 1;
        mainParaMana.errorCheckStr169 += "c";
        floorOpenAnime.Clear();
        mainParaMana.errorCheckStr169 += "d";
        collider3Time = UpdateMana.TimeSUM;
        mainParaMana.errorCheckStr169 += "e";
        DataVFennozo13.inst.DelaySAVE();
        mainParaMana.errorCheckStr169 += "f";

        spawnFloor(0, 1);
        mainParaMana.errorCheckStr169 += "6";
        mainC.mainGameUIC.setHuinTimes(activeFloorMin);
        mainParaMana.errorCheckStr169 += "7";
        DataVFennozo81.inst.DelaySAVE();
        mainParaMana.errorCheckStr169 += "8";
        mainParaMana.errorCheckStr169 += "g";
        mainParaMana.errorCheckStr169 += "5";
    }

    public void UPD()
    {
        if (!mainC.gameStartOn || mainC.pouse)
        {
            return;
        }
        //開いた階の床を下から伸ばす
        if (floorOpenAnime.Count != 0)
        {
            float dt = Time.deltaTime;
            for (int i = floorOpenAnime.Count - 1; i >= 0; i--)
            {
                int f = floorOpenAnime[i];
                // A floor FloorMana has not built yet is built already open.
                if (floorA[f] == null)
                {
                    floorOpenAnime.RemoveAt(i);
                    continue;
                }
                float y = floorA[f].transform.localScale.y + dt * 3;
                if (y >= 1)
                {
                    y = 1;
                    floorOpenAnime.RemoveAt(i);
                }
                setFloorScaleY(f, y);
            }
        }
    }

    /// <summary>Item 50 (coin pot) is the only item the coin formula reads.</summary>
    public void updateItem()
    {
        updateItem50_whenCrystalCh();
    }

    /// <summary>The coin pot gives crystals/10 percent, up to its own value, so it follows the crystals.</summary>
    public void updateItem50_whenCrystalCh()
    {
        item50CoinBairitu = 1 + kakeraParaMana.getPara48_49_50_tubo(50) * 0.01f;
    }

    // ============================================================
    public Enemy[] GetEnemyA(int floor)
    {
        return enemyObjC[floor];
    }

    /// <summary>床の上に立つy座標。その階と次の分の床を FloorMana に作らせる</summary>
    public float GetFloorY_EnemyOrMySetFloor(int floor)
    {
        floorMana.SetFloor(floor);
        return floor * floorHigh;
    }

    /// <summary>床の上に立つy座標だけ</summary>
    public float GetFloorY_EnemyOrMySetFloor_NotSetFloorData(int floor)
    {
        return floor * floorHigh;
    }

    /// <summary>その階で勇者が最初に出会う敵(0番)の場所</summary>
    public Vector3 getEnemyFirstPos(int floor)
    {
        return new Vector3(getEnemyX(floor, 0), floor * floorHigh, 0);
    }

    /// <summary>
    /// Enemies stand in a row from the entry side: even floors are walked right to left, so enemy 0
    /// is on the right (75, 0, -75); odd floors are mirrored.
    /// </summary>
    float getEnemyX(int floor, int enemyNum)
    {
        float x = enemyFirstX - enemyNum * enemyKankaku;
        if (floor % 2 == 1)
        {
            x = -x;
        }
        return x;
    }

    bool isBossFloor(int floor)
    {
        return (floor + 1) % 5 == 0;
    }

    bool isGoldFloor(int floor)
    {
        return floor >= goldItemFirstFloor && (floor + 1) % 10 == 0;
    }

    // ============================================================
    /// <summary>スキル2 モンスター封印: 下からf階の敵を消す</summary>
    public void activeFloorMinOn(int f)
    {
        huinFloor = f;
        applyActiveFloorMin();
    }

    /// <summary>スキル12 モンスター自動封印: 最上階からf階下までを残して封印する。0で無し</summary>
    public void activeFloorMinAutoSet(int f)
    {
        autoHuin = f;
        applyActiveFloorMin();
    }

    /// <summary>最上階が変わった時に自動封印を追いつかせる</summary>
    public void updateActiveFloorMinAutoSet()
    {
        applyActiveFloorMin();
    }

    /// <summary>
    /// The seal is the larger of the seal skill and the auto seal, and never below what is already
    /// sealed: a sealed floor stays sealed until the next dungeon. The top floor reached stays open.
    /// </summary>
    void applyActiveFloorMin()
    {
        if (!gameStartOK)
        {
            return;
        }
        int bestFloor = DataVFennozo81Wrapper.bestFloor;
        int min = huinFloor;
        if (autoHuin != 0 && bestFloor - autoHuin > min)
        {
            min = bestFloor - autoHuin;
        }
        if (min > bestFloor - 1)
        {
            min = bestFloor - 1;
        }
        if (min <= activeFloorMin)
        {
            return;
        }
        for (int f = activeFloorMin; f < min; f++)
        {
            Enemy[] enemyA = enemyObjC[f];
            for (int k = 0; k < enemyA.Length; k++)
            {
                Enemy e = enemyA[k];
                if (e == null)
                {
                    continue;
                }
                // A sealed enemy shrinks away unpaid; one already killed still finishes and pays.
                if (!e.dead)
                {
                    e.deadAnimeStartFromDead();
                }
                e.setEnebleTrue();
                enemyA[k] = null;
            }
        }
        activeFloorMin = min;
        mainC.mainGameUIC.setHuinTimes(activeFloorMin);
    }

    /// <summary>ワープで来た階は、いない敵をすぐ速く出す</summary>
    public void setKousokuActiveFloor(int f)
    {
        if (f < activeFloorMin || f >= activeFloorMax)
        {
            return;
        }
        spawnFloor(f, kousokuBaisoku);
    }

    /// <summary>
    /// A unit starts up the stairs of floor f. The floor counts as cleared, and the floor above
    /// opens if it is new: best floor up, floor shown, enemies out. Floors above
    /// My.zissouFloor_okFloor (the top of the tower) never open.
    /// </summary>
    public void myKaidanOn(int f)
    {
        if (f < My.zissouFloor_okFloor)
        {
            enemyFloorBossDeadOn[f] = true;
        }
        int next = f + 1;
        if (next < DataVFennozo81Wrapper.bestFloor || next > My.zissouFloor_okFloor)
        {
            return;
        }
        DataVFennozo81Wrapper.bestFloor = next + 1;
        activeFloorMax = next + 1;
        floorOpenAnime.Add(next);
        GetFloorY_EnemyOrMySetFloor(next + 1);
        if (next >= activeFloorMin)
        {
            spawnFloor(next, 1);
        }
        seC.touZouka();
        mainC.mainGameUIC.setBestFloor(DataVFennozo81Wrapper.bestFloor);
        DataVFennozo81.inst.DelaySAVE();
    }

    void setFloorScaleY(int f, float y)
    {
        if (floorA[f] == null)
        {
            return;
        }
        Vector3 v = floorA[f].transform.localScale;
        v.y = y;
        floorA[f].transform.localScale = v;
        floorNumA[f].transform.localScale = v;
    }

    // ============================================================
    /// <summary>その階の空いている所に敵を出す</summary>
    void spawnFloor(int f, float baisoku)
    {
        floorNullTime[f] = 0;
        // Red boxes are placed once per dungeon on each boss floor, kept in enemyDropItemInfo; 0
        // means not placed yet.
        if (isBossFloor(f) && DataVFennozo13.inst.enemyDropItemInfo[f] == 0)
        {
            DataVFennozo13.inst.enemyDropItemInfo[f] = (f >= 99 && Random.value < 0.25f) ? 2 : 1;
            DataVFennozo13.inst.DelaySAVE();
        }
        Enemy[] enemyA = enemyObjC[f];
        for (int k = 0; k < enemyA.Length; k++)
        {
            if (enemyA[k] == null)
            {
                enemyA[k] = makeEnemy(f, k, baisoku);
            }
        }
    }

    Enemy makeEnemy(int f, int enemyNum, float baisoku)
    {
        bool floorBoss = enemyNum == enemyFloorTimes - 1;
        bool takarabako = !floorBoss && !isBossFloor(f) && Random.value < takarabakoKakuritu;
        // hp = 5P and atk = 1.2P, times the enemy-number and boss-floor rates; a chest is weak.
        double p = getFloorPower(f) * getEnemyBairitu(f, enemyNum);
        double hp = p * 5, atk = p * 1.2;
        if (takarabako)
        {
            hp *= 0.4;
            atk *= 0.2;
        }
        // The boss of a floor not yet passed drops its red boxes, and a gold floor deeper than any
        // gold floor ever reached also drops a gold box.
        int getItemTimes = 0, getGoldItemTimes = 0;
        if (floorBoss && f > DataVFennozo81Wrapper.getItemBestFloor)
        {
            getItemTimes = DataVFennozo13.inst.enemyDropItemInfo[f];
        }
        if (floorBoss && isGoldFloor(f) && f > DataVFennozo81Wrapper.getGoldItemBestSumFloor)
        {
            getGoldItemTimes = 1;
        }

        Enemy e = Instantiate(PEnemy, enemyObjLayerTF);
        e.gameObject.SetActive(true);
        // setData reads the position for its hit zone, and the enemy rises 8 onto the floor.
        e.transform.position = new Vector3(getEnemyX(f, enemyNum), f * floorHigh - 8, 0);
        e.setData(f, enemyNum, floorBoss, hp, atk, baisoku, takarabako, getItemTimes, getGoldItemTimes);
        if (skillOugonka)
        {
            e.skillOugonkaOn();
        }
        DataVFennozo81Wrapper.inst.setGEI_Add_NotSave(18);
        return e;
    }

    /// <summary>
    /// The strength and the coins of floor f: P = (1 + 0.4f + 0.06f²) × 1.03^f, so 1 on the first
    /// floor, about 60 on floor 20, 12000 on floor 100 and 4e17 on floor 1000.
    /// </summary>
    double getFloorPower(int floor)
    {
        return (1 + floor * 0.4 + floor * floor * 0.06) * Math.Pow(1.03, floor);
    }

    /// <summary>Each enemy further in counts 25% more, and every fifth floor (the boss floors) 3 times.</summary>
    double getEnemyBairitu(int floor, int enemyNum)
    {
        double bairitu = 1 + enemyNum * 0.25;
        if (isBossFloor(floor))
        {
            bairitu *= 3;
        }
        return bairitu;
    }

    // ============================================================
    /// <summary>その階の0番の敵1体分の素のコイン。スキルの値段に使う</summary>
    public BigDoubleGALBETIA getCoin(int floor)
    {
        return getCoin(floor, 0, false, false, false, null);
    }

    public BigDoubleGALBETIA getCoin(int floor, int enemyNum, bool takarabako, bool itemSkillOn, bool kakutokuOn)
    {
        return getCoin(floor, enemyNum, takarabako, itemSkillOn, kakutokuOn, null);
    }

    /// <summary>
    /// Coins for one enemy: P(floor) × the enemy-number and boss-floor rates, × 10 for a chest,
    /// and with itemSkillOn × the coin pot (item 50) and × the golden rain skill while it runs,
    /// rounded down. kakutokuOn also adds them to the player's coins (a kill). The value goes into
    /// re when given, otherwise into a new object, and is returned.
    /// </summary>
    public BigDoubleGALBETIA getCoin(int floor, int enemyNum, bool takarabako, bool itemSkillOn, bool kakutokuOn, BigDoubleGALBETIA re)
    {
        if (re == null)
        {
            re = new BigDoubleGALBETIA(0);
        }
        re.set(getFloorPower(floor) * getEnemyBairitu(floor, enemyNum));
        if (takarabako)
        {
            re.kakeru(takarabakoCoinBairitu);
        }
        if (itemSkillOn)
        {
            re.kakeru(item50CoinBairitu * skillOugonkaBairitu);
        }
        re.floor();
        if (kakutokuOn)
        {
            mainC.mainParaMana.addCoinP(re);
        }
        return re;
    }

    /// <summary>この階より上で次に金の宝箱が出る階</summary>
    public int getEnemyDropGoldItemNextFloor(int floor)
    {
        if (floor < goldItemFirstFloor)
        {
            return goldItemFirstFloor;
        }
        return (floor + 1) / 10 * 10 + 9;
    }

    /// <summary>赤い宝箱を手に入れた一番深い階(通算)</summary>
    public void setBestDropGetFloor(int floor)
    {
        if (floor > DataVFennozo81Wrapper.inst.getGEI(15))
        {
            DataVFennozo81Wrapper.inst.setGEI_NotSave(15, floor);
        }
    }

    // ============================================================
    /// <summary>Enemy.DamageOn: an enemy fell and the unit that hit it goes on.</summary>
    public void deadEnemyAndNotDeadMy(int floor, int enemyNum)
    {
        if (enemyNum == enemyFloorTimes - 1 && floor < My.zissouFloor_okFloor)
        {
            enemyFloorBossDeadOn[floor] = true;
        }
    }

    /// <summary>
    /// A killed enemy's death animation is over. Its slot is freed; coins of a kill on screen were
    /// paid by getCoin in Enemy.DamageOn, so only an off-screen kill is paid here. A floor boss
    /// also drops the floor's red boxes and the gold box (see makeEnemy).
    /// </summary>
    public void deleteEnemy(int floor, int enemyNum, bool spriteROn, bool takarabako)
    {
        enemyObjC[floor][enemyNum] = null;
        if (!spriteROn)
        {
            getCoin(floor, enemyNum, takarabako, true, true);
        }
        DataVFennozo81Wrapper.inst.setGEI_Add_NotSave(16);

        if (enemyNum != enemyFloorTimes - 1)
        {
            return;
        }
        if (floor > DataVFennozo81Wrapper.getItemBestFloor)
        {
            int times = DataVFennozo13.inst.enemyDropItemInfo[floor];
            if (times > 0)
            {
                int[] floors = new int[times];
                for (int i = 0; i < times; i++)
                {
                    floors[i] = floor;
                }
                mainC.mainParaMana.setNotGetItem(floors, false, true);
            }
            DataVFennozo81Wrapper.getItemBestFloor = floor;
        }
        if (isGoldFloor(floor) && floor > DataVFennozo81Wrapper.getGoldItemBestSumFloor)
        {
            DataVFennozo81Wrapper.getGoldItemBestSumFloor = floor;
            mainC.mainParaMana.setNotGetGlodItem();
            DataVFennozo81.inst.DelaySAVE();
        }
    }

    // ============================================================
    /// <summary>スキル 金の雨: 敵のコインを bairitu 倍にし、敵を金色に光らせる</summary>
    public void skillOugonkaOnFunc(float bairitu)
    {
        skillOugonka = true;
        skillOugonkaBairitu = bairitu;
        for (int f = activeFloorMin; f < activeFloorMax; f++)
        {
            Enemy[] enemyA = enemyObjC[f];
            for (int k = 0; k < enemyA.Length; k++)
            {
                if (enemyA[k] != null && !enemyA[k].dead)
                {
                    enemyA[k].skillOugonkaOn();
                }
            }
        }
    }

    public void skillOugonkaOffFunc()
    {
        skillOugonka = false;
        skillOugonkaBairitu = 1;
        for (int f = activeFloorMin; f < activeFloorMax; f++)
        {
            Enemy[] enemyA = enemyObjC[f];
            for (int k = 0; k < enemyA.Length; k++)
            {
                if (enemyA[k] != null)
                {
                    enemyA[k].skillOugonkaOff();
                }
            }
        }
    }

    // ============================================================
    /// <summary>
    /// Runs on the collision thread (ThreedSyori): marks the open floors that have a live enemy.
    /// It only reads the grid, so it compares references without Unity's == on Object.
    /// </summary>
    public void ManaCollider1()
    {
        int min = activeFloorMin, max = activeFloorMax;
        for (int f = 0; f < max; f++)
        {
            bool on = false;
            if (f >= min)
            {
                Enemy[] enemyA = enemyObjC[f];
                for (int k = 0; k < enemyA.Length; k++)
                {
                    Enemy e = enemyA[k];
                    if (!object.ReferenceEquals(e, null) && !e.dead)
                    {
                        on = true;
                        break;
                    }
                }
            }
            floorOnEnemy[f] = on;
        }
    }

    /// <summary>
    /// Main thread, after each collision pass, with MyManager's units per floor. Enemies heal for
    /// the time since the last pass; enemies run their Update only on floors with units (an idle
    /// enemy elsewhere is switched off); a dying enemy always runs to finish. A floor left empty
    /// for saiSyutugenTime seconds gets its enemies back.
    /// </summary>
    public void ManaCollider3(int[] myFloorTiems)
    {
        float now = UpdateMana.TimeSUM;
        float keikaTime = now - collider3Time;
        collider3Time = now;

        for (int f = activeFloorMin; f < activeFloorMax; f++)
        {
            Enemy[] enemyA = enemyObjC[f];
            bool myOn = floorOnEnemy[f] && myFloorTiems[f] > 0;
            bool nullOn = true;
            for (int k = 0; k < enemyA.Length; k++)
            {
                Enemy e = enemyA[k];
                if (e == null)
                {
                    continue;
                }
                nullOn = false;
                if (e.dead)
                {
                    e.setEnebleTrue();
                    continue;
                }
                e.kaihukuTimeFunc(keikaTime);
                if (myOn)
                {
                    e.setEnebleTrue();
                }
                else
                {
                    e.setEnebleFlase();
                }
            }
            if (nullOn)
            {
                floorNullTime[f] += keikaTime;
                if (floorNullTime[f] > saiSyutugenTime)
                {
                    spawnFloor(f, 1);
                }
            }
        }
    }
}
