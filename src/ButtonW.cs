/*
 * Button subclass that adds a highlight state, which swaps the image sprite and disables the
 * button, plus toggles for whether its image receives pointer raycasts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ButtonW : Button//UIBehaviourを継承する　たったそれだけ。
{
    public Text buttonText;
    public TMPro.TextMeshProUGUI buttonTMP;
    public Sprite normal, high;

    public void onHigh()
    {
        image.sprite = high;
        enabled = false;
    }
    public void offHigh()
    {
        image.sprite = normal;
        enabled = true;
    }

    public void offTuch()
    {
        image.raycastTarget = false;
    }
    public void onTuch()
    {
        image.raycastTarget = true;
    }

    protected override void Start()
    {
        base.Start();
    }
}
