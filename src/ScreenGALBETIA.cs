/*
 * On start, sets marginW to half of ScreenSetting's width beyond 800, never below zero, so 1000
 * gives 100, then destroys ScreenSetting.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScreenGALBETIA : MonoBehaviour
{
    public RectTransform ScreenSetting;
    public float marginW;

    float width = 800;

    void Start()
    {
        ScreenSetting.gameObject.SetActive(true);

        marginW = ScreenSetting.sizeDelta.x - width;
        if (marginW < 0) marginW = 0;

        marginW /= 2;

        Destroy(ScreenSetting.gameObject);
    }
}
