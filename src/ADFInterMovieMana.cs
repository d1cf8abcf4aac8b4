/*
 * Bridges a movie-interstitial ad utility to the game. Start registers this object with the
 * utility, and Awake exposes it through the static inst. showFunc only raises a request flag.
 * Update polls readiness every 0.7 seconds and plays the movie once it is ready, so the request
 * waits for as long as the ad is not prepared. The utility reports each state change through
 * MovieInterstitialCallback, and every state pushes the screen back to portrait through
 * MovieADManager.kaitenHosei.
 */
using UnityEngine;
using System.Collections;

public class ADFInterMovieMana : MonoBehaviour
{
    //INSTANCE
    public static ADFInterMovieMana inst = null;	//自分自身

    public MovieADManager movieADManaC;

    void Awake()
    {
        inst = this;
    }

    //Instance起動時に最初に通過
    void Start()
    {
        // Until this runs, au is null and getIsReady returns false.
        au = AdfurikunMovieInterstitialUtility.instance;
        au.setMovieInterstitialSrcObject(this.gameObject);
    }

    private AdfurikunMovieInterstitialUtility au;

    // 動画広告の表示
    private bool show;

    public void showFunc()
    {
        // Only a request; playback happens later in Update, once the ad reports ready.
        show = true;
    }

    public bool getIsReady()
    {
        if (au == null)
        {
            return false;
        }

        // Asks the utility on every call, with no caching, so each poll sees the current load
        // state.
        bool prepared = au.isPreparedMovieInterstitial();

        if (prepared == true)
        {
            addLog("確認 準備完了");
        }
        else
        {
            addLog("確認 準備未完了");
        }

        return prepared;
    }

    private float ttt;
    void Update()
    {
        ttt += Time.deltaTime;
        // Throttles readiness polling to roughly every 0.7 s instead of every frame.
        if (ttt > 0.7f)
        {
            ttt = 0f;
            if (show == true)
            {
                if (getIsReady() == true)
                {
                    // Cleared before playing so a single request plays exactly one movie.
                    show = false;

                    au.playMovieInterstitial();
                }
            }
        }
    }


    // movieInterstitial再生状態変化通知受け取り
    public void MovieInterstitialCallback(ArrayList vars)
    {
        // The utility passes status, scene and network name at indices 0, 1 and 2; a different
        // layout would fail these casts.
        int status = (int)vars[0];
        string scene = (string)vars[1];
        string adn = (string)vars[2];

        // Whatever the status, the orientation correction runs, because an ad may leave the screen
        // rotated.
        switch ((AdfurikunMovieInterstitialUtility.ADF_MovieStatus)status)
        {
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.NotPrepared:
                addLog(string.Empty + scene + ":準備が未完了" + "(" + adn + ")");
                movieADManaC.kaitenHosei();
                break;
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.PrepareSuccess:
                addLog(string.Empty + scene + ":準備完了" + "(" + adn + ")");
                movieADManaC.kaitenHosei();
                break;
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.StartPlaying:
                addLog(string.Empty + scene + ":再生開始" + "(" + adn + ")");
                movieADManaC.kaitenHosei();
                break;
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FinishedPlaying:
                movieADManaC.kaitenHosei();
                addLog(string.Empty + scene + ":再生完了" + "(" + adn + ")");
                break;
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.FailedPlaying:
                movieADManaC.kaitenHosei();
                addLog(string.Empty + scene + ":再生失敗" + "(" + adn + ")");
                break;
            case AdfurikunMovieInterstitialUtility.ADF_MovieStatus.AdClose:
                addLog(string.Empty + scene + ":動画を閉じた" + "(" + adn + ")");
                movieADManaC.kaitenHosei();
                break;
        }
    }

    private void addLog(string str)
    {
    }

}
