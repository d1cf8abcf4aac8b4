// Stand-in for the nend ad SDK (NendUnityPlugin.AD): a banner is a component that is shown while its
// object is active; the interstitial keeps whether it was loaded.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAd : MonoBehaviour
	{
		/// <summary>No ad to refresh here.</summary>
		public void Resume() { }
	}

	public class NendAdBanner : NendAd { }

	public class NendAdInterstitial
	{
		static NendAdInterstitial _instance;
		public static NendAdInterstitial Instance { get { return _instance ?? (_instance = new NendAdInterstitial()); } }

		public bool IsLoaded { get; private set; }

		public void Load(string apiKey, string spotId) { IsLoaded = true; }

		/// <summary>No ad to show here.</summary>
		public void Show(string spotId) { }
	}
}
