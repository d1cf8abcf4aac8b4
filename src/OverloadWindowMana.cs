/*
 * Hands out CommonPopWindow instances from a pool seeded with the scene's template window, cloning
 * the template under the same parent when every pooled window is active. Each ComMesage method
 * takes a free window, calls init before assigning callbacks because init clears them, wires
 * Android Escape to one button and fills the text. The static label arrays built in Awake decide
 * which labels CommonPopWindow routes to TextMeshPro.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using TMPro;

public class OverloadWindowMana : MonoBehaviour
{
    public static OverloadWindowMana inst;

    public CommonPopWindow commonPopWindow;

    List<CommonPopWindow> commonPopWindowPoolList = new List<CommonPopWindow>();

    public static string[] TMPButtonStr;
    public static string[] TMPTitleStr;

    private void Awake()
    {
        inst = this;
        commonPopWindowPoolList.Add(commonPopWindow);
        TMPButtonStr = new string[] { L.gTMP("はい"), L.gTMP("はい！"), L.gTMP("閉じる"), L.gTMP("いいえ"), L.gTMP("獲得"), L.gTMP("開始") };
        TMPTitleStr = new string[] { L.gTMP("古の魔石") };
    }

    /// <summary>
    /// A window counts as free when activeSelf is false, so one hidden by its button handler is
    /// handed out again.
    /// </summary>
    CommonPopWindow GetPoolComPopWin()
    {
        for (int i = 0; i < commonPopWindowPoolList.Count; i++)
        {
            if (!commonPopWindowPoolList[i].gameObject.activeSelf) return commonPopWindowPoolList[i];
        }
        CommonPopWindow newWindow = Instantiate(commonPopWindow, commonPopWindow.transform.parent);
        commonPopWindowPoolList.Add(newWindow);
        return newWindow;
    }

    /// <summary>
    /// Uses activeInHierarchy, so a window that is active itself but sits under an inactive parent
    /// counts as not shown.
    /// </summary>
    public bool IsActiveComPopWindow()
    {
        for (int i = 0; i < commonPopWindowPoolList.Count; i++)
        {
            if (commonPopWindowPoolList[i].gameObject.activeInHierarchy) return true;
        }
        return false;
    }

    public CommonPopWindow ComMesageButton1(string title, string main, string button1, UnityAction func1)
    {
        CommonPopWindow com = GetPoolComPopWin();
        com.init();
        AndroidEscapeFunc.AddEscapeFunc(com.gameObject, com.BUTTON_button1);

        com.button1func = func1;

        com.SetTitleText(title);
        com.mainText.text = main;
        com.SetButtonText(button1);
        com.button1.gameObject.SetActive(true);
        // Centers the single button; init had put it at x 110.
        com.button1.transform.setLocalX(0f);


        return com;
    }

    public CommonPopWindow ComMesageButton2_EscapeButton2(string title, string main, string button1, string button2, UnityAction func1, UnityAction func2)
    {
        CommonPopWindow com = GetPoolComPopWin();
        com.init();
        // Escape acts as button2, not button1.
        AndroidEscapeFunc.AddEscapeFunc(com.gameObject, com.BUTTON_button2);
        com.button1func = func1;
        com.button2func = func2;

        com.SetTitleText(title);
        com.mainText.text = main;
        com.SetButtonText(button1, button2);
        com.button1.gameObject.SetActive(true);
        com.button2.gameObject.SetActive(true);
        return com;
    }

}
