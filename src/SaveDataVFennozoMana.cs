/*
 * Unity component that drives restoring, per-frame saving and resetting of the save data. Awake
 * restores each manager's data and flushes pending saves. Update waits for a one-second countdown
 * and for FirstLoad's firstInit2Init flag, then creates ItemFuncExtends once, and on every frame
 * calls UPD on the data holders. kyouseiDataReset clears per-dungeon progress, folding current
 * totals into cumulative ones, and schedules saves.
 */
using UnityEngine;

public class SaveDataVFennozoMana : MonoBehaviour
{
    public StaticMana staticMana;
    public DataVFennozo81Wrapper dataVFennozo81Wrapper;
    public KuesutoMana kuesutoMana;
    public AudioMana audioMana;
    public Save2Mana save2Mana;
    public MyManager myManager;
    public ParameMane parameMana;
    public SoldierSkillMana soldierSkillMana;
    public FirstLoad firstLoad;


     /// <summary>
     /// Counted down in Update; item setup waits until it reaches zero.
     /// </summary>
     float ItemFuncInitTimer = 1f;
     /// <summary>
     /// Set once item setup has run, which stops the countdown.
     /// </summary>
     public bool itemHikitugiInit = false;
     public KakeraParameMane kakeraParaMana;

    /// <summary>
    /// 初期化はここでする。
    /// awakeではデータの復元作業を行う。
    /// </summary>
    void Awake()
    {
        // Static instances are created first because the restore calls below reach them through
        // inst.
        InitInstMana.StaticInit();

        kuesutoMana.dataLoad_dataRefactoring();
        audioMana.dataLoad_dataRefactoring();

        parameMana.dataLoad_dataRefactoring();
        soldierSkillMana.dataLoad_dataRefactoring();
        DataVFennozo13.inst.dataLoad_dataRefactoring();

        //初期化順序のせいで、渡してません。事前に初期化してあるやつついで
        if (DataVFennozo81Wrapper.inst == null) {
            DataVFennozo81Wrapper.inst = dataVFennozo81Wrapper;
        }
        DataVFennozo81Wrapper.inst.dataLoad_dataRefactoring();

        DataVFennozo7.inst.FastSaveIFDelayTime();
        DataVFennozo13.inst.FastSaveIFDelayTime();
        DataVFennozo81.inst.FastSave_IFDelayTime();
    }

    void Update()
    {
        if (!itemHikitugiInit) {
            ItemFuncInitTimer -= Time.deltaTime;
            // Both the timer and firstInit2Init must hold; the timer keeps going below zero while
            // the flag is still false.
            if (ItemFuncInitTimer <= 0 && firstLoad.firstInit2Init)
            {
                ItemFuncInitTimer -= Time.deltaTime;
                // ItemFuncExtends has to exist before OutPutData.OutPut, which reads
                // ItemFuncExtends.inst.
                ItemFuncExtends.init();

                if (DebugMana.inst.isDebugOutPutPlayerData) {
                    Debug.Log("以下コメント解除で全データ出力");
                    Debug.Log("--------全データ出力:ここまでに引き継ぎに必要なデータを全部ださせる--------");
                    Debug.Log("----------変更があった(DlaySaveTimerがある)のは全部ここまでに保存させる----------");
                    Debug.Log("---------------------------------------OutPut1");
                    OutPutData.OutPut();
                    Debug.Log("---------------------------------------");
                }
                itemHikitugiInit = true;
            }
        }

        // These UPD calls run on every frame, both before and after item setup.
        DataVFennozo7.inst.UPD();
        DataVFennozo13.inst.UPD();
        DataVFennozo73.inst.UPD();
        DataVFennozo81.inst.UPD();
        if (DataVFennozoIranai.LoadOn) {
            DataVFennozoIranai.Inst.UPD();
        }
    }

