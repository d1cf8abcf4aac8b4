/*
 * Turns one item's ItemData_DO values and a level into effect values and display strings.
 * GetParaP1 applies a linear or arithmetic-series formula, optionally adds external plus levels,
 * then applies per-ID tables and damping. GetParaP2 gives a second value only for ID 46.
 * SetShopStrData formats these, using static per-ID text caches that ChangeLang clears.
 */
using UnityEngine;


//アイテムの各種パラメータを計算して、
//表示用のパラメータを格納するクラス
//

public class ItemParame
{
    //アイテムID
    public int itemID;
    //取得している個数
    public int lv;
    //その回数の最大値になるが、0だとなし
    public int lvmax;
    //limitLineを超えた場合に、超えた分のLVはi2を計算しない。
    public int limitLine;

    public int sort;

    //値の初期化をしたいものだけ、値をコピペして保存しておくことで
    //効果をM_DataShopの表示にそのまま使ったり、
    //数値計算は別でする形となったためそちらで使用する

    //初項
    public float i1;
    //初めて越えた際に修正したい初項だが、初項から
    //上記のi2で上げた値も含まれる
    public float limitI1;
    //公差、プラスしたい値
    public float i2;


    public string name;
    public string setumei;
    public string paraStr;
    public string paraStr_NoGaibu;
    public string paraFrontStr;
    public string paraAfter;




    public ItemParame(int itemID, int lv, ItemData_DO itemData_DO)
    {
        this.itemID = itemID;
        this.lv = lv;

        this.lvmax = itemData_DO.max;
        this.i1 = itemData_DO.plusPara;
        this.i2 = itemData_DO.plusPara2;

        this.limitI1 = itemData_DO.plusLimitPara;
        // The float column is truncated, so a fractional threshold rounds toward zero.
        this.limitLine = (int)itemData_DO.plusLimitLine;
        this.paraFrontStr = itemData_DO.parameMaeStr;
        this.paraAfter = itemData_DO.prameAfterStr;
        this.sort = itemData_DO.sort;
    }

    public string GetName()
    {
        return L.g_item("con"+itemID+"name");
    }

    public static void ChangeLang()
    {
        // Nulling every slot makes SetShopStrData fetch both localized texts again on next use.
        for(int i=0;i<name_cash.Length;i++){
            name_cash[i] = null;
            setumei_cash[i] = null;
        }
    }

    /// <summary>
    /// Fixed at 99 slots, so SetShopStrData needs itemID from 0 to 98.
    /// </summary>
    static string[] name_cash = new string[99];
    static string[] setumei_cash = new string[99];


