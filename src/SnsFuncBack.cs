/*
 * Opens share URLs for Twitter, Facebook and LINE, and records a share when the app comes back
 * from the background. Each public method sets sns to a code (1 for an app tweet, 2 for Facebook,
 * 3 for LINE) and calls openURL. If an app tweet does not pause the game within three seconds,
 * Update falls back to the web intent in tweet2 (code 11). OnApplicationPause saves the code on
 * pause and, on resume, may pass it to mainParaMana.setSNS.
 */
using UnityEngine;

public class SnsFuncBack : MonoBehaviour
{
    public MainParameMana mainParaMana;

    /// <summary>
    /// Holds the code saved at pause, which is reported on resume and then cleared.
    /// </summary>
    int backSns;
    int sns;

    /// <summary>
    /// Seconds since the last URL was opened; it is only read while sns is 1.
    /// </summary>
    float time;

    string urlAndroid = "https://share.example/android";
    string urliOS = "https://share.example/ios";

    void Update()
    {
        if (sns == 1)
        {
            time += Time.deltaTime;
            if (time > 3.0f)
            {
                tweet2();
            }
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        //アプリ中断した時
        if (pauseStatus)
        {
            //ツィート中に中断したら
            if (sns == 11)
            {
                // A web tweet is reported with the same code as an app tweet.
                sns = 1;
            }
            backSns = sns;
            // Clearing sns stops the Update fallback from firing after the app comes back.
            sns = 0;
        }
        else
        {
            if (backSns != 0)
            {
                // && binds tighter than ||, so on Android setSNS is always called once backSns is
                // nonzero. Elsewhere it needs a reset or floor 5 reached, plus getPlayTime() of at
                // least 360.
                if(((DataVFennozo81Wrapper.resetTimes != 0) || (mainParaMana.mainC.enemyFloorMana.activeFloorMax >= 5)) &&
                    (mainParaMana.getPlayTime() >= 360) || (Application.platform == RuntimePlatform.Android))
                {
                    mainParaMana.setSNS(backSns);
                }
                backSns = 0;
            }
        }
    }

    void openURL(string s)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // When offline, nothing opens and sns is cleared, so no fallback runs.
            sns = 0;
            return;
        }
        time = 0;
        Application.OpenURL(s);
    }

    public void tweet()
    {
        sns = 1;
        string loadUrl = "twitter://post?message=";
        string message = L.g("勇者の塔") + "\n";

        if (Application.platform == RuntimePlatform.Android)
        {
            message += "[iPhone]\n" + urliOS + "\n";
            message += "[Android]\n" + urlAndroid;
            loadUrl += WWW.EscapeURL(message);
        }
        else
        {
            message += "[Android]\n" + urlAndroid + "\n";
            message += "[iPhone]\n" + urliOS;
            message = WWW.EscapeURL(message);
            // EscapeURL writes spaces as +, which is turned into %20 here outside Android.
            message = message.Replace("+", "%20");
            loadUrl += message;
        }

        openURL(loadUrl);
    }

    void tweet2()
    {
        sns = 11;
        string loadUrl = "https://twitter.com/intent/tweet?";
        loadUrl += "related=example_dev&text=";

        string message = L.g("勇者の塔") + "\n";

        if (Application.platform == RuntimePlatform.Android)
        {
            message += "[iPhone]\n" + urliOS + "\n";
            message += "[Android]\n" + urlAndroid;
        }
        else
        {
            message += "[Android]\n" + urlAndroid + "\n";
            message += "[iPhone]\n" + urliOS;
        }

        loadUrl += WWW.EscapeURL(message);

        openURL(loadUrl);
    }

    public void facebook()
    {
        sns = 2;
        string loadUrl = "http://www.facebook.com/sharer.php?u=";

        string message;
        if (Application.platform == RuntimePlatform.Android)
        {
            message = urlAndroid;
        }
        else
        {
            message = urliOS;
        }

        loadUrl += WWW.EscapeURL(message);

        openURL(loadUrl);
    }

    void facebook2()
    {
    }
    
    public void line()
    {
        sns = 3;
        string loadUrl = "line://msg/text/";

        string message = L.g("勇者の塔") + "\n";

        if (Application.platform == RuntimePlatform.Android)
        {
            message += "[iPhone]\n" + urliOS + "\n";
            message += "[Android]\n" + urlAndroid;
        }
        else
        {
            message += "[Android]\n" + urlAndroid + "\n";
            message += "[iPhone]\n" + urliOS;
        }

        loadUrl += WWW.EscapeURL(message);

        openURL(loadUrl);
    }

    void line2()
    {
    }
}
