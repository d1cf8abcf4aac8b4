/*
 * Tracks item levels for a Unity game and decides which item levels up when a floor is cleared. It
 * keeps a cache of ItemParame objects indexed by item ID and exposes values derived from each
 * item's current level. LVUPITEM_GetItemFromFloorLevel draws an item ID from a ranked list built
 * by getItemRankID, then passes it through a long chain of floor- and level-based rules that
 * usually swap it for item 1 or 2. LVUPITEM_GetItem raises the level through ItemFuncExtends and
 * then calls allItemUpdate, which pushes the change to the other managers in a fixed order.
 * GetDataFromIID rebuilds a cache entry whenever its stored level differs from the live level. The
 * static fireSorwdHenkinTimes counter is saved under its own key and lowers item 46's level in
 * every parameter lookup.
 */
using System;
using UnityEngine;

public class KakeraParameMane : MonoBehaviour {
    public MainGame mainC;
    /// <summary>
    /// Static, so it is shared by all instances and created lazily by GetItemGaibuPowerUPMana
    /// against StaticMana.inst.kakeraParameMane.
    /// </summary>
    static ItemGaibuPowerUPMana itemGaibuPowerUPMana = null;
    public MyManager myManaC;
    public EnemyFloorManager enemyFloorMane;
    public ItemDataMana itemDataMana;
    public ParameMane parameMana;
    /// <summary>
    /// Cache indexed by item ID and sized to the item count. Null entries are legal and are rebuilt
    /// on demand by GetDataFromIID.
    /// </summary>
    ItemParame[] lvItemParame;
    /// <summary>
    /// Static counter loaded from the "fsHeTi" save key when the cache is first allocated. It is
    /// subtracted from item 46's level in the getPara family, with a floor of 0.
    /// </summary>
    public static int fireSorwdHenkinTimes;
    /// <summary>
    /// Set through setCrystalValue. getPara48_49_50_tubo scales it by 0.1.
    /// </summary>
    int tCrystal = 0;
    /// <summary>
    /// Starts at -1. getItemRankID overwrites it with the count of capped items. The floor picker
    /// uses that count as the start offset into the sorted rank array, so capped items are never
    /// drawn.
    /// </summary>
    int tempLvmaxTimes = -1;

    /// <summary>
    /// Creates the shared instance on first use, so anything calling it before StaticMana.inst is
    /// ready gets its dependency at that moment.
    /// </summary>
    public static ItemGaibuPowerUPMana GetItemGaibuPowerUPMana() {
        if(itemGaibuPowerUPMana == null)
            itemGaibuPowerUPMana = new ItemGaibuPowerUPMana(StaticMana.inst.kakeraParameMane);
        return itemGaibuPowerUPMana;
    }

    /// <summary>
    /// Nulls every cached entry. The next GetDataFromIID for each ID then builds a fresh ItemParame
    /// and calls SetShopStrData again.
    /// </summary>
    public static void ChangeLang() {
        ItemParame[] items = StaticMana.inst.kakeraParameMane.lvItemParame;
        for(int i = 0; i < items.Length; i++)
            items[i] = null;
    }
    /// <summary>
    /// Allocates the cache on first call and reads the saved counter at the same moment. The
    /// counter is therefore loaded from storage once per cache allocation, not on every call.
    /// </summary>
    ItemParame[] getLvItemParame() {
        if(lvItemParame == null) {
            lvItemParame = new ItemParame[itemDataMana.GetItemTimes()];
            fireSorwdHenkinTimes = ES2Load.LoadInt(0, "fsHeTi");
        }
        return lvItemParame;
    }

    /// <summary>
    /// Stores and persists the new counter. It then refreshes item 46's shop text, if that entry is
    /// cached, so the display matches the adjusted level.
    /// </summary>
    public void fireSorwdHenkinFunc(int times) {
        fireSorwdHenkinTimes = times;
        ES2Load.Save<int>(fireSorwdHenkinTimes, "fsHeTi");

        if(lvItemParame != null && lvItemParame[46] != null)
            lvItemParame[46].SetShopStrData();
    }
    public void gameStart() {
        allItemUpdate();
    }

    /// <summary>
    /// Adds DataVFennozo81Wrapper.notGetItemTimes to the sum of all item levels to get the
    /// displayed total.
    /// </summary>
    public int getItemLv_nkoriItemSum_Hyouziyou() {
        int sum = ItemFuncExtends.inst.getItemLvSum();
        sum += DataVFennozo81Wrapper.notGetItemTimes;
        return sum;
    }

    /// <summary>
    /// Always levels the item up. It returns the refreshed ItemParame only when onGetData is true,
    /// otherwise null. With notAllItemUpdate set, the broadcast to the other managers is skipped
    /// and the caller must run allItemUpdate later.
    /// </summary>
    public ItemParame LVUPITEM_GetItemFromItemID(int itemID, bool onGetData = false, bool notAllItemUpdate = false) {
        LVUPITEM_GetItem(itemID, notAllItemUpdate);
        if(onGetData)
            return GetDataFromIID(itemID);
        return null;
    }

    /// <summary>
    /// Returns every item ID sorted ascending by computed drop weight. Capped items get weight -1
    /// and end up first, and their count goes into the tempLvmaxTimes field. Callers index from
    /// that offset to draw only uncapped items, so the low end of the range holds the lowest
    /// weights.
    /// </summary>
    public int[] getItemRankID() {
        int itemTimes = itemDataMana.GetItemTimes();
        int[] temparray = new int[itemTimes];
        float[] temparray2 = new float[itemTimes];

        float maxRank = 0f;
        int tempLvmaxTimes = 0;
        for(int id = 0; id < itemTimes; id++) {
            //レベルがMAXのやつはrandomでヒットすれば抽選させないように
            int itemLv = ItemFuncExtends.inst.getItemLV(id);
            ItemData_DO data = itemDataMana.GetItemData_DO(id);
            // A max of 0 means the item has no cap and is never treated as maxed here.
            if(data.max <= itemLv && data.max != 0) {
                temparray[id] = id;
                temparray2[id] = -1;
                tempLvmaxTimes++;
                continue;
            }
            //dropabirityを計算、複雑
            float droprank = data.droprank;

            float droprank2 = data.droprank2;
            // The weight grows linearly with level. Worked example: droprank 1, droprank2 0.2,
            // level 10 gives 1 + (0.5 + 0.5) × (1 + 0.2 × 0.5 × 10) = 1 + 1 × 2 = 3.
            droprank = droprank + (0.5f + droprank * 0.5f) * (1f + droprank2 * 0.5f * itemLv); //0.5fはlvの上昇でdropabi上昇するペースの調整、αの値

            if(droprank > maxRank)
                maxRank = droprank;
            temparray[id] = id;
            temparray2[id] = droprank;
        }
        //ソート
        for(int i = 0; i < itemTimes; i++) {
            for(int j = i; j < itemTimes; j++) {
                if(temparray2[i] > temparray2[j]) {
                    float aa = temparray2[j];
                    temparray2[j] = temparray2[i];
                    temparray2[i] = aa;

                    int bb = temparray[j];
                    temparray[j] = temparray[i];
                    temparray[i] = bb;
                }
            }
        }
        // Copies the local count into the field, which LVUPITEM_GetItemFromFloorLevel reads right
        // after calling this method.
        this.tempLvmaxTimes = tempLvmaxTimes;
        return temparray;
    }

