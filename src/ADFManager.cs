/*
 * Bridges a rewarded-movie ad utility to MovieADManager. MovieADManager sets the request flag
 * through showFunc. Update then checks readiness every frame; when the ad is ready it sends an
 * analytics event, opens the reward window and holds off interstitials for at least 60 seconds,
 * then plays the movie. The utility reports progress through MovieRewardCallback, which grants the
 * reward on a full view, reports failure and schedules a retry on a failed view, and restores
 * portrait orientation after every status.
 */
using UnityEngine;
using System.Collections;

public class ADFManager : MonoBehaviour {

    public MovieADManager movieADManaC;

    //Instance起動時に最初に通過
    void Start()
    {
        // au stays null until Start runs, so getIsReady returns false before that.
        au = AdfurikunMovieRewardUtility.instance;
        au.setMovieRewardSrcObject(this.gameObject);
    }

    private AdfurikunMovieRewardUtility au;

    public AdsMana adsMana;

    // 動画広告の表示
    private bool show ;

    public void showFunc()
    {
        show = true;
    }

    public bool getIsReady()
    {
        if (au == null)
        {
            return false;
        }

        bool ik = au.isPreparedMovieReward();

        if (ik == true)
        {
            addLog("確認 準備完了");
        }
        else
        {
            addLog("確認 準備未完了");
        }

        return ik;
    }

    void Update()
    {
        // No throttle here: while a request is pending, readiness is checked every frame.
        if (show == true)
        {
            if (getIsReady() == true)
            {
                show = false;
                SA.Analytics.Google.Manager.Client.SendEventHit("AD", "movie", string.Empty, -1, false);
                // The window opens before playback starts; passing true hands save as true on to
                // ParentDougaGetWindowStart.
                movieADManaC.movieSaiseiOk(true);
                // Only raises the interstitial countdown to 60 s if it is lower, so an
                // interstitial cannot follow straight after this movie.
                AdsInterMana.inst.setNotItnerTime(60f);
                au.playMovieReward();
            }
        }
    }

    // movieReward再生状態変化通知受け取り
    public void MovieRewardCallback(ArrayList vars)
    {
        // Expected layout: status int at index 0, scene string at index 1, network name at index
        // 2.
        int status = (int)vars[0];
        string scene = (string)vars[1];
        string adn = (string)vars[2];

        switch ((AdfurikunMovieRewardUtility.ADF_MovieStatus)status)
        {
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
                addLog(string.Empty + scene + ":準備が未完了" + "(" + adn + ")");
                movieADManaC.kaitenHosei();
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
                addLog(string.Empty + scene + ":準備完了" + "(" + adn + ")");
                movieADManaC.kaitenHosei();
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
                addLog(string.Empty + scene + ":再生開始" + "(" + adn + ")");
                movieADManaC.kaitenHosei();
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
                //動画をすべて視聴した
                movieADManaC.movieSaiseiEndOk();
                movieADManaC.kaitenHosei();
                addLog(string.Empty + scene + ":再生完了" + "(" + adn + ")");
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
                //動画を視聴しきれなかった
                movieADManaC.movieSaiseiSippai();
                // showField schedules another attempt, with a delay that grows with each retry
                // count.
                movieADManaC.showField();
                movieADManaC.kaitenHosei();
                addLog(string.Empty + scene + ":再生失敗" + "(" + adn + ")");
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
                //動画を閉じた
                addLog(string.Empty + scene + ":動画を閉じた" + "(" + adn + ")");
                movieADManaC.kaitenHosei();
                break;
        }
    }

    private void addLog(string str)
    {
    }
}
