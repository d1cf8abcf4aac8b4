/*
 * Loads the saved list of item IDs and two saved level arrays, moves levels stored under older
 * layouts into the current one (where the level of item n sits at index 150+n), merges the second
 * level array into the first, and caps levels against per-item maximums. galbetiaAwake must run
 * first, because hukugen, getHasonTimes and the getters all read the getItemID and itemIDLV it
 * fills. hukugen can raise levels from two backup arrays, but only when five or more listed items
 * have level 0 and the play-time value exceeds 24. The getters hand out copies, the live level
 * array, or arrays read straight from storage.
 */
using UnityEngine;

public class ItemDataVarChange
{
    private const int itemCheck = 150;//ここまで装備できる。150=0~149
    private const int itemMax = 300;//300以降は残留データ

    [HideInInspector]
    public int[] getItemID;//これで該当するアイテムIDが引き出せる
    [HideInInspector]
    private int[] itemIDLV;

    /// <summary>
    /// The steps run in a fixed order: first the ID list is set up, then both level arrays are
    /// migrated (the 0..99 pass before the 100..149 pass), then levels are capped, merged and
    /// capped again.
    /// </summary>
    public void galbetiaAwake()//読み込み時
    {
        getItemID = ES2Load.LoadIntArray(itemCheck, "getItemID");
        // If every one of the 150 loaded IDs is 0, the data counts as new and the whole list
        // becomes -1. Otherwise ID 0 would be read as a real item in every slot.
        bool ItemDataSelect = true;
        for (int i = 0; i < itemCheck; i++)
        {
            if (0 != getItemID[i])
            {
                ItemDataSelect = false;
                break;
            }
        }
        if (ItemDataSelect == true)
        {
            //ここをここに残しておけば新規データでは必ず実行される
            for (int i = 0; i < itemCheck; i++)
            {
                getItemID[i] = -1;
            }
        }
        //superdayデータチェック
        itemIDLV = ES2Load.LoadIntArray(itemMax, "itemIDLV");
        // itemIDLVB is local. After its own migration it is used only as the source in the merge
        // below.
        int[] itemIDLVB = ES2Load.LoadIntArray(itemMax, "itemIDLVB");
        // First pass, for the older layout with levels at 0..99. Type 1 means something is in
        // 0..99 and nothing is in 100..299, so the block moves up by 150 to the current layout
        // (by 100, the second pass would cut it in two). Type 2 means both ranges hold data, so
        // only the old block is cleared.
        int itemCheckA = 100; int itemCheckType = 0;
        // The level array is classed as 0 when slots 0..99 are empty, 1 when only 0..99 hold data,
        // and 2 when 100..299 hold data as well.
        for (int i = 0; i < itemCheckA; i++)
        {
            if (0 != itemIDLV[i])
            {
                itemCheckType = 1;
                break;
            }
        }
        if (itemCheckType == 1)
        {
            for (int i = itemCheckA; i < itemMax; i++)
            {
                if (0 != itemIDLV[i])
                {
                    itemCheckType = 2;
                    break;
                }
            }
        }
        if (itemCheckType == 1)//0~99,100~149
        {
            for (int i = 0; i < itemCheckA; i++)
            {
                // Source 0..99 and target 150..249 don't overlap, so the copy order doesn't
                // matter.
                itemIDLV[itemCheck + i] = itemIDLV[i];//150-249
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        }
        else if (itemCheckType == 2)//superdayモードだった場合
        {
            for (int i = 0; i < itemCheckA; i++)
            {
                itemIDLV[i] = 0;//念のため
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        }
        //過去のものだけのバグ修正//superdayデータチェック
        int itemCheckB = 0;
        // Runs the same three-way check and move on itemIDLVB, so both arrays are in the same
        // layout before they are merged.
        for (int i = 0; i < itemCheckA; i++)
        {
            if (0 != itemIDLVB[i])
            {
                itemCheckB = 1;
                break;
            }
        }
        if (itemCheckB == 1)
        {
            for (int i = itemCheckA; i < itemMax; i++)
            {
                if (0 != itemIDLVB[i])
                {
                    itemCheckB = 2;
                    break;
                }
            }
        }
        if (itemCheckB == 1)//0~99,100~149
        {
            for (int i = 0; i < itemCheckA; i++)
            {
                itemIDLVB[itemCheck + i] = itemIDLVB[i];//150-249
                itemIDLVB[i] = 0;
            }
            ES2Load.Save(itemIDLVB, "itemIDLVB");
        }
        else if (itemCheckB == 2)//superdayモードだった場合
        {
            for (int i = 0; i < itemCheckA; i++)
            {
                itemIDLVB[i] = 0;//念のため
            }
            ES2Load.Save(itemIDLVB, "itemIDLVB");
        }


        //ここまで略奪と統合
        int itemCheckC = itemCheck; int itemCheckD = 50;
        int itemCheckE = 0;
        // Type 1 here means slots 100..149 hold data and 150..299 are empty.
        for (int i = itemCheckA; i < itemCheckC; i++)
        {
            if (0 != itemIDLV[i])
            {
                itemCheckE = 1;
                break;
            }
        }
        if (itemCheckE == 1)
        {
            for (int i = itemCheckC; i < itemMax; i++)
            {
                if (0 != itemIDLV[i])
                {
                    itemCheckE = 2;
                    break;
                }
            }
        }
        if (itemCheckE == 1)//0~99,100~149
        {
            for (int i = itemCheckA; i < itemCheckC; i++)
            {
                // The source 100..149 and the target 150..199 don't overlap, so the copy order
                // doesn't matter.
                itemIDLV[itemCheckD + i] = itemIDLV[i];//150-199
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        }
        else if (itemCheckE == 2)//superdayモードだった場合
        {
            // This loop starts at 0, so type 2 clears slots 0..149, while the first pass cleared
            // only 0..99.
            for (int i = 0; i < itemCheckC; i++)
            {
                itemIDLV[i] = 0;//念のため
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        }
        //過去のものだけのバグ修正//superdayデータチェック
        int itemCheckF = 0;
        for (int i = itemCheckA; i < itemCheckC; i++)
        {
            if (0 != itemIDLVB[i])
            {
                itemCheckF = 1;
                break;
            }
        }
        if (itemCheckF == 1)
        {
            for (int i = itemCheckC; i < itemMax; i++)
            {
                if (0 != itemIDLVB[i])
                {
                    itemCheckF = 2;
                    break;
                }
            }
        }
        if (itemCheckF == 1)//0~99,100~149
        {
            for (int i = itemCheckA; i < itemCheckC; i++)
            {
                itemIDLVB[itemCheckD + i] = itemIDLVB[i];//150-199
                itemIDLVB[i] = 0;
            }
            ES2Load.Save(itemIDLVB, "itemIDLVB");
        }
        else if (itemCheckF == 2)//superdayモードだった場合
        {
            for (int i = 0; i < itemCheckC; i++)
            {
                itemIDLVB[i] = 0;//念のため
            }
            ES2Load.Save(itemIDLVB, "itemIDLVB");
        }



        //ロリババア修正
        var itemData = StaticMana.inst.kakeraParameMane.itemDataMana.GetItemData_DO_A();


        for (int i = 0; i < itemData.Length; i++)
        {
            ItemData_DO itemDataDO = itemData[i];
            if (itemDataDO.max != 0)
            {
                // The first cap applies only to itemIDLV, before the merge.
                if (itemIDLV[i + itemCheck] > itemDataDO.max)
                {
                    itemIDLV[i + itemCheck] = itemDataDO.max;
                }
            }
        }

        // Each of the 300 slots keeps the larger of the two arrays' values.
        for (int i = 0; i < itemMax; i++)
        {
            if (itemIDLVB[i] > itemIDLV[i])
            {
                itemIDLV[i] = itemIDLVB[i];
            }
        }

        // After the merge the cap is max+2. With max 10, an itemIDLV value of 12 is cut to 10
        // above; if itemIDLVB holds 15, the merge gives 15 and this step cuts it to 12.
        for (int i = 0; i < itemData.Length; i++)
        {
            ItemData_DO itemDataDO = itemData[i];
            if (itemDataDO.max != 0)
            {
                int max20 = itemDataDO.max + 2;
                if (itemIDLV[i + itemCheck] > max20)
                {
                    itemIDLV[i + itemCheck] = max20;
                }
            }
        }

        Debug.Log("アイテムデータ変更処理完了");
    }
    /// <summary>
    /// Counts the listed items whose level is 0 and, past the thresholds below, raises levels from
    /// the P47 backup and then the mCA backup, only in memory. Each backup is used only if its
    /// header slots match the current player and state.
    /// </summary>
    public void hukugen()
    {
        int getItemIDA = getHasonTimes();
        if (getItemIDA >= 1)
        {
            Debug.Log("アイテム破損数:" + getItemIDA);
        }
        if (getItemIDA >= 5)
        {
            MainGame a = StaticMana.inst.kakeraParameMane.mainC;
            // Divides the play-time value by 60 twice, then compares the result against 24 below.
            float playTime = a.mainParaMana.getPlayTime() / 60 / 60;
            Debug.Log("プレイ時間:" + playTime);
            if (playTime > 24)
            {
                Debug.Log("保存しているアイテムLV合計:" + DataVFennozo81Wrapper.itemLvSum);
                int currentVarInt = a.mainParaMana.getCurrentVarInt();
                int getID = PlayerIDMana.GetSaveCheckID();
                // If getPto15(11) returns 0, restoring stops here.
                int c15 = (int)DataVFennozo81Wrapper.inst.getPto15(11);
                Debug.Log("ファイアーソードの数:" + c15);
                if (c15 == 0)
                {
                    return;//過去に取れるバグ修正する前はこれ出来なかった
                }
                bool chHanei = false;
                if (getItemIDA >= 5)
                {
                    Debug.Log("itemIDLV_P47で復元開始");
                    int[] itemIDLV2 = ES2Load.LoadIntArray(itemMax, "P47");
                    bool isItemA1 = false;

                    // A P47 value of 1 or more at index 5 ends the whole method, so the mCA pass
                    // is skipped too.
                    if (itemIDLV2[5] >= 1)
                    {
                        return;//地獄モードの痕跡があった場合は何もしない
                    }

                    // Any one of these three checks blocks the copy: slot 1 must equal the save
                    // ID, and slots 2 and 3 must not exceed currentVarInt.
                    if (itemIDLV2[1] != getID)//プレイヤーのIDが違ったら
                    {
                        isItemA1 = true;
                    }
                    // A mismatch at index 196 only writes an error to the log and does not block
                    // the copy.
                    if (itemIDLV2[196] != c15)//ファイアーソードのレベルが違ったら
                    {
                        Debug.LogError("ファイアーソードと同じじゃない");
                    }
                    if (itemIDLV2[2] > currentVarInt)//経験値とか装備したアイテム最終ダウンロード時間とイメージ
                    {
                        isItemA1 = true;
                    }
                    if (itemIDLV2[3] > currentVarInt)
                    {
                        isItemA1 = true;
                    }
                    if (isItemA1 == false)//以下に入っている経験値がカレントタイム以下であるときのみ
                    {
                        // Only slots 150..299 are copied, each one taken from the backup only when
                        // its value is higher.
                        for (int i = itemCheck; i < itemMax; i++)
                        {
                            if (itemIDLV2[i] > itemIDLV[i])
                            {
                                itemIDLV[i] = itemIDLV2[i];
                                chHanei = true;
                            }
                        }

                    }
                }

                // The count is taken again after the P47 copy, so the mCA pass runs only when five
                // or more zero levels remain.
                getItemIDA = getHasonTimes();
                if (getItemIDA >= 5)
                {
                    Debug.Log("itemIDLV_P47Sで復元開始");
                    int[] itemIDLV2 = ES2Load.LoadIntArray(itemMax, "mCA");
                    bool isItemA1 = false;

                    // mCA goes through the same header checks as P47, except for the index-5
                    // check.
                    if (itemIDLV2[1] != getID)//プレイヤーのIDが違ったら
                    {
                        isItemA1 = true;
                    }
                    if (itemIDLV2[196] != c15)//ファイアーソードのレベルが違ったら
                    {
                        Debug.LogError("ファイアーソードと同じじゃない");
                    }
                    if (itemIDLV2[2] > currentVarInt)//経験値とか装備したアイテム最終ダウンロード時間とイメージ
                    {
                        isItemA1 = true;
                    }
                    if (itemIDLV2[3] > currentVarInt)
                    {
                        isItemA1 = true;
                    }
                    if (isItemA1 == false)//以下に入っている経験値がカレントタイム以下であるときのみ
                    {
                        for (int i = itemCheck; i < itemMax; i++)
                        {
                            if (itemIDLV2[i] > itemIDLV[i])
                            {
                                itemIDLV[i] = itemIDLV2[i];
                                chHanei = true;
                            }
                        }
                    }
                }

                // When this runs, it caps every item at max, including any left at max+2 by
                // galbetiaAwake.
                if (chHanei)
                {
                    var itemData = StaticMana.inst.kakeraParameMane.itemDataMana.GetItemData_DO_A();

                    for (int i = 0; i < itemData.Length; i++)
                    {
                        ItemData_DO itemDataDO = itemData[i];
                        if (itemDataDO.max != 0)
                        {
                            if (itemIDLV[i + itemCheck] > itemDataDO.max)
                            {
                                itemIDLV[i + itemCheck] = itemDataDO.max;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks getItemID until the first -1 and counts the IDs whose level slot, 150+ID, is 0. With
    /// IDs 3, 7, -1, level[153]=0 and level[157]=4, the result is 1. IDs must lie in 0..149 to stay
    /// inside the 300-slot array.
    /// </summary>
    private int getHasonTimes()
    {
        int getHason = 0;
        for (int i = 0; i < itemCheck; i++)
        {
            int itemID = getItemID[i];
            if (itemID != -1)
            {
                int modeLVA = itemIDLV[itemID + itemCheck];
                if (modeLVA == 0)
                {
                    getHason = getHason + 1;
                }
            }
            else
            {
                break;
            }
        }
        return getHason;
    }

    public void galbetiaStart()
    {

    }

    /// <summary>
    /// Returns a new 150-entry copy of the ID list, so the caller's edits don't touch getItemID.
    /// </summary>
    public int[] getItemIDA()
    {
        int[] trrr = new int[itemCheck];
        for (int i = 0; i < itemCheck; i++)
        {
            trrr[i] = getItemID[i];
        }
        return trrr;
    }

    /// <summary>
    /// Returns a new 150-entry array whose entry n is the level of item n, taken from slots
    /// 150..299.
    /// </summary>
    public int[] getItemLVA()
    {
        int[] trrr = new int[itemCheck];
        for (int i = 0; i < itemCheck; i++)
        {
            trrr[i] = itemIDLV[i + itemCheck];
        }
        return trrr;
    }
    /// <summary>
    /// Returns the live array itself, not a copy, so any change the caller makes alters this
    /// object's level state.
    /// </summary>
    public int[] getItemLV_ALL_A()
    {
        return itemIDLV;
    }
    public int[] getItemLV_ALL_A2()
    {
        // This reads from storage, not from the in-memory arrays merged in galbetiaAwake.
        return ES2VarFennozoTest.LoadIntArray(itemMax, "itemIDLVB");
    }
    /// <summary>
    /// Reads the P47 backup that hukugen restores from, using ES2VarFennozoTest instead of ES2Load.
    /// </summary>
    public int[] getItemLV_ALL_A3()
    {
        return ES2VarFennozoTest.LoadIntArray(itemMax, "P47");
    }
    /// <summary>
    /// Reads the mCA backup, the second restore source in hukugen.
    /// </summary>
    public int[] getItemLV_ALL_A4()
    {
        return ES2VarFennozoTest.LoadIntArray(itemMax, "mCA");
    }

}
