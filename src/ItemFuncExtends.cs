/*
 * Keeps the per-item level array and the slot-ordered item ID list held by DataVFennozo73, plus a
 * small array of floors used for soul rest. A single instance is created through init. Its
 * constructor moves older save data forward by the stage in activeData, then runs check and
 * flushes pending saves. itemID lists IDs in the order they were first obtained, with -1 marking
 * the free slots after the used ones, while itemLV is indexed by the item ID itself. Every method
 * that changes data marks it for a delayed save.
 */
using UnityEngine;

/// <summary>
/// 新規で武器を作る流れ
/// 
/// 新しい武器を入手すると
/// 武器IDを入手するたびに、開いているほうに、開いた順で代入する。
/// </summary>
public class ItemFuncExtends
{
    /// <summary>
    /// Set by the constructor itself, so it is non-null as soon as construction starts; other
    /// classes read it directly.
    /// </summary>
    public static ItemFuncExtends inst = null;
    private ItemFuncExtends() {
        inst = this;

        // activeData acts as a migration stage: 0 runs the copy-in step and moves to 1, 1 removes
        // the old keys and moves to 2, and any other value skips both. Each construction advances
        // it at most one stage.
        if (DataVFennozo73.inst.activeData == 0)
        {
            // Copies from ItemDataVarChange only when all levels sum to zero, with -1 entries
            // ignored by sum, so levels already present are never overwritten.
            if (sum(DataVFennozo73.inst.itemLV) == 0)
            {
                ItemDataVarChange itemDataVarChange = new ItemDataVarChange();
                itemDataVarChange.galbetiaAwake();
                itemDataVarChange.hukugen();

                int[] itemIDAT = itemDataVarChange.getItemIDA();
                int[] itemLVAT = itemDataVarChange.getItemLVA();
                // The copy length is the shorter of the two arrays, so a longer source is cut off
                // and a shorter one leaves the tail unchanged.
                int count = DataVFennozo73.inst.itemLV.Length;
                if (count > itemLVAT.Length) {
                    count = itemLVAT.Length;
                }
                for (int a = 0; a < count; a++)
                {
                    DataVFennozo73.inst.itemLV[a] = itemLVAT[a];
                }
                // All ID slots are set to -1 first, so any slot past the copied ones reads as free
                // to itemLVUP and getItemIDTypeSum.
                for (int a = 0; a < DataVFennozo73.inst.itemID.Length; a++)
                {
                    DataVFennozo73.inst.itemID[a] = -1;
                }
                count = DataVFennozo73.inst.itemID.Length;
                if (count > itemIDAT.Length) {
                    count = itemIDAT.Length;
                }
                for (int a = 0; a < count; a++)
                {
                    DataVFennozo73.inst.itemID[a] = itemIDAT[a];
                }
            }

            // Loads the stored array only if the key exists and the in-memory array sums to zero;
            // LoadIntArray is asked for 150 entries.
            if (ES2Sousa.fileCheck("notGetItemData") && sum(DataVFennozo73.inst.notGetItemData) == 0) {
                DataVFennozo73.inst.notGetItemData = ES2VarFennozo.LoadIntArray(150, "notGetItemData");
            }

            DataVFennozo73.inst.activeData = 1;
            DataVFennozo73.inst.DelaySAVE();
        }
        else if (DataVFennozo73.inst.activeData == 1)
        {
            // Removes keys whose data stage 0 already copied over; the stage then becomes 2, so
            // this runs once.
            ES2VarFennozo.Delete("getItemID");
            ES2VarFennozo.Delete("getItemIDB");
            ES2VarFennozo.Delete("itemIDLV");
            ES2VarFennozo.Delete("itemIDLVB");

            ES2VarFennozo.Delete("P47");

            ES2VarFennozo.Delete("mCA");
            ES2VarFennozo.Delete("mPP");
            ES2VarFennozo.Delete("mPPB");
            ES2Sousa.Delete("notGetItemData");
            DataVFennozo73.inst.activeData = 2;
            DataVFennozo73.inst.DelaySAVE();
        }

        // check runs on every construction, whatever the stage, before the two saves below are
        // flushed.
        check();

        DataVFennozo73.inst.FastSaveIFDelayTime();
        DataVFennozo81.inst.FastSave_IFDelayTime();

    }

