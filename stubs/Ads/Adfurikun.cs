// Stand-in for the Adfurikun video-ad SDK: the reward and interstitial movie utilities. There is no
// ad network here, so an ad is always prepared and plays at once: playing reports start, finish
// and close through the Action callbacks and through the status message sent to the source object.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>What the two utilities share: the ids they report and the status message.</summary>
static class AdfurikunStandIn
{
	internal const string AppID = "YOUR_ADFURIKUN_APP_ID";
	internal const string AdnetworkKey = "stand-in";

	// What the native side does with UnitySendMessage: the named method, taking the ArrayList
	// (status, appID, adnetworkKey), is called on every behaviour of the source object.
	internal static void SendStatus(GameObject src, string method, int status)
	{
		if (src == null) return;
		var vars = new ArrayList { status, AppID, AdnetworkKey };
		foreach (var c in src.components.ToList())
		{
			if (c is MonoBehaviour b && !b.destroyed) Engine.Send(b, method, vars);
		}
	}
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

	static AdfurikunMovieRewardUtility _instance;
	/// <summary>The scene's utility; one is made on first use when the scene has none.</summary>
	public static AdfurikunMovieRewardUtility instance
	{
		get
		{
			if (_instance == null) _instance = new GameObject("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>();
			return _instance;
		}
	}

	public Action<string> onNotPrepared;
	public Action<string> onPrepareSuccess;
	public Action<string, string> onStartPlaying;
	public Action<string, string> onFinishPlaying;
	public Action<string, string> onFailedPlaying;
	public Action<string, string> onCloseAd;

	GameObject srcObject;

	void Awake()
	{
		_instance = this;
	}

	public void setMovieRewardSrcObject(GameObject obj) { srcObject = obj; }

	public bool isPreparedMovieReward() { return true; }

	/// <summary>The whole video is watched at once: start, finish, close.</summary>
	public void playMovieReward()
	{
		Report(ADF_MovieStatus.StartPlaying, onStartPlaying);
		Report(ADF_MovieStatus.FinishedPlaying, onFinishPlaying);
		Report(ADF_MovieStatus.AdClose, onCloseAd);
	}

	void Report(ADF_MovieStatus status, Action<string, string> callback)
	{
		if (callback != null) callback(AdfurikunStandIn.AppID, AdfurikunStandIn.AdnetworkKey);
		AdfurikunStandIn.SendStatus(srcObject, "MovieRewardCallback", (int)status);
	}

	/// <summary>No native resources to free.</summary>
	public void disposeResource() { }
}

public class AdfurikunMovieInterstitialUtility : MonoBehaviour
{
	public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

	static AdfurikunMovieInterstitialUtility _instance;
	/// <summary>The scene's utility; one is made on first use when the scene has none.</summary>
	public static AdfurikunMovieInterstitialUtility instance
	{
		get
		{
			if (_instance == null) _instance = new GameObject("AdfurikunMovieInterstitialUtility").AddComponent<AdfurikunMovieInterstitialUtility>();
			return _instance;
		}
	}

	GameObject srcObject;

	void Awake()
	{
		_instance = this;
	}

	public void setMovieInterstitialSrcObject(GameObject obj) { srcObject = obj; }

	public bool isPreparedMovieInterstitial() { return true; }

	/// <summary>The interstitial plays at once: start, finish, close.</summary>
	public void playMovieInterstitial()
	{
		AdfurikunStandIn.SendStatus(srcObject, "MovieInterstitialCallback", (int)ADF_MovieStatus.StartPlaying);
		AdfurikunStandIn.SendStatus(srcObject, "MovieInterstitialCallback", (int)ADF_MovieStatus.FinishedPlaying);
		AdfurikunStandIn.SendStatus(srcObject, "MovieInterstitialCallback", (int)ADF_MovieStatus.AdClose);
	}
}
