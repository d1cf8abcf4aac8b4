/*
 * Measures frame rate from unscaled real time on every Update and keeps the last three rates in a
 * ring buffer. It shows the value GALBETIAArray.MinArray returns for that buffer in the label,
 * together with the static heisiTimes count.
 */
using UnityEngine;


using TMPro;

using UnityEngine.UI;

public class DebugFPS : MonoBehaviour
{
    public TextMeshProUGUI text;

    private int   frameCount;
    private float prevTime;

    public static int heisiTimes;

    void Update()
    {

        frameCount++;
        float time = Time.realtimeSinceStartup - prevTime;

        // A sample closes once at least 0.005 s has passed; for example, 2 frames over 0.02 s
        // gives 100.
        if (time >= 0.005f)
        {

            float fpsResult = frameCount / time;
            frameCount = 0;
            prevTime = Time.realtimeSinceStartup;



            a[t] = fpsResult;
            t++;
            if (t >= a.Length)
            {
                t = 0;
            }

            float minFps = GALBETIAArray.MinArray(a);


            float diff =  minFps - fps1;

            if (diff < 0)
            {
                diff = -diff;
            }

            // The label is rewritten only when the value has moved by more than 0.1, so small
            // jitter does not rebuild the text every sample.
            if (diff > 0.1)
            {
                fps1 = minFps;

                text.text = "FPS : " + fps1.ToString("0.0") + "\n兵士の数 : " + heisiTimes;
            }
        }
    }

    private float fps1;


    int t;
    private float[] a = new float[3];
}
