/*
 * Sends a report typed by the player to a server and shows a local versus network clock. sousin
 * builds a subject and a message from the input text plus device, version, save and item-count
 * details, fills the shared tempDict of WWWMana and posts it. Longer messages also attach a
 * size-limited zip of the persistent data folder. receive is the POST callback: it deletes that
 * zip and shows a success or error text. filePass is shared between sousin and receive, so receive
 * relies on sousin having run first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using System;
using UnityEngine.UI;
using TMPro;

public class HuguaiHoukokuNet : MonoBehaviour
{
    public MainGame mainC;
    public TextMeshProUGUI setumeiText;
    public TextMeshProUGUI sousinButtonText;
    public TextMeshProUGUI timeCheckText;

    /// <summary>
    /// Seconds accumulated since the last clock refresh; Update resets it.
    /// </summary>
    float time = 0f;

    public Text result;

    // Inresource Objects Refers
    public InputField inputField;
    public Button sousinButton;

    /// <summary>
    /// Path of the zip built in sousin and deleted in receive; it stays null until sousin runs.
    /// </summary>
    string filePass;

    // Start is called before the first frame update
    void Start()
    {
        setumeiText.text = L.gTMP("不具合や");
        sousinButtonText.text = L.gTMP("送信");
       
    }

    private void Update()
    {
        time += Time.deltaTime;
        // The reset to zero drops any overshoot, so at low frame rates refreshes come a little
        // less often than every 0.25 s.
        if (time > 0.25f) {
            time = 0f;
            TimeUPD();
        }
    }

    public void TimeUPD() {
        double sec = GetTIME.inst.GetNetTimeSec();
        // Zero or less is treated as no network time yet, and the clock text is cleared.
        if (sec > 0d) {
            string timeString = string.Empty;
            timeString += "<size=19>LOCAL TIME</size>\t"+ GALBETIATime.GetTimeFromtDataTime(DateTime.Now);
            // The Unix seconds are shifted by the time zone offset before conversion, so this
            // value lines up with the DateTime.Now line above.
            DateTime localTime = GALBETIATime.FromUnixTime(sec+ GALBETIATime.GetTimeZoneOffSetSec());
            timeString += "\nNET TIME\t" + GALBETIATime.GetTimeFromtDataTime(localTime);
            timeCheckText.text = timeString;
        } else {
            timeCheckText.text = string.Empty;
        }
    }

    public void receive(Dictionary<string, string> dict) {
        // Null means the POST failed; the zip is deleted in both branches.
        if (dict == null) {
            ES2Load.Delete(filePass);
            result.text = L.g("送信エラ");
            return;
        }
        ES2Load.Delete(filePass);
        result.text = L.g("報告あり");
    }

    public void houkokuOpen() {
        result.text = string.Empty;
        result.gameObject.SetActive(false);

        inputField.text = string.Empty;
        sousinButton.interactable = true;
        TimeUPD();
    }
    public void sousin() {

        int ostype = 0;
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            ostype = 1;
        } else if (Application.platform == RuntimePlatform.Android) {
            ostype = 2;
        }

        string mess = inputField.text;

        // Messages of zero or one character return without any feedback.
        if (mess.Length <= 1) { return; }

        int itemCount = 0;
        // Counts slots holding a non-negative ID; for example {3, -1, 7} gives 2.
        for (int i=0; i<DataVFennozo73.inst.itemID.Length; i++) {
            if (DataVFennozo73.inst.itemID[i] >= 0) { itemCount++; }
        }
        // Indexed by L.getContry(); any index outside 0 to 6 would throw.
        string[] contryCodes = new string[] { "ja", "en", "zh-CN", "zh-TW", "ko", "sp", "id" };
        // Any platform other than iPhone is labelled A, including the editor, where ostype stays
        // 0.
        string subject = "勇者の塔不具合報告:" + (ostype==1?"I":"A") + "," + contryCodes[L.getContry()] + "," + itemCount;

        string message = string.Empty;
        message += "ID : "+ PlayerIDMana.GetID() + "\n";
        message += "MID: " + GetMIDMana.inst.GetMID(true) + "\n";
        message += "BID: " + Application.identifier + "\n";
        message += "OS : " + ostype + ","+ (ostype==1?"iOS":"Android") +"\n";
        message += "L  : " + L.getContry()+ "," + contryCodes[L.getContry()] + "\n";
        message += "RL : " + Application.systemLanguage + "\n";
        message += "V  : " + mainC.mainParaMana.getCurrentVarInt() + " First" 
            + VerasionMana.inst.firstVarInt +" MAX"+ VerasionMana.inst.maxVarInt +"\n";
        message += "DM : [" + SystemInfo.deviceModel + "][" + SystemInfo.operatingSystem + "]\n";
        message += "FK : " + DataVFennozo81Wrapper.inst.getPto15(12) + "\n";
        message += "CBF: " + DataVFennozo81Wrapper.bestFloor  + "\n";
        message += "SBF: " + DataVFennozo81Wrapper.bestFloorSum + "\n";
        message += "Ite: " + itemCount + "\n";
        if (ostype == 2) {
            message += "API: " + SystemData.GetAndroidAPI() + "\n";
            message += "FRE: " + SystemData.GetAkiryouryouMB() + "MB\n";
        }
        message += mess;


        string dataPath = Application.persistentDataPath;
        filePass = Application.persistentDataPath + "/aaa.zip";
        // Removes a zip left over from an earlier send before a new one is built.
        ES2Load.Delete(filePass);
        // tempDict is shared on WWWMana, so it is cleared first; Add throws on a key that is
        // already present.
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_SEND_KEY");
        WWWMana.inst.tempDict.Add("subject", subject);
        WWWMana.inst.tempDict.Add("message", message);
        WWWMana.inst.tempDict.Add("mid", GetMIDMana.inst.GetMID(true) + "");
        WWWMana.inst.tempDict.Add("s_time", GALBETIATime.getNowTime() + "");

        // Up to six characters go as plain fields. Longer text zips the persistent data folder at
        // level 9 with a 60*1024 size limit, skipping the listed extensions, and posts it under
        // zip5.
        if (mess.Length <= 6) {
            WWWMana.inst.POST(receive, TTKURL.url_SendMail, WWWMana.inst.tempDict, 0);
        } else {
            lzip.compressDir_SizeLimit(dataPath, 9, filePass, false, 60*1024,
                new string[] { ".js", ".jar", ".exe", ".bat", ".png", ".jpeg", ".gif", ".nomedia", ".mp4", ".jpg" });
            // Hack
            WWWMana.inst.tempDict.Add("zip1", "hoge");
            WWWMana.inst.POST(receive, TTKURL.url_SendMail, WWWMana.inst.tempDict, filePass, "zip5");
        }


        // The button stays disabled until houkokuOpen runs again, which blocks repeat sends.
        inputField.text = string.Empty;
        result.gameObject.SetActive(true);
        result.text = "...";
        sousinButton.interactable = false;
    }

}
