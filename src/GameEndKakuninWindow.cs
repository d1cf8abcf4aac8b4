/*
 * Shows the yes/no prompt for quitting the game. Open fills the localized texts when the language
 * changed since the last open, and adds the window to MainTuchCheck's not-touch list; Close undoes
 * both. Yes calls EndON and No just closes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameEndKakuninWindow : ExtWindow
{
    public AndroidEscapeFunc _AndroidEscapeFunc;
    public TextMeshProUGUI setumeiText;
    public Text yesButtonText;
    public Text noButtonText;

    /// <summary>
    /// Starts at -99 so the first Open fills the texts, unless getContry itself returns -99.
    /// </summary>
    private int tempLangeCountry = -99;
    public override void Open()
    {
        WinActiveTrueAndEscape();
        if (tempLangeCountry != L.getContry())
        {
            tempLangeCountry = L.getContry();
            setumeiText.text = L.gTMP("ゲームを終了しますか");
            yesButtonText.text = L.g("はい");
            noButtonText.text = L.g("いいえ");
        }
        if (MainTuchCheck.inst != null)
            MainTuchCheck.inst.AddNotTouchObj(this.gameObject);
    }
    public override void Close()
    {
        WinActiveFalse();
        if (MainTuchCheck.inst != null)
            MainTuchCheck.inst.RemoveNotTouchObj(this.gameObject);
    }
    public void BUTTON_endKakuninYES()
    {
        _AndroidEscapeFunc.EndON();
    }
    public void BUTTON_endKakuninNO()
    {
        Close();
    }



}
