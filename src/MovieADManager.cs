/*
 * Tracks rewarded-movie views and drives the rewarded-ad flow. Views are saved with ES2 under
 * "mad444" as Unix-second timestamps, newest first. On first read, entries older than 24 hours are
 * dropped, and AdsInterMana uses the remaining count to space out interstitials. showField sets up
 * retries with growing delays. Each retry goes through a network check to ADFManager.showFunc. The
 * reward result comes back through movieSaiseiEndOk or movieSaiseiSippai. Update also polls
 * AdsMana.dougaHousyu at doubling intervals until one reward is counted, and once a second it
 * forces the screen back to portrait.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovieADManager : MonoBehaviour
{
    public ADFManager adfManagerC;
    public AdsMana adsMana;

    //動画再生の回数を数える
    private List<int> moveiAdTimeStanp;

    /// <summary>
    /// Loaded lazily on the first call. Because new times are always inserted at index 0, the first
    /// entry older than 86400 s and every entry after it are removed. The trim runs only on that
    /// first load.
    /// </summary>
    public List<int> getMovieAdTimeStanpList()
    {
        if (moveiAdTimeStanp == null)
        {
            moveiAdTimeStanp = ES2Load.LoadListInt("mad444");
            int limitTime = (int)getNowTime() - 86400;
            int maxi = moveiAdTimeStanp.Count;
            for (int i = 0; i < maxi; i++)
            {
                if (moveiAdTimeStanp[i] < limitTime)
                {
                    moveiAdTimeStanp.RemoveRange(i, maxi - i);
                    break;
                }
            }
        }
        return moveiAdTimeStanp;
    }

    // Use this for initialization
    void Start()
    {
        // This call also guarantees the list is loaded, so the direct Insert below has a list to
        // use.
        int num = this.getMovieAdTimeStanpList().Count;
        if (num == 0)
        {
            int t = (int)getNowTime();
            if (t < 1480604400)
            {
                // Added only while the list is empty and the clock is below the fixed threshold;
                // it is not saved here.
                moveiAdTimeStanp.Insert(0, t);
            }
        }
    }

    private int mode = -1;        //1があどふり 0がunity
    private float dougaGetWindowCheckTimeMax = 3f;
    /// <summary>
    /// Only the first call counts; autoMode 1 maps to mode 0 and every other value maps to mode 1.
    /// Adding 50 s to initTime brings init closer, since init runs after 60 s.
    /// </summary>
    public void setInitMode(int autoMode)
    {
        if (mode == -1)
        {
            if (autoMode == 0)
            {
                mode = 1;
            }
            else if (autoMode == 1)
            {
                mode = 0;
            }
            else if (autoMode == 2)
            {
                mode = 1;
            }
            else
            {
                mode = 1;
            }

            initTime += 50f;
        }
    }

    private void init()
    {
        if (initOk == false)
        {
            initOk = true;
        }
    }

    //初期機関待機
    private bool initOk = false;
    private float getReadyTime = 0f;
    private float initTime = 0f;
    private bool showFieldOn = false;
    private int showFieldTimes = 0;
    private float showFieldRetryTime = 0f;
    private float showFieldRetryTimeMax = 0f;

    private float dougaGetWindowCheckTime = 0f;
    private bool movieOneKakutoku = false;
    public WindowUIMana windowUIManaC;
    void Update()
    {
        // Running timer that getIsReady uses to allow a check only every 15 s.
        getReadyTime += Time.deltaTime;

        if (showFieldOn == true)
        {
            showFieldRetryTime += Time.deltaTime;
            if (showFieldRetryTime > showFieldRetryTimeMax)
            {
                showField2();
            }
        }


        if (movieOneKakutoku == false)
        {
            dougaGetWindowCheckTime += Time.deltaTime;
            // Delays double after each check: checks happen at 3, 9, 21, 45 s and so on, until
            // dougaHousyu(false) returns true.
            if (dougaGetWindowCheckTime > dougaGetWindowCheckTimeMax)
            {
                dougaGetWindowCheckTime = 0f;
                dougaGetWindowCheckTimeMax += dougaGetWindowCheckTimeMax;

                if (adsMana.dougaHousyu(false) == true)
                {
                    if (moveiAdTimeStanp != null)
                    {
                        int t = (int)getNowTime();
                        moveiAdTimeStanp.Insert(0, t);
                        ES2Load.Save(moveiAdTimeStanp, "mad444");
                    }

                    movieOneKakutoku = true;
                }
            }
        }
        if (initOk == false)
        {
            initTime += Time.deltaTime;
            // While offline with no mode chosen, initTime is held at 55, so the check repeats
            // about every 5 s. Once online, mode defaults to 1.
            if (initTime > 60f)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    if (mode == -1)
                    {
                        initTime = 55f;
                    }
                }

                if (initTime > 60f)
                {
                    if (mode == -1)
                    {
                        mode = 1;
                    }
                    init();
                }
            }
        }

                          
        checkkaitentimes += Time.deltaTime;
        // Once a second, a screen that is not in portrait is forced back to portrait.
        if (checkkaitentimes > 1.0f)
        {
            if (Screen.orientation != ScreenOrientation.Portrait)
            {
                kaitenHosei();
            }

            checkkaitentimes = 0f;
        }
    }
    private float checkkaitentimes = 0f;

    //クリック後
    public void showField()
    {
        // When the network warning applies, the retry is not scheduled at all.
        if (adsMana.mainC.windowUIMana.notNetWarning(false, false) == true)
        {
            return;
        }

        // Forces init to happen on the next Update.
        initTime = 100f;
        if (showFieldTimes < 22)
        {
            showFieldOn = true;
            showFieldRetryTime = 0f;

            // Retry delay in seconds for attempt n is 0.5n² + 4n: n=0 gives 0 (next frame), n=1
            // gives 4.5, n=2 gives 10. No retries are scheduled after 22 attempts.
            showFieldRetryTimeMax = (showFieldTimes * showFieldTimes * 0.5f) + (showFieldTimes * 4f);
        }
    }

    private void showField2()
    {
        showFieldOn = false;
        showFieldRetryTime = 0f;
        showFunc();

        showFieldTimes++;
    }

    public void initAndLoad()
    {
        init();
    }

    public bool getIsReady()
    {
        // Throttled: before 15 s have passed since the last allowed check it returns false, and
        // mode 0 always returns false.
        if (getReadyTime < 15f)
        {
            return false;
        }
        getReadyTime = 0f;

        if (mode == 1)
        {
            return adfManagerC.getIsReady();
        }

        return false;
    }

    public void showFunc()
    {
        adsMana.mainC.windowUIMana.notNetWarning_syousai(showFunc_netKakunin);
    }
    public void showFunc_netKakunin(int netmode)
    {
        // netmode 0 from the network check cancels the request.
        if (netmode == 0)
        {
            return;
        }

        adfManagerC.showFunc();
    }

    public void movieSaiseiOk(bool save)
    {
        // Starting at −5 with a maximum of 3 puts the next reward poll 8 s later.
        dougaGetWindowCheckTime = -5f;
        dougaGetWindowCheckTimeMax = 3f;
        windowUIManaC.ParentDougaGetWindowStart(save);
    }

    public void movieSaiseiSippai()
    {
        windowUIManaC.ParentDougaSippai();
    }

    public void movieSaiseiEndOk()
    {
        movieSaiseiOk(false);
        // A timestamp is recorded only when dougaHousyu(true) returns true; the retry counter is
        // reset whatever the result.
        bool kuri = adsMana.dougaHousyu(true);
        showFieldOn = false;
        showFieldTimes = 0;
        kaitenHosei();

        if (kuri == true)
        {
            if (moveiAdTimeStanp != null)
            {
                int t = (int)getNowTime();
                moveiAdTimeStanp.Insert(0, t);
                ES2Load.Save(moveiAdTimeStanp, "mad444");
            }

            movieOneKakutoku = true;
        }
    }

    public void kaitenHosei()
    {
        // Autorotation is switched off before orientation is forced, so the screen does not rotate
        // away again.
        if (Screen.orientation != ScreenOrientation.Portrait)
        {
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;

            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    private System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
    private double toUnixTime(System.DateTime dateTime)
    {
        // UTCタイムに変換し、起算時からの経過秒数を求める
        dateTime = dateTime.ToUniversalTime();
        // Whole seconds since 1970 UTC; the fraction is floored away.
        return System.Math.Floor(dateTime.Subtract(UnixEpoch).TotalSeconds);
    }
    public double getNowTime()
    {
        return toUnixTime(System.DateTime.Now);
    }

}
