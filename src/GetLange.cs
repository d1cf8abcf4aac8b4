using UnityEngine;
public class GetLange : MonoBehaviour
{
    public L l;
    UniWebView _webView;
    void Start()
    {
        _webView = GetComponent<UniWebView>();
        if (_webView == null)
        {
            _webView = gameObject.AddComponent<UniWebView>();
        }
        // Both handlers are subscribed before the load starts, so they are in place when the
        // page's script runs.
        _webView.OnReceivedMessage += OnReceivedMessage;
        _webView.OnLoadComplete += OnLoadComplete;
        string html = string.Empty;
        html += "<html><body><script type='text/javascript'>";
        // UniWebView reports this navigation as OnReceivedMessage, so a language of "en-US"
        // arrives as the message path "en-US".
        html += "location.replace('uniwebview://'+navigator.language);";
        html += "</script></body></html>";
        _webView.LoadHTMLString(html, null);
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {

        }
        else
        {
            Debug.Log("Something wrong in webview loading: " + errorMessage);
            // Passing an empty string still gives l a value when no language can be read.
            l.setLan(string.Empty);
            webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
            Destroy(webView);
            webView.OnReceivedMessage -= OnReceivedMessage;
            webView.OnLoadComplete -= OnLoadComplete;
            _webView.enabled = false;
            _webView = null;
            Destroy(this.gameObject);
        }
    }



    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        l.setLan(message.path);
        webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
        Destroy(webView);
        webView.OnReceivedMessage -= OnReceivedMessage;
        webView.OnLoadComplete -= OnLoadComplete;
        _webView.enabled = false;
        _webView = null;
        Destroy(this.gameObject);
    }
}
