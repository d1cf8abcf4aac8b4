/*
 * Base for popup windows: subclasses implement Open and Close using the protected helpers, which
 * toggle the object's active state and add or remove Close as its escape handler.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>ポップアップウィンドウ継承用</summary>
public abstract class ExtWindow : MonoBehaviour
{
    public abstract void Open();
    public abstract void Close();

    /// <summary>ウィンドウを開く</summary>
    protected void WinActiveTrueAndEscape()
    {
        AudioMana.ok();
        gameObject.SetActive(true);
        AndroidEscapeFunc.AddEscapeFunc(gameObject, Close);
    }

    /// <summary>ウィンドウを閉じる</summary>
    protected void WinActiveFalse()
    {
        AudioMana.ok();
        gameObject.SetActive(false);

        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
    }
}
