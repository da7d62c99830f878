// Stand-in for UniWebView's web view component: holds its URL and insets, prints the URL it loads, and reports each load as done on the next frame; no page is shown.
// Its helper types (UniWebViewEdgeInsets, UniWebViewMessage) are the library's own file in the game folder, built here with it.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

    public event LoadCompleteDelegate OnLoadComplete;

    public event ReceivedMessageDelegate OnReceivedMessage;

    public string url;
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

    private bool loading_;

    /// <summary>
    /// Starts loading url; OnLoadComplete follows on the next frame.
    /// </summary>
    public void Load()
    {
        Debug.Log("UniWebView Load: " + url);
        loading_ = true;
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }

    public void CleanCache()
    {
    }

    public void AddUrlScheme(string scheme)
    {
    }

    public void EvaluatingJavaScript(string javaScript)
    {
    }

    public int ValdezoUniWebViewGetBoundWidth()
    {
        return UniWebViewPlugin.ValdezoUniWebViewGetBoundWidth();
    }

    private void Update()
    {
        if (!loading_)
        {
            return;
        }
        loading_ = false;
        if (OnLoadComplete != null)
        {
            OnLoadComplete(this, true, null);
        }
    }
}
