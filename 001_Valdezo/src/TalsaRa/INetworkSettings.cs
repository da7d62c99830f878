using System.Collections.Generic;

namespace TalsaRa
{
    /// <summary>
    /// How NativePlatformManager talks to the platform's server: hooks around each call, common
    /// headers, JSON, the timeout and the keys of the signatures.
    /// </summary>
    public interface INetworkSettings
    {
        void PreProcessConnection();
        void PostProcessConnection();
        Dictionary<string, string> GetCommonHeader();
        string GetEncryptCode();
        string JsonSerialize(Dictionary<string, object> obj);
        T JsonDeserialize<T>(string json);
        float RequestTimeout { get; }
        string GetHostName();
    }
}
