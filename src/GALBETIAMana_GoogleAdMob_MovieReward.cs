using UnityEngine;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob reward video for MovieReward_GALBETIAMana. SDK events are passed on through the
/// UpdateMana main-thread queue, like ADFRewardMovieMana, and the next video is loaded on close.
/// </summary>
public class GALBETIAMana_GoogleAdMob_MovieReward : MonoBehaviour
{
    public MovieReward_GALBETIAMana movieRewardGALBETIAManaC;

    RewardBasedVideoAd rewardBasedVideo;

    void Start()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        RequestRewardBasedVideo();
    }

    void RequestRewardBasedVideo()
    {
        string adUnitIdw = "ca-app-pub-0000000000000000/0000000000";

        AdRequest Requestw = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(Requestw, adUnitIdw);
    }

    /// <summary>
    /// False until Start has run and a video has loaded.
    /// </summary>
    public bool IsReady()
    {
        if (rewardBasedVideo == null)
        {
            return false;
        }
        return rewardBasedVideo.IsLoaded();
    }

    /// <summary>
    /// A video that is no longer ready reports a failed play instead.
    /// </summary>
    public void ShowAndCheck()
    {
        if (IsReady())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            UpdateMana.AddMainThreadRunFunction(movieRewardGALBETIAManaC.Callback_PlayFailed);
        }
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        UpdateMana.AddMainThreadRunFunction(movieRewardGALBETIAManaC.Callback_PlayStart);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        UpdateMana.AddMainThreadRunFunction(movieRewardGALBETIAManaC.Callback_PlayCompOrRewardOK);
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        UpdateMana.AddMainThreadRunFunction(movieRewardGALBETIAManaC.Callback_Close);
        UpdateMana.AddMainThreadRunFunction(RequestRewardBasedVideo);
    }
}
