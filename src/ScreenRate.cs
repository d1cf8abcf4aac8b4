/*
 * Lowers the device resolution on tall screens and records the resulting scale factor in
 * screenRate_x. firstInit2 has to be called explicitly; it sets inst and applies the resolution.
 */
using UnityEngine;


public class ScreenRate : MonoBehaviour
{

    public static ScreenRate inst;
    /// <summary> 本体の時にcsが初期化 </summary>
    public void firstInit2()
    {
        inst = this;

        float useX = 1280;

        // rate_1 is 1280 divided by the screen height, so screens up to 1280 high keep their
        // native resolution. For example, a height of 2560 at 420 dpi gives 0.5, which is raised
        // to that dpi band's floor of 0.6.
        float rate_1 = useX / Screen.height;
        if (rate_1 >= 1)
        {
            rate_1 = 1;
        }
        else
        {
            if (Screen.dpi >= 500)
            {
                if (rate_1 < 0.5f)
                {
                    rate_1 = 0.5f;
                }
            }
            else if (Screen.dpi >= 450)
            {
                if (rate_1 < 0.55f)
                {
                    rate_1 = 0.55f;
                }
            }
            else if (Screen.dpi >= 400)
            {
                if (rate_1 < 0.6f)
                {
                    rate_1 = 0.6f;
                }
            }
            else
            {
                if (rate_1 < 0.75f)
                {
                    rate_1 = 0.75f;
                }
            }

            // Continuing the example, screenRate_x becomes 1/0.6 ≈ 1.67, and a 1440×2560 screen is
            // set to 864×1536 fullscreen at 60 Hz.
            screenRate_x = 1 / rate_1;

            int width = (int)(Screen.width * rate_1);
            int height = (int)(Screen.height * rate_1);
            Screen.SetResolution(width, height, true, 60);
        }
    }

    /// <summary>
    /// This stays 1 when no rescale happens.
    /// </summary>
    public static float screenRate_x = 1f;

}
