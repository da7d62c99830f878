/*
 * Unity component for in-app purchase calls. Each public method registers its callback with
 * PluginManager under this plugin's id, then calls one static method of a Java class, passing the
 * request id and plugin id as strings. Start loads the plugin under the name "PluginPurchase" to
 * obtain that id and sets the static instance. OnDestroy unloads it and clears the instance.
 * Replies come back through PluginManager.ResultPlugin to the callback of the matching request,
 * and any method called before Start sends plugin id 0.
 */
using UnityEngine;

/**
 * @brief Plugin PluginPurchase
 */
public class PluginPurchase : PluginProtocol
{
    public const string PLUGIN_PURCHASE_PACKAGE_NAME = "jp.co.welbelia.gn.plugin.pluginpurchase.PluginPurchase";

    private static PluginPurchase s_instance;

    public PluginPurchase()
    {
    }

    /// <summary>
    /// Null until Start runs and again after OnDestroy.
    /// </summary>
    public static PluginPurchase instance
    {
        get
        {
            return s_instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            // The reply to loading goes to LoadPluginResult, which only logs it.
            _pluginId = pm.LoadPlugin("PluginPurchase",LoadPluginResult);
        }
        s_instance = this;
    }


    // Use this for onDestroy
    void OnDestroy()
    {
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            pm.UnloadPlugin(_pluginId);
        }
        s_instance = null;
    }

    /**
     * @brief CretePlugin
     */
    public static PluginPurchase CreatePlugin()
    {
        PluginManager pm = PluginManager.instance;
        if (null == pm)
        {
            Debug.Log("PluginManager not found.");
            return null;
        }
        // Returns null when no manager exists; otherwise the component lives on the manager's
        // persistent GameObject.
        PluginPurchase plugin = pm.gameObject.AddComponent<PluginPurchase>();

        return plugin;
    }

    /**
     * @brief 課金端末か確認
     * @param action プラグインからの返信を受ける関数
     */
    public void canMakePayments(System.Action<string> action)
    {
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            // Without a manager instance nothing is sent and action is never called; the same
            // holds for every request method below.
            PluginManager.RequestInfo requestInfo = pm.CreateRequest(_pluginId, action);
            PluginPurchase_CanMakePayments(requestInfo.requestId.ToString(), requestInfo.pluginId.ToString());
        }
    }

    /**
     * @brief プロダクト情報取得
     * @param products 取得対象のプロダクトID
     * @param action プラグインからの返信を受ける関数
     */
    public void ProductsRequest(string products,System.Action<string> action)
    {
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            PluginManager.RequestInfo requestInfo = pm.CreateRequest(_pluginId, action);
            // products is passed through as a single string; any splitting into ids happens on the
            // Java side.
            PluginPurchase_ProductsRequest(requestInfo.requestId.ToString(), requestInfo.pluginId.ToString(), products);
        }
    }

    /**
     * @brief 課金リクエスト
     * @param productId 課金対象のプロダクトID
     * @param action プラグインからの返信を受ける関数
     */
    public void Payment(string tid,string productId, int quantity, System.Action<string> action)
    { 
        Debug.Log("Payment");
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            PluginManager.RequestInfo requestInfo = pm.CreateRequest(_pluginId, action);
            // tid, productId and quantity go to the Java payment call after the two ids.
            PluginPurchase_Payment(requestInfo.requestId.ToString(), requestInfo.pluginId.ToString(),tid, productId,quantity);
        }
    }

    /**
     * @brief トランザクション処理の終了を依頼
     * @param transactionId トランザクションのId
     * @param action プラグインからの返信を受ける関数
     */
    public void finishTransaction(string transactionId, System.Action<string> action)
    {
        Debug.Log("finishTransaction:" + transactionId);
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            PluginManager.RequestInfo requestInfo = pm.CreateRequest(_pluginId, action);
            // The transaction id is handed to the Java finish call, and its reply goes to action.
            PluginPurchase_Finish(requestInfo.requestId.ToString(), requestInfo.pluginId.ToString(), transactionId);
        }
    }

    /**
     * @brief 起動中に課金結果取得できなかったstateの取得
     * @param action プラグインからの返信を受ける関数
     */
    public void recoveryTransaction(System.Action<string> action)
    {
        Valdezo.Debug.Log.Debug("recoveryTransaction");
        PluginManager pm = PluginManager.instance;
        if (pm != null)
        {
            PluginManager.RequestInfo requestInfo = pm.CreateRequest(_pluginId, action);
            // Sends only the two ids; the Java recovery call's reply reaches action like any other
            // request.
            PluginPurchase_Recovery(requestInfo.requestId.ToString(), requestInfo.pluginId.ToString());
        }
    }

    private void LoadPluginResult(string message)
    {
        Valdezo.Debug.Log.Debug("LoadPluginResult:" + message);
    }


    private static void PluginPurchase_CanMakePayments(string requestId, string pluginId)
    {
        AndroidJavaClass jc = new AndroidJavaClass(PLUGIN_PURCHASE_PACKAGE_NAME);
        if (jc != null)
        {
            jc.CallStatic("canMakePayments", requestId, pluginId);
        }
    }

    private static void PluginPurchase_ProductsRequest(string requestId, string pluginId, string products)
    {
        AndroidJavaClass jc = new AndroidJavaClass(PLUGIN_PURCHASE_PACKAGE_NAME);
        if (jc != null)
        {
            // Argument order differs here: products comes before the ids, unlike the other Java
            // calls in this class.
            jc.CallStatic("productsRequest", products, requestId, pluginId);
        }
    }

    private static void PluginPurchase_Payment(string requestId, string pluginId, string tid, string productId, int quantity)
    {
        AndroidJavaClass jc = new AndroidJavaClass(PLUGIN_PURCHASE_PACKAGE_NAME);
        if (jc != null)
        {
            // quantity crosses to Java as an int, while the other values are strings.
            jc.CallStatic("payment", requestId, pluginId, tid, productId , quantity);
        }
    }

    private static void PluginPurchase_Finish(string requestId, string pluginId, string transactionId)
    {
        AndroidJavaClass jc = new AndroidJavaClass(PLUGIN_PURCHASE_PACKAGE_NAME);
        if (jc != null)
        {
            jc.CallStatic("finish", requestId, pluginId, transactionId);
        }
    }

    private static void PluginPurchase_Recovery(string requestId, string pluginId)
    {
        AndroidJavaClass jc = new AndroidJavaClass(PLUGIN_PURCHASE_PACKAGE_NAME);
        if (jc != null)
        {
            jc.CallStatic("recovery", requestId, pluginId);
        }
    }

    /// <summary>
    /// Plain public fields with no behaviour: price is held as an integer next to priceString.
    /// </summary>
    public class ProductResponseDto
    { 
        public string title;
        public string priceString;
        public int price;
        public string description;
        public string productId;
    }
}
