// Stand-in for UniWebView, the native web view component. There is no browser here: a loaded page
// completes at once, and a page that sends navigator.language to a uniwebview:// address gets its
// message with the device language, taken from GAME_DEVICE_LANGUAGE (default "en").
using System;
using UnityEngine;

public enum UniWebViewTransitionEdge { None }

/// <summary>A message sent by a page as scheme://path; path is what follows the scheme, up to any '?'.</summary>
public class UniWebViewMessage
{
	public readonly string path;

	internal UniWebViewMessage(string url)
	{
		int start = url.IndexOf("://", StringComparison.Ordinal);
		string rest = start < 0 ? url : url.Substring(start + 3);
		int query = rest.IndexOf('?');
		path = query < 0 ? rest : rest.Substring(0, query);
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadCompleteDelegate OnLoadComplete;
	public event ReceivedMessageDelegate OnReceivedMessage;

	/// <summary>The page loads at once; its script's redirect to uniwebview://+navigator.language is then delivered.</summary>
	public void LoadHTMLString(string htmlString, string baseUrl)
	{
		OnLoadComplete?.Invoke(this, true, string.Empty);
		if (htmlString != null && htmlString.Contains("uniwebview://") && htmlString.Contains("navigator.language"))
		{
			OnReceivedMessage?.Invoke(this, new UniWebViewMessage("uniwebview://" + Application.deviceLanguage));
		}
	}

	/// <summary>Nothing is on screen; the completion handler runs at once.</summary>
	public bool Hide(bool fade = false, UniWebViewTransitionEdge edge = UniWebViewTransitionEdge.None, float duration = 0.4f, Action completionHandler = null)
	{
		completionHandler?.Invoke();
		return true;
	}
}
