/*
 * Abstract MonoBehaviour base for plugin components, holding the name, version, manager-assigned
 * id and debug flag that subclasses share; subclasses pass _pluginId to
 * PluginManager.CreateRequest.
 */
using UnityEngine;

/**
 * @brief Pluginスーパークラス
 * プラグインを継承して書いて下さい
 */
public abstract class PluginProtocol : MonoBehaviour
{
    protected string _pluginName;

    protected string _pluginVersion;

    protected int _pluginId;

    protected bool _debug;

    protected PluginProtocol()
    {
    }

    /**
     * @return プラグイン名
     */
    public string GetPluginName()
    {
        return _pluginName;
    }

    /**
     * @return プラグインバージョン
     */
    public string GetPluginVersion()
    {
        return _pluginVersion;
    }

    /**
     * @brief Debugマードの設定
     * @param debug デバッグモードにするかどうか
     */
    public void SetDebugMode(bool debug)
    {
        _debug = debug;
    }
}
