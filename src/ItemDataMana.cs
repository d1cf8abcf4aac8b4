/*
 * Builds an ID-indexed array of ItemData_DO from two imported tables on first use. DataItem rows
 * create the entries, then Excel_item_GetOP rows add box fields to the entry with the same ID.
 * Each public getter triggers this lazy build, so callers need no separate init call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDataMana : MonoBehaviour
{
    public DataItem dataItem;
    public Excel_item_GetOP item_GetOP;

    ItemData_DO[] itemDataA;
    
    bool isInit;
    int itemTimes;

    private void ItemDataInit()
    {
        if(isInit)return;
        isInit = true;

        List<DataItem.Param> dataItem_param = dataItem.param;
        
        int maxID = 0;
        for(int i=0;i<dataItem_param.Count;i++){
            if(maxID<dataItem_param[i].id)maxID = dataItem_param[i].id;
        }
        maxID++;//配列数はIDの+1

        // Example: ids 0, 3 and 57 give 58 slots. Slots for ids that never appear stay null, and
        // rows with a negative id are skipped.
        itemDataA = new ItemData_DO[maxID];

        for(int i=0;i<dataItem_param.Count;i++){
            DataItem.Param p = dataItem_param[i];
            if(p.id >= 0){
                ItemData_DO o = new ItemData_DO();
                o.SetDataItem1(p);

                itemDataA[p.id] = o;
            }
        }

        List<Excel_item_GetOP.Param> GetOP_Param = item_GetOP.param;
        for(int i=0;i<GetOP_Param.Count;i++){
            Excel_item_GetOP.Param p = GetOP_Param[i];
            if(p.ID >= 0){
                // Requires a DataItem row with the same ID to have filled this slot in the first
                // pass.
                itemDataA[p.ID].SetDataItem2(p);
            }
        }

        // The count is the array length, so it includes slots left null.
        itemTimes = maxID;
    }

    public int GetItemTimes()
    {
        if(!isInit){
            ItemDataInit();
        }
        return itemTimes;
    }

    public void GetItemData()
    {
        if(!isInit){
            ItemDataInit();
        }
    }
    public ItemData_DO[] GetItemData_DO_A()
    {
        if(!isInit){
            ItemDataInit();
        }
        return itemDataA;
    }

    public ItemData_DO GetItemData_DO(int itemID)
    {
        if(!isInit){
            ItemDataInit();
        }
        return itemDataA[itemID];
    }

}
