/*
 * Reusable popup configured in steps. An init overload resets both callbacks, hides all three
 * buttons, sizes the panel, shows it and sets the close control; after that, title, setumei and
 * button fill it in. Calling button before init would have its callbacks and buttons cleared. Each
 * button handler first removes the popup's Android escape entry and then runs its stored callback;
 * only the close handler hides the window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TitlePopWindow : MonoBehaviour
{
    public RectTransform rTF;
    [SerializeField]
    Text titleText;
    [SerializeField]
    ButtonW b1;
    [SerializeField]
    ButtonW b2;
    [SerializeField]
    ButtonW c1;
    UnityAction f1, f2;
    [SerializeField]
    GameObject closeObj;

    [SerializeField]
    Text setumeiText;
    public GameObject setumeiWindow;

    public void init(bool setumei, float w, float h, bool closeButtonONOFF)
    {
        // Runs the base init first, so setHeight(w, h) replaces the 540 passed there and the close
        // setting overrides the closeButton(true) made there.
        init(setumei, h);

        rTF.setHeight(w, h);

        closeButton(closeButtonONOFF);
    }
    public void init(bool setumei, float h, bool closeButtonONOFF)
    {
        init(setumei, h);

        closeButton(closeButtonONOFF);
    }

    public void init(bool setumei, float h)
    {
        f1 =f2= null;
        b1.gameObject.SetActive(false);
        b2.gameObject.SetActive(false);
        c1.gameObject.SetActive(false);

        rTF.setHeight(540,h);

        setumeiWindow.SetActive(setumei);

        gameObject.SetActive(true);

        closeButton(true);
    }

    public void title(string text)
    {
        titleText.text = text;
    }
    public void button(string s1,UnityAction f1,string s2, UnityAction f2, bool setF2Escape)
    {
        this.f1 = f1;
        b1.gameObject.SetActive(true);
        b2.gameObject.SetActive(true);

        b1.buttonText.text = s1;
        this.f2 = f2;
        b2.buttonText.text = s2;

        if (setF2Escape)
        {
            // Escape is rebound to b2ButtonON only when f2 is non-null; the previous entry for
            // this object is removed before the new one is added.
            if(f2!=null)
            {
                    AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
                    AndroidEscapeFunc.AddEscapeFunc(gameObject, b2ButtonON);
            }
        }
    }
    /// <summary>
    /// Single-button layout: shows c1 and stores its callback in the same f1 slot that b1 uses.
    /// </summary>
    public void button(string s1, UnityAction f1, bool setF1Escape)
    {
        this.f1 = f1;
        c1.gameObject.SetActive(true);

        c1.buttonText.text = s1;

        if (setF1Escape)
        {
            if(f1!=null)
            {
                AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
                AndroidEscapeFunc.AddEscapeFunc(gameObject, c1ButtonON);
            }
        }
    }

    void closeButton(bool closeOn)
    {
        closeObj.SetActive(closeOn);
        if(closeOn)
        {
            AndroidEscapeFunc.AddEscapeFunc(gameObject, closeButonON);
        }
        else
        {
            AndroidEscapeFunc.AddEscapeFunc(gameObject,null);
        }
    }

    public void setumei(string text)
    {
        setumeiText.text = text;
    }

    public void b1ButtonON()
    {
        // The escape entry is removed before the callback runs, so removal happens even when f1 is
        // null or throws.
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);

        if (f1 != null)
            f1();
    }
    public void b2ButtonON()
    {
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        if (f2 != null)
            f2();
    }
    public void c1ButtonON()
    {
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        if (f1 != null)
            f1();
    }
       
    public void closeButonON()
    {
        AndroidEscapeFunc.RemoveEscapeFunc(gameObject);
        AudioMana.ok();
        gameObject.SetActive(false);
    }
}
