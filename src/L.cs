using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// 言語と数字の表示。
/// Texts come from Data/L.json, one entry per key with a Japanese ("ja") and an English ("en")
/// text; Japanese shows "ja" and every other language shows "en". A key missing from the table is
/// returned as it is.
/// Language numbers (getContry): 0 ja, 1 en, 2 zh-CN, 3 zh-TW, 4 ko, 5 es, 6 id; -1 until setLan
/// has decided it.
/// </summary>
public class L : MonoBehaviour
{
    public const int 日本語 = 0;

    static int contry = -1;

    static Dictionary<string, Dictionary<string, string>> table;

    static Dictionary<string, Dictionary<string, string>> getTable()
    {
        if (table == null)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Data", "L.json");
            table = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path));
        }
        return table;
    }

    /// <summary>
    /// The language the texts are shown in. Before setLan has run (the title's Start sets its texts
    /// before the web view answers), a saved title choice is used, otherwise the system language.
    /// </summary>
    static int hyouziLang()
    {
        if (contry != -1) return contry;
        if (DataVFennozo13.inst.setLange > 0) return DataVFennozo13.inst.setLange;
        return Application.systemLanguage == SystemLanguage.Japanese ? 日本語 : 1;
    }

    public static string g(string k)
    {
        Dictionary<string, string> t;
        if (!getTable().TryGetValue(k, out t)) return k;
        return t[hyouziLang() == 日本語 ? "ja" : "en"];
    }

    /// <summary>
    /// For TextMeshPro labels. The table's texts hold no rich-text tags (the callers add their own,
    /// % sizes for TextMeshPro), so the lookup is the same as g.
    /// </summary>
    public static string gTMP(string k)
    {
        return g(k);
    }

    /// <summary>Item texts: "con"+itemID+"name", "con"+itemID+"setu" and "setumei2".</summary>
    public static string g_item(string k)
    {
        return g(k);
    }

    /// <summary>Soldier names: the Japanese name from DataMy's Name column is the key.</summary>
    public static string g_my(string name)
    {
        return g(name);
    }

    /// <summary>
    /// FirstL_TMP labels. Every key lives in the one table, so the label's mode picks nothing
    /// different.
    /// </summary>
    public static string getStr_FirstL_TMP(string k, int mode)
    {
        return gTMP(k);
    }

    public static int getContry()
    {
        return contry;
    }

    /// <summary>One value per language, in getContry order.</summary>
    public static int LZ(int ja, int en, int zhCN, int zhTW, int ko, int es, int id)
    {
        return new int[] { ja, en, zhCN, zhTW, ko, es, id }[hyouziLang()];
    }

    public static float LZ(float ja, float en, float zhCN, float zhTW, float ko, float es, float id)
    {
        return new float[] { ja, en, zhCN, zhTW, ko, es, id }[hyouziLang()];
    }

    /// <summary>
    /// The device language from the web view (navigator.language, e.g. "ja-JP", "zh-TW"); an empty
    /// string when the page failed. A language chosen on the title (DataVFennozo13.setLange, 1..6,
    /// 0 = never chosen) wins over it.
    /// </summary>
    public void setLan(string navigatorLanguage)
    {
        if (DataVFennozo13.inst.setLange > 0)
        {
            chengLang(DataVFennozo13.inst.setLange);
            return;
        }

        string s = navigatorLanguage.ToLowerInvariant();
        int n;
        if (s.StartsWith("ja")) n = 0;
        else if (s.StartsWith("en")) n = 1;
        else if (s.StartsWith("zh")) n = (s.Contains("tw") || s.Contains("hk") || s.Contains("mo") || s.Contains("hant")) ? 3 : 2;
        else if (s.StartsWith("ko")) n = 4;
        else if (s.StartsWith("es")) n = 5;
        else if (s.StartsWith("id") || s.StartsWith("in")) n = 6;
        else
        {
            // Other languages, or no answer: a Japanese system reads Japanese, any other English.
            n = Application.systemLanguage == SystemLanguage.Japanese ? 0 : 1;
        }
        chengLang(n);
    }

    /// <summary>Sets the language (0..6); the title's language buttons call it with 1..6.</summary>
    public void chengLang(int n)
    {
        contry = n;
        // Item names and descriptions are cached in the old language.
        ItemParame.ChangeLang();
    }

    // ------------------------------------------------------------------ 単位
    // Below 10,000 a number is written in full with commas ("9,999"). From 10,000 up it shows its
    // top two groups with their units: Japanese groups of 4 digits with 万 億 兆 京
    // ("1億2345万"), other languages groups of 3 with K M B T ("123M456K"). Past the four named
    // units come a..z, then aa..zz, e.g. 1e40 is "1f" in Japanese and "10i" in English.
    // Fractions are dropped.

    static readonly string[] taniJa = { "", "万", "億", "兆", "京" };
    static readonly string[] taniEn = { "", "K", "M", "B", "T" };

    static readonly BigDoubleGALBETIA taniTemp = new BigDoubleGALBETIA(0);

    /// <summary>Digits per unit step: 4 for Japanese, 3 otherwise.</summary>
    static int ketaTani()
    {
        return hyouziLang() == 日本語 ? 4 : 3;
    }

    /// <summary>
    /// The top group, the group below it and the unit index of the top group (1 = 万 or K, 5 = a,
    /// 31 = aa). Only for values of 10,000 or more.
    /// </summary>
    static void taniGroup(BigDoubleGALBETIA b, out long ue, out long sita, out int tani)
    {
        int k = ketaTani();
        tani = (b.sumKETA - 1) / k;
        // absNum * 10^e holds the top two groups as one whole number.
        int e = b.zeroKETA - (tani - 1) * k;
        double absNum = Math.Abs(b.num);
        double v = e >= 0 ? absNum * BigDoubleGALBETIA.pow10[e] : absNum / BigDoubleGALBETIA.pow10[-e];
        // A tiny lift, so a quotient that should be whole (10000) but lands just under it
        // (9999.999999999998) is not cut down by one.
        long topTwo = (long)Math.Floor(v * 1.000000000001);
        long p = (long)BigDoubleGALBETIA.pow10[k];
        ue = topTwo / p;
        sita = topTwo % p;
        if (ue >= p)
        {
            sita = ue % p;
            ue /= p;
            tani++;
        }
    }

    static string taniStr(int tani)
    {
        if (tani <= 4) return hyouziLang() == 日本語 ? taniJa[tani] : taniEn[tani];
        if (tani <= 30) return ((char)('a' + tani - 5)).ToString();
        int t = tani - 31;
        return "" + (char)('a' + t / 26) + (char)('a' + t % 26);
    }

    public static string Tani(BigDoubleGALBETIA b)
    {
        string fugou = b.num < 0 ? "-" : "";
        if (b.sumKETA <= 4)
        {
            return fugou + Math.Floor(Math.Abs(b.getDouble_Fast())).ToString("#,0", CultureInfo.InvariantCulture);
        }
        long ue, sita;
        int tani;
        taniGroup(b, out ue, out sita, out tani);
        string s = fugou + ue + taniStr(tani);
        if (sita > 0)
        {
            s += sita + taniStr(tani - 1);
        }
        return s;
    }

    public static string Tani(double d)
    {
        return Tani(taniTemp.set(d));
    }

    public static string Tani(float f)
    {
        return Tani(taniTemp.set(f));
    }

    /// <summary>The saved form of a BigDoubleGALBETIA: [num, zeroKETA, sumKETA].</summary>
    public static string Tani(double[] a)
    {
        return Tani(taniTemp.set(a));
    }

    /// <summary>
    /// The sprite indexes DamegeText.SetCount draws, rightmost first: 0-9 digits, 10-13 the named
    /// units, 14-39 the letters a..z. A two-letter unit is left as one index of 40 or more
    /// (40 = aa); TaniASprit splits it. Those only appear from 10^93, so Effect splits only when
    /// sumKETA is 90 or more.
    /// </summary>
    public static int[] TaniA(BigDoubleGALBETIA b)
    {
        List<int> a = new List<int>(12);
        if (b.sumKETA <= 4)
        {
            addKeta(a, (long)Math.Floor(Math.Abs(b.getDouble_Fast())));
            return a.ToArray();
        }
        long ue, sita;
        int tani;
        taniGroup(b, out ue, out sita, out tani);
        if (sita > 0)
        {
            if (tani - 1 > 0) a.Add(9 + tani - 1);
            addKeta(a, sita);
        }
        a.Add(9 + tani);
        addKeta(a, ue);
        return a.ToArray();
    }

    /// <summary>Adds the digits of n, lowest first.</summary>
    static void addKeta(List<int> a, long n)
    {
        do
        {
            a.Add((int)(n % 10));
            n /= 10;
        } while (n > 0);
    }

    /// <summary>Splits two-letter unit indexes (40 and up) from TaniA into their two letters.</summary>
    public static int[] TaniASprit(int[] a)
    {
        List<int> r = new List<int>(12);
        for (int i = 0; i < a.Length; i++)
        {
            if (a[i] >= 40)
            {
                int t = a[i] - 40;
                // Rightmost first: the second letter, then the first.
                r.Add(14 + t % 26);
                r.Add(14 + t / 26);
            }
            else
            {
                r.Add(a[i]);
            }
        }
        return r.ToArray();
    }
}
