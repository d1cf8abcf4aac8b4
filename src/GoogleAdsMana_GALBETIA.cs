using UnityEngine;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// AdMob interstitial for AdsInterMana: load, ask whether one is ready, show. An ad shows once,
/// so a new one is loaded when it closes.
/// </summary>
public class GoogleAdsMana_GALBETIA : MonoBehaviour
{
    InterstitialAd interstitial;

    public bool getIsInterReady()
    {
        if (interstitial == null)
        {
            return false;
        }
        return interstitial.IsLoaded();
    }

    public void onInterLoad()
    {
        string adUnitIdw = "ca-app-pub-0000000000000000/0000000000";

        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitIdw);
        interstitial.OnAdClosed += HandleOnAdClosed;

        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void onInterShow()
    {
        if (getIsInterReady())
        {
            interstitial.Show();
        }
    }

    // SDK events come off the main thread, so the reload is queued on UpdateMana.
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        UpdateMana.AddMainThreadRunFunction(onInterLoad);
    }
}
