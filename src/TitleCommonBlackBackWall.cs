/*
 * Shows or hides a backdrop panel; ON can fade its image to alpha 0.5 over 0.5 s and always clears
 * its text.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TitleCommonBlackBackWall : MonoBehaviour
{

    public Image wallImage;

    public Text text;

    public void ON(bool onFead)
    {
        gameObject.SetActive(true);
        if (onFead)
        {
            wallImage.setColorA(0);
            wallImage.DOFade(0.5f, 0.5f);
        }
        text.text = string.Empty;
    }
    public void OFF()
    {
        gameObject.SetActive(false);
    }
}
