/*
 * Builds the two device calls, which go to the internal path instead of the base default /api and
 * are signed with CreateInternalSignature, keyed by the host name rather than the encrypt code.
 * Register sends the device id and OS version, and its response stores the returned user token in
 * the manager and saves it. Update sends that stored token along with the same device fields.
 */
using System;
using TalsaRa;

namespace NativePlatform
{
    /// <summary>
    /// Registering the device with the platform, which gives its user token, and updating it.
    /// </summary>
    public class DeviceRegisterRequest : NativePlatformRequestBase<DeviceRegisterResponse, DeviceRegisterResponse.Dto>
    {
        public DeviceRegisterRequest(Action<DeviceRegisterResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            // The response is created before any call because the request base reports a call's
            // outcome through this field; both callbacks are passed to it unchanged.
            response = new DeviceRegisterResponse(onSuccess, onError);
        }

        public override string path
        {
            // Overrides the base default of /api, and the CreateSignature override below goes with
            // it to keep these calls on the internal endpoint.
            get { return "/internal"; }
        }

        public override string method
        {
            get { return "device.register"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = new Dto();
            // The device id and OS version are read when the parameters are generated, not when
            // the request is constructed.
            dto.device.id = NativePlatformManager.Instance.device_id;
            dto.device.os = NativePlatformManager.GetOsVersion();
            return dto;
        }

        public override string CreateSignature(string body)
        {
            return CreateInternalSignature(body);
        }

        public class Dto : RequestDtoBase
        {
            public _device device = new _device();

            public class _device
            {
                public string id;
                public string os;
            }
        }
    }

    public class DeviceRegisterResponse : NativePlatformResponseBase<DeviceRegisterResponse.Dto>
    {
        public DeviceRegisterResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        protected override void OnSuccess()
        {
            // Replaces any token already held with the returned one, unchecked, and only then
            // calls SaveUser, so the new value is the one persisted.
            NativePlatformManager.Instance.user_token = data.user_token;
            NativePlatformManager.Instance.SaveUser();
        }

        public class Dto : ResponseDtoBase
        {
            public string user_token;
        }
    }

    public class DeviceUpdateRequest : NativePlatformRequestBase<DeviceUpdateResponse, DeviceUpdateResponse.Dto>
    {
        public DeviceUpdateRequest(Action<DeviceUpdateResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            response = new DeviceUpdateResponse(onSuccess, onError);
        }

        public override string path
        {
            get { return "/internal"; }
        }

        public override string method
        {
            get { return "device.update"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = new Dto();
            // Sends whatever user_token the manager holds when the parameters are generated, which
            // is the one stored by a successful register or migration setting call.
            dto.user.token = NativePlatformManager.Instance.user_token;
            dto.device.id = NativePlatformManager.Instance.device_id;
            dto.device.os = NativePlatformManager.GetOsVersion();
            return dto;
        }

        public override string CreateSignature(string body)
        {
            return CreateInternalSignature(body);
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _device device = new _device();

            public class _user
            {
                public string token;
            }

            public class _device
            {
                public string id;
                public string os;
            }
        }
    }

    public class DeviceUpdateResponse : NativePlatformResponseBase<DeviceUpdateResponse.Dto>
    {
        public DeviceUpdateResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        /// <summary>
        /// Declares no fields, and this class does not override OnSuccess, so unlike register it
        /// leaves the stored token untouched.
        /// </summary>
        public class Dto : ResponseDtoBase
        {
        }
    }
}
