/*
 * Routes a rewarded-video request to one of two networks and maps their events onto four caller
 * callbacks. Show stores the callbacks, draws the preferred network from the static weights and
 * hands Show_AfterNetCheck to the window manager. When the check passes, readiness is tested, the
 * music fades out, readiness is tested again and a ready network is started.
 * Callback_PlayCompOrRewardOK then marks the reward, and Callback_Close picks the reward or
 * no-reward callback before clearing all four. Static methods act on the last instance whose Awake
 * ran.
 */
using UnityEngine;
using UnityEngine.Events;

public class MovieReward_GALBETIAMana : MonoBehaviour 
{
	public AdsMana adsMana;

	public ADFRewardMovieMana adfManagerC;
	public GALBETIAMana_GoogleAdMob_MovieReward admobMovieRewardC;

	static int dougaADF;
	static int dougaAdmob;

	static MovieReward_GALBETIAMana inst = null;

	float getReadyCheckIntervalTime;
	private void Awake()
	{
		inst = this;
	}
	void Update()
	{
		getReadyCheckIntervalTime += Time.deltaTime;
	}

	public static void SetServerInfo(
		int tdougaADF,
		int tdougaAdmob
		)
	{
		dougaADF = tdougaADF;
		dougaAdmob = tdougaAdmob;
	}

	enum MovieType
	{
		admob_adf,
		adf_admob
	}
	MovieType priorityType = MovieType.adf_admob;




	void SetRandamPriorityADType()
	{
		int allace = dougaADF + dougaAdmob;
		// With weights 10 and 10, un is 0..19: 0-9 prefers ADF and 10-19 prefers AdMob. If both
		// weights are 0, Random.Range(0, 0) returns 0 and AdMob is preferred.
		int un = Random.Range(0, allace);
		if (un < dougaADF)
		{
			priorityType = MovieType.adf_admob;
		}
		else
		{
			priorityType = MovieType.admob_adf;
		}
	}
	public static bool IsReady()
	{
		// For 5 seconds after each real check this answers false without querying the networks, so
		// a false here does not mean that no ad is loaded.
		if(inst.getReadyCheckIntervalTime < 5f)
		{
			return false;
		}
		inst.getReadyCheckIntervalTime = 0f;
		bool b_Admob = inst.admobMovieRewardC.IsReady();
		bool b_ADF =  inst.adfManagerC.getIsReady();
		if (b_Admob || b_ADF)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// With the callbacks cleared, SDK events that arrive after a request ends call nothing.
	/// </summary>
	void End()
	{
		callback_MovieEnd_PlayStart = null;
		callback_MovieEnd_PlayFailedOrNoPlay = null;
		callback_MovieEnd_CloseRewardOK = null;
		callback_MovieEnd_CloseRewardNO = null;
	}

	UnityAction callback_MovieEnd_PlayStart;
	UnityAction callback_MovieEnd_PlayFailedOrNoPlay;
	UnityAction callback_MovieEnd_CloseRewardOK;
	UnityAction callback_MovieEnd_CloseRewardNO;

	public static void Show(UnityAction callback_MovieEnd_PlayStart,
		UnityAction callback_MovieEnd_PlayFailedOrNoPlay,
		UnityAction callback_MovieEnd_CloseRewardOK,
		UnityAction callback_MovieEnd_CloseRewardNO)
	{
		inst.callback_MovieEnd_PlayStart = callback_MovieEnd_PlayStart;
		inst.callback_MovieEnd_PlayFailedOrNoPlay = callback_MovieEnd_PlayFailedOrNoPlay;
		inst.callback_MovieEnd_CloseRewardOK = callback_MovieEnd_CloseRewardOK;
		inst.callback_MovieEnd_CloseRewardNO = callback_MovieEnd_CloseRewardNO;
		inst.SetRandamPriorityADType();
		// Reset here, and again at play start, so an earlier completion cannot grant this
		// request's reward.
		inst.isCallback_PlayCompOrRewardOK = false;
		inst.adsMana.mainC.windowUIMana.notNetWarning_syousai(
			inst.Show_AfterNetCheck);
	}

	void Show_AfterNetCheck(int netmode)
	{
		// A netmode of 0 ends the request through the failure callback before any network is
		// queried.
		if(netmode == 0)
		{
			if(callback_MovieEnd_PlayFailedOrNoPlay != null)
			{
				callback_MovieEnd_PlayFailedOrNoPlay();
			}
			End();
			return;
		}
		bool b_Admob = admobMovieRewardC.IsReady();
		bool b_ADF = adfManagerC.getIsReady();
		// A network can become unready during the fade, so readiness is tested again afterwards.
		if (!b_Admob && !b_ADF)
		{
			if (callback_MovieEnd_PlayFailedOrNoPlay != null)
			{
				callback_MovieEnd_PlayFailedOrNoPlay();
			}
			End();
			return;
		}
		AudioMana.inst.FeadVolume0(Show_AfterFeadVolume);
	}

	//BGM音声を小さくしてから動画再生
	void Show_AfterFeadVolume()
	{
		bool b_Admob = admobMovieRewardC.IsReady();
		bool b_ADF = adfManagerC.getIsReady();
		// If neither network is still ready, the music comes back and the failure callback runs, as
		// before the fade. Otherwise PlayStart fires before the attempt.
		if (!b_Admob && !b_ADF)
		{
			AudioMana.inst.FeadVolume1(null);
			if (callback_MovieEnd_PlayFailedOrNoPlay != null)
			{
				callback_MovieEnd_PlayFailedOrNoPlay();
			}
			End();
			return;
		}
		if (callback_MovieEnd_PlayStart != null)
		{
			callback_MovieEnd_PlayStart();
		}
		// If the preferred network is not ready, the other one is used. The ADF path only sets a
		// flag, which ADFRewardMovieMana plays on its next Update.
		if (priorityType == MovieType.admob_adf)
		{
			if (b_Admob)
			{
				admobMovieRewardC.ShowAndCheck();
			}
			else if (b_ADF)
			{
				adfManagerC.adfMovieRewardShowFunc();
			}
		}
		else 
		{
			if (b_ADF)
			{
				adfManagerC.adfMovieRewardShowFunc();
			}
			else if (b_Admob)
			{
				admobMovieRewardC.ShowAndCheck();
			}
		}
	}


	bool isCallback_PlayCompOrRewardOK = false;

	//動画アセットから出力するコールバック
	public void Callback_PlayStart()
	{
		isCallback_PlayCompOrRewardOK = false;
	}
	/// <summary>
	/// End is not called here, so the callbacks stay set until Callback_Close or the next Show.
	/// </summary>
	public void Callback_PlayFailed()
	{
		isCallback_PlayCompOrRewardOK = false;
		if (callback_MovieEnd_PlayFailedOrNoPlay != null)
		{
			callback_MovieEnd_PlayFailedOrNoPlay();
		}
	}

	public void Callback_PlayCompOrRewardOK()
	{
		isCallback_PlayCompOrRewardOK = true;
	}

	public void Callback_Close()
	{
		AudioMana.inst.FeadVolume1(null);
		// The reward callback runs only if a completion arrived after the latest play start,
		// because Callback_PlayStart clears the flag.
		if (isCallback_PlayCompOrRewardOK)
		{
			if (callback_MovieEnd_CloseRewardOK != null)
			{
				callback_MovieEnd_CloseRewardOK();
			}
		}
		else
		{
			if (callback_MovieEnd_CloseRewardNO != null)
			{
				callback_MovieEnd_CloseRewardNO();
			}
		}
		End();
	}
}
