/*
 * Holds one item's numeric settings copied from the imported tables. SetDataItem1 fills the ID,
 * drop, growth, cap, label and sort fields from a DataItem row. SetDataItem2 then adds the box
 * fields from an Excel_item_GetOP row. Display values are not computed here; the object is passed
 * to ItemParame for that.
 */
using UnityEngine;
//csvパースしたデータを格納しておくクラス
public class ItemData_DO
{
    public int ID;

    //ドロップ率の小数
    public float droprank;
    //ドロップ率1位あたり小数
    public float droprank2;

    //以下の値をItemGetに適用して、アイテム効果を求める
    public float plusPara;
    public float plusPara2;
    public float plusLimitPara;
    public float plusLimitLine;

    //制限最大数。0でなし
    public int max;

    //アイテム効果の表示の文字
    //接頭語
    public string parameMaeStr;
    //数字
    //接尾語
    public string prameAfterStr;

    //表示の順番
    public int sort;

    //金の宝箱LV1での出かた。0で制限なし
    public enum BoxGold1Num { No被らない = 1, LV以上被らない = 2, Status1個目出ないようにする = 3 }
    public int BoxGold1;
    public int BoxGold1_GetLV;
    public float BoxGold2_Min;
    public float BoxGold2_Max;

    public ItemData_DO(){

    }

    public void SetDataItem1(DataItem.Param param)
    {
        ID = param.id;
        droprank= param.droprank;

        droprank2= param.droprank2;

        plusPara= param.plusPara;

        plusPara2= param.plusPara2;

        plusLimitPara= param.plusLimitPara;

        plusLimitLine= param.plusLimitLine;

        max= param.max;

        parameMaeStr= param.parameMaeStr;

        prameAfterStr = param.prameAfterStr;

        sort = param.sort;

        // When the debug init flag is on, each loaded item is formatted once through ItemParame,
        // which also fills that class's static name and description caches for this ID.
        if(DebugMana.inst.isDebugLogGameInit)
        {
            Debug();
        }
    }

    public void SetDataItem2(Excel_item_GetOP.Param param)
    {
        BoxGold1 =param.BoxGold1;
        BoxGold1_GetLV =param.BoxGold1_GetLV;
        BoxGold2_Min =param.BoxGold2_Min;
        BoxGold2_Max =param.BoxGold2_Max;

    }



    //データの表示は、ItemParameに任せ、ここでは数値のみ管理する。


    public void Debug()
    {
        //取得したパラメータから表示用パラメータを計算する
        ItemParame itemParame = new ItemParame(ID,1,this);

        // Formats the item at level 1 with the values just loaded, including any external plus
        // levels for this ID. The strings stay on the local ItemParame, so only the side effects
        // remain.
        itemParame.SetShopStrData();
    }
}
