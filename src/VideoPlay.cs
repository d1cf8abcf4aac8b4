/*
 * Runs a rewarded video ad through APUnityPlugin as a chain of callbacks: videoStart initializes
 * the plugin, InitVideoAdSuccess prepares the ad delegate, PrepareAdSuccess loads a trigger, and
 * LoadTriggerSuccess requests playback through OnTriggerClick. Each step starts the next only from
 * its success callback, so the order is fixed. A failure at init, prepare, trigger load or
 * playback calls unityAdsScriptC.showFunc() instead of going on. After playback the reward fields
 * are formatted into resultText, and closing the end card calls windowUIMana.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class VideoPlay : MonoBehaviour
{
    private Texture buttonTexture;
    private GUIStyle labelStyle;
    public WindowUIMana windowUIMana;
    public UnityAdsScript unityAdsScriptC;

    private string imageUrl = string.Empty;

    private string triggerKey = string.Empty;

    private string creativeId = string.Empty;

    private string resultText = string.Empty;

    private string endcardText = string.Empty;

    private string errorMsg = string.Empty;

    /// <summary>
    /// Static, so every instance shares it; ImageLoad sets it after a successful download and
    /// VideoAdPlaySuccess clears it.
    /// </summary>
    private static bool isDownloadDone = false;

    private static string objectName;

    /// <summary>
    /// True only from prepare success until a trigger loads, and while true videoStart skips init
    /// and prepare. A failed trigger load leaves it true, so the next call retries just the load; a
    /// successful load clears it, so the next call starts again from init.
    /// </summary>
    private bool yomikomiConmpTriggerNo = false;

    void Start()
    {
        // Cached here for the plugin's callback settings, so Start must run before videoStart.
        objectName = gameObject.name;
    }

    public void videoStart()
    {
        if (yomikomiConmpTriggerNo)
        {
            videoStart1();
        }
        else
        {
            //第one段階、アンドロイド時、APIWに初期化要求送信。
            APUnityPluginSetting pluginSetting = new APUnityPluginSetting();
            pluginSetting.setParam(APUnityPluginSetting.AndroidVideoAdAppKey, "YOUR_APP_KEY");
            pluginSetting.setParam(APUnityPluginSetting.callbackInitVideoAdObject, objectName);
            APUnityPlugin.InitVideoAdd(pluginSetting, InitVideoAdSuccess, InitVideoAdFailure);
        }
    }

    private void InitVideoAdSuccess()
    {
        Debug.Log("Success InitVideoAdCallback On Unity");

        //第two段階
        APUnityPluginSetting pluginSetting = new APUnityPluginSetting();
        pluginSetting.setParam(APUnityPluginSetting.callbackPrepareAdDelegateObject, objectName);
        APUnityPlugin.PrepareAdDelegate(pluginSetting, PrepareAdSuccess, PrepareAdFailure);
    }

    private void InitVideoAdFailure(string error)
    {
        errorMsg = error;
        Debug.Log("Fail InitVideoAdCallback On Unity. msg => " + error);
        // Init errors are kept in errorMsg and handed to unityAdsScriptC rather than continuing
        // the chain.
        unityAdsScriptC.showFunc();
        
    }

    private void PrepareAdSuccess()
    {
        Debug.Log("Success PrepareAdCallback On Unity");
        yomikomiConmpTriggerNo = true;
        videoStart1();
    }

    private void PrepareAdFailure(string error)
    {
        errorMsg = error;
        Debug.Log("Fail prepareAdFailure On Unity. msg => " + error);
        unityAdsScriptC.showFunc();
    }

    private void videoStart1()
    {
        //第three段階
        APUnityPluginSetting pluginSetting = new APUnityPluginSetting();
        pluginSetting.setParam(APUnityPluginSetting.AndroidVideoAdTriggerKey, "YOUR_TRIGGER_KEY");
        pluginSetting.setParam(APUnityPluginSetting.callbackLoadTriggerObject, this.name);
        APUnityPlugin.LoadTrigger(pluginSetting, LoadTriggerSuccess, LoadTriggerFailure);
    }

    private void LoadTriggerSuccess(string responseText)
    {
        // The response is parsed once; the trigger key read from it is what videoStart2 passes on
        // to OnTriggerClick.
        Dictionary<string, string> responseDictionary = APUnityPlugin.parseObjectToDictionary(responseText);
        imageUrl = APUnityPlugin.getTriggerUrl(responseDictionary);
        triggerKey = APUnityPlugin.getTriggerKey(responseDictionary);
        creativeId = APUnityPlugin.getCreativeId(responseDictionary);
        yomikomiConmpTriggerNo = false;
        videoStart2();
    }

    private void LoadTriggerFailure(string error)
    {
        Debug.Log("Fail LoadTriggerCallback On Unity. msg => " + error);
        unityAdsScriptC.showFunc();
    }

    private void videoStart2()
    {

        // Lets the screen rotate freely before playback is requested.
        Screen.orientation = ScreenOrientation.AutoRotation;

        //第four段階
        APUnityPluginSetting pluginSetting = new APUnityPluginSetting();
        string userId = APUnityPlugin.CreateRegisteredUserId(15);
        pluginSetting.setParam(APUnityPluginSetting.AndroidVideoAdTriggerKey, triggerKey);
        pluginSetting.setParam(APUnityPluginSetting.AndroidVideoAdUserId, userId);
        pluginSetting.setParam(APUnityPluginSetting.AndroidVideoAdSecretKey, "YOUR_SECRET_KEY");
        pluginSetting.setParam(APUnityPluginSetting.callbackOnTriggerClickObject, gameObject.name);
        // Asks for end-card events, which arrive at VideoAdEndcardClose or VideoAdEndcardFailure.
        pluginSetting.setParam(APUnityPluginSetting.isReceiveEndcardEventNotification, true);

        APUnityPlugin.OnTriggerClick(pluginSetting, VideoAdPlaySuccess, VideoAdPlayFailure, VideoAdEndcardClose, VideoAdEndcardFailure);
    }

    private System.Collections.IEnumerator ImageLoad()
    {
        WWW www = new WWW(imageUrl);

        yield return www;
        // On a download error neither buttonTexture nor the flag changes.
        if (string.IsNullOrEmpty(www.error))
        {
            buttonTexture = www.texture;
            isDownloadDone = true;
        }
    }

    private void VideoAdPlaySuccess(string responseText)
    {
        Dictionary<string, string> responseDictionary = APUnityPlugin.parseObjectToDictionary(responseText);
        String rewardAmount = string.Empty;
        // A missing key sets the out variable to null, overwriting the empty initializer;
        // concatenating null adds nothing, so a missing field shows blank after its label.
        responseDictionary.TryGetValue("RewardAmount", out rewardAmount);
        String rewardUnit = string.Empty;
        responseDictionary.TryGetValue("RewardUnit", out rewardUnit);
        String userId = string.Empty;
        responseDictionary.TryGetValue("USERID", out userId);
        // Three labelled lines, reward amount, reward unit and user id, joined with CRLF.
        string result = "報酬量は" + rewardAmount + "\r\n" + "報酬単位は" + rewardUnit + "\r\n" + "ユーザ名は" + userId;
        resultText = result;

        isDownloadDone = false;
    }

    private void VideoAdPlayFailure(string error)
    {
        Debug.Log("Fail VideoAdPlayFailure On Unity. msg => " + error);
        unityAdsScriptC.showFunc();
    }

    private void VideoAdEndcardClose()
    {
        endcardText = "エンドカードを閉じました。";
        // Reached after the end card closes, not directly on playback success.
        windowUIMana.kakutokuWindowStart(1, 1d);
    }

    private void VideoAdEndcardFailure(string error)
    {
        Debug.Log("Endcard close is failure." + error);
    }
}
