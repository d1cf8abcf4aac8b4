/*
 * Starts the AdMob SDK and a top smart banner when AdsMana calls StartBanner, unless
 * Disabled_AdmobBanner_ON was called earlier. The load handler only sets a flag. Update reads that
 * flag, passes the banner's pixel aspect ratio to MainGameUI and disables itself, so the layout is
 * adjusted once.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class GoogleAdsMana_Google_GALBETIA : MonoBehaviour
{
    BannerView bannerView;
    public MainGameUI mainGameUI;

    bool Disabled_AdmobBanner;

    public void StartBanner()
    {
        if(Disabled_AdmobBanner)//唯一の起動経路を阻害する
        {
            return;
        }

		string appIdw = "ca-app-pub-0000000000000000~0000000000";

        MobileAds.Initialize(appIdw);
        this.RequestBanner();
    }
    private void RequestBanner()
    {
        string adUnitIdw = "ca-app-pub-0000000000000000/0000000000";

		this.bannerView = new BannerView(adUnitIdw, AdSize.SmartBanner, AdPosition.Top);

		bannerView.OnAdLoaded += this.HandleOnAdLoaded;
		bannerView.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;

		AdRequest.Builder Builderw = new AdRequest.Builder();

		#region  テストメソッド
		Builderw.SetGender(Gender.Male);
		Builderw.AddKeyword("game");
		Builderw.TagForChildDirectedTreatment(false);
		#endregion

		AdRequest Requestw = Builderw.Build();

		bannerView.LoadAd(Requestw);

		//バナー再生させる
		bannerView.Show();

	}


	public void Disabled_AdmobBanner_ON()
	{
		Disabled_AdmobBanner = true;
	}

	/// <summary>
	/// 0 while waiting, 1 once the load is reported, 2 once Update has handled it.
	/// </summary>
	int isHandleOnAdLoaded = 0;

	void Update()
	{
		switch(isHandleOnAdLoaded)
		{
			case 1:
				{
					isHandleOnAdLoaded = 2;
					
					float bWidth = bannerView.GetWidthInPixels();
					float bHeight = bannerView.GetHeightInPixels();
					// For example, a 1080 by 168 pixel banner gives an aspect of about 6.43.
					float bAspect = bWidth / bHeight;
					mainGameUI.chAdmobAspect(bAspect);
					enabled = false;
				}
				break;
		}
	}
	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		isHandleOnAdLoaded = 1;
	}
	/// <summary>
	/// A failed load leaves the flag at 0, so the layout is never adjusted for AdMob.
	/// </summary>
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
	}
}
