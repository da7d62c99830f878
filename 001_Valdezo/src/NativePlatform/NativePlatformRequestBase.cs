using System;
using System.Security.Cryptography;
using System.Text;
using JsonFx.Json;
using TalsaRa;

namespace NativePlatform
{
    /// <summary>
    /// The asking side of a native platform call: the method it calls at path on the platform's
    /// server with the Dto from GenerateDataParameter, signed by CreateSignature; or, for store
    /// and Game Center calls, the plugin, whose answer comes back through ResponsePlugin.
    /// </summary>
    public abstract class NativePlatformRequestBase<TResponse, TDto>
        where TResponse : NativePlatformResponseBase<TDto>
        where TDto : ResponseDtoBase, new()
    {
        public TResponse response;

        public virtual string path
        {
            get { return "/api"; }
        }

        public abstract string method { get; }

        public virtual RequestDtoBase GenerateDataParameter()
        {
            return new RequestDtoBase();
        }

        /// <summary>
        /// The body's HMAC-SHA256 under the settings' encrypt code, in base64.
        /// </summary>
        public virtual string CreateSignature(string body)
        {
            return sign(MonoBehaviourSingleton<NativePlatformManager>.Instance.Settings.GetEncryptCode(), body);
        }

        /// <summary>
        /// Calls on the internal path are signed under the settings' host name.
        /// </summary>
        protected string CreateInternalSignature(string body)
        {
            return sign(MonoBehaviourSingleton<NativePlatformManager>.Instance.Settings.GetHostName(), body);
        }

        /// <summary>
        /// A plugin answer: {"error": {code, message, detail}} when it failed, else the result.
        /// </summary>
        protected void ResponsePlugin(string result)
        {
            ErrorDto error = null;
            try
            {
                var failure = JsonReader.Deserialize<PluginFailure>(result);
                error = failure != null ? failure.error : null;
            }
            catch (Exception)
            {
                error = null;
            }
            if (error != null && !string.IsNullOrEmpty(error.code))
            {
                response.Fail(error);
            }
            else
            {
                response.Succeed(result);
            }
        }

        private static string sign(string key, string body)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key ?? string.Empty)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(body)));
            }
        }

        private class PluginFailure
        {
            public ErrorDto error;
        }
    }
}
