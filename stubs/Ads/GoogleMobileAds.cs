// Stand-in for the Google Mobile Ads (AdMob) banner, interstitial and rewarded-video API. No ad
// network here: a banner "loads" at once (OnAdLoaded) and reports a smart-banner size for this
// screen; an interstitial loads at once and, shown, reports closed; a reward video loads at once
// and, shown, plays whole: started, rewarded, closed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) { }
	}

	public enum AdPosition { Top }
	public enum Gender { Male }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder SetGender(Gender gender) { return this; }
			public Builder AddKeyword(string keyword) { return this; }
			public Builder TagForChildDirectedTreatment(bool tag) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public bool IsLoaded { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() { }

		// A smart banner is as wide as the screen; it is 32, 50 or 90 dp high by the screen's height in dp.
		public float GetWidthInPixels() { return Screen.width; }
		public float GetHeightInPixels()
		{
			float density = Screen.dpi / 160f;
			float heightDp = Screen.height / density;
			float bannerDp = heightDp <= 400f ? 32f : heightDp <= 720f ? 50f : 90f;
			return bannerDp * density;
		}
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdClosed;

		bool loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		/// <summary>An ad is used once: shown, it is gone and reports closed.</summary>
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() { loaded = false; }
	}

	public class Reward : EventArgs { }

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd _instance;
		public static RewardBasedVideoAd Instance { get { return _instance ?? (_instance = new RewardBasedVideoAd()); } }

		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		bool loaded;

		public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }

		public bool IsLoaded() { return loaded; }

		/// <summary>The whole video is watched at once: started, rewarded, closed.</summary>
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
