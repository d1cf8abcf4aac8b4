/*
 * Builds a pick-one-of-three gold item window for chest levels 1 and 2. setStart rolls three
 * distinct item IDs by sampling floor-based drop tables at random offsets above the given floor.
 * Per-item BoxGold rules filter the rolls, and the rank table fills any slot still empty. For
 * level 2, an offer of id and count pairs is saved in DataVFennozoIranai, so the same choice
 * returns when the chest is reopened. buttonOn grants the chosen item, either advances the next
 * gold floor or clears the saved offer, and then closes through WindowUIMana.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GoldItemGetWindow : MonoBehaviour
{
    public KakeraParameMane kakeraParaMana;
    public WindowUIMana windowUIMana;
    public SkillTounokakeraGraMan skillTounokakeraGraMane;
    public Image windowImage;
    public Sprite windowSpriteLV1;
    public Sprite windowSpriteLV2;
    public TextMeshProUGUI ico1Num;
    public TextMeshProUGUI ico2Num;
    public TextMeshProUGUI ico3Num;
    public Image ico1;
    public Image ico2;
    public Image ico3;
    public ItemParame item1;
    public ItemParame item2;
    public ItemParame item3;

    public Text titleText;

    /// <summary>
    /// Set by setStart and read by buttonOn; only 1 and 2 have any effect.
    /// </summary>
    int BoxLV;
    /// <summary>
    /// Count granted per slot for level 2 chests; level 1 always grants 1.
    /// </summary>
    int[] itemTimes = new int[3];

    private void Start()
    {
        titleText.text = L.g("獲得するアイテムを選択し");
    }
    //floorはその時の階数
    public void setStart(int floor,int BoxLV)
    {
        this.BoxLV = BoxLV;
        // Any other level only hides the window; the rest of setStart still runs.
        if (BoxLV == 1 || BoxLV==2)  gameObject.SetActive(true);
        else gameObject.SetActive(false);

        // -1 marks an empty slot. SetItemID fills slots in order, so itemID[2] != -1 means all
        // three are set.
        int[] itemID = new int[3];
        for (int q = 0; q < itemID.Length; q++)
        {
            itemID[q] = -1;
        }

        //windowImageに背景を入れる処理
        if (BoxLV == 1)
        {
            windowImage.sprite = windowSpriteLV1;
            ico1.rectTransform.setLocalX(0);
            ico2.rectTransform.setLocalX(0);
            ico3.rectTransform.setLocalX(0);
        }
        else if (BoxLV == 2)
        {
            windowImage.sprite = windowSpriteLV2;
            ico1.rectTransform.setLocalX(-5);
            ico2.rectTransform.setLocalX(-5);
            ico3.rectTransform.setLocalX(-5);
        }

        if (BoxLV == 1)
        {
            //itemIDを３つ取得するやつ
            //+0->+20
            for (int t = 0; t < 20; t++)
            {
                //0階-》10階後ろの10階代金箱に反映するため10足す
                int adminFloor = t * 3 + Random.Range(0, 10 + t * 5);
                // Rounds the offset down to a multiple of 10. For example, t=4 gives 12 +
                // Random.Range(0,30), say 12+17=29, which becomes 20. Both the base and the random
                // span grow with t.
                adminFloor = adminFloor - (adminFloor % 10);
                ItemParame item = GetItemParameAndCheckOKItem_BoxLV1(floor+adminFloor);
                if (item == null) continue;
                if (IsEqualItemID(ref itemID, item.itemID)) continue;
                SetItemID(ref itemID, item.itemID);
                // Stops once the third slot is filled.
                if (itemID[2] != -1) break;
            }
            //+0->+30
            if (itemID[2] == -1)
            {
                // Second pass allows status-up items as well, with a wider 30-step range.
                for (int t = 0; t < 30; t++)
                {
                    int adminFloor = t * 3 + Random.Range(0, 10 + t * 5);
                    adminFloor = adminFloor - (adminFloor % 10);
                    ItemParame item = GetItemParameAndCheckOKItem_BoxLV1(floor + adminFloor,true);
                    if (item == null) continue;
                    if (IsEqualItemID(ref itemID, item.itemID)) continue;
                    SetItemID(ref itemID, item.itemID);
                    if (itemID[2] != -1) break;
                }
            }
        }
        else if (BoxLV == 2)
        {
            // Saved layout is [id0,count0,id1,count1,id2,count2], as written further down.
            int[] BoxLV2_1_dataDecode = DataVFennozoIranai.Inst.tempBoxGoldLV2Hozon;
            if (BoxLV2_1_dataDecode != null && BoxLV2_1_dataDecode.Length >= 1)
            {
                //UPが入っていれば削除
                bool isUP = false;
                for (int a = 0; a < itemID.Length; a++)
                {
                    if (BoxLV2_1_dataDecode[a * 2] >= 1)
                    {
                        int id = BoxLV2_1_dataDecode[a * 2];
                        // If any saved item is within 1 level of its max, the whole saved offer is
                        // thrown away and rolled again.
                        if (Tool_ItemMaxCheck(id, 1))
                        {
                            isUP = true;
                            break;
                        }
                    }
                }
                if (isUP)
                {
                    // Replaced with an empty array so the Length checks below treat the offer as
                    // absent.
                    DataVFennozoIranai.Inst.tempBoxGoldLV2Hozon = new int[0];
                    BoxLV2_1_dataDecode = DataVFennozoIranai.Inst.tempBoxGoldLV2Hozon;
                }
            }
            //保存されたものを代入する
            if (BoxLV2_1_dataDecode != null && BoxLV2_1_dataDecode.Length >= 1)
            {
                for (int q = 0; q < itemID.Length; q++)
                {
                    // Saved IDs below 1 leave their slot at -1 to be rolled.
                    if (BoxLV2_1_dataDecode[q * 2] >= 1)
                        itemID[q] = BoxLV2_1_dataDecode[q * 2];
                }
            }

            // Attempt counter; the loop gives up after 1000 tries.
            int q3 = 0;

            bool isHaveStatusUPItem = false;

            while (true)
            {
                int mae = q3;

                // Caps the offset growth. From step 20 on, the offset is 60 + Random.Range(0,110),
                // at most 169, which rounds to 160.
                if (mae > 20) mae = 20;

                q3++;
                if (q3 >= 1000) break;
                //0階-》10階後ろの10階代金箱に反映するため10足す
                int adminFloor = mae * 3 + Random.Range(0, 10 + mae * 5);
                adminFloor = adminFloor - (adminFloor % 10);
                // The attempt count loosens the filters: level 0 is allowed after 30 tries,
                // status-up items after 200, and the BoxGold2 check is dropped at 400.
                ItemParame item = GetItemParameAndCheckOKItem_BoxLV2(floor + adminFloor,q3, isHaveStatusUPItem);
                if (item == null) continue;
                if (IsEqualItemID(ref itemID, item.itemID)) continue;
                SetItemID(ref itemID, item.itemID);
                // After one status-up item is taken, more are refused until the 200th attempt.
                if (SutetaUPItem(item.itemID))
                {
                    isHaveStatusUPItem = true;
                }
                if (itemID[2] != -1) break;
            }
        }


        //最終的なIDが決まらなかった場合
        if (itemID[2] == -1)
        {
            //現在の階までのテーブルを取り出す
            int[] itemRankID = kakeraParaMana.getItemRankID();
            // Fallback walks the rank table in order and allows status-up items; level 0 is
            // passed, so the LV limit rule only rejects when BoxGold1_GetLV is negative.
            for (int y = itemRankID.Length, q = 0; q < y; q++)
            {
                int id = itemRankID[q];
                if (IsEqualItemID(ref itemID, id)) continue;
                if (IsOKItem_BoxLV1(true, id, 0))
                    SetItemID(ref itemID, id);

                if (itemID[2] != -1) break;
            }
        }

        if (BoxLV == 2)
        {
            //BoxLV2の初期化
            for (int t = 0; t < itemTimes.Length; t++)
            {
                // Cleared first, so counts from a previous chest cannot carry over.
                itemTimes[t] = 0;
            }
            int[] decode = DataVFennozoIranai.Inst.tempBoxGoldLV2Hozon;
            if (decode != null && decode.Length >= 1)
            {
                for (int t = 0; t < itemTimes.Length; t++)
                {
                    // A saved count is reused so the shown quantity stays the same on reopen.
                    if (decode[t * 2 + 1] >= 1) itemTimes[t] = decode[t * 2 + 1];
                }
            }
            for (int t = 0; t < itemTimes.Length; t++)
            {
                // Slots without a saved count roll one from the item's BoxGold2 range.
                if (itemTimes[t] == 0) itemTimes[t] = GetItemTimes(itemID[t]);
            }
            int l = 0;
            // Writes the final IDs and counts back and saves at once, so closing and reopening
            // shows the same offer.
            decode = new int[3 * 2];
            decode[l++] = itemID[0];
            decode[l++] = itemTimes[0];
            decode[l++] = itemID[1];
            decode[l++] = itemTimes[1];
            decode[l++] = itemID[2];
            decode[l++] = itemTimes[2];
            DataVFennozoIranai.Inst.tempBoxGoldLV2Hozon = decode;
            DataVFennozoIranai.Inst.SAVE();
        }

        //代入
        if (BoxLV == 1)
        {
            // Level 1 grants one of each, so no count is shown.
            ico1Num.text = string.Empty;
            ico2Num.text = string.Empty;
            ico3Num.text = string.Empty;
        }
        else if (BoxLV == 2)
        {
            ico1Num.text = "x" + itemTimes[0];
            ico2Num.text = "x" + itemTimes[1];
            ico3Num.text = "x" + itemTimes[2];
        }
        item1 = kakeraParaMana.GetDataFromIID(itemID[0],false);
        item2 = kakeraParaMana.GetDataFromIID(itemID[1], false);
        item3 = kakeraParaMana.GetDataFromIID(itemID[2], false);
        // The item IDs index the sprite array directly.
        ico1.sprite = skillTounokakeraGraMane.item[itemID[0]];
        ico2.sprite = skillTounokakeraGraMane.item[itemID[1]];
        ico3.sprite = skillTounokakeraGraMane.item[itemID[2]];

    }

    private bool IsEqualItemID(ref int[] itemID,int id)
    {
        for (int q = 0; q < itemID.Length; q++)
        {
            if (itemID[q] == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Fills the first empty slot; does nothing when all three are taken.
    /// </summary>
    private void SetItemID(ref int[] itemID, int id)
    {
        for (int q = 0; q < itemID.Length; q++)
        {
            if (itemID[q] == -1)
            {
                itemID[q] = id;
                break;
            }
        }
    }

    private ItemParame GetItemParameAndCheckOKItem_BoxLV1(int floor,bool isStatusUPItem=false)
    {
        //11階台とか31階代とかパッと9なので２倍の確率を下げるため５０％で下げる
        if (floor >= 130 && ((floor + 1) % 100 == 0))
        {
            // Floors ending in 99 from 199 upward drop to the 89 floor half the time. For example,
            // 299 becomes 289 on half the calls.
            if (Random.Range(0f, 1f) < 0.5f)
                floor -= 10;
        }
        ItemParame item = kakeraParaMana.LVUPITEM_GetItemFromFloorLevel(floor, false);
        // Returns null when the table's pick breaks a BoxGold1 rule, so callers just try again.
        if (IsOKItem_BoxLV1(isStatusUPItem,item.itemID,item.lv) == false)
            return null;
        return item;
    }
    /// <summary>
    /// Rejects items marked never-offer, items above BoxGold1_GetLV when that limit is set, and
    /// status-up items unless isStatusUPItem allows them.
    /// </summary>
    private bool IsOKItem_BoxLV1(bool isStatusUPItem,int id, int lv)
    {
        ItemData_DO data = kakeraParaMana.itemDataMana.GetItemData_DO(id);
        if (data.BoxGold1 == (int)ItemData_DO.BoxGold1Num.No被らない) return false;
        if (data.BoxGold1 == (int)ItemData_DO.BoxGold1Num.LV以上被らない && data.BoxGold1_GetLV != 0 && 
            lv > data.BoxGold1_GetLV) return false;
        if (!isStatusUPItem&&data.BoxGold1 == (int)ItemData_DO.BoxGold1Num.Status1個目出ないようにする) return false;

        return true;
    }



    private ItemParame GetItemParameAndCheckOKItem_BoxLV2(int floor,int sikouTimes,bool isHaveStatusUPItem)
    {
        // Status-up items are allowed until one is held; after 200 attempts they are always
        // allowed.
        bool isStatusUPItem = true;
        if (isHaveStatusUPItem) isStatusUPItem = false;
        //２００回超えたら取る確率がうんと上げる
        if (sikouTimes > 200) isStatusUPItem = true;
        ItemParame item = GetItemParameAndCheckOKItem_BoxLV1(floor, isStatusUPItem);
        if (item == null) return null;

        if (sikouTimes <= 30 && item.lv == 0) 
            return null;//最初の30回は0だと取らない
        // An item qualifies for level 2 only when BoxGold2_Min is not negative.
        if (sikouTimes < 400 && IsOKItem_BoxLV2(item.itemID) == false) 
            return null;//最初の400回は絞る

        return item;
    }

    /// <summary>
    /// True for items in the status-up category, which setStart limits to one per offer.
    /// </summary>
    private bool SutetaUPItem(int id)
    {
        ItemData_DO data = kakeraParaMana.itemDataMana.GetItemData_DO(id);
        if (data.BoxGold1 == (int)ItemData_DO.BoxGold1Num.Status1個目出ないようにする) return true;

        return false;
    }
    private bool IsOKItem_BoxLV2(int id)
    {
        ItemData_DO data = kakeraParaMana.itemDataMana.GetItemData_DO(id);
        if (data.BoxGold2_Min < 0) return false;
        return true;
    }

    private int GetItemTimes(int id)
    {
        ItemData_DO data = kakeraParaMana.itemDataMana.GetItemData_DO(id);
        if (data.BoxGold2_Min < 0) return 1;
        // The float overload of Random.Range is truncated by the cast. For example, Min 2 and Max
        // 5 give 2, 3 or 4, and 5 only at the exact max. Results are clamped to at least 1.
        int times = (int)Random.Range(data.BoxGold2_Min, data.BoxGold2_Max);
        if (times < 1) times = 1;

        //最大値を超えていないか確認
        if (Tool_ItemMaxCheck(id, times)) times = 1;

        return times;
    }
    /// <summary>
    /// A max of 0 means no cap. Otherwise this is true when the current level is at least max minus
    /// marginLV; for example, max 10 with margin 3 is true from level 7.
    /// </summary>
    private bool Tool_ItemMaxCheck(int itemID,int marginLV)
    {
        int max = kakeraParaMana.itemDataMana.GetItemData_DO(itemID).max;
        if (max != 0)
        {
            max -= marginLV;
            if (ItemFuncExtends.inst.getItemLV(itemID) >= max)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// selectID is 0 to 2. Any other value grants nothing but still clears the state and closes the
    /// window.
    /// </summary>
    public void buttonOn(int selectID)
    {
        if (BoxLV == 1)
        {
            if (selectID == 0) windowUIMana.mainParaMana.getGoldItem(item1.itemID, 1);
            else if (selectID == 1) windowUIMana.mainParaMana.getGoldItem(item2.itemID, 1);
            else if (selectID == 2) windowUIMana.mainParaMana.getGoldItem(item3.itemID, 1);
            item1 = item2 = item3 = null;
            //次に金アイテムが出る階を求める
            DataVFennozo81Wrapper.notUserGetGoldItemBestFloor = windowUIMana.mainParaMana.mainC.enemyFloorMana.getEnemyDropGoldItemNextFloor(DataVFennozo81Wrapper.notUserGetGoldItemBestFloor);
            DataVFennozo81.inst.SAVE();
        }
        else if (BoxLV == 2)
        {
            if (selectID == 0) windowUIMana.mainParaMana.getGoldItem(item1.itemID, itemTimes[0]);
            else if (selectID == 1) windowUIMana.mainParaMana.getGoldItem(item2.itemID, itemTimes[1]);
            else if (selectID == 2) windowUIMana.mainParaMana.getGoldItem(item3.itemID, itemTimes[2]);
            item1 = item2 = item3 = null;
            // Clears the saved offer so the next level 2 chest rolls a new one.
            DataVFennozoIranai.Inst.tempBoxGoldLV2Hozon = new int[0];
            DataVFennozoIranai.Inst.SAVE();
        }
        gameObject.SetActive(false);

        // Lets WindowUIMana finish the close for this chest level.
        windowUIMana.goldTakarabakoWindowClose(BoxLV);


    }


}
