/*
 * Unity component that answers a user-signature request locally with fixed test values. It
 * delivers them through the same JSON reply path that PluginManager uses for native replies. Start
 * and OnDestroy only log and set or clear the static instance. Because LoadPlugin is not called,
 * _pluginId keeps its default of 0. UserSignatureRequest registers the callback, builds the reply
 * JSON and sends it with SendMessage, and PluginManager.ResultPlugin then runs the callback and
 * removes the request.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using JsonFx.Json;

// Gamekitプラグイン
public class PluginGameKit : PluginProtocol
{
    // ゲームキットのシグネチャー返却
    [DllImport("PluginManagerUnity")]
    private static extern void PluginGameKit_UserSignatureRequest(string requestId, string pluginId);

    // 写し
    private static PluginGameKit s_instance;

    public PluginGameKit()
    {
    }

    /// <summary>
    /// Null before Start has run and again after OnDestroy.
    /// </summary>
    public static PluginGameKit instance
    {
        get
        { 
            return s_instance;
        }
    }

    void Start()
    {
        Debug.Log("PluginGameKit Start");

        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            Debug.Log("PluginGameKit NOT IPHONE");
        }

        s_instance = this;
    }

    void OnDestroy()
    {
        Debug.Log("PluginGameKit onDestory");
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            Debug.Log("PluginGameKit NOT IPHONE");
        }
        s_instance = null;
    }

    public static PluginGameKit CreatePlugin()
    {
        Debug.Log("PluginGameKit CreatePlugin start");
  
        PluginManager pm = PluginManager.instance;
        if (null == pm)
        {
            Debug.Log("PluginManager not found.");
            return null;
        }
        // Sharing the manager's GameObject is what lets the SendMessage in UserSignatureRequest
        // reach PluginManager.ResultPlugin.
        PluginGameKit plugin = pm.gameObject.AddComponent<PluginGameKit>();

        return plugin;
    }

    // ユーザーのシグネチャー取得（テスト用の値を返す）
    public void UserSignatureRequest(System.Action<string> action)
    {
        Debug.Log("PluginGameKit UserSignatureRequest start");
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            // The request is registered even when action is null; in that case no reply is sent
            // for it.
            PluginManager.RequestInfo requestInfo = pm.CreateRequest(_pluginId, action);
            if (action != null)
            {
                NativePlatformManager.GameCenterUserSignature setResult = new NativePlatformManager.GameCenterUserSignature();
                setResult.playerId = "test.playerId";
                // Milliseconds since the Unix epoch in UTC, truncated to ulong; for example 1.5
                // seconds after the epoch gives 1500.
                setResult.timestamp = (ulong)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;
                setResult.signature = "q0usvwM+NyhnC2baxeAN4AZ6CT+6La8fdy1H4EHaaficlt0GVA3xdqTXo4drfPBGRrtjz9EboJlcKT3HaincnvMP/4VIwxBV+qUpkU4IVjIpLd+CNSD8bGJjy2wkSeFaTRHOuOjB7CiAGoeN0HIuRsljnqYcHItOpx7ozLwPYzKebfdI/1tU6fLIpzRHDACsSGx879dq24uLFQPsZu6MM2HCnnfmaun7WzxRIMAGp4lY8Bi+aIihoIsxkUTUWPkCERnCKRHaoKLThqorEscqqTb0Y4bgXDIdl+8HvR2uazEzaVD9yGFvkmicNyPCnpZrmbrASnSN6JA1lxiHl9797Q==";
                setResult.salt = "9lTbGw==";
                setResult.publicKeyUrl = "https://static.gc.apple.com/public-key/gc-prod-2.cer";
                // The inner object is serialized first and then embedded as a string under
                // "result", so ResultPlugin's result.ToString() hands the callback exactly this
                // inner JSON.
                string resultJson = JsonFx.Json.JsonWriter.Serialize(setResult);
                System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
                dic["requestId"] = requestInfo.requestId.ToString();
                dic["result"] = resultJson;
                resultJson = JsonFx.Json.JsonWriter.Serialize(dic);
                // Delivered synchronously to every component on the GameObject; ResultPlugin
                // parses requestId back to an int and runs the matching callback before this
                // method returns.
                base.SendMessage("ResultPlugin", resultJson);
            }
        }
        return;
    }

    


    private void LoadResult(string message)
    {
        Debug.Log("PluginGameKit LoadResult:" + message);
    }
}
