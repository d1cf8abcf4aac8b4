/*
 * Sends the combined version-and-time request for GetTIME, at most once per 13 minutes of
 * UpdateMana.TimeSUM. Each reply goes to GetTIME.Receive first, and then its update time and
 * version are read.
 */
using System.Collections.Generic;

public class GetVarAndTime
{
    GetTIME getTIME;

    double updtime;
    int updvar;
    /// <summary>
    /// Stays -1 until the first send, so the first IsShouldBeExecute call returns true.
    /// </summary>
    float lastStartTime = -1;

    public GetVarAndTime(GetTIME getTIME)
    {
        this.getTIME = getTIME;
    }
    public bool IsShouldBeExecute()
    {
        if (lastStartTime < 0) return true;
        float kyori = UpdateMana.TimeSUM - lastStartTime;

        // 60 * 13 = 780 seconds of UpdateMana.TimeSUM since the last send.
        if (kyori >= 60 * 13) return true;
        
        return false;
    }

    public bool CheckAppUpd()
    {
        // True only when the server version is newer than the running one and the device clock has
        // passed its update time.
        if (updvar > VerasionMana.currentVarInt)
        {
            if (GALBETIATime.getNowTime() > updtime)
            {
                return true;
            }
        }
        return false;
    }

    public void VarAndMenteAndTimePOST()
    {
        // Recorded when the request is sent, so a failed request still restarts the 13-minute
        // wait.
        lastStartTime = UpdateMana.TimeSUM;

        int os = SystemData.GetOSInt();

        // Stays -1 for any OS value other than 1 or 2.
        int osver = -1;
        if(os == 2)
        {
            osver = SystemData.GetAndroidAPI();
        }
        else if(os == 1)//ios
        {
            osver = SystemData.GetiOSVersion();
        }

        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_VERSION_SERVER_KEY");
        WWWMana.inst.tempDict.Add("s_os", os + string.Empty);
        WWWMana.inst.tempDict.Add("s_osver", osver + string.Empty);
        WWWMana.inst.tempDict.Add("s_appcver", VerasionMana.currentVarInt + string.Empty);
        
        WWWMana.inst.POST(Receive, TTKURL.url_GetTimeAndVar181, WWWMana.inst.tempDict, 1);
    }

    void Receive(Dictionary<string, string> dict)
    {
        // Forwarded first, so time callbacks and retries work as they do for the plain time
        // request.
        getTIME.Receive(dict);

        if (dict != null)
        {
            // Both keys are required; otherwise the earlier values are kept.
            if (dict.ContainsKey("kupdtime") == true && dict.ContainsKey("kupdvar") == true)
            {
                updtime = double.Parse(dict["kupdtime"]);
                updvar = int.Parse(dict["kupdvar"]);
                CheckAppUpd();
            }
        }
    }

    /// <summary>
    /// Takes update data obtained elsewhere, passes dict through GetTIME.Receive and restarts the
    /// 13-minute wait.
    /// </summary>
    public void SetServerInfo_UpdAndTime(double updtime, int updvar, Dictionary<string, string> dict)
    {
        getTIME.Receive(dict);
        lastStartTime = UpdateMana.TimeSUM;
        this.updtime = updtime;
        this.updvar = updvar;
    }
}
