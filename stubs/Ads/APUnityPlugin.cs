// Stand-in for the APUnityPlugin video-ad SDK (init, prepare, load trigger, play with end card).
// No ad network here: every step succeeds at once through its own success callback, so a video is
// watched in full; its responses are small JSON objects that parseObjectToDictionary reads back.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

public class APUnityPluginSetting
{
	public const string AndroidVideoAdAppKey = "AndroidVideoAdAppKey";
	public const string AndroidVideoAdTriggerKey = "AndroidVideoAdTriggerKey";
	public const string AndroidVideoAdSecretKey = "AndroidVideoAdSecretKey";
	public const string AndroidVideoAdUserId = "AndroidVideoAdUserId";
	public const string callbackInitVideoAdObject = "callbackInitVideoAdObject";
	public const string callbackPrepareAdDelegateObject = "callbackPrepareAdDelegateObject";
	public const string callbackLoadTriggerObject = "callbackLoadTriggerObject";
	public const string callbackOnTriggerClickObject = "callbackOnTriggerClickObject";
	public const string isReceiveEndcardEventNotification = "isReceiveEndcardEventNotification";

	internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

	public void setParam(string key, object value) { values[key] = value; }

	internal string Get(string key) { return values.TryGetValue(key, out object v) && v != null ? v.ToString() : string.Empty; }
}

public static class APUnityPlugin
{
	public static void InitVideoAdd(APUnityPluginSetting setting, Action success, Action<string> failure) { success?.Invoke(); }

	public static void PrepareAdDelegate(APUnityPluginSetting setting, Action success, Action<string> failure) { success?.Invoke(); }

	public static void LoadTrigger(APUnityPluginSetting setting, Action<string> success, Action<string> failure)
	{
		success?.Invoke(ToJson(new Dictionary<string, string>
		{
			{ "TriggerUrl", string.Empty },
			{ "TriggerKey", setting.Get(APUnityPluginSetting.AndroidVideoAdTriggerKey) },
			{ "CreativeId", "stand-in" },
		}));
	}

	/// <summary>Plays the video to the end; the end card is closed at once when its events were asked for.</summary>
	public static void OnTriggerClick(APUnityPluginSetting setting, Action<string> success, Action<string> failure, Action endcardClose, Action<string> endcardFailure)
	{
		success?.Invoke(ToJson(new Dictionary<string, string>
		{
			{ "RewardAmount", "1" },
			{ "RewardUnit", string.Empty },
			{ "USERID", setting.Get(APUnityPluginSetting.AndroidVideoAdUserId) },
		}));
		if (setting.values.TryGetValue(APUnityPluginSetting.isReceiveEndcardEventNotification, out object v) && v is bool b && b)
		{
			endcardClose?.Invoke();
		}
	}

	public static string CreateRegisteredUserId(int length)
	{
		const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
		var sb = new StringBuilder(length);
		for (int i = 0; i < length; i++) sb.Append(chars[Random.Shared.Next(chars.Length)]);
		return sb.ToString();
	}

	public static Dictionary<string, string> parseObjectToDictionary(string text)
	{
		if (string.IsNullOrEmpty(text)) return new Dictionary<string, string>();
		return JsonSerializer.Deserialize<Dictionary<string, string>>(text);
	}

	public static string getTriggerUrl(Dictionary<string, string> dict) { return Value(dict, "TriggerUrl"); }
	public static string getTriggerKey(Dictionary<string, string> dict) { return Value(dict, "TriggerKey"); }
	public static string getCreativeId(Dictionary<string, string> dict) { return Value(dict, "CreativeId"); }

	static string Value(Dictionary<string, string> dict, string key) { return dict.TryGetValue(key, out string v) ? v : string.Empty; }
	static string ToJson(Dictionary<string, string> dict) { return JsonSerializer.Serialize(dict); }
}
