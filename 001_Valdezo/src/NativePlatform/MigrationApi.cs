/*
 * Pairs a request class with a response class for each migration call on the platform API. Every
 * request fills user.token from the manager's current user_token when GenerateDataParameter runs.
 * migration.create, migration.setting and migration.user.create build a fresh UserCheckRequest Dto
 * for this. Every other request takes a Dto built by the caller and writes the token into that
 * same object. None of them overrides path or CreateSignature, so all use the base /api path and
 * the encrypt-code signature. Only the Setting responses change shared state: each overrides
 * OnSuccess to replace the manager's user_token with the returned one and call SaveUser.
 */
using System;
using TalsaRa;

namespace NativePlatform
{
    /// <summary>
    /// Moving the platform account to another device: by takeover code, or by a Lanrorio, Google,
    /// Google Play or Game Center account linked to it. A *Setting call takes the account over and its
    /// user token becomes the device's.
    /// </summary>
    public class MigrationCreateRequest : NativePlatformRequestBase<MigrationCreateResponse, MigrationCreateResponse.Dto>
    {
        public MigrationCreateRequest(Action<MigrationCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            // The response is created up front because the request base reports a call's outcome
            // through this field; the two callbacks go to it unchanged.
            response = new MigrationCreateResponse(onSuccess, onError);
        }

        public override string method
        {
            // Only this name and migration.setting lack a middle segment; the rest put user,
            // lanrorio, google, googlePlay or gameCenter between migration and the action.
            get { return "migration.create"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            // Borrows UserCheckRequest's parameter type instead of declaring one; only user.token
            // is set, so anything else that type holds is sent at its defaults.
            UserCheckRequest.Dto dto = new UserCheckRequest.Dto();
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }
    }

    public class MigrationCreateResponse : NativePlatformResponseBase<MigrationCreateResponse.Dto>
    {
        public MigrationCreateResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        public class Dto : ResponseDtoBase
        {
            /// <summary>
            /// This class has no OnSuccess override, so the returned migration token is not stored
            /// in the manager; whoever needs it has to keep it from the result.
            /// </summary>
            public string migration_token;
        }
    }

    public class MigrationSettingRequest : NativePlatformRequestBase<MigrationSettingResponse, MigrationSettingResponse.Dto>
    {
        public MigrationSettingRequest(Action<MigrationSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            response = new MigrationSettingResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.setting"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            // Built exactly like migration.create's parameters: the request carries the current
            // user token and nothing else set by this code.
            UserCheckRequest.Dto dto = new UserCheckRequest.Dto();
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }
    }

    public class MigrationSettingResponse : NativePlatformResponseBase<MigrationSettingResponse.Dto>
    {
        public MigrationSettingResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        protected override void OnSuccess()
        {
            // The token just sent in the request is replaced by the one in the reply, and SaveUser
            // then persists it; any request that later reads user_token, device.update included,
            // sends the new value.
            NativePlatformManager.Instance.user_token = data.user_token;
            NativePlatformManager.Instance.SaveUser();
        }

        public class Dto : ResponseDtoBase
        {
            /// <summary>
            /// The reply field that OnSuccess reads; it is copied straight into the manager's
            /// user_token.
            /// </summary>
            public string user_token;
        }
    }

    public class MigrationUserCreateRequest : NativePlatformRequestBase<MigrationUserCreateResponse, MigrationUserCreateResponse.Dto>
    {
        public MigrationUserCreateRequest(Action<MigrationUserCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            response = new MigrationUserCreateResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.user.create"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            UserCheckRequest.Dto dto = new UserCheckRequest.Dto();
            // The same parameters as migration.create again; this call differs only in its method
            // name and in returning a user_id beside the migration token.
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }
    }

    public class MigrationUserCreateResponse : NativePlatformResponseBase<MigrationUserCreateResponse.Dto>
    {
        public MigrationUserCreateResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        public class Dto : ResponseDtoBase
        {
            /// <summary>
            /// Neither value is written to the manager or saved here, because this response does
            /// not override OnSuccess.
            /// </summary>
            public string user_id;
            public string migration_token;
        }
    }

    public class MigrationUserSettingRequest : NativePlatformRequestBase<MigrationUserSettingResponse, MigrationUserSettingResponse.Dto>
    {
        /// <summary>
        /// Holds the caller's Dto by reference; readonly only stops the field from being
        /// reassigned, and GenerateDataParameter still writes into the object it points to.
        /// </summary>
        private readonly Dto _dto;

        public MigrationUserSettingRequest(Dto dto, Action<MigrationUserSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            // The dto is stored without a null check, so a null here fails only later, when
            // GenerateDataParameter reads dto.user.
            _dto = dto;
            response = new MigrationUserSettingResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.user.setting"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            // No copy is made, so the token lands in the caller's own object: a token the caller
            // put in user.token is replaced, and a Dto reused for a second request is refreshed
            // with whatever token is current then.
            Dto dto = _dto;
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
                /// <summary>
                /// uid is never set in this file; it goes out exactly as the caller filled it, or
                /// null if left alone.
                /// </summary>
                public string uid;
            }

