/*
 * Language selection window on the ExtWindow base. Open activates it through
 * WinActiveTrueAndEscape and resets its title. Close reverses both steps and then calls
 * fisrtStartSceenCamera.langWindowCloseButtonOn.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TitleLangeChWindow : ExtWindow
{
    public FisrtStartSceenCamera fisrtStartSceenCamera;

    public TextMeshProUGUI langSelectWindowTitle;

    /// <summary>
    /// 開けたときオーバーライドでやる。
    /// </summary>
    public override void Open()
    {
        WinActiveTrueAndEscape();

        gameObject.SetActive(true);

        langSelectWindowTitle.text = L.gTMP("言語選択");
    }
    public override void Close()
    {
        WinActiveFalse();

        gameObject.SetActive(false);

        fisrtStartSceenCamera.langWindowCloseButtonOn();
    }

    public void BUTTON_Close()
    {
        Close();
    }

}
