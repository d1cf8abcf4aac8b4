/*
 * Records the app's version history in DataVFennozo81.versionStr as a comma-separated list such as
 * "1.9.7,1.9.8" and derives the first and highest versions as dotless integers. init runs once; it
 * fills versionStr from ES2 storage when empty and gives gameResetVarInt a default. dataSyori
 * appends currentVar when it is not already last and recomputes firstVarInt and maxVarInt. getList
 * and getStr convert between the string and a list, stopping at the first empty piece.
 */
using System.Collections.Generic;
using UnityEngine;

public class VerasionMana
{
    /// <summary>
    /// Verasionは198することで.を抜いた時にかぶりにくいようにしている
    /// メジャーは2,マイナー98??,パッチは00
    /// </summary>
    public static readonly string currentVar = "1.9.8";
    /// <summary>
    /// The dotless form of currentVar, e.g. "1.9.8" gives 198; dataSyori checks both against
    /// MainParameMana's copies.
    /// </summary>
    public static readonly int currentVarInt = 198;
    public int maxVarInt = 0;
    public int firstVarInt = 0;
    /// <summary>
    /// Set by both init and dataSyori, so either call makes this instance current.
    /// </summary>
    public static VerasionMana inst = null;//仕込む

    /// <summary>
    /// debug用
    /// </summary>
    public static readonly int rebyuMinVarInt = 196;

    public bool initOK = false;
    public VerasionMana() {
        


    }
    public void init() {
        // initOK makes repeated calls do nothing.
        if (!initOK) {
            initOK = true;
            inst = this;

            // versionStr is rebuilt only when empty, from a 250-entry array.
            if (DataVFennozo81.inst.versionStr.Length == 0) {
                string[] ds = ES2VarFennozo.LoadStringArray(250, "versionStr");
                // When the last entry is null, every null entry becomes an empty string, so
                // getStringFromArray can stop at the first empty one.
                if (ds[249] == null) {
                    for (int a = 0; a < ds.Length; a++) {
                        if (ds[a] == null) {
                            ds[a] = string.Empty;
                        }
                    }
                }
                DataVFennozo81.inst.versionStr = getStringFromArray(ds);
            }

            // -1 marks unset: the stored value is loaded, and if it is still -1 it defaults to
            // 150.
            if (DataVFennozo81Wrapper.gameResetVarInt == -1) {
                DataVFennozo81Wrapper.gameResetVarInt = ES2VarFennozo.LoadInt(-1, "gameResetVarInt");

                if (DataVFennozo81Wrapper.gameResetVarInt == -1) {
                    DataVFennozo81Wrapper.gameResetVarInt = 150;//現行
                }
            }


        }
    }


    public void dataSyori()
    {
        inst = this;
        if (MainParameMana.currentVar != currentVar)
        {
            Debug.LogError("バージョンが同じじゃない");
        }
        if (MainParameMana.currentVarInt != currentVarInt)
        {
            Debug.LogError("バージョンが同じじゃない");
        }
        if (MainParameMana.rebyuMinVarInt != rebyuMinVarInt)
        {
            Debug.LogError("バージョンが同じじゃない");
        }

        
        List<string> versionList = getList(DataVFennozo81.inst.versionStr);
        // Appends only when the list is empty or ends in a different version, so another start on
        // the same version adds nothing, while a move back to an older version appends it again.
        if (versionList.Count == 0 || versionList[versionList.Count - 1] != currentVar) {//最後が同じものかチェック
            versionList.Add(currentVar);
            DataVFennozo81.inst.versionStr = getStr(versionList);
            DataVFennozo81.inst.DelaySAVE(0.3f);
        }
        
        // The "0" prefix leaves the value unchanged, e.g. "1.9.7" becomes "0197" and parses to
        // 197. The list is non-empty here because currentVar was just ensured.
        firstVarInt = int.Parse("0" + versionList[0].Replace(".", string.Empty));
        maxVarInt = 0;
        // maxVarInt is the highest dotless value anywhere in the history, which need not be the
        // last entry.
        for (int a = 0; a < versionList.Count; a++) {
            int varInt = int.Parse(versionList[a].Replace(".", string.Empty));
            if (maxVarInt < varInt) { maxVarInt = varInt; }//最大値取得

        }

        // A zero is replaced with the same default of 150 that init uses.
        if (DataVFennozo81Wrapper.gameResetVarInt == 0)
        {
            DataVFennozo81Wrapper.gameResetVarInt = 150;//現行
        }
    }

    /// <summary>
    /// Joins entries from t[0] with commas and stops at the first empty one; t[0] is taken even if
    /// it is empty.
    /// </summary>
    public string getStringFromArray(string[] t) {
        string val = t[0];
        for (int a = 1; a < t.Length; a++) {
            string val2 = t[a];
            if (val2 == string.Empty) {
                break;
            }
            val = val + "," + val2;
        }

        return val;
    }

    /// <summary>
    /// 配列を文字列にする
    /// "1.0.0","1.0.5"
    /// </summary>
    public string getVerStr1() {
        // Dots are removed. For example, "1.0.0","1.0.5" give "100,105". Slots past the stored
        // entries are null and read as empty.
        string[] ds = ES2Load.LoadStringArray(250, "versionStr");
        string result = string.Empty;
        result += (ds[0] ?? string.Empty).Replace(".", string.Empty);
        for (int a = 1; a < ds.Length; a++) {
            string val2 = (ds[a] ?? string.Empty).Replace(".", string.Empty);
            if (val2 == string.Empty) {
                break;
            }
            result = result + "," + val2;
        }
        return result;
    }
    public string getVerStr() {
        return DataVFennozo81.inst.versionStr;
    }

    /// <summary>
    /// 文字列をリストにする
    /// "1.0.0","1.0.5"
    /// </summary>
    public List<string> getList(string stringArray) {
        // Split keeps empty pieces, and the first empty one ends the list; e.g. "1.9.7,,1.9.8"
        // gives only "1.9.7", and an empty string gives an empty list.
        string[] pieces = stringArray.Split(',');
        List<string> val = new List<string>();
        for (int a = 0; a < pieces.Length; a++) {
            if (pieces[a] != string.Empty) {
                val.Add(pieces[a]);
            } else {
                break;
            }
        }
        return val;
    }

    /// <summary>
    /// リストを文字列にする
    /// </summary>
    public string getStr(List<string> list) {
        if (list == null) {
            Debug.Log("Nullエラー");
        }
        // An empty list gives an empty string; otherwise the items are comma-joined, which getList
        // reverses for lists without empty items.
        if (list.Count == 0) {
            return string.Empty;
        }
        string val = list[0];
        for (int a = 1; a < list.Count; a++) {
            val = val + "," + list[a];
        }
        return val;
    }
}