            public class _migration
            {
                /// <summary>
                /// migration.token is a request field only; nothing here copies the migration_token
                /// returned by the create calls into it.
                /// </summary>
                public string token;
            }
        }
    }

    public class MigrationUserSettingResponse : NativePlatformResponseBase<MigrationUserSettingResponse.Dto>
    {
        public MigrationUserSettingResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        protected override void OnSuccess()
        {
            // The returned user_token overwrites the manager's value before SaveUser; nothing
            // checks it, so a null or empty token in the reply would be assigned just the same.
            NativePlatformManager.Instance.user_token = data.user_token;
            NativePlatformManager.Instance.SaveUser();
        }

        public class Dto : ResponseDtoBase
        {
            public string user_token;
        }
    }

    public class MigrationLanrorioCreateRequest : NativePlatformRequestBase<MigrationLanrorioCreateResponse, MigrationLanrorioCreateResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationLanrorioCreateRequest(Dto dto, Action<MigrationLanrorioCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationLanrorioCreateResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.lanrorio.create"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            // Only user.token is filled in here; migration.lanrorio and overwrite are sent as the
            // caller set them.
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                /// <summary>
                /// The lanrorio value is passed through untouched; nothing in this class reads,
                /// checks or trims it.
                /// </summary>
                public string lanrorio;
                /// <summary>
                /// A bool, so it is sent as false unless the caller sets it; the matching Setting
                /// Dto has no overwrite field at all.
                /// </summary>
                public bool overwrite;
            }
        }
    }

    public class MigrationLanrorioCreateResponse : NativePlatformResponseBase<MigrationLanrorioCreateResponse.Dto>
    {
        public MigrationLanrorioCreateResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        /// <summary>
        /// The result type declares no fields and the class has no OnSuccess override, so a
        /// successful create leaves the manager's token as it was.
        /// </summary>
        public class Dto : ResponseDtoBase
        {
        }
    }

    public class MigrationLanrorioSettingRequest : NativePlatformRequestBase<MigrationLanrorioSettingResponse, MigrationLanrorioSettingResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationLanrorioSettingRequest(Dto dto, Action<MigrationLanrorioSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationLanrorioSettingResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.lanrorio.setting"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            // The token is written at generation time, not in the constructor, so a token saved
            // between constructing and sending this request is the one that goes out.
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                /// <summary>
                /// The Setting call sends lanrorio alone beside the token; the reply's user_token
                /// is what OnSuccess below stores.
                /// </summary>
                public string lanrorio;
            }
        }
    }

    public class MigrationLanrorioSettingResponse : NativePlatformResponseBase<MigrationLanrorioSettingResponse.Dto>
    {
        public MigrationLanrorioSettingResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        protected override void OnSuccess()
        {
            // The returned token replaces the stored one unconditionally, so after this succeeds
            // the earlier token is no longer sent by any request built from the manager.
            NativePlatformManager.Instance.user_token = data.user_token;
            NativePlatformManager.Instance.SaveUser();
        }

        public class Dto : ResponseDtoBase
        {
            public string user_token;
        }
    }

    public class MigrationGoogleCreateRequest : NativePlatformRequestBase<MigrationGoogleCreateResponse, MigrationGoogleCreateResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGoogleCreateRequest(Dto dto, Action<MigrationGoogleCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGoogleCreateResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.google.create"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            // As with the Lanrorio pair, the caller supplies migration.google and overwrite, and
            // only the token is written here.
            Dto dto = _dto;
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                public string google;
                /// <summary>
                /// Defaults to false as a bool field; it is the only difference between this Dto
                /// and the Google Setting one.
                /// </summary>
                public bool overwrite;
            }
        }
    }

    public class MigrationGoogleCreateResponse : NativePlatformResponseBase<MigrationGoogleCreateResponse.Dto>
    {
        public MigrationGoogleCreateResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        /// <summary>
        /// Declares nothing, so nothing from a Google create reply is read or kept by this class.
        /// </summary>
        public class Dto : ResponseDtoBase
        {
        }
    }

    public class MigrationGoogleSettingRequest : NativePlatformRequestBase<MigrationGoogleSettingResponse, MigrationGoogleSettingResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGoogleSettingRequest(Dto dto, Action<MigrationGoogleSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGoogleSettingResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.google.setting"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                /// <summary>
                /// google is the only caller-supplied field of this request; the token beside it
                /// always comes from the manager at generation time.
                /// </summary>
                public string google;
            }
        }
    }

    public class MigrationGoogleSettingResponse : NativePlatformResponseBase<MigrationGoogleSettingResponse.Dto>
    {
        public MigrationGoogleSettingResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        protected override void OnSuccess()
        {
            // Same store-then-save order as the other Setting responses: assigning first means
            // SaveUser persists the new token, not the old one.
            NativePlatformManager.Instance.user_token = data.user_token;
            NativePlatformManager.Instance.SaveUser();
        }

        public class Dto : ResponseDtoBase
        {
            public string user_token;
        }
    }

    public class MigrationGooglePlayCreateRequest : NativePlatformRequestBase<MigrationGooglePlayCreateResponse, MigrationGooglePlayCreateResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGooglePlayCreateRequest(Dto dto, Action<MigrationGooglePlayCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGooglePlayCreateResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.googlePlay.create"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            // authCode is whatever the caller put in migration.googlePlay; this method sets only
            // the token.
            Dto dto = _dto;
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                /// <summary>
                /// googlePlay is created with the Dto, so callers can assign googlePlay.authCode
                /// directly without building the inner object; overwrite defaults to false.
                /// </summary>
                public _googlePlay googlePlay = new _googlePlay();
                public bool overwrite;
            }

            public class _googlePlay
            {
                public string authCode;
            }
        }
    }

    public class MigrationGooglePlayCreateResponse : NativePlatformResponseBase<MigrationGooglePlayCreateResponse.Dto>
    {
        public MigrationGooglePlayCreateResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        /// <summary>
        /// No result fields and no OnSuccess override, so this create call does not change the
        /// stored token.
        /// </summary>
        public class Dto : ResponseDtoBase
        {
        }
    }

    public class MigrationGooglePlaySettingRequest : NativePlatformRequestBase<MigrationGooglePlaySettingResponse, MigrationGooglePlaySettingResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGooglePlaySettingRequest(Dto dto, Action<MigrationGooglePlaySettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGooglePlaySettingResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.googlePlay.setting"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            // The token is re-read from the manager each time this method runs, so if it runs more
            // than once, the latest stored token wins.
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                /// <summary>
                /// Also created eagerly; the Setting shape is the create shape without overwrite.
                /// </summary>
                public _googlePlay googlePlay = new _googlePlay();
            }

            public class _googlePlay
            {
                public string authCode;
            }
        }
    }

    public class MigrationGooglePlaySettingResponse : NativePlatformResponseBase<MigrationGooglePlaySettingResponse.Dto>
    {
        public MigrationGooglePlaySettingResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        protected override void OnSuccess()
        {
            // After this call succeeds, the reply's user_token becomes the manager's token and is
            // saved, so later device.update calls send it.
            NativePlatformManager.Instance.user_token = data.user_token;
            NativePlatformManager.Instance.SaveUser();
        }

        public class Dto : ResponseDtoBase
        {
            public string user_token;
        }
    }

    public class MigrationGooglePlayGetRequest : NativePlatformRequestBase<MigrationGooglePlayGetResponse, MigrationGooglePlayGetResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGooglePlayGetRequest(Dto dto, Action<MigrationGooglePlayGetResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGooglePlayGetResponse(onSuccess, onError);
        }

        public override string method
        {
            // This get call sends the same googlePlay.authCode shape as the Setting call, but its
            // response returns only a user_id and stores nothing.
            get { return "migration.googlePlay.get"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                public _googlePlay googlePlay = new _googlePlay();
            }

            public class _googlePlay
            {
                public string authCode;
            }
        }
    }

    public class MigrationGooglePlayGetResponse : NativePlatformResponseBase<MigrationGooglePlayGetResponse.Dto>
    {
        public MigrationGooglePlayGetResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        public class Dto : ResponseDtoBase
        {
            /// <summary>
            /// The only result field; no override here copies it into the manager.
            /// </summary>
            public string user_id;
        }
    }

    public class MigrationGooglePlayRemoveRequest : NativePlatformRequestBase<MigrationGooglePlayRemoveResponse, MigrationGooglePlayRemoveResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGooglePlayRemoveRequest(Dto dto, Action<MigrationGooglePlayRemoveResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGooglePlayRemoveResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.googlePlay.remove"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                public _googlePlay googlePlay = new _googlePlay();
                /// <summary>
                /// forceRemove is a bool defaulting to false; together with the auth code, it is
                /// all the caller controls in this request.
                /// </summary>
                public bool forceRemove;
            }

            public class _googlePlay
            {
                /// <summary>
                /// The auth code is passed through as a plain string; this code neither reads nor
                /// validates it.
                /// </summary>
                public string authCode;
            }
        }
    }

    public class MigrationGooglePlayRemoveResponse : NativePlatformResponseBase<MigrationGooglePlayRemoveResponse.Dto>
    {
        public MigrationGooglePlayRemoveResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        /// <summary>
        /// Remove declares no result fields and does not override OnSuccess, so the manager's token
        /// is left as it was.
        /// </summary>
        public class Dto : ResponseDtoBase
        {
        }
    }

    public class MigrationGameCenterCreateRequest : NativePlatformRequestBase<MigrationGameCenterCreateResponse, MigrationGameCenterCreateResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGameCenterCreateRequest(Dto dto, Action<MigrationGameCenterCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGameCenterCreateResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.gameCenter.create"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            // If the caller never assigns migration.gameCenter, it stays null, because the Dto
            // does not create it.
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                /// <summary>
                /// Unlike googlePlay, this field has no initializer, so it is null until the caller
                /// assigns a NativePlatformManager.GameCenterUserSignature.
                /// </summary>
                public NativePlatformManager.GameCenterUserSignature gameCenter;
                public bool overwrite;
            }
        }
    }

    public class MigrationGameCenterCreateResponse : NativePlatformResponseBase<MigrationGameCenterCreateResponse.Dto>
    {
        public MigrationGameCenterCreateResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        public class Dto : ResponseDtoBase
        {
        }
    }

    public class MigrationGameCenterSettingRequest : NativePlatformRequestBase<MigrationGameCenterSettingResponse, MigrationGameCenterSettingResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGameCenterSettingRequest(Dto dto, Action<MigrationGameCenterSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGameCenterSettingResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.gameCenter.setting"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            // As with the other GameCenter requests, the caller's signature object is sent as is
            // and only user.token is overwritten.
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                /// <summary>
                /// Also left null by the Dto; the Setting request differs from create only in
                /// having no overwrite flag.
                /// </summary>
                public NativePlatformManager.GameCenterUserSignature gameCenter;
            }
        }
    }

    public class MigrationGameCenterSettingResponse : NativePlatformResponseBase<MigrationGameCenterSettingResponse.Dto>
    {
        public MigrationGameCenterSettingResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        protected override void OnSuccess()
        {
            // The returned token overwrites the stored one and SaveUser is called right after, the
            // same as in the other five Setting responses.
            NativePlatformManager.Instance.user_token = data.user_token;
            NativePlatformManager.Instance.SaveUser();
        }

        public class Dto : ResponseDtoBase
        {
            public string user_token;
        }
    }

    public class MigrationGameCenterGetRequest : NativePlatformRequestBase<MigrationGameCenterGetResponse, MigrationGameCenterGetResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGameCenterGetRequest(Dto dto, Action<MigrationGameCenterGetResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGameCenterGetResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.gameCenter.get"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                /// <summary>
                /// Get uses the same uninitialized gameCenter field, so it stays null unless the
                /// caller sets one.
                /// </summary>
                public NativePlatformManager.GameCenterUserSignature gameCenter;
            }
        }
    }

    public class MigrationGameCenterGetResponse : NativePlatformResponseBase<MigrationGameCenterGetResponse.Dto>
    {
        public MigrationGameCenterGetResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        public class Dto : ResponseDtoBase
        {
            /// <summary>
            /// Returns a user_id only; nothing in this class stores it.
            /// </summary>
            public string user_id;
        }
    }

    public class MigrationGameCenterRemoveRequest : NativePlatformRequestBase<MigrationGameCenterRemoveResponse, MigrationGameCenterRemoveResponse.Dto>
    {
        private readonly Dto _dto;

        public MigrationGameCenterRemoveRequest(Dto dto, Action<MigrationGameCenterRemoveResponse.Dto> onSuccess, Action<ErrorDto> onError)
        {
            _dto = dto;
            response = new MigrationGameCenterRemoveResponse(onSuccess, onError);
        }

        public override string method
        {
            get { return "migration.gameCenter.remove"; }
        }

        public override RequestDtoBase GenerateDataParameter()
        {
            Dto dto = _dto;
            dto.user.token = NativePlatformManager.Instance.user_token;
            return dto;
        }

        public class Dto : RequestDtoBase
        {
            public _user user = new _user();
            public _migration migration = new _migration();

            public class _user
            {
                public string token;
            }

            public class _migration
            {
                /// <summary>
                /// gameCenter again starts null and forceRemove false; both are set only by the
                /// caller.
                /// </summary>
                public NativePlatformManager.GameCenterUserSignature gameCenter;
                public bool forceRemove;
            }
        }
    }

    public class MigrationGameCenterRemoveResponse : NativePlatformResponseBase<MigrationGameCenterRemoveResponse.Dto>
    {
        public MigrationGameCenterRemoveResponse(Action<Dto> onSuccess, Action<ErrorDto> onError) : base(onSuccess, onError)
        {
        }

        /// <summary>
        /// The last response of the set is empty and has no OnSuccess override, so a Game Center
        /// removal leaves the stored token unchanged.
        /// </summary>
        public class Dto : ResponseDtoBase
        {
        }
    }
}