    /// <summary>
    /// Creates the singleton once; later calls do nothing while inst stays set, so the migration
    /// and check are not repeated.
    /// </summary>
    public static void init() {
        if (inst == null) {
            inst = new ItemFuncExtends();
        }
    }

    /// <summary>
    /// 引き継ぎ後にチェックする。
    /// 作れるものを作って数を減らすチェックと未獲得のアイテムをリセットする作業
    /// </summary>
    public void check() {

        // The double from slot 11 is truncated by the int cast, e.g. 3.9 becomes 3.
        double my3 = DataVFennozo81Wrapper.inst.getPto15(11);
        int fireSoadNum = (int)my3;
        MainGame mG = StaticMana.inst.kakeraParameMane.mainC;

        //ファイアーソードの数がアイテムLVを超えた分だけアイテムLVを上げる
        int itemLV = StaticMana.inst.kakeraParameMane.GetDataFromIID(46, false).lv;
        // The level-up call runs LVDif times; e.g. a count of 5 and a level of 2 give LVDif 3 and
        // three calls. A count at or below the level changes nothing.
        int LVDif = fireSoadNum - itemLV;
        if (LVDif > 0) {
            for (int a = 0; a < LVDif; a++) {
                StaticMana.inst.kakeraParameMane.LVUPITEM_GetItemFromItemID(46, false, true);
            }
            DataVFennozo73.inst.DelaySAVE();
        }

        //ソウル休憩用
        if (DataVFennozo81Wrapper.notGetItemTimes == -1) {
            // -1 means the count was never recorded, so it is seeded with the current number of
            // non-zero entries.
            DataVFennozo81Wrapper.notGetItemTimes =  getNotGetItemTimes();
            DataVFennozo81.inst.DelaySAVE(0.3f);
        }
        // A stored count that differs from the array clears every entry and resets the count to 0.
        // Right after seeding the two match, so this clears only on a later mismatch.
        if (DataVFennozo81Wrapper.notGetItemTimes != getNotGetItemTimes()) {
            int num = DataVFennozo73.inst.notGetItemData.Length;
            for (int a = 0; a < num; a++) {
                DataVFennozo73.inst.notGetItemData[a] = 0;
            }
            DataVFennozo73.inst.DelaySAVE();

            DataVFennozo81Wrapper.notGetItemTimes = 0;
            DataVFennozo81.inst.DelaySAVE(0.3f);
        }

        // -1 again marks an unset value; it is seeded from the current level sum and not updated
        // here afterwards.
        if (DataVFennozo81Wrapper.itemLvSum == -1) {
            DataVFennozo81Wrapper.itemLvSum = getItemLvSum();
            DataVFennozo81.inst.DelaySAVE(0.3f);
        }
    }

    /// <summary>
    /// Takes a slot position, not an item ID; a free slot returns -1.
    /// </summary>
    public int getItemID(int listContentID) {
        return DataVFennozo73.inst.itemID[listContentID];
    }

    public int getItemLV(int itemID)
    {
        return DataVFennozo73.inst.itemLV[itemID];
    }

    /// <summary>
    /// アイテムIDがあれば更新、なければ新規で作る
    /// </summary>
    public void itemLVUP(int itemID)
    {
        int[] m19 = DataVFennozo73.inst.itemID;
        int updateMode = 0;
        // Slots are scanned in order. A slot already holding itemID raises that item's level by
        // one, and the first -1 slot instead takes the ID with level 1. Used slots come before
        // free ones, so reaching a -1 means the ID is new. If every slot holds other IDs, only an
        // error is logged.
        for (int a = 0; a < m19.Length; a++)
        {
            if (m19[a] == itemID)
            {
                DataVFennozo73.inst.itemLV[itemID]++;
                DataVFennozo73.inst.DelaySAVE();
                updateMode = 1;
                break;
            }
            else if (m19[a] == -1)
            {
                DataVFennozo73.inst.itemID[a] = itemID;
                DataVFennozo73.inst.itemLV[itemID] = 1;
                DataVFennozo73.inst.DelaySAVE();
                updateMode = 2;
                break;
            }
        }
        if (updateMode == 0)
        {
            Debug.LogError("アイテムが更新されていない");
        }
    }

