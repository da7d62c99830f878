/*
 * Unity component that registers itself with PluginManager under the name "PluginEarly" in Start,
 * keeps the returned plugin id, and unregisters that id in OnDestroy. CreatePlugin attaches it to
 * the manager's GameObject. SendToPlugin records the reply callback as a manager request and
 * passes the request id, plugin id and message as strings to PluginEarly_SendToPlugin.
 */
using UnityEngine;

/**
 * @brief Plugin Early
 */
public class PluginEarly : PluginProtocol
{
    public PluginEarly()
    {
    }

    // Use this for initialization
    void Start()
    {
        PluginManager pm = PluginManager.instance;
        if(pm != null)
        {
            // The reply to this load request reaches LoadResult through
            // PluginManager.ResultPlugin, which only logs it.
            _pluginId = pm.LoadPlugin("PluginEarly", LoadResult);
        }
    }

    // Use this for onDestroy
    void OnDestroy()
    {
        PluginManager pm = PluginManager.instance;
        if(pm != null)
        {
            pm.UnloadPlugin(_pluginId);
        }
    }

    /**
     * @brief CretePlugin
     */
    public static PluginEarly CreatePlugin()
    {
        PluginManager pm = PluginManager.instance;
        if(null == pm) {
            Debug.Log("PluginManager not found.");
            return null;
        }
        // The component lives on the manager's GameObject, which the manager keeps across scene
        // loads.
        PluginEarly plugin = pm.gameObject.AddComponent<PluginEarly>();

        return plugin;
    }



    /**
     * @brief Plugin 呼出
     * @param message 送信するメッセージ
     * @param action プラグインからの返信を受ける関数
     */
    public void SendToPlugin(string message, System.Action<string> action)
    {
        Debug.Log("SendToPlugin:" + message);
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            // The action stays in the manager's request list until a reply carrying this request
            // id arrives.
            PluginManager.RequestInfo requestInfo = pm.CreateRequest(_pluginId, action);
            PluginEarly_SendToPlugin(requestInfo.requestId.ToString(), requestInfo.pluginId.ToString(), message);
        }
    }
    
    private void LoadResult(string message)
    {
        Debug.Log("LoadResult:" + message);
    }

#region Calling External Source
    private static void PluginEarly_SendToPlugin(string requestId, string pluginId, string message)
    {
        
    }
#endregion
}
