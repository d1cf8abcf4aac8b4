/*
 * Holds debug button handlers. Two of them only act while DebugMana.inst.isDebugLogALL is set, so
 * DebugMana.InitInst must already have run. One sends a test POST through WWWMana and gets the
 * reply in NetDebugTestReceive. Another toggles isHeroMugenSyutugen.
 */
using UnityEngine;
using System.Collections.Generic;



public class DebugFuncMana : MonoBehaviour
{  
    public bool isHeroMugenSyutugen;

    // ----------------------------------- stock Debugボタン　目立つように
    public void BUTTON_debug_okaneup()
    {
        

    }



    public void BUTTON_debug_okaneup2()
    {

    }

    public void BUTTON_debug_GetTimeTest()
    {
        if(DebugMana.inst.isDebugLogALL)
        {
            GetTIME.inst.StartFunc(GetTimeTest2);
        }
    }

    public void BUTTON_debug_DougaHousyuGet()
    {
        if (DebugMana.inst.isDebugLogALL)
        {

            // dougaGetMati is set to 1 before the window opens.
            DataVFennozo81Wrapper.dougaGetMati = 1;
            MainGame.inst.windowUIMana.dougaGetWindowStart(true);
        }
    }

    private void GetTimeTest2(int mode,double realTime)
    {
        switch (mode)
        {
            case 1:

                break;

        }
    }



    public void BUTTON_Debug_NetDebugTest()
    {
        // tempDict is a shared dictionary on WWWMana, so it is cleared first to make s_key the
        // only field sent.
        WWWMana.inst.tempDict.Clear();
        WWWMana.inst.tempDict.Add("s_key", "YOUR_S_KEY");
        WWWMana.inst.POST(NetDebugTestReceive,TTKURL.url_NetDebugTest, WWWMana.inst.tempDict, 1);
    }

    public void NetDebugTestReceive(Dictionary<string, string> dict)
    {
        // A null dictionary is the reply for a failed request and is only logged, never parsed.
        if(dict != null)
        {
            GALBETIALog.dict(dict);
        }
        else
        {
            Debug.Log("ネット接続エラー");
        }

    }


    // --------------------------------- stock




    public void BUTTON_Debug_HeroMugenSyutugen()
    {
        isHeroMugenSyutugen = !isHeroMugenSyutugen;
    }

}
