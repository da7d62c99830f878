/*
 * Three platform calls, application.create, application.check and application.reset, each a
 * request that names its method and builds its params, paired with a response whose Dto has no
 * fields. NativePlatformManager.Request wraps a request and Connect sends it, and only then is
 * GenerateDataParameter called, so the manager's user_token is read at send time, not at
 * construction. The answer's raw result stays in the response base's json, since the empty Dtos
 * hold nothing.
 */
using System;
using TalsaRa;

namespace NativePlatform
{
    /// <summary>
    /// The game application on the platform account.
    /// </summary>
    public class ApplicationCreateRequest : NativePlatformRequestBase<ApplicationCreateResponse, ApplicationCreateResponse.Dto>
    {
        /// <summary>
        /// Held by reference: the caller's Dto object is the one sent, and GenerateDataParameter
        /// writes the token into it.
        /// </summary>
        private readonly Dto _dto;

        public ApplicationCreateRequest(Dto dto, Action<ApplicationCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            // The connection hands the answer to response, so every constructor here sets it
            // before the request is sent.
            response = new ApplicationCreateResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "application.create"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            // Overwrites any token the caller set with the manager's current one, so a resend
            // picks up a newer token.
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _log log = new _log();

            public class _user
            {
                public string token;
            }

            public class _log
            {
                public _common common = new _common();
            }

            public class _common
            {
                public string frm_id;
            }
        }
    }

    public class ApplicationCreateResponse : NativePlatformResponseBase<ApplicationCreateResponse.Dto>
    {
        public ApplicationCreateResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        /// <summary>
        /// No fields, so Succeed leaves a blank Dto and onSuccess learns only that the call
        /// succeeded.
        /// </summary>
        public class Dto : ResponseDtoBase
        {
        }
    }

    public class ApplicationCheckRequest : NativePlatformRequestBase<ApplicationCheckResponse, ApplicationCheckResponse.Dto>
    {
        public ApplicationCheckRequest(Action<ApplicationCheckResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            response = new ApplicationCheckResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "application.check"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            // Check reuses UserCheckRequest's Dto for its params, filling only the user token.
            UserCheckRequest.Dto dto = new UserCheckRequest.Dto();
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }
    }

    public class ApplicationCheckResponse : NativePlatformResponseBase<ApplicationCheckResponse.Dto>
    {
        public ApplicationCheckResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        public class Dto : ResponseDtoBase
        {
        }
    }

    public class ApplicationResetRequest : NativePlatformRequestBase<ApplicationResetResponse, ApplicationResetResponse.Dto>
    {
        public ApplicationResetRequest(Action<ApplicationResetResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            response = new ApplicationResetResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "application.reset"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            // Same params as check, a UserCheckRequest Dto with only the token filled; only the
            // method name differs.
            UserCheckRequest.Dto dto = new UserCheckRequest.Dto();
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }
    }

    public class ApplicationResetResponse : NativePlatformResponseBase<ApplicationResetResponse.Dto>
    {
        public ApplicationResetResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        public class Dto : ResponseDtoBase
        {
        }
    }
}
