/*
 * Builds a compact backup string from several game data singletons and restores them from one.
 * hozon writes each value as "key:value," after a leading comma. It then UTF-8 encodes the text,
 * compresses it with lzip, Base64-encodes it and URL-escapes it. kaitou undoes those steps in
 * reverse order to give back the plain text. hukugen reads that plain text with the get helpers,
 * assigns the values and then schedules each singleton's delayed save.
 */
using UnityEngine;
using System;
using System.Text;
using System.Globalization;

public class DataStrSaveLoad :MonoBehaviour {



    //-----バックアップ用データ-------
    //セーブデータを作ってバックアップ用にする。
    public String hozon()
    {

        // Starting with a comma lets getH find every key, the first included, by searching for
        // ",key:".
        String d = ",";

        d = setDoubleA(d, "startTime", DataVFennozo13.inst.startTime);
        d = setStr(d, "varStr", DataVFennozo81.inst.versionStr);
		d = setDoubleA(d, "pto", DataVFennozo81.inst.pto15);
        d = setIntA(d, "bfo", DataVFennozo81.inst.bfo25);
        d = setDoubleA(d, "gei", DataVFennozo81.inst.gei);

        d = setDoubleA(d, "sin50", DataVFennozo81.inst.sin50.a);
        d = setDoubleA(d, "coin", DataVFennozo7.inst.coinExp.getSaveArray());
        d = setDoubleA(d, "coin1", DataVFennozo7.inst.coinRuikeiExp.getSaveArray());
        d = setDoubleA(d, "coin2", DataVFennozo7.inst.coinRuikeiSumExp.getSaveArray());

        d = setStr(d, "cryBuyIDZyun", DataVFennozo13.inst.crystalBuyIDZyun);
        d = setIntA(d, "cryBuyIDTimes", DataVFennozo13.inst.crystalBuyIDTimes);

        d = setIntA(d, "itemID", DataVFennozo73.inst.itemID);
        d = setIntA(d, "itemLV", DataVFennozo73.inst.itemLV);

        d = setStr(d, "BackUpTime", GALBETIATime.strDataTime());

        d = setDoubleA(d, "nidA", DataVFennozo13.inst.nidA);
        

        // The stored value is the length of the text "dataL:<d.Length>," and not of d itself; for
        // a d of 500 characters that text is "dataL:500,", so 10 is stored.
        int len = ("dataL:" + d.Length + ",").Length;
        d = setInt(d, "dataL", len);

        byte[] bs = System.Text.Encoding.UTF8.GetBytes(d);
        bs = lzip.compressBuffer(bs, 8);
        d = System.Convert.ToBase64String(bs);


        // Base64 output can contain '+', '/' and '=', so the result is escaped; kaitou must
        // unescape before decoding.
        d = WWW.EscapeURL(d);
        return d;
    }

    public string kaitou(string data)
    {
        // The steps run in exactly the reverse order of hozon's; the result is the plain key text
        // that hukugen expects.
        data = WWW.UnEscapeURL(data);
        byte[] bs = System.Convert.FromBase64String(data);
        bs = lzip.decompressBuffer(bs);
        data = System.Text.Encoding.UTF8.GetString(bs);

        return data;
    }


    public void hukugen(String s)
    {

        // A missing array key gives an empty array here, and a missing string key gives an empty
        // string.
        DataVFennozo13.inst.startTime = getDoubleA(s, "startTime", 0);
        DataVFennozo81.inst.versionStr = getStr(s, "varStr");
		DataVFennozo81.inst.pto15 = getDoubleA(s, "pto", 0);
        DataVFennozo81.inst.bfo25 = getIntA(s, "bfo");
        DataVFennozo81.inst.gei = getDoubleA(s, "gei", 0);


        DataVFennozo81.inst.sin50.SetA_Init(getDoubleA(s, "sin50", 0));
        DataVFennozo7.inst.coinExp.setSaveArray(getDoubleA(s, "coin", 0));
        DataVFennozo7.inst.coinRuikeiExp.setSaveArray(getDoubleA(s, "coin1", 0));
        DataVFennozo7.inst.coinRuikeiSumExp.setSaveArray(getDoubleA(s, "coin2", 0));

        DataVFennozo13.inst.crystalBuyIDZyun = getStr(s, "cryBuyIDZyun");
        DataVFennozo13.inst.crystalBuyIDTimes = getIntA(s, "cryBuyIDTimes");

        DataVFennozo73.inst.itemID = getIntA(s, "itemID");
        DataVFennozo73.inst.itemLV = getIntA(s, "itemLV");

        // If nidA is absent, it becomes a zero-filled array of its current length instead of an
        // empty one.
        DataVFennozo13.inst.nidA = getDoubleA(s, "nidA", DataVFennozo13.inst.nidA.Length);

        

        // Saves are scheduled only after every field has been assigned; DataVFennozo13 has
        // AllSaveON called before its DelaySAVE.
        DataVFennozo7.inst.DelaySAVE(0.1f);
        DataVFennozo13.inst.AllSaveON();
        DataVFennozo13.inst.DelaySAVE();
        DataVFennozo73.inst.DelaySAVE();

		DataVFennozo81.inst.DelaySAVE (0.3f);
    }