    /// <summary>
    /// Picks the item to level up for a cleared floor and returns its ItemParame; the level is
    /// raised only when get is true. Early returns cover fixed milestone floors and low floors.
    /// Otherwise one ranked draw is made and then rewritten by ordered rule blocks. A later block
    /// sees the ID an earlier block produced, so reordering blocks changes the outcome.
    /// </summary>
    public ItemParame LVUPITEM_GetItemFromFloorLevel(int floor, bool get) {
        // On half of calls, the listed floors return a fixed ID if it is not capped. A capped ID
        // falls through to the normal pick.
        if(UnityEngine.Random.value < 0.5f) {
            if(floor == 349 || floor == 449 || floor == 549) {//平均350 400 500
                int id = 30; //haragetto
                if(floor == 449) {
                    if(UnityEngine.Random.value < 0.4f) {
                        id = 29; //katana
                    }
                }
                if(Tool_ItemMaxCheck(id)== false) {
                    if(get)
                        LVUPITEM_GetItem(id);
                    return GetDataFromIID(id);
                }
            }
            if(floor == 749||floor == 849) {//平均750 900
                int id = 32;
                if(floor == 849) {
                    if(UnityEngine.Random.value < 0.4f) {
                        id = 31;
                    }
                }
                if(Tool_ItemMaxCheck(id)== false) {
                    if(get)
                        LVUPITEM_GetItem(id);
                    return GetDataFromIID(id);
                }
            }
        }

        // On floors up to 29, item 44 is handed out while its level is still 0, unless it is
        // capped.
        if(floor <= 29) {//100先まで少し早くつよく
            int tsLV = GetDataFromIID(44).lv;
            if(tsLV == 0) {
                int id = 44;
                if(Tool_ItemMaxCheck(id)== false) {
                    if(get)
                        LVUPITEM_GetItem(id);
                    return GetDataFromIID(id);
                }
            }
        }
        // Floors up to 59 always return item 2 unless it is capped. The next block is therefore
        // reached on floors 60 to 79, or earlier if item 2 is maxed.
        if(floor <= 59) {
            int id = 2;
            if(Tool_ItemMaxCheck(id)== false) {
                if(get)
                    LVUPITEM_GetItem(id);
                return GetDataFromIID(id);
            }
        }
        // Outcome by reset count: 0 resets gives item 1; 1 to 4 resets gives item 2; 5 or more
        // gives item 1 with 30% chance and item 2 otherwise.
        if(floor <= 79) {
            int id = 1;
            if(DataVFennozo81Wrapper.resetTimes != 0)
                id = 2;
            if(DataVFennozo81Wrapper.resetTimes >= 5)
                if(UnityEngine.Random.value < 0.3f)
                    id = 1;
                else
                    id = 2;
            if(Tool_ItemMaxCheck(id)== false) {
                if(get)
                    LVUPITEM_GetItem(id);
                return GetDataFromIID(id);
            }
        }


        int dataItemTimes = itemDataMana.GetItemTimes();

        // Above floor 349 there is a small chance to treat the floor as 999 for the rest of this
        // pick. That raises para and clears most of the floor thresholds below. Floors above 549
        // get a 0.75% roll first, then a 0.6% roll.
        if(floor > 549 && UnityEngine.Random.value < 0.0075f) {
            floor = 999;
        } else if(floor > 349 && UnityEngine.Random.value < 0.006f) {
            floor = 999;
        }



        int[] itemRankID = getItemRankID(); //id
        if(tempLvmaxTimes == -1)
            Debug.Log("error");
        int lvmaxTimes = tempLvmaxTimes;

        // Worked example for floor 500: para = 0.4 plus up to 0.05, so 0.40 to 0.45. The cap at
        // 0.9 is reached from floor 1125.
        float para = floor * 0.0008f + UnityEngine.Random.Range(0f, 0.05f);
        if(para > 0.9f) para = 0.9f;

        // Draws from the uncapped range, starting at offset lvmaxTimes, reaching at most a para
        // fraction of it. Example: 60 items, 10 capped, para 0.45 gives indexes 10 to 32. Because
        // para is at most 0.9, the top of the ranking is never reached.
        int itemID = itemRankID[lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range(0f, para))];

        // Item 36 is swapped for item 2 while the reset count is 0.
        if(itemID == 36 && DataVFennozo81Wrapper.resetTimes == 0) {//SPはん抜け
            itemID = 2;
        }

        // When item 1 or 2 is at level 400 or more, there is a 75% roll to redirect to item 36.
        // The redirect happens only if item 36's level is at most 65% of that level. Example:
        // level 400 gives a limit of 260.
        if(itemID == 1 || itemID == 2) {
            int itemLv = GetDataFromIID(itemID).lv;
            if(itemLv >= 400 && UnityEngine.Random.value <= 0.75f) {

                int itemCLv = GetDataFromIID(36).lv; //CP
                if(itemCLv <= itemLv * 0.65f)
                    itemID = 36;//CPもあげようぜ
            }
        }

