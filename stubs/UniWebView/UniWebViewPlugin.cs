// Stand-in for UniWebView's native plugin bridge: the web view's bounds are the screen's.
using UnityEngine;

public static class UniWebViewPlugin
{
    public static int ValdezoUniWebViewGetBoundWidth()
    {
        return Screen.width;
    }
}
