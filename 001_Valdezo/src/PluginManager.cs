/*
 * Singleton Unity component that tracks loaded plugins and pending requests and routes JSON
 * replies back to callbacks. LoadPlugin and CreateRequest hand out positive ids and store entries
 * at the front of their lists, and the Java-side calls carry those ids as strings. Replies arrive
 * through Unity messaging at ResultPlugin. When requestId is an integer, ResultPlugin invokes and
 * removes the matching request's callback. Otherwise it forwards the result to a method of that
 * name on the same GameObject. The first instance survives scene loads, and later instances remove
 * themselves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/**
 * @brief PluginManager
 */
public class PluginManager : MonoBehaviour
{
    public const string PLUGIN_MANAGER_PACKAGE_NAME = "jp.co.welbelia.gn.plugin.PluginManager";

    private static PluginManager s_instance;
    private int _pluginIdSeed;
    private int _requestIdSeed;
    /// <summary>
    /// Insert(0, ...) puts the newest entry first, so Find returns the most recent match.
    /// </summary>
    private List<PluginInfo> _pluginInfoList = new List<PluginInfo>();
    private List<RequestInfo> _requestInfoList = new List<RequestInfo>();

    public class PluginInfo
    {
        public int pluginId;

        public string pluginName;
    }

    public class RequestInfo
    {
        public int requestId;

        public int pluginId;
        
        public System.Action<string> action;
    }

    /// <summary>
    /// Expected reply shape: requestId is a string so it can hold either a numeric id or a method
    /// name, and result can be any JSON value.
    /// </summary>
    public class PluginResult
    {
        public string requestId;

        public int errorCode;

        public object result;
    }

    public static PluginManager instance
    {
        get
        { 
            return s_instance;
        }
    }

    void Awake()
    {
        if(s_instance == null)
        {
            s_instance = this;
            DontDestroyOnLoad(gameObject);
        }else{
            // Destroy(this) removes only the duplicate component and leaves its GameObject in
            // place.
            Destroy(this);
        }
    }
    
    /**
     * @brief Plugin が実行した結果を受け取る
     *  Pluginからの返信を受け取るのでJsonFx形式の文字列で受け取り
     *  messageを解析し、格納したFuncを実行する
     * @param message Pluginからの返信
     */
    private void ResultPlugin(string message)
    {
        Debug.Log(message);
        if (string.IsNullOrEmpty(message))
        {
            return;
        }

        PluginResult result = null;
        int requestId = 0;
        string resultMessage = string.Empty;
        string messageTag = string.Empty;
        try
        {
            result = JsonFx.Json.JsonReader.Deserialize<PluginResult>(message);
            // Example: "42" parses and looks up request 42; "OnPurchase" fails and becomes
            // messageTag. A null requestId also fails to parse but leaves messageTag null, so the
            // lookup uses id 0.
            if(int.TryParse(result.requestId, out requestId))
            {
                // ok
            }
            else
            {
                messageTag = result.requestId;
            }
            resultMessage = (result.result != null) ? result.result.ToString() : string.Empty;
        }
        catch (Exception)
        {
            // Id 0 matches no request because CreateRequestId never returns 0, so an unparsable
            // reply is dropped.
            requestId = 0;
            resultMessage = string.Empty;
        }

        // idからプラグインリストを検索して実行
        if (!string.IsNullOrEmpty(messageTag))
        {
            SendMessage(messageTag, resultMessage);
        }
        else
        {
            // The callback runs before Remove, so an exception thrown by the callback leaves the
            // request in the list.
            RequestInfo requestInfo = _requestInfoList.Find(delegate(RequestInfo s) { return s.requestId == requestId; });
            if (requestInfo != null)
            {
                if (requestInfo.action != null)
                {
                    requestInfo.action(resultMessage);
                }
                _requestInfoList.Remove(requestInfo);
            }
        }
    }

    
#region Method

