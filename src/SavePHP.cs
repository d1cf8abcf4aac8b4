/*
 * Sends save data to a server as a POST request and reports the outcome to the cloud save view
 * through saveState.
 */
using System.Collections.Generic;
using UnityEngine;//念のため忘れずに。MonoBehaviour継承してる場合

public class SavePHP : MonoBehaviour
{
    public CloudSaveLoadMana cloudSaveLoadMana;

    public void saveFunc(int varInt,double id ,string data)
    {
        // The varInt argument is always replaced by VerasionMana.currentVarInt, so the caller's value
        // is never sent.
        varInt = VerasionMana.currentVarInt;
        // tempDict is a shared instance on WWWMana, so it is cleared first to keep fields from an
        // earlier request out of this one.
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_SAVE_KEY");//キー
        WWWMana.inst.tempDict.Add("s_gmail", "tester@example.com");
        WWWMana.inst.tempDict.Add("s_gid", "1111");
        WWWMana.inst.tempDict.Add("s_id", id + string.Empty);
        WWWMana.inst.tempDict.Add("s_var", varInt + string.Empty);
        WWWMana.inst.tempDict.Add("s_os", SystemData.GetOSStr());
        WWWMana.inst.tempDict.Add("s_mdata", data);
        WWWMana.inst.POST(receive, TTKURL.url_Save, WWWMana.inst.tempDict);
    }

    /// <summary>
    /// A non-null response is enough to count as success; its contents are not inspected.
    /// </summary>
    public void receive(Dictionary<string, string> dict)
    {
        if (dict != null)
        {
            cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(3);//SaveState_OK
        }
        else {
            cloudSaveLoadMana.cloudSaveLoadViewMana.saveState(4);//SaveState_Error
        }
    }
}
