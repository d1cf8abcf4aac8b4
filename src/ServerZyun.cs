/*
 * Reports the stored crystal purchase history to the server once per install. Update calls
 * StartZyun every 5 seconds until a successful reply sets ServerZyunTimes to 1 and saves it; from
 * then on both methods disable the component at once. A request goes out only when the NID and the
 * MID are both available.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

using System.Security.Cryptography;

public class ServerZyun : MonoBehaviour {

    public MainParameMana mainParameMana;
    public GetNIDMana getNIDMana;

    private float intervalTime;

    //通信
    private ReWWW reWWW;

	private void Update()
    {
        if (DataVFennozoIranai.Inst.ServerZyunTimes >= 1)
        {
            this.enabled = false;
            return;
        }

		intervalTime += Time.deltaTime;

        if (intervalTime > 5f)
        {
            intervalTime = 0;

            StartZyun();
        }

    }

    /// <summary>
    /// A null reply leaves the component enabled, so Update tries again after another 5 seconds.
    /// </summary>
    public void Receive(Dictionary<string, string> dict)
    {
        if (dict != null)
        {
            DataVFennozoIranai.Inst.ServerZyunTimes = 1;
            DataVFennozoIranai.Inst.SAVE();
            this.enabled = false;
        }
        else
        {
            //失敗した！
        }
    }

    //起動
    public void StartZyun()
    {
        //送信済みなら停止
        if (DataVFennozoIranai.Inst.ServerZyunTimes >= 1)
        {
            this.enabled = false;
            return;
        }

        //処理開始
        if (DataVFennozo13.inst.crystalBuyIDZyun.Length == 0)
        {
            // With no purchases there is nothing to report, so the work is marked done and the
            // component stops.
            DataVFennozoIranai.Inst.ServerZyunTimes = 1;
            this.enabled = false;
            return;
        }

		if (!getNIDMana.IsMakedNID()) { return; }

		if (!GetMIDMana.inst.IsGet()) { return; }


        double id = PlayerIDMana.GetID();

        // Sent as five fields, so this array needs at least five entries.
        int[] time = DataVFennozo13.inst.crystalBuyIDTimes;

        if (reWWW == null)
        {
            reWWW = new ReWWW(TTKURL.url_GetBuyZyun181, 0);
        }

        reWWW.SendDict.Clear();
        reWWW.SendDict.Add("s_key", "YOUR_PURCHASE_API_KEY");
        reWWW.SendDict.Add("s_os", SystemData.GetOSStr());
        reWWW.SendDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
        reWWW.SendDict.Add("s_nid", GetNIDMana.inst.GetNIDStr());
        reWWW.SendDict.Add("s_id", id + "");

        reWWW.SendDict.Add("s_buyZyun", DataVFennozo13.inst.crystalBuyIDZyun + "");
        reWWW.SendDict.Add("s_buyID1", time[0] + "");
        reWWW.SendDict.Add("s_buyID2", time[1] + "");
        reWWW.SendDict.Add("s_buyID3", time[2] + "");
        reWWW.SendDict.Add("s_buyID4", time[3] + "");
        reWWW.SendDict.Add("s_buyID5", time[4] + "");

        reWWW.POST(Receive, 2);
    }
}
