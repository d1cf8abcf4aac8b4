/*
 * Animates the title screen. Awake starts the opening music and hides the START text, the title
 * image and the buttons. Start sizes the sky sprite and scatters the cloud sprites, keeping the
 * last nine hidden. Each frame Update first fades out the cover wall and loading image, then
 * pulses the START text, with the image and buttons fading in to match. It also scales four fog
 * layers in slow cycles and moves the clouds at different speeds as this object's y changes.
 * Update stops once firstLoad.mode reaches 7. The language buttons update the texts and save the
 * chosen language.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FisrtStartSceenCamera : MonoBehaviour
{
    [Memo("初期画面全般-アニメーション-言語変更-バックアップ")]
    public FirstLoad firstLoad;
    /// <summary>
    /// World point at the camera's left edge and mid-height, taken while the camera sits at its
    /// temporary start height; all fog layers are placed here every frame.
    /// </summary>
    Vector3 topLeftV;
    public SpriteRenderer backSoraSR;

    public GameObject fog;
    public GameObject fog2;
    public GameObject fog3;
    public GameObject fog4;

    public Transform[] kumo;
    SpriteRenderer[] kumoSR;
    public Sprite[] kumoSP;
    float[] kumoXtime;
    float[] kumoFirxtX;
    float[] kumoMaxX;
    float startAnimeTime;

    public ScreenTranslationOverRideWall screenOverRideWall;
    public Image startLoadImage;
    public TextMeshProUGUI startText;
    float startTextATimes;

    /// <summary>
    /// Number of clouds, counted from the end of `kumo`, that start hidden and are shown one at a
    /// time as y grows; `kumo` needs at least this many entries.
    /// </summary>
    int offKumoTimes = 9;
    float backSoraTime = 4f;
    const float cameraYMin = 70f;

    /// <summary>
    /// How many of the hidden clouds have been shown so far, from 0 up to offKumoTimes.
    /// </summary>
    int offKumoTimesOnTimes = 0;

    public AudioSource opAS;
    public AudioSource bgm1;
    public AudioSource bgm2;

    public TitlePopWindow titlePopWindow;

    public CanvasGroup loadCanvasGroup;

    int parentKumoNum;
    int parentKumoNum2;

    public Camera gameCamera;

    private void Start()
    {
        startText.text = L.gTMP("START");
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            langSelectButton.SetActive(false);
        }

        langeChButtonText.text = L.gTMP("言語選択");
        backUpButtonText.text = L.gTMP("バックアップ");

        //カメラをスタート地点にしておく
        Vector3 p = gameCamera.transform.position;
        // For an orthographic camera, a centre y equal to orthographicSize puts the bottom edge of
        // the view at y 0.
        p.y = gameCamera.orthographicSize;
        gameCamera.transform.position = p;

        topLeftV = gameCamera.ViewportToWorldPoint(new Vector3(0, 0.5f));
        Vector3 topRightV = gameCamera.ViewportToWorldPoint(new Vector3(1, 0.5f));

        // Puts the sky sprite at the bottom centre of the view, that is at y 0.
        backSoraSR.transform.position = gameCamera.ViewportToWorldPoint(new Vector3(0.5f, 0));

        //背景の空
        float sizeX = backSoraSR.sprite.bounds.max.x;
        float sizeY = backSoraSR.sprite.bounds.max.y;
        // Scale is the ratio of the view's right edge and mid-height to the sprite's bounds max,
        // which stretches the sky to the screen's shape.
        float scaleX = topRightV.x / sizeX;
        float scaleY = topRightV.y / sizeY;
        backSoraSR.gameObject.transform.setLocalScale(scaleX, scaleY);

        //カメラを回復
        p.y = 0;
        gameCamera.transform.position = p;

        var localSclae = fog.transform.localScale;
        fog.transform.localScale = localSclae;

        // Starts the parallax reference at 0; Update replaces it with this object's y each frame.
        tempY = p.y;

        int l = kumo.Length;

        kumoSR = new SpriteRenderer[l];
        for (int i = 0; i < l; i++)
        {
            kumoSR[i] = kumo[i].gameObject.GetComponent<SpriteRenderer>();
        }

        kumoXtime = new float[l];
        kumoFirxtX = new float[l];
        kumoMaxX = new float[l];

        float posUpDiffY = transform.position.y;

        for (int i = 0; i < l; i++)
        {
            float returnPlusFloat = (Random.Range(0f, 1f) < 0.5) ? 1 : -1;

            // Each cloud starts 90 to 260 units from the centre, on a random side, and sways
            // around that x with a random phase and an amplitude of 18 to 36.
            kumoFirxtX[i] = Random.Range(90, 260) * returnPlusFloat;
            kumoXtime[i] = Random.Range(0f, 100f);
            kumoMaxX[i] = Random.Range(18f, 36f);
            kumoSR[i].sprite = kumoSP[getKumoSPNum()];

            var c = kumoSR[i].color;
            // Higher indices get a wider and larger alpha cut, so later clouds tend to be fainter,
            // and the next line also makes them smaller.
            c.a = 1f - Random.Range(0.2f + i * 0.01f, 0.3f + i * 0.05f);
            kumoSR[i].color = c;
            var kumoLocalScale = kumo[i].localScale;
            kumoLocalScale.x = Random.Range(1.3f, 1.55f) - Random.Range(i * 0.03f, i * 0.08f) * 0.75f;
            kumoLocalScale.y = kumoLocalScale.x - Random.Range(0f, 0.3f);
            kumo[i].localScale = kumoLocalScale;
            var kumoP = kumo[i].position;
            kumoP.x = kumoFirxtX[i] + Mathf.Sin(kumoXtime[i]) * kumoMaxX[i];
            // Picks one of three random y bands, relative to this object's y.
            if (Random.Range(0f, 1f) < 0.5) kumoP.y = posUpDiffY + Random.Range(-100, -400);
            else if (Random.Range(0f, 1f) < 0.5) kumoP.y = posUpDiffY + Random.Range(-400, 400);
            else kumoP.y = posUpDiffY + Random.Range(300, 400);
            kumo[i].position = kumoP; ;
        }


        for (int i = 0; i < offKumoTimes; i++)
        {
            kumo[l - 1 - i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws by recursion until the index differs from both of the last two picks, then shifts
    /// the history. With one sprite this never ends; with three or more, clouds next to each other
    /// in order never repeat a sprite.
    /// </summary>
    int getKumoSPNum()
    {
        int n = Random.Range(0, kumoSP.Length);

        if (parentKumoNum == n)
        {
            n = getKumoSPNum();
        }else if (parentKumoNum2 == n)
        {
            n = getKumoSPNum();
        }

        parentKumoNum2 = parentKumoNum;
        parentKumoNum = n;

        return n;
    }

    /// <summary>
    /// Loads the audio data before reading the opening music volume. Language text is left to
    /// Start.
    /// </summary>
    private void Awake()
    {
        //２段階読み込みのデータの読み込み
        AudioMana.inst.dataLoad_dataRefactoring();
        opAS.volume = AudioMana.inst.getOPBGMVl();
        opAS.Play();

        var c = startText.color;
        c.a = 0;
        startText.color = c;

        // The title image is chosen once from the system language and then used for the fade-in.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            imageA.gameObject.SetActive(true);
            currentImageAB = imageA;
        }else
        {
            imageB.gameObject.SetActive(true);
            currentImageAB = imageB;
        }

        // Everything that fades in with the START text starts fully transparent.
        currentImageAB.setColorA(0);
        backUpButtonImage.setColorA(0);
        backUpButtonText.setColorA(0);
        langeChButtonImage.setColorA(0);
        langeChButtonText.setColorA(0);
    }

    Vector3 topLeftV2;
    float fogTimeX;
    float fogTimeY;

    float tempY;
    bool startAnimeEnd;
    float time;

    public Image imageA;
    public Image imageB;
    Image currentImageAB;

    public Image backUpButtonImage;
    public TextMeshProUGUI backUpButtonText;
    public Image langeChButtonImage;
    public TextMeshProUGUI langeChButtonText;
    public TitleCommonBlackBackWall titleCommonBlackBackWall;
    public GameObject langSelectButton;

    private void Update()
    {
        if (firstLoad.mode >= 7) return;

        time += Time.deltaTime;

        if (startAnimeEnd == false)
        {
            // Capping the step at 0.04 s keeps one long frame, such as the first one, from
            // skipping most of the fade.
            float t = Time.deltaTime;
            if (t > 0.04f)
            {
                t = 0.04f;
            }

            startAnimeTime += t;
            // After 0.15 s the wall fades at 0.8 alpha per second and the loading image at 1.6.
            // From full alpha the image clears in about 0.63 s and the wall reaches 0.05 in about
            // 1.19 s.
            if (startAnimeTime > 0.15f)
            {
                //透明にしていく
                Color c = screenOverRideWall.sr.color;
                c.a -= t * 0.8f;
                screenOverRideWall.sr.color = c;

                //透明にしていく
                Color loadC = startLoadImage.color;
                loadC.a -= t * 1.6f;
                if (loadC.a < 0f)
                {
                    loadC.a = 0f;
                }
                startLoadImage.color = loadC;

                // Fading stops at 0.05 rather than 0, and the wall is turned off at that point.
                if (c.a <= 0.05f)
                {
                    //壁消す
                    screenOverRideWall.OFF();
                    startAnimeEnd = true;
                }

            }
        }
        else
        {
            if (startText != null && screenOverRideWall.gameObject.activeInHierarchy == false)
            {
                startTextATimes += Time.deltaTime;

                Color c = startText.color;

                // The pulse only runs while the text's red channel is above 0.9.
                if (c.r > 0.9f)
                {
                    float f = startTextATimes;

                    if (f > 1f)
                    {
                        f = 1f;
                    }
                    // The pulse ramps in over the first second, then swings between 0 and 2 with a
                    // period of about 2.4 s (2π / 2.6).
                    c.a = (Mathf.Sin(startTextATimes * 2.6f) + 1) * f;

                    startText.color = c;

                    Color c2 = currentImageAB.color;
                    // The image and buttons only take the text's alpha when it is higher, so they
                    // fade in once and stay visible while the text keeps pulsing.
                    if (c2.a < c.a)
                    {

                        c2.a = c.a;
                        currentImageAB.color = c2;

                        backUpButtonImage.setColorA(c.a);
                        backUpButtonText.setColorA(c.a);
                        langeChButtonImage.setColorA(c.a);
                        langeChButtonText.setColorA(c.a);
                    }
                }


            }
        }

        Vector3 p = transform.position;
        p.z = 0;
        Vector3 p2 = topLeftV;
        p2.z = 0;
        Transform t4 = fog4.transform;
        Vector3 p3 = p2;
        fog.transform.position = p3;
        fog2.transform.position = p3;
        fog3.transform.position = p3;
        t4.position = p3;

        Vector3 v;
        Vector3 localScale = fog.transform.localScale;
        fogTimeX += Time.deltaTime * 1.5f * 1.3f;
        fogTimeY += Time.deltaTime * 1f * 1.3f;

        // Both fog axes swing 0.2 either side of 1.76. X cycles about every 32 s (0.195 rad/s) and
        // y about every 48 s (0.13 rad/s), so the shape keeps changing.
        localScale.x = 1.8f + Mathf.Cos(fogTimeX * 0.1f) * 0.2f - 0.1f + 0.06f;
        localScale.y = 1.8f + Mathf.Sin(fogTimeY * 0.1f) * 0.2f - 0.1f+ 0.06f;
        fog.transform.localScale = localScale;

        v = localScale;
        // Both axes of fog2 get the mean of fog's two scales minus 0.37, so fog2 stays uniform.
        v.x = localScale.y * 0.5f + localScale.x * 0.5f - 0.44f + 0.07f;
        v.y = localScale.x * 0.5f + localScale.y * 0.5f - 0.44f + 0.07f;
        fog2.transform.localScale = v;

        // fog3 and fog4 blend the two other layers with weights 0.56 and 0.462.
        Vector3 a = v * 0.56f + localScale * 0.462f;
        fog3.transform.localScale = a;

        fog4.transform.localScale = a;
        p = transform.position;
        float posYTemp = p.y - cameraYMin;

        float nmXMin = 183000f;
        float nmYMax = 186000f;
        backSoraTime += Time.deltaTime;
        // Checks about every 0.7 s, and every frame while posYTemp is between 183000 and 186000.
        if (backSoraTime > 0.7f || (posYTemp >= nmXMin && posYTemp <= nmYMax))
        {
            backSoraTime = 0;
            // Example: posYTemp 29260 gives 29260/133 + 30 = 250, then (250 − 90)/80 − 1 = 1, so
            // the first hidden cloud is shown. Each further step of 80 × 133 = 10640 in height
            // brings in one more cloud.
            float kumoScaleA = posYTemp / 133f + 30;

            float kumoScaleA2 = (kumoScaleA - 90) / 80f - 1f;
            int kumoScaleA3 = (int)kumoScaleA2;

            // At most one cloud appears per check, even if the height jumped several steps.
            if (kumoScaleA3 > offKumoTimesOnTimes)
            {
                if (offKumoTimesOnTimes < offKumoTimes)
                {
                    // Shows the hidden clouds in array order, starting from the first of the last
                    // nine, and places each at world y 0.
                    int kumoIndex = kumo.Length - offKumoTimes + offKumoTimesOnTimes;
                    kumo[kumoIndex].gameObject.SetActive(true);
                    var v2 = kumo[kumoIndex].position;
                    v2.y = 0;
                    kumo[kumoIndex].position = v2;

                    offKumoTimesOnTimes += 1;
                }
            }

        }

        float baseY = transform.position.y;
        int l = kumo.Length;
        for (int i = 0; i < l; i++)
        {
            int i2 = i;
            // Index-based alpha, scale and speed effects stop growing past index 12.
            if (i2 > 12) i2 = 12;


            Vector3 kumoP = kumo[i].position;
            // A cloud more than 860 units above or below this object respawns 670 to 830 units
            // away on a random side, with a new x, sway and sprite. For index 4 and up, a coin
            // flip also resets its alpha, and another coin flip resets its scale.
            if (kumoP.y < baseY - 860f || kumoP.y > baseY + 860f)
            {
                var returnPlusFloat = (Random.Range(0f, 1f) < 0.5) ? 1 : -1;
                var returnPlusFloat2 = (Random.Range(0f, 1f) < 0.5) ? 1 : -1;

                kumoFirxtX[i] = kumoP.x = Random.Range(70, 330) * returnPlusFloat2;
                kumoXtime[i] = Random.Range(0f, 100f);
                kumoMaxX[i] = Random.Range(18f, 36f);
                kumoP.y = baseY + Random.Range(670, 830) * returnPlusFloat;
                kumoSR[i].sprite = kumoSP[getKumoSPNum()];

                if (i > 3 && Random.Range(0f, 1f) < 0.5)
                {
                    var c = kumoSR[i].color;
                    c.a = 1f - Random.Range(0.2f + i2 * 0.008f, 0.3f + i2 * 0.05f);
                    kumoSR[i].color = c;
                }
                if (Random.Range(0f, 1f) < 0.5)
                {
                    var kumoLocalScale = kumo[i].localScale;
                    var a2 = Random.Range(i2 * 0.03f, i2 * 0.08f);
                    kumoLocalScale.x = Random.Range(1.3f, 1.55f) - a2 * 0.75f;
                    kumoLocalScale.y = kumoLocalScale.x - Random.Range(0f, 0.3f);
                    kumo[i].localScale = kumoLocalScale;
                }
            }

            // x is always rebuilt from base, phase and amplitude, so the sway keeps going after a
            // respawn.
            kumoP.x = kumoFirxtX[i] + (Mathf.Sin(kumoXtime[i]) * kumoMaxX[i]);

            // Clouds below y 2500 get an extra factor, 1.5 at y 0, which grows the lower they sit;
            // at 2500 and above the factor is 1.
            var kumoSpeedRange = (1.5f - kumoP.y / 5000f);
            if (kumoSpeedRange < 1f)
            {
                kumoSpeedRange = 1f;
            }

            var diffY = tempY - baseY;
            // For example, index 5 gives 0.15 + 0.0625 = 0.2125, and index 12 would give 0.72 but
            // is capped at 0.3.
            var kumoSpeed = (i2 * 0.03f + i2 * i2 * 0.0025f);

            if (kumoSpeed > 0.3f)
            {
                kumoSpeed = 0.3f;
            }
            // diffY is last frame's y minus this frame's, so when this object rises by d a cloud
            // rises by d × (0.2 + speed) × factor. It follows only partly, which makes it look
            // like it moves down.
            kumoP.y = kumoP.y - (diffY * (0.2f + kumoSpeed) * kumoSpeedRange);
            kumo[i].position = kumoP;

            // Sway phase moves 0.36 rad/s, a full sway about every 17.5 s.
            kumoXtime[i] += Time.deltaTime * 0.36f;
        }

        // Stored for next frame's diffY.
        tempY = baseY;
    }

    public void langeChButtonOn()
    {
        // Does nothing while the popup or the black wall is already open. The open wall also
        // blocks the start tap in FirstLoad.
        if (titlePopWindow.isActiveAndEnabled) return;
        if (titleCommonBlackBackWall.gameObject.activeSelf) return;

        titleCommonBlackBackWall.ON(false);

        titleLangeChWindow.Open();
    }

    public TitleLangeChWindow titleLangeChWindow;

    public void langSelectButtonOn(int n)
    {
        // Button indices start at 0, and the language code passed on and saved is one higher.
        int abN = n + 1;
        lClass.chengLang(abN);
        startText.text = L.gTMP("START");
        langeChButtonText.text = L.gTMP("言語選択");
        backUpButtonText.text = L.gTMP("バックアップ");
        titleLangeChWindow.Close();
        // Saves the code so the choice is kept; the texts above were already refreshed in the new
        // language.
        DataVFennozo13.inst.setLange = abN;
        DataVFennozo13.inst.DelaySAVE();
    }

    public void langWindowCloseButtonOn()
    {
        titleCommonBlackBackWall.OFF();
    }

    public L lClass;
}
