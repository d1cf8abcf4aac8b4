/*
 * Keeps obj1 hidden from Awake until more than 12 seconds of frame time pass, then shows it once
 * and disables this component; calling Disabled_ADF_ON before then stops the countdown, so obj1
 * stays hidden.
 */
using UnityEngine;

public class ADFMana_GALBETIA : MonoBehaviour
{
    private bool DisibleADF;
    private float startDelayTime1 = 0;
    public GameObject obj1;
    private bool obj1on;

    private bool initOk;

    public void Disabled_ADF_ON() { DisibleADF = true; }
    void Awake()
    {
        obj1.SetActive(false);
    }

    public bool onNotLoadInter()
    {
        return obj1.activeInHierarchy;
    }

    // Update is called once per frame
    void Update()
    {
        if (DisibleADF) { return; }
        if (initOk) { return; }

        if (!obj1on)
        {
            startDelayTime1 += Time.deltaTime;
            // In debug-log mode one extra unit is added per frame, so the threshold is reached
            // after about 12 frames.
            if (DebugMana.inst.isDebugLogALL) startDelayTime1++; // Debug
            if (startDelayTime1 > 12)
            {
                obj1.SetActive(true);
                obj1on = true;
            }
        }
        if (obj1on)
        {
            initOk = true;
            this.enabled = false;
        }
    }
}