    //IDが登録されていれば、そのアイテムのイベント名とLv名を
    //表示する。プレイヤーは、取得しているLvを見れる。
    //さらに、アイテムのイベント名とパラメータ（＋量）を表示する。
    //
    //また、ガイブは、LV+1としてパラメータを表示する。
    //
    //少数系の調整含む
    public void SetShopStrData()
    {
        if(itemID == 46){
            // Lowers this object's lv field in place, so the name and values below use the reduced
            // level and it stays lowered afterwards.
            lv -= KakeraParameMane.fireSorwdHenkinTimes;
        }

        if(string.IsNullOrEmpty(name_cash[itemID])){
            name_cash[itemID] = GetName();
        }
        if(string.IsNullOrEmpty(setumei_cash[itemID])){
            setumei_cash[itemID] = L.g_item("con"+itemID+"setu");
        }
        string s_name = name_cash[itemID] + " " + lv + "LV";
        // The base value excludes external boosts so a plain string can be kept. It is then
        // rounded up to two decimals, so 1.231 becomes 1.24.
        float f = GetParaP1(lv,false);

        //少数点２位で切り上げ

        f = Mathf.Ceil(f*100)/100f;

        
        // Non-zero only for ID 46, where it becomes the percentage line added near the end.
        float f2 = GetParaP2(lv,false);

        //桁区切りするかどうかのフラグ作る

        bool okKetaKugiri = false;

        // IDs 1, 2, 29-32, 36 and 46 always use L.Tani. Other IDs use it only for whole values
        // from 1000 up or for values above ten million, so 2500 qualifies but 2500.5 does not.
        if(itemID == 1 || itemID == 2 || (itemID >= 29 && itemID <= 32)){
            okKetaKugiri = true;
        }else if(itemID==36){
            okKetaKugiri = true;
        }else if(itemID==46){
            okKetaKugiri = true;
        }else{
            if(f>=1000 && f%1==0){
                okKetaKugiri = true;
            }else if(f>1000*10000){
                okKetaKugiri = true;
            }
        }

        string s;

        if(!okKetaKugiri){
            s = f.ToString();
        }else{
            s = L.Tani(f);
        }

        s = (paraFrontStr.Length>0?L.g(paraFrontStr):"")+s+paraAfter;

        string s_nogaibu = s;
        //もし変身あれば

        if(KakeraParameMane.GetItemGaibuPowerUPMana().GetGaibuPlusLV(itemID) >= 1){
            float f2p = GetParaP1(lv,true);
            // The boost shown is the boosted total minus the plain total. For ID 1, 65 at level 2
            // minus 30 at level 1 shows +35.
            float plus = f2p - f;

            //少数点２位で切り上げ
            plus = Mathf.Ceil(plus*100)/100f;

            string gaibu;
            if(!okKetaKugiri){
                gaibu = plus.ToString();
            }else{
                gaibu = L.Tani(plus);
            }

            s += " <color=#66DDFF>(+"+gaibu+paraAfter+")</color>";
        }

        if(itemID == 46){
            // Applied to both variants, so the percentage sits on its own first line with or
            // without boosts.
            s = "+" + L.Tani(f2) + "%\n" + s;
            s_nogaibu = "+" + L.Tani(f2) + "%\n" + s_nogaibu;
        }


        name = s_name;
        setumei = setumei_cash[itemID];
        paraStr = s;
        paraStr_NoGaibu = s_nogaibu;
    }

    public float getParaP1{
        get{
            return GetParaP1(lv,true);
        }
    }
    public float getParaP2{
        get{
            return GetParaP2(lv,true);
        }
    }


