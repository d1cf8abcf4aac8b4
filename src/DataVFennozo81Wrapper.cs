/*
 * Gives the game typed access to save values packed into shared arrays on DataVFennozo81.inst:
 * pto15 (20 doubles), bfo25 (25 ints), gei (32 doubles) and sin50.a. Awake publishes the component
 * in inst, and every static property goes through it, so Awake must run before any property is
 * touched. dataLoad_dataRefactoring must then be called once to load the arrays, mark unsaved ones
 * with -1 and move older per-key saves into their slots in two stages counted by activeData.
 * Property setters and the NotSave methods change memory only, so persisting depends on a later
 * SAVE or DelaySAVE call.
 */
using UnityEngine;

public class DataVFennozo81Wrapper : MonoBehaviour
{
    public static DataVFennozo81Wrapper inst;
    /// <summary>
    /// Set partway through dataLoad_dataRefactoring; once true, later calls return at once, and
    /// while false the static getters log a warning before reading.
    /// </summary>
    private bool dataLoad_dataRefactoringOK = false;
    /// <summary>
    /// Its init runs only in the activeData 0 stage, while dataSyori runs at the end of each
    /// completed call.
    /// </summary>
    VerasionMana verasionMana = new VerasionMana();

    public void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// データチェック
    /// </summary>
    public void dataLoad_dataRefactoring()
    {
        // Guards loading, migration and the kidouTimes increment so they happen at most once per
        // instance of this component.
        if (dataLoad_dataRefactoringOK)
        {
            return;
        }

        // pto15 is reloaded unless it already holds the -1 marker in slot 0. A 0 in slot 0 after
        // loading means nothing was stored, so all 20 slots become -1, the value the migration
        // below tests for.
        if (DataVFennozo81.inst.pto15 == null ||
            DataVFennozo81.inst.pto15[0] != -1)
        {
            DataVFennozo81.inst.pto15 = ES2Load.LoadDoubleArray(20, "pto");
            if (DataVFennozo81.inst.pto15[0] == 0 && DataVFennozo81.inst.pto15[0] == 0)
            {
                for (int i = 0; i < 20; i++)
                {
                    DataVFennozo81.inst.pto15[i] = -1;
                }
                DataVFennozo81.inst.DelaySAVE();
            }
        }

        // Read only when bfo25 is absent; a 0 in slot 20 is taken as never saved, so all slots
        // become -1 and slot 0 takes the older bestFloor value, raised to at least 1.
        if (DataVFennozo81.inst.bfo25 == null)
        {
            DataVFennozo81.inst.bfo25 = ES2VarFennozo.LoadIntArray(25, "bestFloor");
            if (DataVFennozo81.inst.bfo25[20] == 0)
            {
                for (int i = 0; i < DataVFennozo81.inst.bfo25.Length; i++)
                {
                    DataVFennozo81.inst.bfo25[i] = -1;
                }
                DataVFennozo81.inst.bfo25[0] = ES2VarFennozo.LoadInt(1, "bestFloor");
                if (DataVFennozo81.inst.bfo25[0] < 1)
                {
                    DataVFennozo81.inst.bfo25[0] = 1;
                }
                DataVFennozo81.inst.DelaySAVE();
            }
        }

        // gei is reloaded while missing or while slot 0 is 0; if slot 0 is still 0 afterwards, all
        // 32 slots become -1.
        if (DataVFennozo81.inst.gei == null ||
            DataVFennozo81.inst.gei[0] == 0)
        {
            DataVFennozo81.inst.gei = ES2Load.LoadDoubleArray(32, "enmm");
            if (DataVFennozo81.inst.gei[0] == 0)
            {
                for (int i = 0; i < 32; i++)
                {
                    DataVFennozo81.inst.gei[i] = -1;
                }
                DataVFennozo81.inst.DelaySAVE();
            }
        }

        // Set before the migration, so a repeated call skips both stages even though activeData
        // changes below.
        dataLoad_dataRefactoringOK = true;

        //データ移動作業

        if (DataVFennozo81.inst.activeData == 0)
        {
            // Stage 0: each slot still at -1 is filled from its older key, loaded with a default
            // of 0, so slots that already hold data are never overwritten.
            if (DataVFennozo81.inst.gei[1] == -1)
            {
                DataVFennozo81.inst.gei[1] = PlayerIDMana.GetSaveCheckID();
            }

            int val = (int)getGEI(4);
            if (val == -1)
            {
                val = ES2Load.LoadInt(0, "useCrystal");
                inst.setGEI_NotSave(4, val);
            }

            int tmpFloor = (int)getGEI(6);
            if (tmpFloor == -1)
            {
                tmpFloor = ES2VarFennozo.LoadInt(1, "bestFloorSum");
                inst.setGEI_NotSave(6, tmpFloor);
            }

            // bestFloorSum keeps the larger of its value and bfo25[0]; a migrated 8 against a best
            // floor of 12 leaves 12 in gei slot 6.
            if (DataVFennozo81.inst.bfo25[0] > tmpFloor)
            {
                tmpFloor = DataVFennozo81.inst.bfo25[0];
                inst.setGEI_NotSave(6, tmpFloor);
            }

            if ((int)getGEI(5) == -1)
            {
                tmpFloor = ES2Load.LoadInt(0, "notBuyGetCrystal");
                inst.setGEI_NotSave(5, tmpFloor);
            }

            int val15 = (int)inst.getGEI(15);
            if (val15 == -1)
            {
                val15 = ES2Load.LoadInt(0, "bestDropGetFloor");
                inst.setGEI_NotSave(15, val15);
            }

            // Slot 16 alone decides whether slots 16 to 19 are filled; they take the first four
            // entries of the 30-entry eneD array, which are 0 where nothing was stored.
            if (inst.getGEI(16) == -1)
            {
                double[] tmpArray = ES2Load.LoadDoubleArray(30, "eneD");
                inst.setGEI_NotSave(16, tmpArray[0]);
                inst.setGEI_NotSave(17, tmpArray[1]);
                inst.setGEI_NotSave(18, tmpArray[2]);
                inst.setGEI_NotSave(19, tmpArray[3]);
            }

            if (DataVFennozo81.inst.bfo25[4] == -1)
            {
                DataVFennozo81.inst.bfo25[4] = ES2Load.LoadInt(0, "crystal");
            }
            if (DataVFennozo81.inst.bfo25[5] == -1)
            {
                DataVFennozo81.inst.bfo25[5] = ES2Load.LoadInt(0, "heroMakeSum");
            }

            if (DataVFennozo81.inst.bfo25[21] == -1)
            {
                DataVFennozo81.inst.bfo25[21] = PlayerIDMana.GetSaveCheckID();
            }


            // These properties live in pto15 slots 4 to 7, so the -1 tests depend on the marking
            // done above.
            if (playTime == -1)
            {
                playTime = ES2Load.LoadFloat(0, "playTime");
            }
            if (playTimeSum == -1)
            {
                playTimeSum = ES2Load.LoadFloat(0, "playTimeSum"); ;
            }


            if (kidouTimes == -1)
            {
                kidouTimes = ES2Load.LoadInt(0, "kidouTimes");
            }

            if (resetTimes == -1)
            {
                resetTimes = ES2Load.LoadInt(0, "resetTimes");
            }


            verasionMana.init();

            // Advancing to 1 and queuing a save lets the next call delete the older keys only
            // after their values were copied here.
            DataVFennozo81.inst.activeData++;
            DataVFennozo81.inst.DelaySAVE();
        }
        else if (DataVFennozo81.inst.activeData == 1)
        {
            // Stage 1 deletes the older keys; ES2Load.Delete does nothing while loading is
            // switched off or the key is absent.
            ES2Load.Delete("ccpem");
            ES2Load.Delete("piua");
            ES2Load.Delete("ccpeg");

            //データ移動確認修正した時は下を追記     
            ES2Load.Delete("bestDropGetFloor");
            ES2Load.Delete("crystal");
            ES2Load.Delete("heroMakeSum");
            ES2Load.Delete("playTime");
            ES2Load.Delete("playTimeSum");
            ES2Load.Delete("kidouTimes");
            ES2Load.Delete("resetTimes");
            ES2Load.Delete("adDougaTimes");
            ES2Load.Delete("adCloseDougaTimes");
            ES2Load.Delete("gameResetVarInt");

            // The myID key alone gates deletion of the whole my* group.
            if (ES2VarFennozo.fileCheck("myID"))
            {
                ES2VarFennozo.Delete("myID");
                ES2VarFennozo.Delete("myHP");
                ES2VarFennozo.Delete("myATK");
                ES2VarFennozo.Delete("myX");
                ES2VarFennozo.Delete("myY");
            }


            // After stage 1 activeData is 2 and neither stage runs again.
            DataVFennozo81.inst.activeData++;
            DataVFennozo81.inst.DelaySAVE();
        }

        // Runs on every first call, whether or not a stage ran; after stage 0 it increments the
        // value just copied from the older key.
        kidouTimes++;
        verasionMana.dataSyori();
    }

