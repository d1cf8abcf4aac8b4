/*
 * Drives one reusable message popup. init resets it to a default layout: 540x500 at (0,-50),
 * buttons and close hidden, callbacks cleared, and default icon and text sizing. A caller then
 * fills the title, body and button labels and assigns callbacks. Title and button labels each have
 * a UI Text and a TextMeshPro field, and the setters fill one and blank the other. Each button
 * handler hides the window and clears all callbacks before running the captured one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

public class CommonPopWindow : MonoBehaviour
{
    public RectTransform windowTF;
    public int randID;

    public Image icoImage;
    public Text titleText;
    public TextMeshProUGUI mainText;
    public TextMeshProUGUI titleTMP;
    public TextMeshProUGUI button1TMP;
    public TextMeshProUGUI button2TMP;
    public ButtonW button1;
    public ButtonW button2;
    public ButtonW close;
    public UnityAction button1func;
    public UnityAction button2func;
    public UnityAction closefunc;

    public void init()
    {
        // Integer Random.Range excludes the upper bound, so randID lands in 0..2147483645 and is
        // redrawn on every init.
        randID=Random.Range(0,2147483646);
        // This is button1's default spot beside button2; the one-button layout in
        // OverloadWindowMana moves it back to 0.
        button1.transform.setLocalX(110f);
        gameObject.SetActive(true);
        button1func = null;
        button2func = null;
        closefunc = null;
        button1.gameObject.SetActive(false);
        button1.interactable = true;
        button1.image.setColorA(1f);
        button2.gameObject.SetActive(false);
        close.gameObject.SetActive(false);
        SetWH();
        SetIco();
        SetLineSpacing();
        // SetTextAutoMax turns auto sizing on with an 8 to 28 range; a later SetTextSize call from
        // a caller turns it off.
        SetTextAutoMax();
        mainText.text = string.Empty;
        windowTF.setLocal(0f,-50f);
        mainText.enableAutoSizing = true;
        mainText.alignment = TextAlignmentOptions.TopLeft;
    }

    public void SetTitleText(string t)
    {
        // Titles that FindStr reports in TMPTitleStr go to the TextMeshPro title and anything else
        // to the UI Text, so after this call only one of the two holds text.
        if (OverloadWindowMana.TMPTitleStr.FindStr(t))
        {
            titleText.text = string.Empty;
            titleTMP.text = t;
        }
        else
        {
            titleText.text = t;
            titleTMP.text = string.Empty;
        }
    }

    public void SetButtonText(string t1, string t2 = null)
    {
        // A label also goes to the TextMeshPro field when it contains a <sprite= tag, which only
        // TextMeshPro renders.
        if (OverloadWindowMana.TMPButtonStr.FindStr(t1) || t1.IndexOf("<sprite=") >= 0)
        {
            button1TMP.text = t1;
            button1.buttonText.text = string.Empty;
        }
        else
        {
            button1TMP.text = string.Empty;
            button1.buttonText.text = t1;
        }
        // With t2 null, button2's labels keep whatever they held before.
        if (t2 != null)
        {
            if (OverloadWindowMana.TMPButtonStr.FindStr(t2) || t2.IndexOf("<sprite=") >= 0)
            {
                button2TMP.text = t2;
                button2.buttonText.text = string.Empty;
            }
            else
            {
                button2TMP.text = string.Empty;
                button2.buttonText.text = t2;
            }
        }
    }

    public void SetTextSize(float size)
    {
        mainText.enableAutoSizing = false;
        mainText.fontSize = size;
    }

    public void SetTextAutoMax(float max = 28f)
    {
        mainText.enableAutoSizing = true;
        mainText.fontSizeMin = 8f;
        mainText.fontSizeMax = max;
    }

    public void SetLineSpacing(float lineSpacing = -6.5f)
    {
        mainText.lineSpacing = lineSpacing;
    }

    public void SetWH(float w=540f, float h=500f)
    {
        Vector2 size = windowTF.sizeDelta;
        size.x = w;
        size.y = h;
        windowTF.sizeDelta = size;
    }

    public void SetXY(float x=0f, float y=-50f)
    {
        Vector2 pos = windowTF.localPosition;
        pos.x = x;
        pos.y = y;
        windowTF.localPosition = pos;
    }

    /// <summary>
    /// A null sprite falls back to IcoGraMana.inst.icoBikkuri, which is what init shows at 28x28.
    /// </summary>
    public void SetIco(float w=28f, float h=28f, Sprite sp=null)
    {
        if (sp==null)
        {
            icoImage.sprite = IcoGraMana.inst.icoBikkuri;
        }
        else
        {
            icoImage.sprite = sp;
        }
        Vector2 size = icoImage.rectTransform.sizeDelta;
        size.x = w;
        size.y = h;
        icoImage.rectTransform.sizeDelta = size;
    }

    /// <summary>
    /// Hides the window without running any callback.
    /// </summary>
    public void ForceClose()
    {
        button1func = null;
        button2func = null;
        closefunc = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The window is already inactive here, so a callback that opens a new popup may get this same
    /// pooled instance; clearing callbacks before invoking keeps the newly assigned ones from being
    /// wiped.
    /// </summary>
    public void BUTTON_button1()
    {
        AudioMana.ok();
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        gameObject.SetActive(false);
        UnityAction unityAction = null;
        if (button1func != null)
        {
            unityAction = button1func;
        }
        button1func = null;
        button2func = null;
        closefunc = null;
        if (unityAction != null)
        {
            unityAction();
        }
        unityAction = null;
    }

    /// <summary>
    /// Same order as BUTTON_button1; this is what Escape runs for ComMesageButton2_EscapeButton2
    /// popups.
    /// </summary>
    public void BUTTON_button2()
    {
        AudioMana.ok();
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        gameObject.SetActive(false);
        UnityAction unityAction = null;
        if (button2func != null)
        {
            unityAction = button2func;
        }
        button1func = null;
        button2func = null;
        closefunc = null;
        if (unityAction != null)
        {
            unityAction();
        }
        unityAction = null;
    }

    /// <summary>
    /// Same order as BUTTON_button1 but runs closefunc; the close button stays hidden unless a
    /// caller activates it after init.
    /// </summary>
    public void BUTTON_close()
    {
        AudioMana.ok();
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        gameObject.SetActive(false);
        UnityAction unityAction = null;
        if (closefunc != null)
        {
            unityAction = closefunc;
        }
        button1func = null;
        button2func = null;
        closefunc = null;
        if (unityAction != null)
        {
            unityAction();
        }
        unityAction = null;
    }
}