    public float GetParaP1(int lv, bool okGaibuPowerUp)
    {
        // The cap is applied before boosts are added, so boosts can push the effective level past
        // lvmax.
        if((lvmax != 0)&&(lv > lvmax)){
            lv = lvmax;
        }

        if(okGaibuPowerUp)
        {
            lv += KakeraParameMane.GetItemGaibuPowerUPMana().GetGaibuPlusLV(itemID);
        }

        float para = 0;

        // Example with limitLine 10, i1 2 and limitI1 0.5: lv 8 gives 16 and lv 14 gives 20 + 2 =
        // 22. Without a limit line, i1 1, i2 2 and lv 3 give 3 + 6 = 9.
        if(limitLine != 0){
            //もし、limitLineがあれば
            if(lv < limitLine){
                //lvが越えてなければ
                para = i1 * lv;
            }else{
                //lvが越えてれば
                para = i1 * limitLine + limitI1*(lv-limitLine);
            }
        }else{
            //なければ特殊計算
            para = i1 * lv + lv * (lv-1f)*0.5f * i2;
        }

        // For IDs 1 and 2, levels 1 to 18 take the table values below; other levels keep the
        // formula value. All these IDs are then damped.
        if(itemID == 1 || itemID == 2 || (itemID >= 29 && itemID <= 32)){
            //プレイヤーの攻撃、魔法の攻撃
            if(itemID == 1 || itemID == 2){
                if(lv == 1){
                    para = 30;
                }else if(lv == 2){
                    para = 65;
                }else if(lv == 3){
                    para = 100;
                }else if(lv == 4){
                    para = 140;
                }else if(lv == 5){
                    para = 185;
                }else if(lv == 6){
                    para = 230;
                }else if(lv == 7){
                    para = 280;
                }else if(lv == 8){
                    para = 330;
                }else if(lv == 9){
                    para = 385;
                }else if(lv == 10){
                    para = 460;
                }else if(lv == 11){
                    para = 535;
                }else if(lv == 12){
                    para = 610;
                }else if(lv == 13){
                    para = 690;
                }else if(lv == 14){
                    para = 770;
                }else if(lv == 15){
                    para = 850;
                }else if(lv == 16){
                    para = 935;
                }else if(lv == 17){
                    para = 1030;
                }else if(lv == 18){
                    para = 1130;
                }
                // The thresholds apply in sequence, so each line sees the already reduced value.
                // For example, 30000 becomes 26400 + 3000 = 29400.
                if(para > 25000)para = para * 0.88f + 3 * 1000f;
                if(para > 5 * 10000)para = para * 0.82f + 9 * 1000f;
                if(para > 10 * 10000)para = para * 0.76f + 2.4f * 10000f;//0.8のとき1より小さくなる
                if(para > 50 * 10000)para = para * 0.70f + 15 * 10000f;
                if(para > 100 * 10000)para = para * 0.60f + 40 * 10000f;
                if(para > 1000 * 10000)para = para * 0.6f + 400 * 10000f;
                if(para > 1000 * 10000*10)para = para * 0.6f + 4000 * 10000f;
            }else{
                if(para > 25000)para = para * 0.88f + 3 * 1000f;
                if(para > 5 * 10000)para = para * 0.825f + 8250f;
                if(para > 10 * 10000)para = para * 0.77f + 2.3f * 10000f;//0.8のとき1より小さくなる
                if(para > 50 * 10000)para = para * 0.715f + 13.75f * 10000f;
                if(para > 100 * 10000)para = para * 0.63f + 37 * 10000f;
                if(para > 1000 * 10000)para = para * 0.64f + 360 * 10000f;
                if(para > 1000 * 10000*10)para = para * 0.65f + 3.5f * 1000 * 10000f;
            }

            // Floored, then rounded down to a multiple of 5: 29403.7 becomes 29403, then 29400.
            para = Mathf.Floor(para);
            para = para - (para%5);
        }else if(itemID == 21 || itemID == 22){
            //リアル縞々
            if(lv > 45)para = 32.5f + para * 0.5f;
            // Past level 75, the value already halved above is halved again and 40 is added.
            if(lv > 75)para = 40 + para * 0.5f;
        }else if(itemID == 36){
            //無双効率化
            if(lv >= 10)para *= 4;
            // The multipliers stack: level 60 gives x16 and level 1000 gives x1024.
            if(lv >= 50)para *= 4;
            if(lv >= 100)para *= 4;
            if(lv >= 500)para *= 4;
            if(lv >= 1000)para *= 4;
            if(lv >= 5000)para *= 4;
            if(lv >= 10000)para *= 4;
            if(lv >= 50000)para *= 4;
            if(lv >= 100000)para *= 4;
        }else if(itemID == 46){
            //ファイヤー
            para = 20*2*lv + lv*(lv-1)*0.5f *2;
        }

        // For ID 46 the result is 40·lv + lv·(lv−1) regardless of the data columns, so lv 3 gives
        // 126.
        return para;
    }
    public float GetParaP2(int lv, bool okGaibuPowerUp)
    {
        // Only the lvmax cap applies here. ID 46 gives 5 per level, so lv 4 gives 20; every other
        // ID gives 0.
        if(lvmax != 0 && lv > lvmax)lv = lvmax;

        float para = 0;

        if(itemID == 46)
        {
            //増加率
            para = (lv * 5);
        }
        
        return para;
    }

    public string DebugLogStrOut()
    {
        string s = string.Empty;

        s += "ID:"+itemID+" "+name;

        if(s.Length<=14){
            s += "\t";
        }

        int maxCount = lvmax;

        s += "\tMax:<color=#F00>"+maxCount+"</color> ";

        // Values are printed only for capped items, evaluated at the cap without boosts.
        // paraStr_NoGaibu appears blank until SetShopStrData has run.
        if(maxCount != 0){
            s += "値1:<color=#F00>"+GetParaP1(maxCount,false)+"</color> ";
            s += "値2:<color=#F00>"+GetParaP2(maxCount,false)+"</color> ";
        }
        s += "説明上の値(1LV):<color=#F00>"+paraStr_NoGaibu+"</color> ";


        return s;
    }

}
