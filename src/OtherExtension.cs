/*
 * Helpers for lists, dictionaries and arrays: growing a list so an index exists before writing to
 * it, counting into a dictionary, substring search over string arrays, array copying, and
 * conversion to and from comma-separated text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class OtherExtension
{

    /// <summary>
    /// Pads with zeros until id is a valid index, then adds plus. For example, with Count 2 and id
    /// 4, three zeros are appended to reach Count 5.
    /// </summary>
    public static void Add_ForceID_Fill0(this List<int> list, int id, int plus)
    {
        int i = list.Count - 1;
        if (i < id)
        {
            for (; i < id; i++)
            {
                list.Add(0);
            }
        }
        list[id] += plus;
    }
    /// <summary>
    /// A missing key starts at plus, so repeated calls accumulate per key.
    /// </summary>
    public static void AddOrPlus(this Dictionary<int, int> dict, int key, int plus)
    {
        if (!dict.ContainsKey(key))
        {
            dict.Add(key, plus);
        }
        else
        {
            dict[key] += plus;
        }
    }

    public static void Set_ForceID(this List<Sprite> list, int id, Sprite set)
    {
        int i = list.Count - 1;
        if (i < id)
        {
            for (; i < id; i++)
            {
                list.Add(null);
            }
        }

        list[id] = set;
    }

    public static void Set_ForceID(this List<int> list, int id, int set)
    {
        int i = list.Count - 1;
        if (i < id)
        {
            for (; i < id; i++)
            {
                list.Add(0);
            }
        }

        list[id] = set;
    }

    //配列の中に、findStrに一致するものがあるかないか
    public static bool FindStr(this string[] arr, string find)
    {

        // Matches when find occurs anywhere in an element, not only when the whole string is
        // equal.
        foreach (string x in arr )
        {
            if (x.LastIndexOf(find) != -1)
            {
                return true;
            }
        }

        return false;
    }


    //配列の中に、findStrに合致するものを返す find が合致するのを"見つける"
    public static string findStr_Dlay(this string[] arr, string find)
    {

        // Returns the first element containing find, or null when none does.
        foreach (string x in arr)
        {
            if (x.LastIndexOf(find) != -1)
            {
                return x;
            }
        }
        return null;
    }

    /// <summary>
    ///Arrayのコピーを戻す
    /// </summary>
    public static T[] DeepCopy<T>(this T[] self)
    {
        var arr = new T[self.Length];
        // Copies element values, so for reference types both arrays share the same objects.
        Array.Copy(self, arr, self.Length);
        return arr;
    }

    //指定した配列を ","区切りのデータで返す ToStringはオーバーライドしていない。
    public static string ChengeTA_String<T>(this T[] data)
    {
        string rt = string.Empty;
        // An empty array yields an empty string; [1,2,3] yields "1,2,3".
        if (data.Length >= 1)
        {
            rt += data[0];
        }
        for (int i = 1; i < data.Length; i++)
        {
            rt += "," + data[i];
        }
        return rt;
    }

    public static int[] ChengeString_TA<T>(this string data)
    {
        // Reverses ChengeTA_String for int arrays, so "1,2,3" gives [1,2,3]; any piece that is not
        // an integer makes int.Parse throw.
        var g = data.Split(',');
        int[] gi = new int[g.Length];
        for (int i = 0; i < gi.Length; i++)
        {
            gi[i] = int.Parse(g[i]);
        }
        return gi;
    }
}
