using UnityEngine;

/// <summary>
/// Update and new-app notices from the server info. The update notice shows once per run, when
/// both the game has started and the info reply has arrived, and again whenever CheckAppUPD finds
/// the forced update due.
/// </summary>
public class UNM_AppUpd_AppNew_Mess : MonoBehaviour
{
    public static UNM_AppUpd_AppNew_Mess inst;

    int updvar = 0;

    bool isServerInfo = false;
    bool isGameStart = false;
    bool isFirstCheckEnd = false;

    void Awake()
    {
        inst = this;
    }

    /// <summary>
    /// kupdvar is the newest version. The deadline kupdtime is checked by GetVarAndTime, which gets
    /// the same pair from this reply and refreshes it every 13 minutes.
    /// </summary>
    public void SetServerInfo_UPDCheck(double kupdtime, int kupdvar)
    {
        updvar = kupdvar;
        isServerInfo = true;
        FirstCheck();
    }

    public void CheckApdUPD_GameStart_FirstServer()
    {
        isGameStart = true;
        FirstCheck();
        NewAppCheck();
    }

    // The info reply can come before or after the game starts; whichever is second shows it.
    void FirstCheck()
    {
        if (!isServerInfo || !isGameStart || isFirstCheckEnd)
        {
            return;
        }
        isFirstCheckEnd = true;
        if (updvar > VerasionMana.currentVarInt)
        {
            AppUpdOpen();
        }
    }

    /// <summary>
    /// True once a newer version is out and its deadline has passed; the notice is shown then.
    /// </summary>
    public bool CheckAppUPD()
    {
        if (GetTIME.inst.getVarAndTime.CheckAppUpd())
        {
            AppUpdOpen();
            return true;
        }
        return false;
    }

    void AppUpdOpen()
    {
        CommonPopWindow com = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(string.Empty, L.gTMP("アプリのアップデートがある"), L.gTMP("はい"), L.gTMP("閉じる"), AppUpdStore, null);
        com.SetWH(540f, 380f);
    }

    //ストアへ
    void AppUpdStore()
    {
        ReviewManager.Instance.RequestReview();
    }

    string newAppURL;
    string newAppName;

    //新作アプリ
    public void NewAppOpen(string url, string appName)
    {
        // The url comes escaped in the reply, like the message window's.
        newAppURL = WWW.UnEscapeURL(url);
        newAppName = appName;
        NewAppCheck();
    }

    // Like the update notice, the new-app notice waits for the game's start.
    void NewAppCheck()
    {
        if (!isGameStart || newAppName == null)
        {
            return;
        }
        CommonPopWindow com = OverloadWindowMana.inst.ComMesageButton2_EscapeButton2(L.g("新作アプリ"), newAppName, L.gTMP("はい"), L.gTMP("閉じる"), () =>
        {
            Application.OpenURL(newAppURL);
        }, null);
        newAppName = null;
        com.SetWH(540f, 380f);
    }
}
