// Stand-in for the Google Mobile Ads (AdMob) banner API. No ad network here: a banner "loads" at
// once (OnAdLoaded), keeps whether it is shown, and reports a smart-banner size for this screen.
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
		public bool IsShown { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			IsLoaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() { IsShown = true; }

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
}
