/*
 * Wraps Unity's WWW requests: POST builds a form from a string dictionary, starts WaitForRequest
 * as a coroutine and returns the WWW handle. The coroutine turns a reply such as "a=1&b=2" into
 * key-value pairs for the caller's callback. The pairs live in the shared tempDict, cleared and
 * refilled for every reply, so callbacks must copy anything they keep. bomIssue sets whether keys
 * are also stored with a UTF-8 byte order mark toggled, and a debug flag makes every POST answer
 * null at once without touching the network.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.Events;

using System.IO;
using System.Text;

//WWW通信を司どるクラス

public class WWWMana : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake wins.
    /// </summary>
    public static WWWMana inst;

    public Dictionary<string, string> tempDict = new Dictionary<string, string>();
    /// <summary>
    /// Hands out the same dictionary the reply parser fills, so its contents are wiped by the next
    /// reply.
    /// </summary>
    public Dictionary<string, string> GetTempDict()
    {
        //使いまわし前提なので、一週回って帰ってきたら初期化しとく。
        tempDict.Clear();
        return tempDict;
    }

    private void Awake()
    {
        inst = this;
    }

    //*********************************************************
    //データ付きの通信

    public WWW POST(UnityAction<Dictionary<string, string>> resFunc, string url, Dictionary<string, string> data, int bomIssue = 0)
    {



        //「CIL」「ワッチマン」タグをつけている人↓
        if (DebugMana.inst.isDebugDisabledNet)
        {
            // The callback runs synchronously before POST returns, and the caller gets a null
            // handle.
            resFunc(null);
            return null;
        }

        /********************************/

        if (data == null || data.Count == 0)
        {
            //データが空
            return POST(resFunc, url, bomIssue);
        }

        // Reached only with at least one field; each entry becomes one form field.
        var form = new WWWForm();

        foreach (var item in data)
        {
            form.AddField(item.Key, item.Value);
        }

        WWW ww;

        ww = new WWW(url, form);
        StartCoroutine(WaitForRequest(ww, resFunc, bomIssue));

        return ww;
    }

    public WWW POST(UnityAction<Dictionary<string, string>> resFunc, string url, int bomIssue)
    {
        //「CIL」「ワッチマン」タグをつけている人↓
        if (DebugMana.inst.isDebugDisabledNet)
        {
            resFunc(null);
            return null;
        }

        /********************************/

        WWW ww;

        // Without form data WWW issues a GET instead of a POST.
        ww = new WWW(url);
        StartCoroutine(WaitForRequest(ww, resFunc, bomIssue));

        return ww;
    }

    //バイナリも一緒のPOSTメソッド
    public WWW POST(UnityAction<Dictionary<string, string>> resFunc, string url,
        Dictionary<string, string> data, string bainariPass, string bainariKey)
    {
        //「CIL」「ワッチマン」タグをつけている人↓
        if (DebugMana.inst.isDebugDisabledNet)
        {
            resFunc(null);
            return null;
        }

        WWWForm form = new WWWForm();
        foreach (var item in data)
        {
            form.AddField(item.Key, item.Value);
        }

        // The whole file at bainariPass is read into memory and attached under bainariKey; the
        // reply is parsed with bomIssue 2.
        form.AddBinaryData(bainariKey, LoadBin(bainariPass), "a.zip");

        WWW ww;

        ww = new WWW(url, form);

        StartCoroutine(WaitForRequest(ww, resFunc, 2));
        return ww;
    }

    private byte[] LoadBin(string path)
    {
        // A missing path throws here, before any request is made.
        FileStream s = new FileStream(path, FileMode.Open);
        BinaryReader reader = new BinaryReader(s);
        byte[] bs = reader.ReadBytes((int)reader.BaseStream.Length);

        reader.Close();

        return bs;
    }

    //通信結果を解析して返す
    private IEnumerator WaitForRequest(WWW www, UnityAction<Dictionary<string, string>> resFunc, int bomIssue)
    {
        // Resumes once the request has finished, whether it succeeded or failed.
        yield return www;//WWWメソッドの終了を「yield」は監視する


        if (www.error == null)
        {
            string pg = www.text;

            //結果解析
            tempDict.Clear();
            // A reply that is empty or has no '=' leaves tempDict empty, and the callback still
            // gets it as a non-null success.
            if (!string.IsNullOrEmpty(pg) && pg.IndexOf('=') != -1)
            {
                //2つ以上解析できる
                if (pg.IndexOf('&') != -1)
                {

                    // Example: "a=1&b=x=y" gives a → "1" and b → "x=y".
                    string[] pairs = pg.Split('&');

                    if (bomIssue == 0)
                    {
                        for (int i = 0; i < pairs.Length; i++)
                        {
                            // A segment without '=' (an empty one from a trailing or doubled '&',
                            // or text after a '&' inside a value) reads as an empty value.
                            string[] s2 = pairs[i].Split('=');
                            tempDict[s2[0]] = GetEqualStr123(s2);
                        }
                    }
                    else if (bomIssue == 1)
                    {
                        for (int i = 0; i < pairs.Length; i++)
                        {
                            string[] s2 = pairs[i].Split('=');
                            tempDict[s2[0]] = GetEqualStr123(s2);

                            // With bomIssue 1 only the first key also gets its toggled form, as a
                            // mark can only lead the whole text; values of 2 and above do this for
                            // every key.
                            if (i == 0)
                            {
                                //BOMあり
                                tempDict[BomFunc(s2[0])] = GetEqualStr123(s2);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < pairs.Length; i++)
                        {
                            string[] s2 = pairs[i].Split('=');
                            tempDict[s2[0]] = GetEqualStr123(s2);

                            //抗BOM化
                            tempDict[BomFunc(s2[0])] = GetEqualStr123(s2);
                        }
                    }
                }
                else
                {
                    //bomをキレイにすると・・・。
                    if (bomIssue == 0)
                    {
                        string[] s2 = pg.Split('=');
                        tempDict[s2[0]] = GetEqualStr123(s2);
                    }
                    else
                    {
                        string[] s2 = pg.Split('=');
                        tempDict[s2[0]] = GetEqualStr123(s2);

                        //抗BOM化
                        tempDict[BomFunc(s2[0])] = GetEqualStr123(s2);
                    }

                }
            }

            if (resFunc != null)
            {
                resFunc(tempDict);
            }
        }
        else
        {
            if (resFunc != null)
            {
                //失敗したよ！
                resFunc(null);
            }
        }


        // Disposed after the callback has run, on success and on failure alike.
        www.Dispose();
    }


    //「=」以降の値を取り出す(値の中の「=」もつなげる)
    string GetEqualStr123(string[] a)
    {
        // Rejoins everything after the first '=', so values may contain '=': "k=a=b" splits into
        // three parts and returns "a=b", while "k" alone returns an empty string.
        string s = a.Length > 1 ? a[1] : string.Empty;

        if (a.Length >= 3)
        {
            for (int i = 2; i < a.Length; i++)
            {
                s += ("=" + a[i]);
            }
        }
        return s;
    }



    string BomFunc(string src)
    {
        var bs = Encoding.UTF8.GetBytes(src);
        var len = bs.Length;
        if (len >= 3 && bs[0] == 0xef && bs[1] == 0xbb && bs[2] == 0xbf)
        {
            // BOM付きの場合は、先頭3バイトを取り除く
            byte[] newBs = new byte[len - 3];
            for (int i = 0; i < newBs.Length; i++) newBs[i] = bs[i + 3];
            return Encoding.UTF8.GetString(newBs);
        }
        else
        {
            // BOMなしの場合は、BOM付きにする
            byte[] newBs = new byte[len + 3];
            newBs[0] = 0xef; newBs[1] = 0xbb; newBs[2] = 0xbf;
            for (int i = 3; i < newBs.Length; i++) newBs[i] = bs[i - 3];
            return Encoding.UTF8.GetString(newBs);
        }
    }



}
