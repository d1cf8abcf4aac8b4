/*
 * Inspector flags for debug features, exposed through the static inst that DebugFuncMana reads.
 * InitInst must be called before any code uses DebugMana.inst. It publishes this instance and logs
 * the version. It turns the whole Unity logger off when isDebugLogALL is false. It then removes or
 * enables the ConsolePro server, the FPS display and the shortcut buttons according to their
 * flags. AllOFF is an Odin inspector button that resets the listed flags to false in the editor.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using FlyingWormConsole3;
using UnityEngine.UI;

public class DebugMana : MonoBehaviour
{
    // ----------------------------------- stock

    public static DebugMana inst;

    [InfoBox("ログ")]
    public bool isDebugLogALL;

    public bool isDebugLogGameInit;     //main
    public bool isDebugLogSave;
    public bool isDebugLogWWW;
    public bool isDebugLogReWWW;        //reward
    public bool isDebugLogKAKIN;        //kakin
    public bool isDebugLogAD;           //ad
    public bool isDebugLogUpdOrTime;    //upd or time
    public bool isDebugLogOther;

    [InfoBox("機能")]
    public bool isDebugKAKIN_SandBox;   //アセット課金を要求時、サンドボックスを行う

    public bool isDebugDisabledCheat;
    public bool isDebugOutPutPlayerData;    //プレイヤーデータをJsonに書き出す
    public bool isDebugConsolePro;  //コンソールProの有効
    public bool isDebugDisabledSyutugen;    //ガチャ出現無効
    public bool isDebugFPS;
    public bool isDebugShortcutButton;
    public bool isDebugScreenShotFunc;

    [InfoBox("他のセーブデータを使うときは必ずONにする")]
    public bool isDebugDisabledNet;

    // --------------------------------- stock 


    
    [SerializeField] GameObject FPSObj;
    [SerializeField] GameObject ShortcutButtonObj;


    public void InitInst()
    {

        inst = this;

        Debug.Log("<color=#4CE>TDEBUG : OFF</color>");

        Debug.Log("Ver:" + MainParameMana.currentVar);
       
        if (isDebugDisabledNet)
        {
            Debug.Log("<color=#F42>サーバ : OFF</color>");
        }


        // The LogStop line is printed before logEnabled is cleared, because after that every
        // Debug.Log call, including later ones elsewhere, produces no output.
        if (!isDebugLogALL)
        {
            Debug.Log("<color=#4CE>--- LogStop ---</color>");
            Debug.unityLogger.logEnabled = false;
        }

        if(!isDebugConsolePro)
        {
            // Only the ConsoleProRemoteServer component is removed; the GameObject this manager
            // lives on stays.
            Destroy(gameObject.GetComponent<ConsoleProRemoteServer>());
        }

        if(isDebugFPS)
        {
            FPSObj.SetActive(true);
        }
        else
        {
            // When the flag is off, the FPS and shortcut objects are destroyed rather than just
            // hidden, so they cannot be shown again later in the session.
            Destroy(FPSObj);
        }


        if (isDebugShortcutButton)
        {
            ShortcutButtonObj.SetActive(true);
        }
        else
        {
            Destroy(ShortcutButtonObj);
        }


        
    }



    [Button("全てOFF")]
    void AllOFF()
    {
        isDebugLogALL = false;
        isDebugLogGameInit = false;
        isDebugLogSave = false;
        isDebugLogWWW = false;
        isDebugLogReWWW = false;
        isDebugLogKAKIN = false;
        isDebugLogAD = false;
        isDebugLogUpdOrTime = false;
        isDebugLogOther = false;
        isDebugKAKIN_SandBox = false;
        isDebugDisabledCheat = false;
        isDebugOutPutPlayerData = false;
        isDebugConsolePro = false;
        isDebugDisabledSyutugen = false;
        isDebugFPS = false;
        isDebugShortcutButton = false;
        isDebugDisabledNet = false;
    }




    /// <summary>
    /// Activates FPSObj regardless of isDebugFPS, so it only works if InitInst ran with isDebugFPS
    /// on and left FPSObj in place.
    /// </summary>
    public void OnFPS()
    {
        FPSObj.SetActive(true);
    }

}
