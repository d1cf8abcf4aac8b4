using UnityEngine;

/// <summary>
/// Review and share entry point. The review/support prompt (OuenWindowC) opens only while the
/// server's rebyuOn is 1 and the player has not answered it; the store page opens through
/// ReviewManager and sharing goes through GALBETIASnsMana.
/// </summary>
public class SnsFunc : MonoBehaviour
{
    public static readonly string _androidID = GALBETIASnsMana._androidID;

    public MainParameMana mainParaMana;
    public GALBETIASnsMana _GALBETIASnsMana;
    public OuenWindowC ouenWindowC;

    const int REVIEW = 4;

    /// <summary>
    /// Server switch; 0 until the info reply says otherwise, so no prompt opens without it.
    /// </summary>
    int rebyuOn = 0;

    /// <summary>
    /// 0 not answered in this run, 1 "later" (no more prompts this run), 2 answered.
    /// </summary>
    int rebyuOFF = 0;

    public void SetServerInfo_Rebyu(int rebyuOn)
    {
        this.rebyuOn = rebyuOn;
    }

    /// <summary>
    /// Called with 1 for "later" and 2 for every final answer. A final answer is saved with the
    /// current version; answers saved before rebyuMinVarInt no longer count, so the prompt comes
    /// back once after that version.
    /// </summary>
    public void cVarRebyuOFF(int mode)
    {
        rebyuOFF = mode;
        if (mode == 2)
        {
            ES2Load.Save<int>(MainParameMana.currentVarInt, "cVarRebyuOFF");
        }
    }

    //レビュー・応援ウィンドウ
    public void rebyuOuenOpen()
    {
        if (rebyuOn != 1 || rebyuOFF != 0)
        {
            return;
        }
        if (ES2Load.LoadInt(0, "cVarRebyuOFF") >= MainParameMana.rebyuMinVarInt)
        {
            return;
        }
        ouenWindowC.ouenWinStart(0);
    }

    //ストアのレビューへ
    public void rebyu()
    {
        ReviewManager.Instance.RequestReview();
        mainParaMana.setSNS(REVIEW);
        cVarRebyuOFF(2);
    }

    /// <summary>
    /// Leaving the support page of the options also closes the prompt if it is still open.
    /// </summary>
    public void closeWin()
    {
        AndroidEscapeFunc.RemoveEscapeFunc(ouenWindowC.gameObject);
        ouenWindowC.gameObject.SetActive(false);
    }
}
