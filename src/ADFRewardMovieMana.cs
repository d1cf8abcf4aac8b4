/*
 * The utility's delegates are assigned on the first Update, so until then getIsReady reports false
 * and no SDK event reaches this class. A show request only sets a flag that a later Update
 * consumes. While no request is pending, Update checks the orientation on a timer. Every SDK
 * callback schedules the portrait correction on UpdateMana, and the start, finish, failure and
 * close events also queue the matching MovieReward_GALBETIAMana callback there.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Wraps the Adfurikun reward utility: remembers show requests, plays them on the next frame,
/// forwards SDK events to MovieReward_GALBETIAMana through the UpdateMana main-thread queue, and
/// keeps the screen in portrait.
/// </summary>
public class ADFRewardMovieMana : MonoBehaviour
{
	public MovieReward_GALBETIAMana movieRewardGALBETIAManaC;
	public AdfurikunMovieRewardUtility _ADFRewardUtility;
	public AdsMana adsMana;

	bool isInit = false;
	/// <summary>
	/// 0 when set by adfMovieRewardShowFunc, 1 when set by the ranking variant.
	/// </summary>
	int type;
	/// <summary>
	/// Update clears this flag just before playMovieReward, so several requests made within one
	/// frame produce a single play.
	/// </summary>
	bool show = false;

	void OnDestroy()
	{
		_ADFRewardUtility.disposeResource();
	}

    public void adfMovieRewardShowFunc()
    {
        show = true;
        type = 0;
    }
    public void adfMovieRewardShowFunc_ranking()
    {
        show = true;
        type = 1;
    }
    public bool getIsReady()
    {
		// Until the first Update has wired the callbacks, the utility is not queried at all.
		if (!isInit)
		{
			return false;
		}

		bool prepared = _ADFRewardUtility.isPreparedMovieReward();
		if (prepared)
		{
			addLog("確認 準備完了");
		}
		else
		{
			addLog("確認 準備未完了");
		}
		return prepared;
	}

	float readyUPDTimeer;

	/// <summary>
	/// Seconds until the next orientation check. It starts at 1.2 and is reset to 1.4 after each
	/// check, so after launch the checks run about every 1.4 seconds.
	/// </summary>
	private float checkScreenKaitenTimer = 1.2f;

	// Update is called once per frame
	void Update ()
    {
		// The first frame only assigns delegates; timers and pending shows wait until the next
		// frame.
		if (!isInit)
		{
			isInit = true;
			_ADFRewardUtility.onNotPrepared = onRewardNotPrepared;
			_ADFRewardUtility.onPrepareSuccess = onRewardPrepareSuccess;
			_ADFRewardUtility.onStartPlaying = onRewardStartPlaying;
			_ADFRewardUtility.onFinishPlaying = onRewardFinishPlaying;
			_ADFRewardUtility.onFailedPlaying = onRewardFailedPlaying;
			_ADFRewardUtility.onCloseAd = onRewardCloseAd;
		}
		else
		{
			float deltatime = Time.deltaTime;
			readyUPDTimeer -= deltatime;
			//原因不明または特定状況で画面が回転してしまうのを抑制 通常の状態の時は意味を持たない
			if (show)
			{
                // Returning here leaves show set, so the request stays pending and is retried
                // every frame.
                if (_ADFRewardUtility == null)
                {
                    return;
                }
				show = false;
				_ADFRewardUtility.playMovieReward();
			}
			else
			{
				// The orientation timer only counts down on frames with no pending show, so the
				// frame that starts playback skips the check.
				checkScreenKaitenTimer -= deltatime;
				if (checkScreenKaitenTimer < 0f)
				{
					if (Screen.orientation !=  ScreenOrientation.Portrait)
					{
						KaitenHoseiForcedMainThread();
					}
					checkScreenKaitenTimer = 1.4f;
				}
			}
		}

	}

    void onRewardNotPrepared(string appID)
    {
        addLog(appID + ":準備が未完了");
		KaitenHoseiForcedMainThread();
    }

    void onRewardPrepareSuccess(string appID)
    {
        addLog(appID + ":準備完了");
		KaitenHoseiForcedMainThread();
    }

    void onRewardStartPlaying(string appID, string adnetworkKey)
    {
        addLog(appID + ":再生開始(" + adnetworkKey + ")");
		KaitenHoseiForcedMainThread();
		UpdateMana.AddMainThreadRunFunction(movieRewardGALBETIAManaC.Callback_PlayStart);
    }

    void onRewardFinishPlaying(string appID, string adnetworkKey)
    {
        addLog(appID + ":再生完了(" + adnetworkKey + ")");
		// Callback_PlayCompOrRewardOK only records completion; the reward is decided when
		// Callback_Close runs, so this event must reach the queue before the close event for the
		// reward to count.
		UpdateMana.AddMainThreadRunFunction(movieRewardGALBETIAManaC.Callback_PlayCompOrRewardOK);
		KaitenHoseiForcedMainThread();
    }

    void onRewardFailedPlaying(string appID, string adnetworkKey)
    {
        addLog(appID + ":再生失敗(" + adnetworkKey + ")");
		UpdateMana.AddMainThreadRunFunction(movieRewardGALBETIAManaC.Callback_PlayFailed);
		KaitenHoseiForcedMainThread();
	}


    void onRewardCloseAd(string appID, string adnetworkKey)
    {
        addLog(appID + ":動画を閉じた(" + adnetworkKey + ")");
		UpdateMana.AddMainThreadRunFunction(movieRewardGALBETIAManaC.Callback_Close);
		KaitenHoseiForcedMainThread();
    }

    /// <summary>
    /// Empty, so every message built by the callers is discarded.
    /// </summary>
    void addLog(string str)
    {
    }

	void KaitenHoseiForcedMainThread()
	{
		UpdateMana.AddMainThreadRunFunction(koteihosei_meinthread);
	}
	/// <summary>
	/// Does nothing when the screen is already portrait. Otherwise it turns off all four autorotate
	/// flags and then forces portrait.
	/// </summary>
	public void koteihosei_meinthread()
	{
		if (Screen.orientation != ScreenOrientation.Portrait)
		{
			Screen.autorotateToLandscapeLeft = false;
			Screen.autorotateToLandscapeRight = false;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.orientation = ScreenOrientation.Portrait;
		}
	}

}
