/*
 * Asks the server for saved data by id and passes the returned sdata string to the callback given
 * to loadFunc. The callback sits in a field, so a second loadFunc before the reply replaces it.
 * Failures go to the view's loadState: 4 when the reply dictionary is null, 6 when it lacks sdata.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadPHP : MonoBehaviour {

    public CloudSaveLoadMana cloudSaveLoadMana;

    UnityEngine.Events.UnityAction<string> loadCompFunc;

    public void loadFunc(int lan, double id, int v, UnityEngine.Events.UnityAction<string> f) {

        loadCompFunc = f;

        // The dictionary is shared, so clearing it first keeps fields from an earlier request from
        // being sent.
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_SERVER_KEY");
        WWWMana.inst.tempDict.Add("s_gmail", "player@mail.example");
        WWWMana.inst.tempDict.Add("s_gid", "1111");
        WWWMana.inst.tempDict.Add("s_id", id +"");

        WWWMana.inst.POST(receive, TTKURL.url_Load, WWWMana.inst.tempDict, 0);
    }

    public void receive(Dictionary<string, string> dict) {

        if (dict != null) {

            if (dict.ContainsKey("sdata")) {

                loadCompFunc(dict["sdata"]);

            } else {

                cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(6);

            }

        } else {

            cloudSaveLoadMana.cloudSaveLoadViewMana.loadState(4);

        }

    }
}
