/*
 * Wraps WWWMana.inst.POST with automatic resends. A null reply schedules another post after the
 * next delay in sikouTimeA, and once every delay has been used the callback receives null. Each
 * instance runs one request at a time, and POST refuses while isNow is set. When DebugMana
 * disables networking, the constructor leaves the object unset and POST reports null at once.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using DG.Tweening;

public class ReWWW
{
    int errorTimes;
    float[] sikouTimeA;
    string url;
    public Dictionary<string, string> SendDict = new Dictionary<string, string>();

    public ReWWW(string url, int sikouTimeMax =3)
    {
        if (DebugMana.inst.isDebugDisabledNet) return;

        this.url = url;
        SendDict.Clear();

        errorTimes = 0;
        isNow = false;

        if (sikouTimeA == null)
        {
            // Delays are 1 + 0.45·i seconds, plus 2.5 from the fifth one on; a maximum of 3 gives
            // 1, 1.45 and 1.9.
            sikouTimeA = new float[sikouTimeMax];

            for (int i = 0; i < sikouTimeA.Length; i++)
            {
                sikouTimeA[i] = 1 + i * 0.45f;
                if (i >= 4) sikouTimeA[i] += 2.5f;
            }
        }
    }

    public void Receive(Dictionary<string, string> dict)    //リザルトへ戻る
    {
        if (dict != null)
        {
            isNow = false;
            if (resFunc != null) resFunc(dict);    //所定の走行
        }
        else
        {
            // After all delays are used, the caller gets null; each new send starts its retries
            // again.
            if (errorTimes < sikouTimeA.Length)
            {
                // The true argument makes DOTween ignore Unity's time scale, so resends still
                // happen while the game is paused.
                DOVirtual.DelayedCall(sikouTimeA[errorTimes], delegate
                {
                    // Resends always use 2 for the last argument, whatever Bom was passed to POST.
                    WWWMana.inst.POST(Receive, url, SendDict, 2);
                }, true);
                errorTimes++;
            }
            else
            {
                isNow = false;
                if (resFunc != null) resFunc(null);    //所定の走行

            }
        }

    }

    bool isNow;
    public bool IsNow()
    {
        return isNow;
    }

    UnityAction<Dictionary<string, string>> resFunc;
    public bool POST(UnityAction<Dictionary<string, string>> resFunc,int Bom = 2)
    {
        if (DebugMana.inst.isDebugDisabledNet) {
            // The callback runs before POST returns.
            resFunc(null);
            return false;
        }

        if (!isNow)
        {
            this.resFunc = resFunc;
            isNow = true;
            errorTimes = 0;

            WWWMana.inst.POST(Receive, url, SendDict, Bom);
            return true;
        }
        return false;
    }


}
