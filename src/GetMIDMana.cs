/*
 * Obtains a numeric MID from a server and keeps it in memory and in slot 2 of
 * DataVFennozo81Wrapper. GetMID serves the cached value first; otherwise it reads the stored
 * value, replaces a stored -1 with -2 written through setPto15notSave, and may start a request.
 * GetMIDNet posts the player ID through one reused ReWWW, and Receive parses the reply, saves it
 * and invokes the queued callbacks with the value or -1. While no positive value is known, Update
 * asks again every 60 seconds unless a request is still running.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;


public class GetMIDMana : MonoBehaviour
{
    public MainParameMana mainParameMana;

    public static GetMIDMana inst;

    public void Awake()
    {
        inst = this;
    }


    ReWWW reWWW;
    private void Start()
    {
        GetMID(true);
    }

    float MIDNotGet_ReGetTime;
    string tMIDStr = string.Empty;
    /// <summary>
    /// -1 means nothing has been read yet; any value above 0 counts as known and stops both polling
    /// and new requests.
    /// </summary>
    double tMID = -1;

    private HashSet<UnityAction<double>> funcList;

    void Update()
    {
        if (tMID > 0) return;

        MIDNotGet_ReGetTime += Time.deltaTime;
        if (MIDNotGet_ReGetTime > 60)
        {
            // The timer is not reset here, so the next frame checks the running request again.
            if (reWWW != null && reWWW.IsNow()) return;

            GetMID(true);
            MIDNotGet_ReGetTime = 0;
        }
    }

    /// <summary>
    /// APIで取得
    /// </summary>
    public double GetMID(bool isNet = true)
    {
        if (this.tMID > 0)
        {
            // Once the value is known, the component disables itself so Update stops polling.
            if (enabled) enabled = false;
            return this.tMID;
        }

        double savedMID = DataVFennozo81Wrapper.inst.getPto15(2);
        // tMID takes the stored value before the -1 test, so a stored positive value
        // short-circuits every later call.
        this.tMID = savedMID;

        if (savedMID == -1)
        {
            savedMID = -2;
            DataVFennozo81Wrapper.inst.setPto15notSave(2, savedMID);
            if (isNet) GetMIDNet(null);

        }
        else
        {
            if (isNet) GetMIDNet(null);
        }

        return savedMID;
    }

    /// <summary>
    /// 取得済みならば
    /// </summary>
    public bool IsGet()
    {
        var mid = GetMID(false);

        // Any value above -1 counts as got, so a result of -2 or 0 also returns true.
        if (mid > -1) return true;
        return false;
    }

    public string GetMIDStr()
    {
        // The placeholder of a MID not yet known is returned but not kept.
        if (!IsGet()) { Debug.LogError("MID未取得でStrは取得できない"); return GetMID(false).ToString(); }

        // The string is built once and then reused.
        if (tMIDStr.Length == 0) tMIDStr = GetMID(false).ToString();

        return tMIDStr;
    }


    /// <summary>
    /// 受信データ
    /// </summary>
    public void Receive(Dictionary<string, string> dict)
    {
        if (dict != null && dict.ContainsKey("MID"))
        {
            //取得成功
            string MID1 = dict["MID"];
            // double.Parse throws on a non-numeric MID, and then no callback runs.
            var newMID = double.Parse(MID1);
            this.tMID = newMID;
            DataVFennozo81Wrapper.inst.setPto15Save(2, newMID);

            // The callback set is not cleared here, so its entries are invoked again on every
            // later reply.
            foreach (var item in funcList)
            {
                item.Invoke(newMID);
            }
        }
        else
        {
            //取得失敗

            foreach (var item in funcList)
            {
                item.Invoke(-1);
            }

        }
    }

    /// <summary>
    /// 送信データ
    /// </summary>
    public void GetMIDNet(UnityAction<double> func)
    {
        //送信データ
        if (IsGet()) return;

        // Receive iterates funcList, so the set must exist before the first reply arrives.
        if (funcList == null) funcList = new HashSet<UnityAction<double>>();
        if (func != null)
        {
            funcList.Add(func);
        }

        var PID = PlayerIDMana.GetID();

        if (reWWW == null)
        {
            // The retry count of 1 gives a single resend after 1 second (1 + 0 × 0.45).
            reWWW = new ReWWW(TTKURL.url_GetMID181, 1);
        }
        reWWW.SendDict.Clear();

        //データ送信
        reWWW.SendDict.Add("s_key", "YOUR_MID_KEY");
        reWWW.SendDict.Add("s_id", PID + "");

        // If a send is already running, ReWWW.POST returns false and nothing new is sent.
        reWWW.POST(Receive, 2);

    }





}