        // While item 39 is at level 0, there is an 85% chance to force it on floors above a random
        // limit of 145 to 253. The inner integer Range(10, 110) excludes 110, so the outer
        // Range(0, n) tops out at 108.
        int cpLV = GetDataFromIID(39).lv;
        if(cpLV == 0 && UnityEngine.Random.value < 0.85f && floor > 145 + UnityEngine.Random.Range(0, UnityEngine.Random.Range(10, 110))) {
            itemID = 39;
        }





        // Adds 50, 100 or 150 to the local floor with chances of 4.5%, 2.5% and 0.5%. The result
        // only affects the threshold checks below, because para and the first draw are already
        // fixed.
        float ceilProfit = UnityEngine.Random.value;
        if(ceilProfit <= 0.045f) {
            floor += 50;
        } else if(ceilProfit <= 0.07) {
            floor += 100;
        } else if(ceilProfit <= 0.075) {
            floor += 150;
        }

        //BOSSアイテム強制除去
        bool isRebos = UnityEngine.Random.value > 0.164f;
        bool b5 = (floor + 1) % 100 != 0;
        bool b2 = (floor + 1) % 50 != 0;
        bool b3 = !b2;

        if(itemID == 26) {//ASテネリフェ、黒ちゃんequip時間、cpLv40
            int itemLv = GetDataFromIID(itemID).lv;
            if(isRebos || b5 || (itemLv <= 0 && floor < 500) || (itemLv <= 1 && floor < 1100) || (itemLv >= 2 && (floor < 1500 || UnityEngine.Random.value > (0.5f + floor * 0.0001f)))) {
                // Redraws with 94% of the range. If item 26 comes up again, it falls back to item
                // 2 instead of looping.
                itemID = itemRankID[lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range(0f, para * 0.94f))];
                if(itemID == 26)
                    itemID = 2;
            }
        } else if(itemID == 36) {//SPダガーcp24
            if((b3 && UnityEngine.Random.value < 0.2f) || floor > 500) {
                itemID = itemRankID[lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range(0f, para * 0.94f))];
            }
        }

        if(itemID == 47) {//BP14 cp40
            // Item 47 depends on item 25's level. At item 25 level 2 or below, it is always
            // redrawn from 70% of the range.
            int bpLv = GetDataFromIID(25).lv;
            if(bpLv <= 2) {
                itemID = itemRankID[lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range(0f, para * 0.7f))];
                if(itemID == 47)
                    itemID = 2;
            } else {
                int itemLv = GetDataFromIID(itemID).lv;
                // Worked example: item 25 at level 3 and own level 10 gives a limit of 110 + 70 -
                // 15 = 165. Below that floor, the item is redrawn with 96.5% chance.
                if(b2 || (floor < 110 + 7 * itemLv - bpLv * 5 && UnityEngine.Random.value < (0.98f - bpLv * 0.005f))) {
                    itemID = itemRankID[lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range(0f, para * 0.7f))];
                    if(itemID == 47)
                        itemID = 2;
                }
                // These checks are independent, not else-if. Each one that passes sets item 2, so
                // the total chance of replacement grows with every threshold crossed.
                if(itemLv >= 10000 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                }
                if(itemLv >= 20000 && UnityEngine.Random.value < 0.2f) {
                    itemID = 2;
                }
                if(itemLv >= 30000 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                }
                if(itemLv >= 40000 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                }
            }

        }

        // Item 56 needs item 47 at level 500 or more, and at 500 times its own level or more.
        // Example: own level 2 needs item 47 at 1000. Floors under 200 always fall back to item 2.
        if(itemID == 56) {//DP cp30 BP14

            int itemLv = GetDataFromIID(itemID).lv;
            int bpLv = GetDataFromIID(47).lv;
            if(bpLv < 500) itemID = 2;
            if(bpLv < itemLv * 500) itemID = 2;

            if((b2 && UnityEngine.Random.value < 0.3f) || floor < 200) itemID = 2;
        }

        // The following else-if chain handles one ID at most. An ID rewritten to 1 or 2 is not
        // rechecked by later branches of this chain.
        if(itemID == 4) {//38いち、鍵束
            int itemLv = GetDataFromIID(itemID).lv;
            // From level 10, item 4 is only kept outside isRebos on floors whose next number is a
            // multiple of 50 and that reach 150 + 40 × level.
            if(itemLv > 9) {
                if(isRebos || b2 || floor < 150 + 40 * itemLv) itemID = 2;
            }
        } else if(itemID == 3){
            int itemLv = GetDataFromIID(itemID).lv; //9~11
            // Separate rolls that each turn item 3 into item 1, so replacement gets more likely as
            // the level passes 15, 21, 24 and 27.
            if(itemLv >= 15 && UnityEngine.Random.value < 0.5f) {
                itemID = 1;
            }


            if(itemLv >= 21 && UnityEngine.Random.value < 0.4f) {
                itemID = 1;
            }
            if(itemLv >= 24 && UnityEngine.Random.value < 0.7f) {
                itemID = 1;
            }
            if(itemLv >= 27 && UnityEngine.Random.value < 0.6f) {
                itemID = 1;
            }
        } else if(itemID == 6) {
            int itemLv = GetDataFromIID(itemID).lv; //20,21,22
            if(itemLv > 20) {
                if(isRebos || b2 || floor < 300) {
                    itemID = 1;
                }
            }
            if(itemLv >= 15 && UnityEngine.Random.value < 0.5f) {
                itemID = 1;
            }
            if(itemLv >= 18 && UnityEngine.Random.value < 0.5f) {
                itemID = 1;
            }
            if(itemLv >= 22 && UnityEngine.Random.value < 0.5f) {
                itemID = 1;
            }
        } else if(itemID == 55) {//ATKけん、CP40
            int itemLv = GetDataFromIID(itemID).lv; //15,15,17
            if(itemLv >= 2 && UnityEngine.Random.value < 0.3f) {
                itemID = 1;
            }
            if(itemLv >= 4 && UnityEngine.Random.value < 0.7f) {
                itemID = 1;
            }
            if(itemLv >= 5 && UnityEngine.Random.value < 0.9f) {
                itemID = 1;
            }
            if(itemLv >= 7 && UnityEngine.Random.value < 0.9f) {
                itemID = 1;
            }
            // Item 55 always becomes item 1 on floors whose next number is not a multiple of 50.
            // Hosei1OR2 then rerolls that into item 2 with 75% chance.
            if(b2)
                itemID = 1;

            itemID = Hosei1OR2(itemID);
        } else if(itemID == 34 || itemID == 35) { //TOP BOSS cp80
            int itemLv = GetDataFromIID(itemID).lv;
            // Floor limit worked example for items 34/35: level 2 needs floor 540. Below the
            // limit, or on an isRebos or b2 roll, the pick becomes item 2.
            if(isRebos || b2 || ((itemLv <= 0 && floor < 350) || (itemLv >= 1 && floor < (460 + itemLv * 40)))) {
                itemID = 2;
            } else if(itemLv >= 2 && UnityEngine.Random.value < (0.3f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 3 && UnityEngine.Random.value < (0.4f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 5 && UnityEngine.Random.value < (0.5f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 10 && UnityEngine.Random.value < (0.5f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 20 && UnityEngine.Random.value < (0.5f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 45 && UnityEngine.Random.value < (0.5f - floor * 0.00005f)) {
                itemID = 2;
            } else if(floor < 900) {// item 1 priority
                if(itemLv >= 48 && UnityEngine.Random.value < 0.4f) {
                    itemID = 2;
                } else if(itemLv >= 58 && UnityEngine.Random.value < 0.4f) {
                    itemID = 2;
                } else if(itemLv >= 68 && UnityEngine.Random.value < 0.4f) {
                    itemID = 2;
                }

            } else if(floor < 1100) {
                if(itemLv >= 48 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                } else if(itemLv >= 58 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                } else if(itemLv >= 68 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                }
            }
        }
        //TENE PHBO cp90
        else if(itemID == 37 || itemID == 38) {
            int itemLv = GetDataFromIID(itemID).lv;
            // itemID - 3 maps 37 to 34 and 38 to 35. Either of these stays blocked while its
            // partner is still at level 0.
            int itemLv2 = GetDataFromIID(itemID - 3).lv;
            if(itemLv2 == 0 || isRebos || b2 || ((itemLv <= 0 && floor < 500) || (itemLv >= 1 && floor < (620 + itemLv * 46)))) {
                itemID = 2;
            } else if(itemLv >= 2 && UnityEngine.Random.value < (0.4f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 3 && UnityEngine.Random.value < (0.5f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 5 && UnityEngine.Random.value < (0.7f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 10 && UnityEngine.Random.value < (0.5f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 20 && UnityEngine.Random.value < (0.5f - floor * 0.00005f)) {
                itemID = 2;
            } else if(itemLv >= 20 && UnityEngine.Random.value < 0.5f) {//TENE1priority
                itemID = 1;
            } else if(itemLv >= 25 && UnityEngine.Random.value < 0.25f) {
                itemID = 1;
            } else if(itemLv >= 28 && UnityEngine.Random.value < 0.25f) {
                itemID = 1;
            } else if(floor < 1400) {
                if(itemLv >= 22 && UnityEngine.Random.value < 0.4f) {
                    itemID = 2;
                } else if(itemLv >= 24 && UnityEngine.Random.value < 0.4f) {
                    itemID = 2;
                } else if(itemLv >= 26 && UnityEngine.Random.value < 0.4f) {
                    itemID = 2;
                }
            } else if(floor < 1600) {
                if(itemLv >= 22 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                } else if(itemLv >= 24 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                } else if(itemLv >= 26 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                }
            }
        } else if(itemID == 23) {
            //PP  cp70
            int itemLv = GetDataFromIID(itemID).lv;
            // Floor limit worked example for item 23: level 6 gives 350 + 210 + 100 = 660.
            if(isRebos || b2 || ((itemLv <= 0 && floor < 250) || (itemLv == 1 && floor < 300) || (itemLv >= 2 && floor < (350 + itemLv * 35 + (itemLv >= 6 ? 100 : 0))))) {
                itemID = 2;
            } else if(itemLv >= 91 && UnityEngine.Random.value < 0.8f) {//PP1priority
                itemID = 2;
            } else if(itemLv >= 20 && UnityEngine.Random.value > 0.1f + floor * 0.00006f) {
                itemID = 2;
            } else if(itemLv >= 16 && UnityEngine.Random.value > 0.2f + floor * 0.00008f) {
                itemID = 2;
            } else if(itemLv >= 12 && UnityEngine.Random.value > 0.3f + floor * 0.0001f) {
                itemID = 2;
            } else if(itemLv >= 8 && UnityEngine.Random.value > 0.5f + floor * 0.0001f) {
                itemID = 2;
            } else if(itemLv >= 5 && UnityEngine.Random.value > 0.8f + floor * 0.0001f) {
                itemID = 2;
            } else if(floor < 1000) {
                if(itemLv >= 20 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                } else if(itemLv >= 40 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                } else if(itemLv >= 60 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                } else if(itemLv >= 80 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                }
            }
        } else if(itemID == 25) { //BP cp40,cp42
            int itemLv = GetDataFromIID(itemID).lv;
            // The limit grows roughly quadratically. Worked example: level 9 gives 110 + 810 + 486
            // + 150 + 130.5 = 1686.5.
            if(isRebos || b2 || floor < (110 + 90 * itemLv + itemLv * itemLv * 6 + (itemLv >= 7 ? 150 : 0) + (itemLv >= 9 ? (90f + itemLv * itemLv * 0.5f) : 0))) {
                itemID = 2;
            } else {
                if(itemLv >= 9 && UnityEngine.Random.value < 0.5f) {
                    itemID = 2;
                }
            }
        } else if(itemID == 21 || itemID == 22) {//TSS,HB  cp50
            int itemLv = GetDataFromIID(itemID).lv;
            // Worked example: level 10 gives 101 + 360 + 100 + 70 + 90 = 721.
            float limit = 101 + 36 * itemLv + (itemLv >= 3 ? 100 : 0) + (itemLv >= 5 ? 70 : 0) + (itemLv >= 10 ? 90 : 0) + (itemLv >= 25 ? 80 : 0) + (itemLv >= 35 ? 80 : 0);

            // Each step halves whatever lies above the threshold, so very high levels require
            // floors that rise more slowly. Example: 1300 becomes 1249.5.
            if(limit > 1199) limit = limit * 0.5f + 599.5f;
            if(limit > 1499) limit = limit * 0.5f + 749.5f;
            if(limit > 1899) limit = limit * 0.5f + 949.5f;
            if(isRebos || b5 || floor < limit) {
                itemID = 2;
            } else {
                if(itemLv >= 25 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                }

            }
        } else if(itemID == 27 || itemID == 28) {//HP MP  cp50
            int itemLv = GetDataFromIID(itemID).lv;
            // Worked example: level 5 gives 132 + 165 + 100 + 80 = 477.
            float limit = 132 + 33 * itemLv + (itemLv >= 3 ? 100 : 0) + (itemLv >= 5 ? 80 : 0) + (itemLv >= 10 ? 90 : 0) + (itemLv >= 25 ? 90 : 0) + (itemLv >= 35 ? 80 : 0);
            if(isRebos || b5 || floor < limit) {
                itemID = 2;
            } else {
                if(itemLv >= 25 && UnityEngine.Random.value < 0.3f) {
                    itemID = 2;
                }

            }
        }

        // This second chain is independent of the first, so an ID that an earlier redraw produced
        // can still be filtered here.
        if(itemID == 48) { //hinotybi
            int itemLv = GetDataFromIID(itemID).lv;
            if(itemLv >= 1) {
                if(b2 || floor < 240 + 41 * itemLv) {
                    itemID = 2;
                }
            } else {
                if(floor < 140) {
                    itemID = 2;
                }
            }
        } else if(itemID == 49) { //koorinotybi
            int itemLv = GetDataFromIID(itemID).lv;
            if(b2 || floor < 230 + itemLv * 45) {
                itemID = 2;
            }
        } else if(itemID == 50) { //hutinotybi
            int itemLv = GetDataFromIID(itemID).lv;
            if(b2 || floor < 210 + 49 * itemLv) {
                itemID = 2;
            }
        } else if(itemID == 51) { //kinoyajirusi
            int itemLv = GetDataFromIID(itemID).lv;
            if(itemLv >= 1) {
                if(floor < 200 + 35 * itemLv) {
                    itemID = 2;
                }
            } else {
                if(floor < 160) {
                    itemID = 2;
                }
            }
            if(itemLv >= 24 && UnityEngine.Random.value < 0.3f) {
                itemID = 2;
            }
            if(itemLv >= 26 && UnityEngine.Random.value < 0.3f) {
                itemID = 2;
            }
        } else if(itemID == 53) {//yaminotybikkusuadd
            int itemLv = GetDataFromIID(itemID).lv;
            float limit = 760 + 5 * itemLv;
            if(isRebos || b2 || floor < limit) {
                itemID = 2;
            } else if(itemLv >= 2 && UnityEngine.Random.value < 0.1f) {
                itemID = 2;
            } else if(itemLv >= 3 && UnityEngine.Random.value < 0.3f) {
                itemID = 2;
            } else if(itemLv >= 10 && UnityEngine.Random.value < 0.15f) {
                itemID = 1;
            } else if(itemLv >= 50 && UnityEngine.Random.value < 0.25f) {
                itemID = 1;
            } else if(itemLv >= 80 && UnityEngine.Random.value < 0.25f) {
                itemID = 2;
            }
        } else if(itemID == 57) {
            int itemLv = GetDataFromIID(itemID).lv;
            // At level 0 the gate is chosen by roll: 90% of the time it needs floor 149 and a
            // floor whose next number is a multiple of 50; otherwise it needs floor 225. Later
            // levels need floor 800 + 200 × level.
            if(itemLv == 0) {
                if(UnityEngine.Random.value < 0.9f) {
                    if(b2 || floor < 149) {
                        itemID = 2;
                    }
                } else {
                    if(floor < 225) {
                        itemID = 2;
                    }
                }
            } else {
                if(b5 || floor < 800 + itemLv * 200) {
                    itemID = 2;
                }
            }
        }


        if(itemID == 33) {//CP
            int itemLv = GetDataFromIID(itemID).lv;
            // Worked example: level 5 needs floor 20 × 5 × 4 - 100 = 300. Levels 0 to 3 give a
            // limit of 0 or below, so they always pass.
            if(floor < 20 * itemLv * (itemLv - 1) - 100) {
                itemID = 2;
            }
        } else if(itemID == 39) {//MC cp120
            int itemLv = GetDataFromIID(itemID).lv;
            if(itemLv != 0) {
                // Extra floor cost from level 5. Example: level 7 gives tubo 76 and a limit of 180
                // + 252 + 76 = 508.
                int tubo = 0;
                if(itemLv >= 10)
                    tubo = 150 + itemLv * 8;
                else if(itemLv >= 5)
                    tubo = 60 + ((itemLv - 5) * 8);

                if(floor < 180 + itemLv * 36 + tubo) {
                    itemID = 2;
                }
                if(itemLv >= 10 && UnityEngine.Random.value < 0.45f) {
                    itemID = 2;
                }
                if(itemLv >= 12 && UnityEngine.Random.value < 0.45f) {
                    itemID = 2;
                }
                if(itemLv >= 14 && UnityEngine.Random.value < 0.45f) {
                    itemID = 2;
                }
            }

        } else if(itemID == 54) {//P cp30 MC = 85 シルバー追加効果μ増加、たこやき効果2倍、枚数増加;洗練の爪++
            // cpLV holds item 39's level, read before the rule chain. The level read on the next
            // line is for whatever the ID is by then.
            if(cpLV <= 14) itemID = 2;
            if(cpLV <= 15 && UnityEngine.Random.value < 0.7f) itemID = 1;
            int itemLv = GetDataFromIID(itemID).lv;
            if(floor < 850 + itemLv * 80) {
                itemID = 1;
            } else if(b5) {
                itemID = 2;
            } else if(itemLv >= 1 && UnityEngine.Random.value < 0.4f) {
                itemID = 2;
            } else if(itemLv >= 3 && UnityEngine.Random.value < 0.6f) {
                itemID = 2;
            } else if(itemLv >= 5 && UnityEngine.Random.value < 0.4f) {
                itemID = 1;
            } else if(itemLv >= 6 && UnityEngine.Random.value < 0.9f) {
                itemID = 1;
            } else if(itemLv >= 7 && UnityEngine.Random.value < 0.4f) {
                itemID = 2;
            } else if(itemLv >= 9 && UnityEngine.Random.value < 0.9f) {
                itemID = 2;
            }
            // An item 1 or 2 result here is rerolled, ending up as item 2 75% of the time.
            itemID = Hosei1OR2(itemID);
        } else if(itemID == 40) { //DE
            int itemLv = GetDataFromIID(itemID).lv; //15,15,17
            if(floor < 250 + 39 * itemLv) {
                itemID = 1;
            }
        } else if(itemID == 41) { //DES150年
            int itemLv = GetDataFromIID(40).lv; //15,15,17
            int itemLv2 = GetDataFromIID(itemID).lv;
            // Item 41 requires item 40 to be above level 0, and needs floor 290 + 190 × its own
            // level. Example: level 2 needs floor 670.
            if(itemLv == 0 || floor < (290 + 190 * itemLv2)) {
                itemID = 1;
            }
            if(itemLv2 >= 3 && UnityEngine.Random.value < 0.5f) {
                itemID = 1;
            }
        } else if(itemID == 42) { //DEM400年
            int itemLv = GetDataFromIID(40).lv;
            int itemLv2 = GetDataFromIID(itemID).lv;
            // The limit rises by 2.4 floors per level. Example: level 100 needs floor 460.
            if(itemLv == 0 || floor < (220 + 2.4f * itemLv2)) {
                itemID = 1;
            }
            if(itemLv2 >= 350 && UnityEngine.Random.value < 0.3f) {
                itemID = 2;
            }
            if(itemLv2 >= 500 && UnityEngine.Random.value < 0.4f) {
                itemID = 2;
            }
            if(itemLv2 >= 600 && UnityEngine.Random.value < 0.5f) {
                itemID = 2;
            }
        } else if(itemID == 43) {//DEL600年
            int itemLv = GetDataFromIID(40).lv;
            int itemLv2 = GetDataFromIID(42).lv;
            int itemLv3 = GetDataFromIID(itemID).lv;
            if(itemLv == 0 || itemLv2 == 0 || floor < (320 + 4.6f * itemLv3)) {
                itemID = 1;
            }
            if(itemLv3 >= 200 && UnityEngine.Random.value < 0.4f) {
                itemID = 2;
            }
            if(itemLv3 >= 300 && UnityEngine.Random.value < 0.5f) {
                itemID = 2;
            }
        } else if(itemID == 52) {//DELE1000年
            int itemLvDE = GetDataFromIID(40).lv;
            int itemLvDEM = GetDataFromIID(43).lv;
            int itemLv = GetDataFromIID(itemID).lv;
            // Item 52 needs item 40 above level 0, item 43 above level 10, and floor 500 + 12 ×
            // its own level.
            if(itemLvDE == 0 || itemLvDEM <= 10 || floor < (500 + 12 * itemLv)) {
                itemID = 1;
            }
            if(itemLv >= 25 && UnityEngine.Random.value < 0.4f) {
                itemID = 2;
            }
            if(itemLv >= 50 && UnityEngine.Random.value < 0.3f) {
                itemID = 2;
            }
            if(itemLv >= 75 && UnityEngine.Random.value < 0.4f) {
                itemID = 2;
            }
        } else if(itemID == 58) {
            int itemLv = GetDataFromIID(itemID).lv;
            if(b5 || floor < (1650 + itemLv * 200)) {
                itemID = 2;
            }
        }

        //icyudansu
        if(itemID == 10 || itemID == 12 || itemID == 14 || itemID == 16) {
            // At level 210 or more, each of these IDs becomes item 2 with 70% chance.
            int itemLv = GetDataFromIID(itemID).lv;
            if(itemLv >= 210 && UnityEngine.Random.value < 0.7f) {
                itemID = 2;
            }
        } else if(itemID == 44) {//TJ max100&130
            int itemLv = GetDataFromIID(itemID).lv;
            if(itemLv >= 1) {
                // Worked example: level 10 needs floor 100 + 40 + 50 + 70 = 260. Level 0 is never
                // blocked here.
                if(floor < (100 + 4 * itemLv + (itemLv >= 5 ? 50 : 0) + (itemLv >= 10 ? 70 : 0) + (itemLv >= 40 ? 70 : 0)  + (itemLv >= 60 ? 70 : 0) + (itemLv >= 70 ? 70 : 0))) {
                    itemID = 2;
                }
            }
        } else if(itemID == 45) {//PT max50
            int itemLv = GetDataFromIID(itemID).lv;
            // Worked example: level 90 gives 450 + 540 + 100 + 200 + 200 = 1490.
            int limit = 450 + 6 * itemLv;
            if(itemLv >= 70) limit += 100;
            if(itemLv >= 80) limit += 200;
            if(itemLv >= 90) limit += 200;
            if(floor < limit) {
                itemID = 1;
            }
        }



        // On floors up to 599, 31 and 32 are stepped down to 29 and 30.
        if(itemID == 31 && floor <= 599) { //harabossいんた
            itemID = 29;
        }
        if(itemID == 32 && floor <= 599) { //sworddosr
            itemID = 30;
        }

        // When item 1's level is below half of item 2's, an item 2 pick becomes item 1 with 40%
        // chance.
        if(itemID == 2) { //CP jdがSSのとき、SSが高いならおぎなう
            int Item_SS_Lv = GetDataFromIID(2).lv;
            int Item_SS_Lv2 = GetDataFromIID(1).lv;
            if(Item_SS_Lv2 < Item_SS_Lv * 0.5 && UnityEngine.Random.value <= 0.4f) {
                itemID = 1;
            }
        }

        if(itemID == 1) {//300threthys
            // On floors of 499 or more whose next number is a multiple of 50, items 1 and 2 become
            // 29 and 30 80% of the time. Otherwise they are redrawn from 60% of the range.
            if(b3 && floor >= 499) {
                if(UnityEngine.Random.value <= 0.8f) {
                    itemID = 29; //katana
                } else {
                    itemID = itemRankID[lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range(0f, para * 0.6f))];
                }
            }
        } else if(itemID == 2) {
            if(b3 && floor >= 499) {
                if(UnityEngine.Random.value <= 0.8f) {
                    itemID = 30; //harage
                } else {
                    itemID = itemRankID[lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range(0f, para * 0.6f))];
                }
            }
        }

        if(itemID == 26) {//ASテネリフェ、黒ちゃんequip時間、cpLv40
            int itemLv = GetDataFromIID(itemID).lv;
            // A second gate for item 26, since the redraws just above can produce it. Here the
            // fallback is a redraw from 80% of the range, with no isRebos roll.
            if((b5 || (itemLv <= 0 && floor < 500) || (itemLv <= 1 && floor < 1100) || (itemLv >= 2 && floor < 1500))) {
                itemID = itemRankID[lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range(0f, para * 0.8f))];
            }
        }

        if(itemID == 46) {
            // Item 46 is never kept from this path. It is replaced by a fresh draw that excludes
            // it.
            itemID = getItemID_ZyogaiFunc(46, itemRankID, lvmaxTimes, dataItemTimes, floor);
        }

        // A capped result falls back to item 1 with 30% chance and item 2 otherwise.
        if(Tool_ItemMaxCheck(itemID)== true) {
            if(UnityEngine.Random.value < 0.3f)
                itemID = 1;
            else
                itemID = 2;
        }

        // From floor 569, items 1 and 2 are promoted to 29 and 30. The next block can promote them
        // again to 31 and 32, from a threshold of 849 or 899 chosen by coin flip.
        if(itemID == 1 && floor >= 569) {
            itemID = 29;
        } else if(itemID == 2 && floor >= 569) {
            itemID = 30;
        }

        if(itemID == 1 || itemID == 29) {
            if(floor >= (UnityEngine.Random.value < 0.5 ? 899 : 849))
                itemID = 31;
        }
        if(itemID == 2 || itemID == 30) {
            if(floor >= (UnityEngine.Random.value < 0.5 ? 899 : 849))
                itemID = 32;
        }


        if(floor >= 199) {
            if(itemID == 1) {
                // From floor 199, items 1 or 2 at level 1000 or more get a 30% chance to move up
                // to 29 or 30.
                if(GetDataFromIID(itemID).lv >= 1000 && UnityEngine.Random.value < 0.3f) //willan
                    itemID = 29;
            } else if(itemID == 2) {
                if(GetDataFromIID(itemID).lv >= 1000 && UnityEngine.Random.value < 0.3f) //willan
                    itemID = 30;
            }
        }

        // The order matters. A 31 can step down to 29, and the 29 check right after can step it
        // down again to 1. The same holds for 32 to 30 to 2.
        if(itemID == 31) {
            itemID = ATKHPItemHosei(itemID, 29);
        }
        if(itemID == 29) {
            itemID = ATKHPItemHosei(itemID, 1);
        }
        if(itemID == 32) {
            itemID = ATKHPItemHosei(itemID, 30);
        }
        if(itemID == 30) {
            itemID = ATKHPItemHosei(itemID, 2);
        }


        // Checked again because the promotions above may have landed on a capped item.
        if(Tool_ItemMaxCheck(itemID)== true) {
            if(UnityEngine.Random.value < 0.3f)
                itemID = 1;
            else
                itemID = 2;
        }

        if(get)
            LVUPITEM_GetItem(itemID);
        return GetDataFromIID(itemID);
    }

    /// <summary>
    /// Returns true only for items with a nonzero cap whose current level has reached it. Uncapped
    /// items (max 0) never count as maxed.
    /// </summary>
    bool Tool_ItemMaxCheck(int itemID) {
        int itemMax = itemDataMana.GetItemData_DO(itemID).max;
        if(itemMax != 0) {
            if(ItemFuncExtends.inst.getItemLV(itemID) >= itemMax)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Else-if chain: each higher threshold is tried only if every earlier roll failed, so the
    /// overall chance rises with level. Example: level 15100 steps down with 0.85 + 0.15 × 0.5 =
    /// 92.5% chance. Below 15000 the ID is returned unchanged.
    /// </summary>
    int ATKHPItemHosei(int itemID, int t2) {
        int itemLv = GetDataFromIID(itemID).lv;
        if(itemLv >= 15000 && UnityEngine.Random.value < 0.85) {
            itemID = t2;
        } else if(itemLv >= 15100 && UnityEngine.Random.value < 0.5) {
            itemID = t2;
        } else if(itemLv >= 15250 && UnityEngine.Random.value < 0.4) {
            itemID = t2;
        } else if(itemLv >= 15500 && UnityEngine.Random.value < 0.3) {
            itemID = t2;
        } else if(itemLv >= 15750 && UnityEngine.Random.value < 0.25) {
            itemID = t2;
        } else if(itemLv >= 16000 && UnityEngine.Random.value < 0.4) {
            itemID = t2;
        } else if(itemLv >= 16500 && UnityEngine.Random.value < 0.3) {
            itemID = t2;
        } else if(itemLv >= 17000 && UnityEngine.Random.value < 0.8) {
            itemID = t2;
        } else if(itemLv >= 18000 && UnityEngine.Random.value < 0.6) {
            itemID = t2;
        } else if(itemLv >= 19000 && UnityEngine.Random.value < 0.7) {
            itemID = t2;
        } else if(itemLv >= 20000 && UnityEngine.Random.value < 0.9) {
            itemID = t2;
        } else if(itemLv >= 25000 && UnityEngine.Random.value < 0.9) {
            itemID = t2;
        } else if(itemLv >= 30000 && UnityEngine.Random.value < 0.9) {
            itemID = t2;
        }
        return itemID;
    }

    int getItemID_ZyogaiFunc(int zyogaiID, int[] itemRankID, int lvmaxTimes, int dataItemTimes, int floor) {
        // Uses a narrower range than the main pick: floor × 0.0006 plus up to 0.05, capped at 0.6.
        float para = floor * 0.0006f + UnityEngine.Random.Range(0f, 0.05f);
        if(para > 0.6f) para = 0.6f;

        int itemID = 2;
        // Redraws until the result differs from zyogaiID. The initial value of 2 is always
        // overwritten.
        while(true) {
            itemID = itemRankID[lvmaxTimes + (int)((dataItemTimes - lvmaxTimes) * UnityEngine.Random.Range(0f, para))];
            if(itemID != zyogaiID)
                break;
        }
        return itemID;
    }

    /// <summary>
    /// Raises the level through ItemFuncExtends, then broadcasts unless told to skip. Without the
    /// broadcast, other managers keep their old item values.
    /// </summary>
    void LVUPITEM_GetItem(int itemID, bool notAllItemUpdate = false) {
        ItemFuncExtends.inst.itemLVUP(itemID);
        if(!notAllItemUpdate)
            allItemUpdate();
    }

    /// <summary>
    /// Order of refresh: the external power-up manager, then player, enemy floor, parameters,
    /// skills, and finally the main game.
    /// </summary>
    public void allItemUpdate() {
        GetItemGaibuPowerUPMana().UpdateItem(); //こっちが先
        myManaC.updateItem();
        enemyFloorMane.updateItem();
        parameMana.updateItem();
        mainC.zikkouSkillManeC.updateItem();
        mainC.updateItem();
    }

    public int getItemSyuMaxTimes() {
        return itemDataMana.GetItemTimes();
    }





    /// <summary>
    /// All four getPara variants share one rule for item 46: its level is reduced by
    /// fireSorwdHenkinTimes and clamped at 0. Example: level 5 with a counter of 8 gives level 0.
    /// The _LV forms take the level from the caller; the others use the cached current level.
    /// </summary>
    public float getPara_LV(int itemID, int LV) {
        ItemParame pi = GetDataFromIID(itemID);

        if(itemID == 46) {
            LV -= fireSorwdHenkinTimes;
            if(LV < 0) {
                LV = 0;
            }
        }
        float r = pi.GetParaP1(LV, true);
        return r;
    }
    public float getPara(int itemID) {
        ItemParame pi = GetDataFromIID(itemID);

        int lv = pi.lv;
        if(itemID == 46) {
            lv -= fireSorwdHenkinTimes;
            if(lv < 0) {
                lv = 0;
            }
        }
        float r = pi.GetParaP1(lv, true);
        return r;
    }
    public float getPara2_LV(int itemID, int LV) {
        ItemParame pi = GetDataFromIID(itemID);

        if(itemID == 46) {
            LV -= fireSorwdHenkinTimes;
            if(LV < 0) {
                LV = 0;
            }
        }
        float r = pi.GetParaP2(LV, true);
        return r;
    }
    public float getPara2(int itemID) {
        ItemParame pi = GetDataFromIID(itemID);

        int lv = pi.lv;
        if(itemID == 46) {
            lv -= fireSorwdHenkinTimes;
            if(lv < 0) {
                lv = 0;
            }
        }
        float r = pi.GetParaP2(lv, true);
        return r;
    }

    /// <summary>
    /// Maps a list position to an item ID. A -1 result is treated as ID 0.
    /// </summary>
    public ItemParame getData(int listContentID) {
        int itemID = ItemFuncExtends.inst.getItemID(listContentID);

        if(itemID == -1) itemID = 0;
        return GetDataFromIID(itemID);
    }

    /// <summary>
    /// A cached entry is reused only if it exists, no refresh is forced, and its level equals the
    /// live level. Otherwise a new ItemParame is built, its shop text is set, and it replaces the
    /// cached one. itemID must be below the item count used to size the cache.
    /// </summary>
    public ItemParame GetDataFromIID(int itemID, bool isItemParameUpdate = false) {
        if(lvItemParame == null) {
            getLvItemParame();
        }

        if(lvItemParame[itemID] != null && isItemParameUpdate == false && lvItemParame[itemID].lv == ItemFuncExtends.inst.getItemLV(itemID)) {
            return lvItemParame[itemID];
        } else {
            ItemParame pi = new ItemParame(itemID, ItemFuncExtends.inst.getItemLV(itemID), itemDataMana.GetItemData_DO(itemID));
            pi.SetShopStrData();

            lvItemParame[itemID] = pi;
            return pi;
        }
    }

    /// <summary>
    /// Only items 1 and 2 are rerolled, to 2 with 75% chance and to 1 otherwise. Any other ID is
    /// returned as is.
    /// </summary>
    public int Hosei1OR2(int itemID) {
        if(itemID == 1 || itemID == 2) {
            if(UnityEngine.Random.value < 0.75f) {
                return 2;
            }
            return 1;
        }
        return itemID;
    }


    /// <summary>
    /// Returns true when any capped item's level exceeds its cap by more than 6. Example: cap 10
    /// with level 17 is flagged; level 16 is not.
    /// </summary>
    public bool GetCheckCheat() {
        ItemData_DO[] temp = itemDataMana.GetItemData_DO_A();
        for(int itemID = 0; itemID < temp.Length; itemID++) {
            int lv = ItemFuncExtends.inst.getItemLV(itemID);
            int max = temp[itemID].max;
            if(max != 0) {
                if(lv > max + 6) {
                    return true;
                }
            }
        }
        return false;
    }

    public void setCrystalValue(int t) {
        tCrystal = t;
    }

    /// <summary>
    /// Returns tCrystal × 0.1, never more than the item's own parameter. It returns 0 when that
    /// parameter is at most 0.00001. Example: tCrystal 250 gives 25, which is cut to 20 if getPara
    /// returns 20.
    /// </summary>
    public float getPara48_49_50_tubo(int itemID) {
        float su = getPara(itemID);
        if(su <= 0.00001f) {
            return 0;
        }
        float r = tCrystal * 0.1f;
        if(r > su)
            r = su;

        return r;
    }

    /// <summary>
    /// Each of these three builders returns an empty string when the item's parameter is 0 or
    /// below. Otherwise it builds a label with the crystal-limited percentage, localizing the label
    /// through L.g where one is used.
    /// </summary>
    public string getPara48_hinotybi_str() {
        float su = getPara(48);
        if(su <= 0) {
            return string.Empty;
        }
        float tubo = getPara48_49_50_tubo(48);
        return L.g("攻撃力") + " +" + tubo + "% ";
    }
    public string getPara49_koorinotybi_str() {
        float su = getPara(49);
        if(su <= 0) {
            return string.Empty;
        }
        float tubo = getPara48_49_50_tubo(49);
        return "HP +" + tubo + "% ";
    }
    public string getPara50_coin_str() {
        float su = getPara(50);
        if(su <= 0) {
            return string.Empty;
        }
        float tubo = getPara48_49_50_tubo(50);
        return L.g("コイン") + " +" + tubo + "% ";
    }
}
