/*
 * Keeps one sound-effect source and two music sources matched to the player's stored volume steps.
 * The steps live in DataVFennozo13.inst.volumeA as 0, 2, 4 or 6, with index 0 for music and index
 * 1 for effects. Each source's volume is a fixed base times the step's curve value times a
 * crossfade weight times a global fade factor, and every path that changes one of these re-applies
 * the product. Update runs the reset fade-out, the ramp-up after a reset and the global fade, and
 * clears the once-per-frame guard used by ok(). The static play methods reach the component
 * through inst, which Awake sets.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AudioMana : MonoBehaviour
{
    public AudioSource sound;

    /// <summary>
    /// Makes the conversion and first volume setup run once per component, whether it is reached
    /// directly or through initVolume.
    /// </summary>
    bool initOK;
    public void dataLoad_dataRefactoring()
    {
        if (initOK == false)
        {
            initOK = true;
            // The last element of volumeA records whether old settings were converted: 0 means not
            // yet, and the block sets it to -1 so it runs once per saved profile.
            if (DataVFennozo13.inst.volumeA[DataVFennozo13.inst.volumeA.Length - 1] == 0)
            {
                // A saved two-int array under "bsv2a" wins. Otherwise the two old on/off flags,
                // which default to on, become step 6 or step 0, and their keys are deleted so they
                // are not read again.
                if (ES2VarFennozo.fileCheck("bsv2a"))
                {
                    int[] volumeA = ES2VarFennozo.LoadIntArray(2, "bsv2a");
                    DataVFennozo13.inst.volumeA[0] = volumeA[0];
                    DataVFennozo13.inst.volumeA[1] = volumeA[1];
                    ES2VarFennozo.Delete("bsv2a");

                }
                else
                {
                    bool bgmBool = ES2VarFennozo.LoadBool(true, "bgmBool");
                    bool seBool = ES2VarFennozo.LoadBool(true, "seBool");

                    ES2VarFennozo.Delete("bgmBool");
                    ES2VarFennozo.Delete("seBool");


                    if (bgmBool == true)
                    {
                        DataVFennozo13.inst.volumeA[0] = 6;
                    }
                    else
                    {
                        DataVFennozo13.inst.volumeA[0] = 0;
                    }
                    if (seBool == true)
                    {
                        DataVFennozo13.inst.volumeA[1] = 6;
                    }
                    else
                    {
                        DataVFennozo13.inst.volumeA[1] = 0;
                    }

                }


                DataVFennozo13.inst.volumeA[DataVFennozo13.inst.volumeA.Length - 1] = -1;
                // Persists the converted steps together with the -1 marker.
                DataVFennozo13.inst.DelaySAVE();
            }

            sound.volume = SEVol * getSEVl();
            // Turns the effects source off when its volume is effectively zero, for example step 0
            // gives 0.56 * 0 = 0.
            if (sound.volume <= 0.0001f)
            {
                sound.enabled = false;
            }
            else
            {
                sound.enabled = true;
            }


        }
    }

    /// <summary>
    /// Sets each bar's x-scale to step / 6, so step 4 draws a bar at two thirds width, then applies
    /// the music and effect volumes.
    /// </summary>
    public void initVolume(Image bgmBar, Image seBar)
    {
        dataLoad_dataRefactoring();


        Vector3 tvs = bgmBar.rectTransform.localScale;
        tvs.x = (DataVFennozo13.inst.volumeA[0]) / 6f;
        bgmBar.rectTransform.localScale = tvs;

        tvs = seBar.rectTransform.localScale;
        tvs.x = (DataVFennozo13.inst.volumeA[1]) / 6f;
        seBar.rectTransform.localScale = tvs;

        setVolumeBGM();

        sound.volume = SEVol * getSEVl();
        if (sound.volume <= 0.0001f)
        {
            sound.enabled = false;
        }
        else
        {
            sound.enabled = true;
        }

    }

    /// <summary>
    /// Cycles the music step 0 → 2 → 4 → 6 → 0, and any value that reaches 7 or more wraps to 0. It
    /// saves, tweens the bar to step / 6 over 0.15 seconds and returns the new step.
    /// </summary>
    public int bgmChVoluem(Image bar)
    {
        DataVFennozo13.inst.volumeA[0] += 2;
        if (DataVFennozo13.inst.volumeA[0] >= 7)
        {
            DataVFennozo13.inst.volumeA[0] = 0;
        }
        DataVFennozo13.inst.DelaySAVE();
        bar.transform.DOScaleX(DataVFennozo13.inst.volumeA[0] / 6f, 0.15f).SetEase(Ease.InOutExpo);
        setVolumeBGM();
        return DataVFennozo13.inst.volumeA[0];
    }

    /// <summary>
    /// Same cycle for the effect step; the new volume then decides whether the effects source is
    /// enabled.
    /// </summary>
    public int seChVoluem(Image bar)
    {
        DataVFennozo13.inst.volumeA[1] += 2;
        if (DataVFennozo13.inst.volumeA[1] >= 7)
        {
            DataVFennozo13.inst.volumeA[1] = 0;
        }
        DataVFennozo13.inst.DelaySAVE();
        bar.transform.DOScaleX(DataVFennozo13.inst.volumeA[1] / 6f, 0.15f).SetEase(Ease.InOutExpo);
        sound.volume = SEVol * getSEVl();
        if (sound.volume <= 0.0001f)
        {
            sound.enabled = false;
        }
        else
        {
            sound.enabled = true;
        }

        return DataVFennozo13.inst.volumeA[1];
    }

    /// <summary>
    /// Effect loudness curve: step 2 gives 0.18, 4 gives 0.45 and 6 gives 1; step 0 and any other
    /// value give 0.
    /// </summary>
    public float getSEVl()
    {

        int seV = DataVFennozo13.inst.volumeA[1];
        if (seV == 0)
        {
            return 0f;
        }
        else if (seV == 2)
        {
            return 0.18f;

        }
        else if (seV == 4)
        {
            return 0.45f;
        }
        else if (seV == 6)
        {
            return 1f;
        }
        return 0f;

    }

    /// <summary>
    /// Global fade factor from 0 to 1, multiplied into every music volume through getBGMVl.
    /// </summary>
    private float worldVolume = 1;

    /// <summary>
    /// Length of a full fade in seconds, so each frame moves worldVolume by deltaTime / 0.25.
    /// </summary>
    private float changeTime = 0.25f;

    bool isUpdFeadVolume1;
    UnityAction funcFeadVolume1;

    /// <summary>
    /// Starts raising worldVolume toward 1, and compFunc runs once it arrives; a second call
    /// replaces the callback.
    /// </summary>
    public void FeadVolume1(UnityEngine.Events.UnityAction compFunc)
    {
        if (isUpdFeadVolume1)
        { }
        isUpdFeadVolume1 = true;
        funcFeadVolume1 = compFunc;
    }

    bool isUpdFeadVolume0;
    UnityAction funcFeadVolume0;

    /// <summary>
    /// Starts lowering worldVolume toward 0, and compFunc runs once it arrives.
    /// </summary>
    public void FeadVolume0(UnityEngine.Events.UnityAction compFunc)
    {
        if (isUpdFeadVolume0)
        { }
        isUpdFeadVolume0 = true;
        funcFeadVolume0 = compFunc;
    }

    /// <summary>
    /// A fade-in comes first: if both flags are set, the fade-out starts only after the fade-in
    /// clears its flag. Music volume is re-applied each frame while either fade runs.
    /// </summary>
    void Upd_WorldFead()
    {
        if(isUpdFeadVolume1==true)
        {
            worldVolume += Time.deltaTime / changeTime;
            if(worldVolume>=1)
            {
                worldVolume = 1;
                isUpdFeadVolume1 = false;
                if (funcFeadVolume1 != null)
                {
                    funcFeadVolume1();
                }

            }
            setVolumeBGM();
        }
        else if (isUpdFeadVolume0 == true)
        {
            worldVolume -= Time.deltaTime / changeTime;
            if (worldVolume <= 0)
            {
                worldVolume = 0;
                isUpdFeadVolume0 = false;
                if (funcFeadVolume0 != null)
                {
                    funcFeadVolume0();
                }

            }
            setVolumeBGM();
        }
    }

    float BGMVol = 0.365f;
    /// <summary>
    /// Music curve scaled by worldVolume: step 2 gives 0.3, 4 gives 0.6 and 6 gives 1; step 0, a
    /// null array or an unknown step gives 0.
    /// </summary>
    private float getBGMVl()
    {

        if(DataVFennozo13.inst.volumeA==null)
        {
            return 0;
        }

        int v = DataVFennozo13.inst.volumeA[0];
        if (v == 0)
        {
            return 0f * worldVolume;
        }
        else if (v == 2)
        {
            return 0.3f * worldVolume;


        }
        else if (v == 4)
        {
            return 0.6f * worldVolume;
        }
        else if (v == 6)
        {
            return 1f * worldVolume;
        }
        return 0f;
    }


    /// <summary>
    /// Music volume without crossfade weights, for example step 4 with no fade gives 0.365 * 0.6 =
    /// 0.219.
    /// </summary>
    public float getOPBGMVl()
    {
        return BGMVol * getBGMVl();
    }

    private float SEVol = 0.56f;

    float bgm1HeniW=1;
    float bgm2HeniW=1;

    void setVolumeBGM()
    {
        bgm1.volume = BGMVol * bgm1HeniW * getBGMVl();
        bgm2.volume = BGMVol * bgm2HeniW * getBGMVl();
    }


    public static AudioMana inst;

    private void Awake()
    {
        inst = this;
    }

    public AudioClip seSyoukan;
    public AudioClip seOk;

    /// <summary>
    /// Set by ok() and cleared at the start of Update, so ok() plays at most once between two
    /// Updates.
    /// </summary>
    bool thisFrameOneShot;

    public void syoukan()
    {
        sound.PlayOneShot(seSyoukan);
    }

    /// <summary>
    /// Static, so Awake must already have set inst.
    /// </summary>
    public static void ok()
    {
        if (inst.thisFrameOneShot == true)
        {
            return;
        }
        inst.thisFrameOneShot = true;
        inst.sound.PlayOneShot(inst.seOk);
    }
    public AudioClip seBuy;
    public static void buy()
    {
        inst.sound.PlayOneShot(inst.seBuy);
    }
    public AudioClip seTouZouka;
    public void touZouka()
    {
        sound.PlayOneShot(seTouZouka);
    }
    public AudioClip seresetOnSE;
    public void resetOnSE()
    {
        sound.PlayOneShot(seresetOnSE);
    }

    public AudioClip ac_FBuyOnSE;
    public static void FBuyOnSE()
    {
        inst.sound.PlayOneShot(inst.ac_FBuyOnSE);
    }


    public AudioSource bgm1;
    public AudioSource bgm2;

    float tempBgmHeniW;

    /// <summary>
    /// Eases w to 0.2w + 0.8w², so 0.5 becomes 0.3, which gives bgm1 a weight of (1 - 0.3)² = 0.49
    /// and bgm2 a weight of 0.3. Above 1, only bgm2 plays. Volumes are re-applied only when the
    /// eased value changes and no reset is running.
    /// </summary>
    public void bgmHeni(float w)
    {
        if (w < 0)
        {
            w = 0;
        }
        w = w * 0.2f + w * w * 0.8f;


        if (w < 0f)
        {
            bgm1HeniW = 1;
            bgm2HeniW = 0;
        }
        else if (w > 1f)
        {
            bgm1HeniW = 0;
            bgm2HeniW = 1;
        }
        else
        {
            bgm1HeniW = 1 - w;
            bgm1HeniW *= bgm1HeniW;
            bgm2HeniW = w;


        }

        if (tempBgmHeniW != w)
        {
            tempBgmHeniW = w;

            if (gameResetOn == 0)
            {
                setVolumeBGM();
            }
        }

    }

    int resetOn;
    int gameResetOn;

    float bgmTime;
    /// <summary>
    /// Blocks crossfade volume updates and starts the music fade-out that Update runs.
    /// </summary>
    public void gameReset()
    {

        MainGame.inst.mainParaMana.errorCheckStr169 += "n";
        gameResetOn = 1;
        resetOn = 1;
        bgmTime = 0;
        setVolumeBGM();

        MainGame.inst.mainParaMana.errorCheckStr169 += "n";
    }
    int startOn;
    /// <summary>
    /// Gives bgm1 the full weight and bgm2 none, then turns each source off and on again around
    /// setting it to 60% volume. startOn makes Update ramp bgm1 back up.
    /// </summary>
    public void gameResetEnd()
    {
        gameResetOn = 0;

        
        bgm1HeniW = 1;
        bgm2HeniW = 0f;

        
        bgm1.enabled = false;
        bgm1.volume = BGMVol * 0.6f * bgm1HeniW * getBGMVl();
        bgm1.enabled = true;

        

        bgm2.enabled = false;
        bgm2.volume = BGMVol * 0.6f * bgm2HeniW * getBGMVl();
        bgm2.enabled = true;



        


        bgmTime = 0;
        startOn = 1;
    }

    private void Update()
    {
        thisFrameOneShot = false;

        // Fade-out: newV falls from 1 to 0 over 0.8 seconds. At 0.975, about 0.02 seconds in,
        // state 1 becomes 2 so the reset sound plays once, and at 0 the fade stops.
        if (resetOn >= 1 && resetOn <= 2)
        {


            bgmTime += Time.deltaTime;

            float f = bgmTime / 0.8f;

            float newV = 1f - f;

            bgm1.volume = newV * BGMVol * bgm1HeniW * getBGMVl();
            bgm2.volume = newV * BGMVol * bgm2HeniW * getBGMVl();

            if (newV <= 0.975f && resetOn == 1)
            {
                resetOn = 2;
                resetOnSE();

            }

            if (newV <= 0f)
            {
                resetOn = 0;
            }
        }

        // Ramps bgm1 with newV = 0.6 + 0.4 * bgmTime / 0.25, which gives 0.8 at 0.125 seconds; at
        // 1 the ramp ends and full volume is set.
        if (startOn == 1)
        {

            bgmTime += Time.deltaTime;

            float f = bgmTime / 0.25f;

            float newV = f * 0.4f + 0.6f;




            if (newV >= 1)
            {
                startOn = 0;
                bgm1.volume = BGMVol * bgm1HeniW *  getBGMVl();
            }
            else
            {
                bgm1.volume = newV * BGMVol * bgm1HeniW * getBGMVl();
            }

        }




        Upd_WorldFead();


    }


}
