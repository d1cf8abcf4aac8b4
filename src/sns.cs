/*
 * Opens share links for Twitter, Facebook and LINE, plus a store review page, and records which
 * action started in sns. Each public action sets sns and calls openURL. Update retries a pending
 * Twitter app post as a web intent after three seconds. OnApplicationPause saves sns when the app
 * pauses and, on resume, passes it to mainParaMana.setSNS when the play conditions hold or the
 * platform is Android.
 */
using UnityEngine;

public class Sns : MonoBehaviour {
	public MainParameMana		mainParaMana;

	public GameObject			lineButton;

	/// <summary>
	/// Holds sns from the last pause until the next resume reads and clears it; 0 means nothing is
	/// pending.
	/// </summary>
	int							backSns;

	/// <summary>
	/// Holds the pending action as one of the constants below, or 0 when no action is pending.
	/// </summary>
	int							sns;
	float						time;

	string urlAndroid = "https://android.tower.example/";	// android
	string urliOS = "https://ios.tower.example/";	// ios

	string reViewAndroid = "https://play.google.com/store/apps/details?id=com.example.tower";
	string reViewiOS = "http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APP_STORE_ID&mt=8&type=Purple+Software";

	/// <summary>
	/// The LINE button is kept only when the system language is Japanese.
	/// </summary>
	void Start () {
		if( Application.systemLanguage != SystemLanguage.Japanese ){
			Destroy( lineButton.gameObject );
		}
	}
	
	void Update () {
		if( sns == 1 ){
			time += Time.deltaTime;

			// If no pause resets sns within 3 seconds, the app post is treated as failed and the
			// web intent opens. tweet2 sets sns to TWEET2, so this happens only once.
			if( time > 3.0f ){
				tweet2();
			}

		}
	}

	void OnApplicationPause( bool pauseStatus ) {
		if( pauseStatus ){
			// A pause after the web fallback is saved as TWEET, so both routes report the same
			// value.
			if( sns == TWEET2 ){
				sns = TWEET;
			}
			backSns = sns;
			sns = 0;
		}
		else if( backSns != 0 ){
			// On non-Android platforms, setSNS runs only when si is 0, resetTimes is nonzero or
			// activeFloorMax is at least 5, and getPlayTime() is at least 360.
			if(		 ( mainParaMana.mainC.si == 0 &&
						( mainParaMana.mainC.mainParaMana.resetTimes != 0 ||
							mainParaMana.mainC.enemyFloorMana.activeFloorMax >= 5 ) &&
							mainParaMana.getPlayTime() >= 6 * 60 )
				|| Application.platform == RuntimePlatform.Android
			){
				mainParaMana.setSNS( backSns );
			}
			backSns = 0;
		}
	}

	void openURL( string s ){
		// When offline, sns is cleared so that Update skips the fallback and a later pause has
		// nothing to save.
		if( Application.internetReachability == NetworkReachability.NotReachable ){
			sns = 0;
			return;
		}

		time = 0;

		Application.OpenURL( s );
	}

	public void tweet() {
		sns = TWEET;

		string url = "twitter://post?message=";
		string s = L.g("勇者の塔") + "\n";
		if( Application.platform == RuntimePlatform.Android ){
			s += "[iPhone]\n" + urliOS + "\n";
			s += "[Android]\n" + urlAndroid;
			url += WWW.EscapeURL( s );
		}else{
			s += "[Android]\n" + urlAndroid + "\n";
			s += "[iPhone]\n" + urliOS;
			s = WWW.EscapeURL( s );
			// Off Android, escaped spaces are written as %20 instead of +.
			s = s.Replace( "+","%20" );	// スペースを%20にする
			url += s;
		}

		openURL( url );
	}

	void tweet2() {
		sns = TWEET2;

		string url = "https://twitter.com/intent/tweet?";
		url += "related=towerdev&text=";
		string s = L.g("勇者の塔") + "\n";
		if( Application.platform == RuntimePlatform.Android ){
			s += "[iPhone]\n" + urliOS + "\n";
			s += "[Android]\n" + urlAndroid;
		}else{
			s += "[Android]\n" + urlAndroid + "\n";
			s += "[iPhone]\n" + urliOS;
		}
		url += WWW.EscapeURL( s );

		openURL( url );
	}

	public void facebook() {
		sns = FACEBOOK;

		string url = "http://www.facebook.com/sharer.php?u=";
		string s;
		if( Application.platform == RuntimePlatform.Android ){
			s = urlAndroid;
		}else{
			s = urliOS;
		}
		url += WWW.EscapeURL( s );
		openURL( url );
	}

	void facebook2() {
	}

	public void line() {
		sns = LINE;

		string url = "line://msg/text/";
		string s = L.g("勇者の塔") + "\n";
		if( Application.platform == RuntimePlatform.Android ){
			s += "[iPhone]\n" + urliOS + "\n";
			s += "[Android]\n" + urlAndroid;
		}else{
			s += "[Android]\n" + urlAndroid + "\n";
			s += "[iPhone]\n" + urliOS;
		}
		url += WWW.EscapeURL( s );

		openURL( url );
	}

	void line2() {
	}

	public void rebyu() {
		sns = REVIEW;
		if( Application.platform == RuntimePlatform.Android ){
			openURL( reViewAndroid );
		}else{
			openURL( reViewiOS );
		}
	}

	const int TWEET = 1;
	const int TWEET2 = 11;
	const int FACEBOOK = 2;
	const int LINE = 3;
	const int REVIEW = 4;
}