    /// <summary>
    /// 複数増やす場合はこれを使う
    /// </summary>
    public void addItemLV(int itemID, int addNum)
    {
        // Unlike itemLVUP, leaves itemID untouched; addNum is added as given, negative values
        // included.
        DataVFennozo73.inst.itemLV[itemID] += addNum;
        DataVFennozo73.inst.DelaySAVE();
    }

    /// <summary>
    /// ステ画面で使っている。
    /// 1:4,4:4,40:14,47:123,
    /// </summary>
    public string getItemStr()
    {
        // Builds "id:level" pairs for each non-zero level, comma-joined in ID order; e.g. levels
        // [0,4,0,2] give "1:4,3:2", and all zeros give an empty string.
        int[] itemLVT = DataVFennozo73.inst.itemLV;
        string itemStr = string.Empty;
        for (int a = 0; a < itemLVT.Length; a++)
        {
            if (itemLVT[a] != 0)
            {
                if (itemStr != string.Empty)
                {
                    itemStr += ",";
                }
                itemStr += a + ":" + itemLVT[a];
            }
        }
        return itemStr;
    }

    public int getItemLvSum()
    {
        // Only positive levels count; e.g. [3,-1,0,2] sums to 5.
        int LVSum = 0;
        int[] itemLVT = DataVFennozo73.inst.itemLV;
        for (int a = 0; a < itemLVT.Length; a++)
        {
            int itemLv = itemLVT[a];
            if (itemLv > 0)
            {
                LVSum += itemLVT[a];
            }
        }
        return LVSum;
    }

    public int getItemIDTypeSum()
    {
        // Slots fill in order, so the first -1 index equals the number of used slots. Returns the
        // length when no slot holds -1.
        int[] m19 = DataVFennozo73.inst.itemID;
        for (int a = 0;a < m19.Length;a ++ )
        {
            if (m19[a] == -1)
            {
                return a;
            }
        }
        return m19.Length;
    }

    /// <summary>
    /// -1はカウントしない
    /// </summary>
    public int sum(int[] t,int p = 0)
    {
        // Starts at index p and skips only -1, so other negatives are added; e.g. [2,-1,5] gives 7
        // with p 0 and 5 with p 2.
        int total = 0;
        for (int a = p; a < t.Length; a++) {
            if (t[a] != -1) {
                total += t[a];
            }
        }
        return total;
    }

    /// <summary>
    /// 0以外の数をカウントする
    /// </summary>
    public int getNotGetItemTimes() {
        int times = 0;
        int[] notGetItemData2 = DataVFennozo73.inst.notGetItemData;
        for (int a = 0; a < notGetItemData2.Length; a++) {
            if (notGetItemData2[a] != 0) {
                times++;
            }
        }
        return times;
    }

    /// <summary>
    /// ソウル休憩用
    /// 0以外の一番下の配列番号を取得する
    /// </summary>
    public int getFloor_And_Set0_NotGetItem() {
        // Scans from the end, clears the last non-zero entry and returns its value; -1 means every
        // entry is zero. Because setFloor_NotGetItem fills the first zero, this returns the floor
        // stored most recently while there are no gaps.
        int floor = 0;
        int[] notGetItemData2 = DataVFennozo73.inst.notGetItemData;
        for (int a = notGetItemData2.Length-1 ; a >= 0; a--) {
            if (notGetItemData2[a] != 0) {
                floor = DataVFennozo73.inst.notGetItemData[a];
                DataVFennozo73.inst.notGetItemData[a] = 0;
                DataVFennozo73.inst.DelaySAVE();
                return floor;
            }
        }
        return -1;
    }

    /// <summary>
    /// ソウル休憩用
    /// 最初の0の配列に階層を入れる
    /// </summary>
    public bool setFloor_NotGetItem(int floor) {
        // Writes to the first zero entry, so a floor of 0 would leave the entry looking empty;
        // returns false with nothing stored when every entry is non-zero.
        int[] notGetItemData2 = DataVFennozo73.inst.notGetItemData;
        for (int a = 0; a < notGetItemData2.Length ; a++) {
            if (notGetItemData2[a] == 0) {
                DataVFennozo73.inst.notGetItemData[a] = floor;
                DataVFennozo73.inst.DelaySAVE();
                return true;
            }
        }
        return false;
    }
}
