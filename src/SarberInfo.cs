/*
 * Fetches server-side settings once per run and hands them to the ad manager, the update checker,
 * the message window, review, time-server and other game systems. Send fills a POST with language,
 * player ID, OS, game version and device details and passes Receive as the callback. Receive
 * forwards each recognised key and falls back to ad values of 10 where keys are absent. A null
 * reply schedules another Send after 6 to 9 seconds, while a non-null one sets isInfoSend so later
 * Send calls return at once.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SarberInfo : MonoBehaviour
{

    public MainGame mainC;
    public AdsMana adsMana;

    //サーバー情報を受信したか
    private bool isInfoSend;

    //通信
    private ReWWW reWWW;

    /// <summary>
    /// Any non-null dictionary, even an empty one, counts as success: missing keys leave their
    /// systems untouched or at the defaults below. Present keys are parsed with int.Parse,
    /// double.Parse or float.Parse, so they must hold numeric text.
    /// </summary>
    private void Receive(Dictionary<string, string> dict)
    {
        if (dict != null)
        {
            if (dict.ContainsKey("baGogl"))
            {
                //バナー広告
                int AdmobsBan = int.Parse(dict["baGogl"]);
                // baApbn and baNend have no presence check of their own, so they must come
                // whenever baGogl does.
                int AppLovinBan = int.Parse(dict["baApbn"]);
                int NendBan = int.Parse(dict["baNend"]);

                //動画広告
                if (dict.ContainsKey("dougaADF"))
                {
                    int AppLovinV = int.Parse(dict["dougaADF"]);
                    int UnityV = int.Parse(dict["dougaAdm"]);

                    // dougaAdm is read without a check and must accompany dougaADF.
                    adsMana.SetServerInfo(AdmobsBan, AppLovinBan, NendBan, AppLovinV, UnityV);
                }
                else
                {
                    adsMana.SetServerInfo(AdmobsBan, AppLovinBan, NendBan, 10, 10);
                }
            }
            else
            {
                // With no banner keys every slot gets 10, the same values used when the request
                // fails.
                adsMana.SetServerInfo(10, 10, 10, 10, 10);
            }

            if (dict.ContainsKey("kupdtime") && dict.ContainsKey("kupdvar"))
            {
                double etime = double.Parse(dict["kupdtime"]);
                int date = int.Parse(dict["kupdvar"]);
                // The checker is told only when both fields are non-zero, e.g. kupdtime 0 with
                // kupdvar 5 is skipped.
                if (etime != 0 && date != 0)
                {
                    UNM_AppUpd_AppNew_Mess.inst.SetServerInfo_UPDCheck(etime, date);
                }
            }

            //メッセージ
            bool isMessageOpen = false;
            // isMessageOpen starts false, so this test rests on the key alone; the flag keeps the
            // new-app block below from running once a message window has opened.
            if (!isMessageOpen && dict.ContainsKey("massage"))
            {
                string message = dict["massage"];
                // Both "0" and an empty string mean no message; absent optional keys leave "0"
                // texts, ID 0 and a single display.
                if (message != "0" && message != "")
                {
                    string buttonText = "0";
                    string buttonNoText = "0";
                    string messageURL = "0";
                    int messageID = 0;
                    int displayTimes = 1;

                    if (dict.ContainsKey("massageURL"))
                    {
                        messageURL = dict["massageURL"];
                    }
                    if (dict.ContainsKey("massageButton"))
                    {
                        buttonText = dict["massageButton"];
                    }
                    if (dict.ContainsKey("massageButtonNO"))
                    {
                        buttonNoText = dict["massageButtonNO"];
                    }
                    if (dict.ContainsKey("messageID"))
                    {
                        messageID = int.Parse(dict["messageID"]);
                    }
                    if (dict.ContainsKey("messageHyouziTImes"))
                    {
                        displayTimes = int.Parse(dict["messageHyouziTImes"]);
                    }

                    mainC.windowUIMana.onMessegeWindow(messageID, displayTimes, message, buttonText, buttonNoText, messageURL);
                    isMessageOpen = true;
                }
            }

            //新作アプリ
            if (!isMessageOpen && dict.ContainsKey("newApp"))
            {
                string newAppName = dict["newApp"];
                if (newAppName != "0" && newAppName != "")
                {
                    // newAppURL is read without a presence check, so it must come with any
                    // non-empty newApp.
                    UNM_AppUpd_AppNew_Mess.inst.NewAppOpen(dict["newAppURL"], newAppName);
                }
            }

            //ネイティブ広告
            if (dict.ContainsKey("nativeAdOn") && dict.ContainsKey("nAdOnNA") && dict.ContainsKey("nAdNAPT"))
            {
                adsMana.nativeAdManaC.SetServerInfo(int.Parse(dict["nativeAdOn"]),
                                                    int.Parse(dict["nAdOnNA"]),
                                                    float.Parse(dict["nAdNAPT"]));
            }

            if (dict.ContainsKey("rebyuOn"))
            {
                mainC.windowUIMana.snsFuncC.SetServerInfo_Rebyu(int.Parse(dict["rebyuOn"]));
            }

            if (dict.ContainsKey("netK1") && dict.ContainsKey("netK2") && dict.ContainsKey("netK3"))
            {
                GetTIME.inst.SetServerInfo_TimeServer(dict["netK1"],
                                                        dict["netK2"],
                                                        dict["netK3"]);
            }

            if (dict.ContainsKey("fsRe"))
            {
                mainC.mainParaMana.kakeraParaMana.fireSorwdHenkinFunc(int.Parse(dict["fsRe"]));
            }

            if (dict.ContainsKey("reBugHoukoku"))
            {
                mainC.mainParaMana.setErrorBugHoukokuServer(int.Parse(dict["reBugHoukoku"]));
            }

            //EtimeとTime: ローカルゲームバージョンチェック
            if (dict.ContainsKey("kupdtime") &&
                dict.ContainsKey("kupdvar") &&
                dict.ContainsKey("time"))
            {
                // The same two values are parsed again and passed with the whole dictionary to the
                // version-and-time check; unlike the block above, zeros are passed through here.
                double etime = double.Parse(dict["kupdtime"]);
                int date = int.Parse(dict["kupdvar"]);
                GetTIME.inst.getVarAndTime.SetServerInfo_UpdAndTime(etime, date, dict);
            }

            //OK
            isInfoSend = true;
        }
        else
        {
            // The delay is 6 plus 0 to 3 seconds; meanwhile ads run on the default 10 values.
            DOVirtual.DelayedCall(6f + Random.value * 3f, () => Send());

            adsMana.SetServerInfo(10, 10, 10, 10, 10);
        }
    }

    public void Send()
    {
        // After one reply has been processed, further calls do nothing for the rest of the run.
        if (isInfoSend) { return; }

        if (reWWW == null)
        {
            reWWW = new ReWWW(TTKURL.url_Info181, 3);
        }

        // The request object is reused across retries, and Dictionary.Add would throw on keys left
        // from the previous attempt.
        reWWW.SendDict.Clear();
        reWWW.SendDict.Add("s_key", "YOUR_INFO_API_KEY");
        reWWW.SendDict.Add("s_lan", L.getContry() + "");
        reWWW.SendDict.Add("s_id", PlayerIDMana.GetID() + "");
        reWWW.SendDict.Add("s_os", SystemData.GetOSStr());
        reWWW.SendDict.Add("s_var", MainParameMana.currentVarInt + "");

        // The device ID is added only if already available; the request goes out either way.
        if (GetMIDMana.inst.IsGet())
        {
            reWWW.SendDict.Add("s_mid", GetMIDMana.inst.GetMIDStr());
        }

        // Any OS value other than 2 takes the iOS branch.
        if (SystemData.GetOSInt() == 2)
        {
            //Android
            reWWW.SendDict.Add("s_api", SystemData.GetAndroidAPI() + "");
        }
        else
        {
            //iOS
            reWWW.SendDict.Add("s_ios", SystemData.GetiOSVersion() + "");
        }

        reWWW.POST(Receive, 2);
    }


}
