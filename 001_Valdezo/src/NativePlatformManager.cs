using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using JsonFx.Json;
using TalsaRa;
using UnityEngine;
using Valdezo.Data;

/// <summary>
/// The native platform (sign-in and billing service): the device's platform account, the state of
/// the purchase in progress, and the calls to the platform's server. A call is a JSON-RPC POST of
/// {"method", "params"} to ServerUrl + the request's path, signed in the "X-Signature" header;
/// the answer carries "result" or "error" {code, message, detail}.
/// </summary>
public class NativePlatformManager : MonoBehaviourSingleton<NativePlatformManager>
{
    /// <summary>
    /// A Game Center player's identity proof, as the GameKit plugin gives it.
    /// </summary>
    public class GameCenterUserSignature
    {
        public string playerId;
        public ulong timestamp;
        public string signature;
        public string salt;
        public string publicKeyUrl;
    }

    /// <summary>
    /// The account kept on the device.
    /// </summary>
    public class SavedUser
    {
        public string device_id;
        public string user_token;
    }

    private const string SaveFileName = "/native_platform.json";

    private static readonly HttpClient httpClient_ = new HttpClient();

    /// <summary>
    /// Where the platform's server is; empty means beside the game's API server.
    /// </summary>
    public string serverUrl = string.Empty;

    public bool initFinished;
    public bool canMakePayments;

    public string device_id;
    public string user_token;
    public string user_id;

    // 購入中の取引
    public string tid;
    public string productId;
    public string purchaseData;
    public string signature;

    private bool initializationFailed_;
    private int callId_;
    private INetworkSettings settings_ = new TalsaRaNetworkSettings();
    private LocalSaveSettings localSaveSettings_ = new TalsaRaLocalSaveSettings();

    public INetworkSettings Settings
    {
        get { return settings_; }
    }

    private string ServerUrl
    {
        get { return string.IsNullOrEmpty(serverUrl) ? DataManager.UserPreference.ApiServer + "/platform" : serverUrl; }
    }

    /// <summary>
    /// Takes the account kept on the device and gives PlayerData its device id; a first start gets
    /// a new device id, and its user token comes from DeviceRegister.
    /// </summary>
    protected override void OnAwake()
    {
        DontDestroyOnLoad(gameObject);
        SavedUser saved;
        if (localSaveSettings_.Load(Application.persistentDataPath + SaveFileName, out saved) && saved != null && !string.IsNullOrEmpty(saved.device_id))
        {
            device_id = saved.device_id;
            user_token = saved.user_token;
        }
        else
        {
            device_id = Guid.NewGuid().ToString("N");
            initializationFailed_ = !SaveUser();
        }
        DataManager.PlayerData.DeviceId = device_id;
        initFinished = true;
    }

    public bool IsInitializationFailed()
    {
        return initializationFailed_;
    }

    public static string GetOsVersion()
    {
        return SystemInfo.operatingSystem;
    }

    /// <summary>
    /// Keeps device_id and user_token on the device.
    /// </summary>
    public bool SaveUser()
    {
        SavedUser saved = new SavedUser();
        saved.device_id = device_id;
        saved.user_token = user_token;
        return localSaveSettings_.Save(Application.persistentDataPath + SaveFileName, saved);
    }

    /// <summary>
    /// Forgets the platform account kept on the device.
    /// </summary>
    public void DbgDeleteKeychainData()
    {
        device_id = Guid.NewGuid().ToString("N");
        user_token = null;
        user_id = null;
        SaveUser();
    }

    /// <summary>
    /// Prepares the call of a request; Connect sends it.
    /// </summary>
    public INetworkConnection Request<TRequest, TResponse, TDto>(TRequest request)
        where TRequest : NativePlatform.NativePlatformRequestBase<TResponse, TDto>
        where TResponse : NativePlatform.NativePlatformResponseBase<TDto>
        where TDto : NativePlatform.ResponseDtoBase, new()
    {
        return new Connection<TRequest, TResponse, TDto>(this, request);
    }

    public void Connect(INetworkConnection connection)
    {
        if (connection != null)
        {
            StartCoroutine(connection.Send());
        }
    }

    /// <summary>
    /// One call: posts it, waits for the answer without blocking the frame, and hands the result or
    /// the error to the request's response.
    /// </summary>
    private class Connection<TRequest, TResponse, TDto> : INetworkConnection
        where TRequest : NativePlatform.NativePlatformRequestBase<TResponse, TDto>
        where TResponse : NativePlatform.NativePlatformResponseBase<TDto>
        where TDto : NativePlatform.ResponseDtoBase, new()
    {
        private readonly NativePlatformManager manager_;
        private readonly TRequest request_;

        public Connection(NativePlatformManager manager, TRequest request)
        {
            manager_ = manager;
            request_ = request;
        }

        public IEnumerator Send()
        {
            INetworkSettings settings = manager_.settings_;
            var call = new Dictionary<string, object>();
            call["jsonrpc"] = "2.0";
            call["id"] = ++manager_.callId_;
            call["method"] = request_.method;
            call["params"] = request_.GenerateDataParameter();
            string body = settings.JsonSerialize(call);

            var message = new HttpRequestMessage(HttpMethod.Post, manager_.ServerUrl + request_.path);
            message.Content = new StringContent(body, Encoding.UTF8, "application/json");
            message.Headers.Add("X-Signature", request_.CreateSignature(body));
            foreach (var header in settings.GetCommonHeader())
            {
                message.Headers.Add(header.Key, header.Value);
            }

            settings.PreProcessConnection();
            Task<string> answer = post(message, settings.RequestTimeout);
            while (!answer.IsCompleted)
            {
                yield return null;
            }
            settings.PostProcessConnection();

            if (answer.IsFaulted || answer.Result == null)
            {
                ErrorDto disconnected = new ErrorNetworkDisconnected();
                disconnected.code = "network.disconnected";
                disconnected.message = answer.IsFaulted ? answer.Exception.GetBaseException().Message : string.Empty;
                request_.response.Fail(disconnected);
                yield break;
            }

            var reply = settings.JsonDeserialize<Dictionary<string, object>>(answer.Result);
            object result;
            object error;
            if (reply != null && reply.TryGetValue("error", out error) && error != null)
            {
                request_.response.Fail(JsonReader.Deserialize<ErrorDto>(JsonWriter.Serialize(error)));
            }
            else if (reply != null && reply.TryGetValue("result", out result))
            {
                request_.response.Succeed(JsonWriter.Serialize(result));
            }
            else
            {
                ErrorDto unknown = new ErrorNetworkUnknown();
                unknown.code = "network.unknown";
                unknown.detail = answer.Result;
                request_.response.Fail(unknown);
            }
        }

        private static async Task<string> post(HttpRequestMessage message, float timeout)
        {
            using (var cancel = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout)))
            {
                HttpResponseMessage response = await httpClient_.SendAsync(message, cancel.Token).ConfigureAwait(false);
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }
    }
}