    /// <summary>
    /// ゲーム継続にしなかったらリセットされて、そもそも最初からこれを通るので初期化で使う
    /// </summary>
    public void kyouseiDataReset()
    {
        // Coins restart from the floored value of getPara(36). The current-dungeon total is added
        // to the all-dungeon total before it is zeroed, so these three lines must stay in this
        // order.
        DataVFennozo7.inst.coinExp.set(System.Math.Floor(kakeraParaMana.getPara(36)));
        DataVFennozo7.inst.coinRuikeiSumExp.plu(DataVFennozo7.inst.coinRuikeiExp);
        DataVFennozo7.inst.coinRuikeiExp.set(0);

        // Play time follows the same order: add to the sum first, then zero.
        DataVFennozo81Wrapper.playTimeSum += DataVFennozo81Wrapper.playTime;
        DataVFennozo81Wrapper.playTime = 0;
        DataVFennozo81Wrapper.resetTimes++;
        DataVFennozo81Wrapper.gameResetVarInt = VerasionMana.currentVarInt;
        // heroSkillLV becomes 13 entries with only the first at 1; lvMy keeps its length but is
        // all zeros.
        DataVFennozo7.inst.heroSkillLV = new int[13];
        DataVFennozo7.inst.heroSkillLV[0] = 1;
        DataVFennozo7.inst.lvMy = new int[DataVFennozo7.inst.lvMy.Length];
        DataVFennozo7.inst.m5ob = new double[0];


        // Carries the best floor into the cross-dungeon record before the current best resets to
        // 1.
        if (DataVFennozo81Wrapper.bestFloor > DataVFennozo81Wrapper.bestFloorSum) {
            DataVFennozo81Wrapper.bestFloorSum = DataVFennozo81Wrapper.bestFloor;
        }
        DataVFennozo81Wrapper.bestFloor = 1;
        DataVFennozo81Wrapper.getItemBestFloor = 0;
        // gei 16 is added into 17, and 18 into 19, before the first of each pair is zeroed; e.g.
        // 16=40 and 17=100 give 17=140 and 16=0.
        DataVFennozo81Wrapper.inst.setGEI_NotSave(17, DataVFennozo81Wrapper.inst.getGEI(16) + DataVFennozo81Wrapper.inst.getGEI(17));
        DataVFennozo81Wrapper.inst.setGEI_NotSave(16, 0);

        DataVFennozo81Wrapper.inst.setGEI_NotSave(19, DataVFennozo81Wrapper.inst.getGEI(18) + DataVFennozo81Wrapper.inst.getGEI(19));
        DataVFennozo81Wrapper.inst.setGEI_NotSave(18, 0);

        // gei 9 to 13 are cleared through the _NotSave setter; the DelaySAVE calls at the end come
        // after.
        DataVFennozo81Wrapper.inst.setGEI_NotSave(9, 0);
        DataVFennozo81Wrapper.inst.setGEI_NotSave(10, 0);
        DataVFennozo81Wrapper.inst.setGEI_NotSave(11, 0);
        DataVFennozo81Wrapper.inst.setGEI_NotSave(12, 0);
        DataVFennozo81Wrapper.inst.setGEI_NotSave(13, 0);

        DataVFennozo81.inst.kidouBonusCoin.set(0);

        //ソウル休憩用
        //初期化する
        for (int a = 0; a < DataVFennozo73.inst.notGetItemData.Length; a++) {
            DataVFennozo73.inst.notGetItemData[a] = 0;
        }
        DataVFennozo81Wrapper.notGetItemTimes = 0;

        DataVFennozo7.inst.keO12[3] = 0;//現在のコイン勝ち負けチェックリセット
        // Replaced by a fresh array of 2405 zeros rather than cleared in place.
        DataVFennozo13.inst.enemyDropItemInfo = new int[2405];//配置した配列のリセット（途中まで初期化したんだよ。とちゃんと配置しておかないと普通にバグるからね）
        DataVFennozo7.inst.DelaySAVE(0.1f);
        DataVFennozo13.inst.DelaySAVE();
        DataVFennozo81.inst.DelaySAVE(0.3f);
    }
}
