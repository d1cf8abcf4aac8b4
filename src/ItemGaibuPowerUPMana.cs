/*
 * Keeps a randomly drawn list of temporary item level boosts and stores it in
 * DataVFennozo7.inst.gaibu. The list size comes from parameter 58 of KakeraParameMane. UpdateItem
 * reads that count and loads the saved list once; when a change is pending, it saves the list and
 * refreshes the display. GameReset and Change redraw the list, but items are kept only while
 * parentFloor is at least OKFloor. GetGaibuPlusLV sums the boosts per item for ItemParame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//E爆弾でアイテム強化
public class ItemGaibuPowerUPMana
{

    ItemGaibuPowerUPMana_Tool tool = new ItemGaibuPowerUPMana_Tool();

    KakeraParameMane kakeraParameMane;

    public const int OKFloor = 100;
    public const int OKChangeTimes = 2;
    public const int OKCrystal = 20;

    int changeTimes;
    /// <summary>
    /// Starts below OKFloor. It is set to the best floor on GameReset, to 0 on GameResetError, and
    /// to OKFloor on a first load with no save.
    /// </summary>
    int parentFloor = -1;


    public ItemGaibuPowerUPMana(KakeraParameMane kakeraParameMane)
    {
        this.kakeraParameMane = kakeraParameMane;
    }

    //選択されたアイテムのデータのハッシュ値を取得する
    //この値が変わった際に、データ更新を書ける
    private int GetListHashID()
    {
        //処理を軽くするためにint型
        int ret = currentItemPlusDataList.Count;

        //同じIDだと値が返らないだめ、１万倍と１０倍してセットで覚える
        for(int i=0;i<currentItemPlusDataList.Count;i++){
            // Example: a single entry for item 7 at plus 2 gives 1 + 70000 + 20 = 70021. Entry
            // order does not affect the sum.
            ret += 10000*currentItemPlusDataList[i].itemID + 10*currentItemPlusDataList[i].plusLV;
        }

        return ret;
    }

    private struct CurrentItemPlusData
    {
        public int itemID;
        public int plusLV;
        public CurrentItemPlusData(int itemID, int plusLV)
        {
            this.itemID = itemID;
            this.plusLV = plusLV;
        }

    }

    List<CurrentItemPlusData> currentItemPlusDataList = new List<CurrentItemPlusData>();
    

    //変更時に、ResetCurrentItem()
    private void ResetCurrentItem()
    {
        currentItemPlusDataList.Clear();
    }
    private void SetCurrentItem(int itemID, int plusLV)
    {
        // Negative IDs are dropped, so a saved -1 placeholder restores as an empty list.
        if(itemID>=0){
            int myitemlv = ItemFuncExtends.inst.getItemLV(itemID);

            //もし、自身が持ってなければ、プラスはなし
            //持ってるか、持ってないかが明確なので、プラスをなしにしておく
            if(myitemlv <= 0){
                plusLV = 0;
            }
            currentItemPlusDataList.Add(new CurrentItemPlusData(itemID,plusLV));
        }
    }


    //残機がゼロになったら
    public void GameReset()
    {
        if(item58GaibuPowerUPTimes==0)return;

        changeTimes = 0;

        parentFloor = DataVFennozo81Wrapper.bestFloor;

        ResetCurrentItem();
        Change();
    }

    //失敗時は強化をなしにする
    public void GameResetError()
    {
        if(item58GaibuPowerUPTimes==0)return;
        ResetCurrentItem();
        //残機がないから次OKにするようにするため、失敗時は０にする。
        parentFloor = 0;
    }


    //ガイブを変更する際に、ランダムでリストに格納
    public void Change()
    {
        if(item58GaibuPowerUPTimes==0)return;

        StartGetRandomItem();

        isChange = true;

        if(isChange){
            kakeraParameMane.allItemUpdate();
        }
    }
    

    public bool IsItemON()
    {
        if(item58GaibuPowerUPTimes==0)return false;
        return true;
    }
    //変化して良いか
    public bool IsChangeOK(){
        if(IsChangeOK_Times() && IsChangeOK_Floor()){
            return true;
        }else{
            return false;
        }
    }
    public bool IsChangeOK_Floor(){
        if(parentFloor >= OKFloor)return true;
        return false;
    }
    public bool IsChangeOK_Times(){
        if(changeTimes <= OKChangeTimes)return true;
        return false;
    }

    

    

    /// <summary>
    /// The number of boosts to draw per redraw, read again on each UpdateItem. When it is zero, the
    /// reset, change and update methods return early and IsItemON reports false.
    /// </summary>
    int item58GaibuPowerUPTimes;

    /// <summary>
    /// Set when the list is redrawn or loaded; UpdateItem clears it after saving.
    /// </summary>
    bool isChange;

    public void UpdateItem()
    {

        //目標回数
        item58GaibuPowerUPTimes = (int)kakeraParameMane.getPara(58);

        if(item58GaibuPowerUPTimes==0)return;

        // Load runs after the count is read. On an empty save it calls Change, which needs that
        // count to be non-zero to draw anything.
        Load();

        if(isChange){

            isChange = false;

            Save();

            KakeraParameMane.ChangeLang();

            //アイテム表示の更新
            BottomMainListWindowMana.GetListKakeraContentMane().seigen();
        }
    }

    void Save()
    {
        // Refills the saved list in place as parentFloor, the first itemID and plusLV,
        // changeTimes, then the remaining pairs. With no items the first pair is -1, 0, so at
        // least four values are written. Example: floor 120 with items (5,1) and (9,2), after one
        // change, gives 120,5,1,1,9,2.
        List<int> lis = DataVFennozo7.inst.gaibu;

        lis.Clear();

        lis.Add(parentFloor);
        
        if(currentItemPlusDataList.Count >= 1){
            lis.Add(currentItemPlusDataList[0].itemID);
            lis.Add(currentItemPlusDataList[0].plusLV);
        }else{
            lis.Add(-1);
            lis.Add(0);
        }

        lis.Add(changeTimes);

        for(int k=1;k<currentItemPlusDataList.Count;k++){
            lis.Add(currentItemPlusDataList[k].itemID);
            lis.Add(currentItemPlusDataList[k].plusLV);
        }

        DataVFennozo7.inst.SAVE_Gaibu();
    }

    bool isLoadOne;
    void Load()
    {

        if(isLoadOne)return;

        isLoadOne = true;

        List<int> lis = DataVFennozo7.inst.gaibu;

        //最初の1回のみロードを実行する。

        if(lis.Count==0)
        {
            // With no save, parentFloor starts at OKFloor so the first draw passes the floor check
            // and keeps items.
            changeTimes = 0;
            parentFloor = OKFloor;
            ResetCurrentItem();
            Change();
        }
        else
        {
            isChange = true;


            if(lis.Count == 4)
            {
                parentFloor = lis[0];
                SetCurrentItem(lis[1],lis[2]);
                changeTimes = lis[3];
            }
            else
            {
                parentFloor = lis[0];
                SetCurrentItem(lis[1],lis[2]);
                changeTimes = lis[3];
                int lisIndex = 4;
                // Pairs after the fourth value are restored in order. A length of 8 gives pairs at
                // indexes 4-5 and 6-7, and an odd trailing value is ignored.
                int pairCount = (lis.Count-4)/2;
                for(int k=0;k<pairCount;k++){
                    SetCurrentItem(lis[lisIndex],lis[lisIndex+1]);
                    lisIndex += 2;
                }
            }
        }

    }

    //アイテムが何回ドロップ判定するか
    //ランダムで算出
    private void StartGetRandomItem()
    {
        changeTimes++;

        //階層が足りなければ、強化をなしにする
        if(!IsChangeOK_Floor()){
            ResetCurrentItem();
            isChange = true;
            return;
        }

        int hash = GetListHashID();

        //前回と異なる結果になるまで、最大5回抽選し直す
        for(int n=0;n<5;n++)
        {
            ResetCurrentItem();
            
            //強化するアイテムの個数分抽選
            for(int m=0;m<item58GaibuPowerUPTimes;m++)
            {
                GetRandomItem();
            }

            if(hash != GetListHashID()){
                break;
            }
        }

        if(hash != GetListHashID()){
            isChange = true;
        }
    }

    //1つだけアイテムを抽選する
    private void GetRandomItem()
    {
        int itemID = 2;//2はプレイヤーの攻撃UP

        //3回まで取得処理
        for(int i=0;i<3;i++){
            // Up to three tries for a valid ID. If every try returns -1, then -1 is kept and
            // SetCurrentItem drops it, so the list can end up shorter than the target count.
            itemID = tool.GetSelectItemID();

            if(itemID != -1){
                break;
            }
        }

        //UPするレベルを取得
        int plusLV = tool.GetRandPlusLV(itemID);
        //リストにセット
        SetCurrentItem(itemID, plusLV);
    }

    //個数取得
    public int GetCurrentItemTimes()
    {
        return currentItemPlusDataList.Count;
    }

    //その個数ごとのデータ取得
    //0~GetCurrentItemTimesまでの値を取得する。
    public string GetCurrentItemStr(int num)
    {
        // Out-of-range indexes return an empty string. Entries with plusLV 0, such as items the
        // player lacks, are shown struck through with <s> tags.
        if(num >= currentItemPlusDataList.Count)return string.Empty;
        int itemID = currentItemPlusDataList[num].itemID;
        //プラスの個数
        int plusLV = currentItemPlusDataList[num].plusLV;
        
        if(plusLV>=1){
            return kakeraParameMane.GetDataFromIID(itemID,false).GetName()+" +"+ plusLV + "LV";
        }else{
            return "<s> "+kakeraParameMane.GetDataFromIID(itemID,false).GetName()+" </s>";
        }
        
    }


    //そのアイテムの強化LVの合計を取得
    public int GetGaibuPlusLV(int itemID)
    {
        // Sums every entry for the ID, since the same item can be drawn more than once. For
        // example, (4,1) and (4,2) give 3.
        int ret = 0;

        for(int i=0;i<currentItemPlusDataList.Count;i++){
            if(currentItemPlusDataList[i].itemID == itemID){
                ret += currentItemPlusDataList[i].plusLV;
            }
        }

        return ret;
    }

    

}
