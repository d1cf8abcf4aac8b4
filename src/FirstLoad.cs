/*
 * Runs the boot sequence that takes the app from the loading screen to the game. Update waits
 * until L.getContry() stops returning -1, calls sarverInfo.Send() once, then steps through `mode`
 * with 0.25 s gaps: first-stage init, second-stage init, then the tap-to-start state. Tap
 * detection in mode 6 shares state with FisrtStartSceenCamera: taps are blocked while its popup or
 * black wall is showing. Once a tap completes, the title audio and canvas fade out and startGame
 * runs 0.25 s later. startGame enables the game, switches cameras and destroys this loader.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;

public class FirstLoad : MonoBehaviour
{
    [Memo("START後のアニメーション含む")]
    public GameObject game;
    public Effect effect;
    public MyManager myMane;
    public ParameMane parameMane;
    public MainParameMana mainParaMana;
    public EnemyFloorManager enemyFloorMane;
    public ScreenRate screenRate;
    public GameCamera gameCameraC;
    public Camera loadCamera;
    public GameObject ads;
    public SarberInfo sarverInfo;
    public GameObject loadCanmpas;
    public GameObject StartLoadImage;
    public FisrtStartSceenCamera fisrtStartSceenCamera;
    public CloudSaveLoadMana cloudSaveLoadMana;
    public SaveDataVFennozoMana saveDataVFennozoMana;
    public AndroidEscapeFunc _AndroidEscapeFunc;

    public bool firstInit2Init;
    /// <summary>
    /// Load step counter; Update moves it from 0 straight to 2 in the same frame that calls Send.
    /// </summary>
    int infoLoaded = 0;

    /// <summary>
    /// Boot state read by FisrtStartSceenCamera, whose Update stops animating once this reaches 7
    /// or more.
    /// </summary>
    public int mode = 0;
    float time;

    /// <summary>
    /// Tap state: 0 idle, 1 pressed off the UI, 2 released after a press, which starts the game.
    /// </summary>
    int mouseDownnum;

    /// <summary>
    /// Awake runs before any Start, so the game stays hidden and the loading canvas shows from the
    /// first frame.
    /// </summary>
    private void Awake()
    {
        game.SetActive(false);
        loadCanmpas.SetActive(true);
        StartLoadImage.SetActive(true);
    }

    /// <summary>
    /// Locks the screen to portrait and shows only the loading camera until startGame swaps the
    /// cameras back.
    /// </summary>
    private void Start()
    {
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.orientation = ScreenOrientation.Portrait;
        loadCamera.enabled = true;
        gameCameraC.gameCamera.enabled = false;

    }


    /// <summary>
    /// Stage one: enemyFloorMane runs before the two parameter managers, and this whole stage runs
    /// at least 0.25 s before firstInit2.
    /// </summary>
    void firstInit()
    {
        enemyFloorMane.firstInit();
        
        parameMane.firstInit();
        mainParaMana.firstInit();
    }

    void firstInit2()
    {
        enemyFloorMane.firstInit2();
        effect.firstInit2();
        screenRate.firstInit2();

        firstInit2Init = true;
    }

    private void Update()
    {
        // Until L.getContry() returns something other than -1, every frame returns here and
        // nothing else advances.
        if (L.getContry() == -1) return;

        if (infoLoaded == 0)
        {
            // Send is called only once; the sequence goes on next frame without waiting here for
            // any reply.
            sarverInfo.Send();
            infoLoaded = 2;
        }else if (infoLoaded == 1)
        {
           
        }else if (infoLoaded == 2)
        {
            time += Time.deltaTime;

            if (mode == 0)
            {
                // `time` counts from the last reset, so at 60 fps each stage waits about 15
                // frames.
                if (time >= 0.25f)
                {
                    firstInit();

                    time = 0;
                    mode = 1;
                }
            }
            else if (mode == 1)
            {
                if (time >= 0.25f)
                {
                    firstInit2();
                    time = 0;
                    mode = 5;
                }
            }
            else if (mode == 5)
            {
                if (time >= 0.25f)
                {
                    // Only moves to mode 6; `time` is not reset here and keeps counting until
                    // startGame resets it.
                    startOkScreenOn();
                }
            }
            else if (mode == 6)
            {
                _AndroidEscapeFunc.UPD();

                // Taps are ignored while cloud time is loading, while the black wall or a title
                // popup is open, and until saveDataVFennozoMana.itemHikitugiInit is set.
                if (cloudSaveLoadMana != null && cloudSaveLoadMana.isGetTimeLoading)
                {
                    return;
                }

                if (fisrtStartSceenCamera.titleCommonBlackBackWall.gameObject.activeInHierarchy) return;
                if (fisrtStartSceenCamera.titlePopWindow.gameObject.activeInHierarchy) return;
                if (!saveDataVFennozoMana.itemHikitugiInit) return;

                //▼カウント処理
                if (Input.touchCount > 0)
                {
                    // Each touch can overwrite the state, so with several fingers the last one in
                    // the array decides the result.
                    foreach (Touch touch in Input.touches)
                    {
                        //UI上
                        if (EventSystem.current != null
                            && EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                        {
                            mouseDownnum = 0;
                        }
                        else if (touch.phase == TouchPhase.Began)
                        {
                            // A press only arms the tap from idle, so a second finger going down
                            // does not re-arm it.
                            if (mouseDownnum == 0)
                            {
                                mouseDownnum = 1;
                            }
                        }
                        else if (touch.phase == TouchPhase.Ended)
                        {
                            // A release completes the tap only after an armed press; any other
                            // release clears it.
                            if (mouseDownnum == 1)
                            {
                                mouseDownnum = 2;
                            }
                            else
                            {
                                mouseDownnum = 0;
                            }
                        }
                    }
                }

                // Mouse input is read only when there are no touches, so a touch device does not
                // count the same tap twice.
                if (Input.touchCount == 0)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (mouseDownnum == 0)
                        {
                            mouseDownnum = 1;
                        }
                        //UI上
                        if (EventSystem.current != null
                            && EventSystem.current.IsPointerOverGameObject())
                        {
                            // Checked after arming, so a press that lands on UI clears the state
                            // in the same frame.
                            mouseDownnum = 0;
                        }
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        if (mouseDownnum == 1)
                        {
                            mouseDownnum = 2;
                        }
                        else
                        {
                            mouseDownnum = 0;
                        }

                        //UI上
                        if (EventSystem.current != null
                            && EventSystem.current.IsPointerOverGameObject())
                        {
                            mouseDownnum = 0;
                        }
                    }
                }




                // Setting mode 7 first means this branch, and the title animation, stop running
                // while the 0.25 s fades play.
                if (mouseDownnum == 2)
                {

                    mode = 7;
                    fisrtStartSceenCamera.opAS.DOFade(0, 0.2f);
                    fisrtStartSceenCamera.loadCanvasGroup.DOFade(0, 0.15f);
                    fisrtStartSceenCamera.screenOverRideWall.StartTitleScene_GameScene(0.25f);
                    // The delay matches the override wall's 0.25 s transition, so the game appears
                    // once the screen is covered.
                    DOVirtual.DelayedCall(0.25f, startGame);

                    mouseDownnum = 0;
                }
            }
            else if (mode == 8)
            {
                if (time >= 1.5f)
                {
                    time = 0;
                    mode = 9;
                }
            }
          
        }
    }

    public void startOkScreenOn()
    {
        mode = 6;
    }

    public void startGame()
    {

        game.SetActive(true);
        time = 0;
        loadCamera.enabled = false;
        // Unity destroys objects at the end of the frame, so the lines below still run.
        Destroy(this.gameObject);
        Destroy(loadCanmpas);

        ads.SetActive(true);

        mode = 8;

        gameCameraC.enabled = true;
        fisrtStartSceenCamera.bgm1.enabled = true;
        fisrtStartSceenCamera.bgm2.enabled = true;
        gameCameraC.gameCamera.enabled = true;
    }
}