    /// セーブ
    /// <param name="source">配列</param>
    /// <param name="id">名前</param>
    /// <param name="data">書き込むデータ</param>
    public String setDoubleA(String source, String id, double[] data)
    {
        // For example {1.5, 2} with id "coin" appends "coin:[1.5,2],". An empty array appends
        // "coin:[]," and reads back through the empty-text path. The invariant culture keeps '.'
        // as the decimal mark, so it never clashes with the comma separator.
        String s = @"[";
        if (data.Length >= 1)
            s += data[0].ToString(CultureInfo.InvariantCulture);
        for (int i = 1; i < data.Length; i++)
            s += "," + data[i].ToString(CultureInfo.InvariantCulture);
        source += id + ":" + s + "],";
        return source;
    }

    /// <summary>
    /// セーブ
    /// </summary>
    /// <param name="source">配列</param>
    /// <param name="id">キー名前 </param>
    /// <param name="data">書き込むデータ</param>
    public String setIntA(String source, String id, int[] data)
    {
        String s = @"[";
        if (data.Length >= 1)
            s += data[0].ToString(CultureInfo.InvariantCulture);
        for (int i = 1; i < data.Length; i++)
            s += "," + data[i].ToString(CultureInfo.InvariantCulture);
        source += id + ":" + s + "],";
        return source;
    }

    public String setInt(String source, String id, int data)
    {
        source += id + ":" + data + ",";
        return source;
    }

    public String setStr(String source, String id, String data)
    {
        // The value is wrapped in single quotes, and getH stops at the first "',", so a value
        // containing "'," would be cut short there.
        source += id + ":'" + data + "',";
        return source;
    }


    //------------------

    public double[] getDoubleA(String source, String id, int len = 0)
    {
        String s = getH(source, id);
        // An absent key or "[]" both give len zeros.
        if (s == String.Empty)
            return new double[len];
        String[] s1 = s.Split(',');
        double[] r = new double[s1.Length];
        for (int i = 0; i < r.Length; i++)
            r[i] = double.Parse(s1[i], CultureInfo.InvariantCulture);
        return r;
    }

    public int[] getIntA(String source, String id)
    {
        String s = getH(source, id);
        // A missing key or an empty array gives an empty array.
        if (s == String.Empty)
            return new int[0];
        String[] s1 = s.Split(',');
        int[] r = new int[s1.Length];
        for (int i = 0; i < r.Length; i++)
            r[i] = int.Parse(s1[i], CultureInfo.InvariantCulture);
        return r;
    }

    public String getStr(String source, String id)
    {

            return getH(source, id);
    }

    public int getInt(String source, String id)
    {
            // A missing key makes getH return an empty string, which int.Parse rejects with a
            // FormatException.
            return int.Parse(getH(source, id));
    }

    private String getH(String source_str, String find)
    {
        // Only the first match is used, so a duplicated key reads its earlier value.
        String s = indenxOfAndsubString(source_str, "," + find + ":");
        if (s == String.Empty)
            return s;

        String s1 = s.Substring(0, 1);
        if (s1 == @"[")
        {
            // For the text "[1,2],x:..." the first "]," is at index 4, so the substring from 1
            // with length 3 is "1,2".
            s = s.Substring(1, s.IndexOf("],") - 1);
            return s;
        }
        
        if (s1 == @"'")
        {
            s = s.Substring(1, s.IndexOf("',") - 1);
            return s;
        }
            // Plain values, as written by setInt, end at the next comma.
            s = s.Substring(0, s.IndexOf(","));
       
        return s;
    }


    

    private String indenxOfAndsubString(String source_str, String find)
    {
        // Returns everything after the first match, or an empty string when find does not occur.
        int index = source_str.IndexOf(find);
        if (index == -1)
            return String.Empty;
        else
            return source_str.Substring(index + find.Length);
    }






}