    /**
     * @brief プラグインをロードする
     * @param action プラグインからの返信を受ける関数
     */
    public int LoadPlugin(string pluginName,System.Action<string> action)
    {
        PluginInfo pluginInfo = new PluginInfo();
        pluginInfo.pluginId = CreatePluginId();
        pluginInfo.pluginName = pluginName;
        _pluginInfoList.Insert(0, pluginInfo);

        // The load call gets its own request, so action receives the reply to loading.
        RequestInfo requestInfo = CreateRequest(pluginInfo.pluginId, action);
        PluginManager_LoadPlugin(requestInfo.requestId.ToString(), pluginInfo.pluginId.ToString(), pluginInfo.pluginName);

        return pluginInfo.pluginId;
    }

    /**
     * @brief プラグインを解除する
     * @param pluginId プラグインのID
     */
    public bool UnloadPlugin(int pluginId)
    {
        PluginInfo pluginInfo = _pluginInfoList.Find(delegate(PluginInfo s) { return s.pluginId == pluginId; });
        if (pluginInfo != null)
        {
            _pluginInfoList.Remove(pluginInfo);
            // Sent with an empty request id because no request is registered for unloading.
            PluginManager_UnloadPlugin(string.Empty, pluginInfo.pluginId.ToString(), pluginInfo.pluginName);
        }

        // Returns false for an unknown id without calling Java.
        return (pluginInfo != null) ? true : false;
    }

    /**
     * @brief リクエスト情報を作成する
     * @param pluginId プラグインのID
     * @param action プラグインからの返信を受ける関数
     */
    public RequestInfo CreateRequest(int pluginId, System.Action<string> action)
    {
        RequestInfo requestInfo = new RequestInfo();
        requestInfo.requestId = CreateRequestId();
        requestInfo.pluginId = pluginId;
        requestInfo.action = action;
        _requestInfoList.Insert(0, requestInfo);
        return requestInfo;
    }
#endregion


#region Private Method
    /**
     * @brief プラグインIDの生成
     * @return プラグインIDの値
     */
    private int CreatePluginId()
    {
        // Trace: seed 0 is bumped to 1, 1 is returned and the seed becomes 2, so the next call
        // returns 2. Past int.MaxValue the increment wraps negative, which is reset to 0 and then
        // 1, so ids stay positive.
        if (_pluginIdSeed < 0)
        {
            _pluginIdSeed = 0;
        }
        if (_pluginIdSeed == 0)
        {
            _pluginIdSeed++;
        }

        int pluginId = _pluginIdSeed;
        _pluginIdSeed++;

        return pluginId;
    }

    /**
     * @brief リクエストIDの生成
     * @return リクエストIDの値
     */
    private int CreateRequestId()
    {
        // Same scheme as CreatePluginId, with its own counter, so request ids and plugin ids can
        // coincide.
        if (_requestIdSeed < 0)
        {
            _requestIdSeed = 0;
        }
        if (_requestIdSeed == 0)
        {
            _requestIdSeed++;
        }

        int requestId = _requestIdSeed;
        _requestIdSeed++;

        return requestId;
    }
#endregion

#region Calling External Source
    private static void PluginManager_LoadPlugin(string requestId, string pluginId, string pluginName)
    {
        // A new Java class handle is made for each call and disposed when the block ends.
        using (AndroidJavaClass jc = new AndroidJavaClass(PLUGIN_MANAGER_PACKAGE_NAME))
        {
            if (jc != null)
            {
                jc.CallStatic("loadPlugin", requestId, pluginId, pluginName);
            }
        }
    }
    
    private static void PluginManager_UnloadPlugin(string requestId, string pluginId, string pluginName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(PLUGIN_MANAGER_PACKAGE_NAME))
        {
            if (jc != null)
            {
                jc.CallStatic("unloadPlugin", requestId, pluginId, pluginName);
            }
        }
    }
#endregion
}