    /// <summary>
    /// Slots 0 and 1 hold the load marker and the save check ID, so asking for them prints a
    /// warning, yet the value is still returned.
    /// </summary>
    public double getGEI(int setnum)
    {
        if (setnum <= 1)
        {
            print("エラーgetGEI データチェック用 setnum: " + setnum);
        }
        if (DataVFennozo81.inst.gei == null)
        {
            Debug.LogError("エラー");
        }
        return DataVFennozo81.inst.gei[setnum];
    }

    /// <summary>
    /// Writes the slot and calls DelaySAVE; the NotSave variants below only write memory.
    /// </summary>
    public void setGEI_Save(int set, double num)
    {
        DataVFennozo81.inst.gei[set] = num;
        DataVFennozo81.inst.DelaySAVE();
    }

    public void setGEI_NotSave(int set, double num)
    {
        DataVFennozo81.inst.gei[set] = num;
    }
    /// <summary>
    /// Adds 1 to the double in slot set without saving.
    /// </summary>
    public void setGEI_Add_NotSave(int set)
    {
        DataVFennozo81.inst.gei[set]++;
    }

    /// <summary>
    /// Slot 0 is the -1 marker tested during loading, so reading it prints a warning.
    /// </summary>
    public double getPto15(int setnum)
    {
        if (setnum == 0)
        {
            print("エラーgetPto15 データチェック用 setnum: " + setnum);
        }
        return DataVFennozo81.inst.pto15[setnum];
    }
    /// <summary>
    /// Saves through SAVE, not the DelaySAVE used by setGEI_Save.
    /// </summary>
    public void setPto15Save(int set, double num)
    {
        DataVFennozo81.inst.pto15[set] = num;
        DataVFennozo81.inst.SAVE();
    }
    public void setPto15notSave(int set, double num)
    {
        DataVFennozo81.inst.pto15[set] = num;
    }

