/*
 * Collects callbacks for one request made through a ReWWW and delivers the reply to all of them
 * together. POST adds the callback to a set, so an identical delegate is held once, and it starts
 * a request only when none is pending, by default after a 0.5-second unscaled delay. Receive
 * invokes each callback with the reply or null, clears the set and allows the next request.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using DG.Tweening;


public class ResultFuncWWW
{
    ReWWW reWWW;

    /// <summary>
    /// The default of 0 gives an empty delay array, so a failed post reports null without any
    /// resend.
    /// </summary>
    public ResultFuncWWW(string url,int sikouTimeMax=0)
    {
        reWWW = new ReWWW(url,sikouTimeMax);
    }

    HashSet<UnityAction<Dictionary<string, string>>> funcList;//受取

    //正常に送信終了したら//
    void Receive(Dictionary<string, string> dict)    //リザルトへ戻る
    {
        foreach (var item in funcList)
        {
            item(dict);    //所定の走行
        }
        funcList.Clear();

        isNow = false;
    }

    public Dictionary<string, string> SendDict
    {
        get
        {
            // Values written here go into the inner ReWWW dictionary and are the ones sent.
            return reWWW.SendDict;
        }
    }

    bool isNow;
    public bool IsNow()
    {
        return isNow;
    }

    public void POST(UnityAction<Dictionary<string, string>> resFunc,bool fastPost = false)
    {
        if (funcList == null) funcList = new HashSet<UnityAction<Dictionary<string, string>>>();
        if (resFunc != null) funcList.Add(resFunc);

        if (!isNow)
        {
            isNow = true;

            if (fastPost)
            {
                reWWW.POST(Receive);
            }
            else
            {
                DOVirtual.DelayedCall(0.5f, delegate {
                    reWWW.POST(Receive);
                },true);
            }
        }

    }


}
