/*
 * Obtains a server NID once an MID exists, stores it in DataVFennozo13.inst.nidA, and then
 * confirms it with a second request. In nidA, slot 1 holds the NID, slot 2 a random value sent
 * with the request, and slot 3 a flag that becomes 1 after a successful check. GetNID answers from
 * memory or from the stored slot; otherwise it queues the callback and MakeNID posts a request,
 * whose Receive stores, saves and notifies. Update retries GetNID once after 15 seconds and runs
 * ServerCheck when a scheduled timer ends; the shared netLoading flag stops a second request from
 * starting while one awaits a reply.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class GetNIDMana : MonoBehaviour
{
    public MainParameMana mainParameMana;

    public static GetNIDMana inst;

    private void Awake()
    {
        inst = this;
    }

    bool isMakedNID;
    public bool IsMakedNID()
    {
        // GetNID can set isMakedNID from stored data, so the value returned may change during this
        // call.
        if (!isMakedNID)
        {
            GetNID(null);
        }

        return isMakedNID;
    }

    double nid;
    string tNIDStr = string.Empty;
    public string GetNIDStr()
    {
        if (isMakedNID)
        {
            if (tNIDStr.Length == 0) tNIDStr = nid.ToString();
            return tNIDStr;
        }
        // Until an NID is made, the string is "-1"; after that it is built once from nid and
        // reused.
        return "-1";
    }

    //情報が入ったら呼ばれる
    private HashSet<UnityAction<double>> funcList;

    public void GetNID(UnityAction<double> func)
    {
        if (isMakedNID)
        {
            if (func != null) func(nid);
            return;
        }

        var tMID = GetMIDMana.inst.GetMID();
        // GetMID() uses its default isNet true, so it may start an MID request; an MID of 0 or
        // less ends this call with -1.
        if (tMID <= 0)
        {
            if (func != null) func(-1);
            return;
        }

        var tNid = GetNIDA(1);
        var tRid = GetNIDA(3);
        // A stored NID above 1 counts as made. A check flag of 0 sends the server check at once,
        // and Update is switched off.
        if (tNid > 1)
        {
            isMakedNID = true;
            nid = tNid;
            if (func != null) func(nid);

            if (tRid == 0)
            {
                CheckStart(-1);
            }
            enabled = false;
            return;
        }

        if (funcList == null) funcList = new HashSet<UnityAction<double>>();
        if (func != null) funcList.Add(func);

        // If no request could start, every queued callback, including ones from earlier calls,
        // gets -1 and the queue is emptied.
        if (!MakeNID())
        {
            foreach (var item in funcList)
            {
                item.Invoke(-1);
            }
            funcList.Clear();
        }
    }

    bool MakeNID()
    {
        if (DebugMana.inst.isDebugDisabledNet) return false;

        // netLoading is shared with ServerCheck, so neither request starts while the other awaits
        // its reply.
        if (netLoading) return false;
        netLoading = true;


        var PID = PlayerIDMana.GetID();
        var MID = GetMIDMana.inst.GetMID();
        if (MID <= 0)
        {
            return false;
        }

        // Random.value lies in [0,1], giving a whole number from 100 to 30100; for example, 0.5
        // gives 15100.
        var rnd_A = Mathf.Floor(UnityEngine.Random.value * 30000) + 100;

        SetNIDA(2, rnd_A);
        // RID is read back from slot 2, so the value sent is the one stored.
        var RID = GetNIDA(2);

        WWWMana.inst.tempDict.Clear();

        //送信データ
        WWWMana.inst.tempDict.Add("s_key", "YOUR_NID_KEY");
        WWWMana.inst.tempDict.Add("s_pid", PID + "");
        WWWMana.inst.tempDict.Add("s_mid", MID + "");
        WWWMana.inst.tempDict.Add("s_rid", RID + "");

        WWWMana.inst.POST(Receive, TTKURL.url_GetNID, WWWMana.inst.tempDict, 0);

        return true;
    }

    bool netLoading;

    void Receive(Dictionary<string, string> dict)
    {
        netLoading = false;

        if (dict != null && dict.ContainsKey("NID"))
        {
            //取得成功
            string NID1 = dict["NID"];
            // double.Parse throws on a non-numeric NID, and the queued callbacks are then left in
            // place.
            SetNIDA(1, double.Parse(NID1));
            SaveNID();

            foreach (var item in funcList)
            {
                item.Invoke(GetNIDA(1));
            }
            // The server check is scheduled for one second later and run by Update.
            CheckStart(1f);
        }
        else
        {
            //取得失敗
            foreach (var item in funcList)
            {
                item.Invoke(-1);
            }
        }
        funcList.Clear();
    }

    /// <summary>
    /// checkStartTimer runs GetNID once after 15 seconds; a checkTimer at or below 0 means no check
    /// is pending.
    /// </summary>
    float checkStartTimer = 15;
    float checkTimer = -1;

    private void CheckStart(float startTime)    //0未満で即スタート
    {
        if (startTime < 0)
        {
            ServerCheck();
        }
        else
        {
            // A non-negative time re-enables the component so that Update can count it down.
            enabled = true;
            checkTimer = startTime;
        }
    }

    void Update()
    {
        if (checkStartTimer > 0)
        {
            checkStartTimer -= Time.deltaTime;
            if (checkStartTimer <= 0)
            {
                GetNID(null);
            }
        }

        if (checkTimer > 0)
        {
            // An active check timer cancels the pending 15-second retry.
            checkStartTimer = -1;
            checkTimer -= Time.deltaTime;
            if (checkTimer <= 0)
            {
                // The component disables itself before the check, so each scheduled check runs
                // once.
                enabled = false;
                ServerCheck();
            }

        }
    }

    void ServerCheck()
    {
        if (netLoading) return;
        netLoading = true;

        var nidA = DataVFennozo13.inst.nidA;

        // Only an NID above 1 is sent for checking; otherwise no request is made.
        if (nidA[1] > 1)
        {
            WWWMana.inst.tempDict.Clear();
            //送信データ
            WWWMana.inst.tempDict.Add("s_key", "YOUR_NID_CHECK_KEY");
            WWWMana.inst.tempDict.Add("s_nid", nidA[1] + "");
            WWWMana.inst.POST(ServerCheckReceive, TTKURL.url_GetNIDCheck, WWWMana.inst.tempDict, 0);
        }

    }

    void ServerCheckReceive(Dictionary<string, string> dict)
    {
        netLoading = false;
        if (dict != null && dict.ContainsKey("ok"))
        {
            //取得成功
            SetNIDA(3, 1);
            SaveNID();
        }
        else
        {
            //取得失敗
        }
    }

    double GetNIDA(int i) { return DataVFennozo13.inst.nidA[i]; }
    /// <summary>
    /// Each write sets save_nidA, and SaveNID then calls FSave_nidA to store the array.
    /// </summary>
    void SetNIDA(int i, double value) { DataVFennozo13.inst.nidA[i] = value; DataVFennozo13.inst.save_nidA = true; }
    void SaveNID()
    {
        DataVFennozo13.inst.FSave_nidA();
    }
}