    /// <summary>
    /// sin50.a is neither loaded nor marked by dataLoad_dataRefactoring.
    /// </summary>
    public double GetSin50(int setnum)
    {
        return DataVFennozo81.inst.sin50.a[setnum];
    }
    public void SetSin50_Save(int set, double num)
    {
        DataVFennozo81.inst.sin50.a[set] = num;
        DataVFennozo81.inst.SAVE();
    }
    public void SetSin50_NotSave(int set, double num)
    {
        DataVFennozo81.inst.sin50.a[set] = num;
    }


    #region get/set gei
    /// <summary>
    /// Fixed slots: useCrystal is gei 4, notBuyGetCrystal 5, bestFloorSum 6. Getters still return
    /// the slot before loading, possibly -1; setters do not save.
    /// </summary>
    public static int useCrystal
    {
        get
        {
            if(!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return (int)inst.getGEI(04);
        }
        set
        {
            inst.setGEI_NotSave(04, value);
        }
    }

    public static int notBuyGetCrystal
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return (int)inst.getGEI(05);
        }
        set
        {
            inst.setGEI_NotSave(05, value);
        }
    }


    public static int bestFloorSum
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return (int)inst.getGEI(06);
        }
        set
        {
            inst.setGEI_NotSave(06, value);
        }
    }

    #endregion

    #region get/set bfo25
    /// <summary>
    /// bfo25 slots 0 to 9 back these properties; slots 4 and 5 are filled from older keys in stage
    /// 0.
    /// </summary>
    public static int bestFloor
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[0];
        }
        set
        {
            DataVFennozo81.inst.bfo25[0] = value;
        }
    }

    public static int getItemBestFloor
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[1];
        }
        set
        {
            DataVFennozo81.inst.bfo25[1] = value;
        }
    }

    public static int notGetItemTimes
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[2];
        }
        set
        {
            DataVFennozo81.inst.bfo25[2] = value;
        }
    }

    public static int itemLvSum
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[3];
        }
        set
        {
            DataVFennozo81.inst.bfo25[3] = value;
        }
    }

    public static int crystalBfo25
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[4];
        }
        set
        {

            DataVFennozo81.inst.bfo25[4] = value;
        }
    }

    public static int heroMakeSum
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[5];
        }
        set
        {
            DataVFennozo81.inst.bfo25[5] = value;
        }
    }

    public static int autoHuinNum
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[6];
        }
        set
        {
            DataVFennozo81.inst.bfo25[6] = value;
        }
    }

    public static int dougaGetMati
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[7];
        }
        set
        {
            DataVFennozo81.inst.bfo25[7] = value;
        }
    }

    public static int getGoldItemBestSumFloor
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[8];
        }
        set
        {
            DataVFennozo81.inst.bfo25[8] = value;
        }
    }

    public static int notUserGetGoldItemBestFloor
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return DataVFennozo81.inst.bfo25[9];
        }
        set
        {
            DataVFennozo81.inst.bfo25[9] = value;
        }
    }






    #endregion

    #region get/set
    /// <summary>
    /// pto15 slots 4, 5, 6, 7 and 10; getters narrow the stored double, the int casts dropping any
    /// fraction.
    /// </summary>
    public static float playTime
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return (float)DataVFennozo81.inst.pto15[04];
        }
        set
        {
            DataVFennozo81.inst.pto15[04] = value;
        }
    }

    public static float playTimeSum
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return (float)DataVFennozo81.inst.pto15[05];
        }
        set
        {
            DataVFennozo81.inst.pto15[05] = value;
        }
    }

    public static int kidouTimes
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return (int)DataVFennozo81.inst.pto15[6];
        }
        set
        {            
            DataVFennozo81.inst.pto15[6] = value;
        }
    }

    public static int resetTimes
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return (int)DataVFennozo81.inst.pto15[7];
        }
        set
        {            
            DataVFennozo81.inst.pto15[7] = value;
        }
    }


    public static int gameResetVarInt
    {
        get
        {
            if (!inst.dataLoad_dataRefactoringOK)
            {
                Debug.Log("未初期化");
            }
            return (int)DataVFennozo81.inst.pto15[10];
        }
        set
        {
            DataVFennozo81.inst.pto15[10] = value;
        }
    }
    #endregion
    #region 合算
    /// <summary>
    /// Higher of bfo25[0] and gei slot 6, e.g. 12 and 30 give 30.
    /// </summary>
    public static int bestFloorOrBestFloorSum
    {
        get
        {
            var n = bestFloor;
            if (bestFloorSum > n)
            {
                n = bestFloorSum;
            }
            return n;
        }
    }
    /// <summary>
    /// Sum of pto15 slots 4 and 5.
    /// </summary>
    public static float playTimePlusSum
    {
        get
        {
            return playTime + playTimeSum;
        }
    }
    #endregion

}
