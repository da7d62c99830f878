/*
 * Static entry points that each build a NativePlatform request, optionally filling a request Dto
 * from the arguments, and usually hand it to the shared NativePlatformManager singleton. For most
 * calls the path is: construct the request with the onSuccess and onError callbacks, return null
 * if request.response is null, otherwise have the manager's Request turn it into an
 * INetworkConnection, pass that to Connect and return it. The in-app purchase helpers and
 * RequestGameCenterSignature instead return the request object itself, without calling Request or
 * Connect here. The Game Center migration calls share one static field, _userSignature, which
 * SetGameCenterSignature writes and which is read each time one of those Dtos is built, so it has
 * to be set before them.
 */
using TalsaRa;
using System;

/// <summary>
/// Holds no instance state: every member is static, and the only data shared between calls is
/// _userSignature.
/// </summary>
public class NativePlatformApi
{
	#region 認証情報

	/// <summary>
	/// The callbacks go only into the request constructor; this method never invokes them itself,
	/// so a null return means this code has run neither callback.
	/// </summary>
	public static INetworkConnection DeviceRegister(Action<NativePlatform.DeviceRegisterResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.DeviceRegisterRequest request = new NativePlatform.DeviceRegisterRequest(onSuccess, onError);

		// When the constructor leaves response null, the method stops here and returns null
		// without asking the manager for a connection or calling Connect, so callers must check
		// the result for null before using it.
		if (null == request.response)
		{
			return null;
		}

		// The three type arguments name the request type, its response type and that response's
		// nested Dto; each method in this class repeats the same triple for its own call.
		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.DeviceRegisterRequest, NativePlatform.DeviceRegisterResponse, NativePlatform.DeviceRegisterResponse.Dto>(request);
		// Connect runs on the connection Request just returned, and only after it, so the caller
		// receives a connection that has already been passed to the manager's Connect.
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Same steps as DeviceRegister with the DeviceUpdate request and response types; the method
	/// takes no data of its own beyond the callbacks.
	/// </summary>
	public static INetworkConnection DeviceUpdate(Action<NativePlatform.DeviceUpdateResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.DeviceUpdateRequest request = new NativePlatform.DeviceUpdateRequest(onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.DeviceUpdateRequest, NativePlatform.DeviceUpdateResponse, NativePlatform.DeviceUpdateResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	#endregion


	#region アプリケーション情報

	/// <summary>
	/// The only data argument, frm_id, is copied into a freshly made request Dto before the request
	/// is built, so the value sent is the one given at this call.
	/// </summary>
	public static INetworkConnection ApplicationCreate(string frm_id, Action<NativePlatform.ApplicationCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.ApplicationCreateRequest.Dto dto = new NativePlatform.ApplicationCreateRequest.Dto();

		// This chained path needs a new Dto to already hold non-null log and log.common objects;
		// if either were null the line would throw NullReferenceException before any request
		// exists.
		dto.log.common.frm_id = frm_id;

		NativePlatform.ApplicationCreateRequest request = new NativePlatform.ApplicationCreateRequest(dto, onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.ApplicationCreateRequest, NativePlatform.ApplicationCreateResponse, NativePlatform.ApplicationCreateResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Callback-only like DeviceRegister: returns null when the request has no response, otherwise
	/// the connected INetworkConnection.
	/// </summary>
	public static INetworkConnection ApplicationCheck(Action<NativePlatform.ApplicationCheckResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.ApplicationCheckRequest request = new NativePlatform.ApplicationCheckRequest(onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.ApplicationCheckRequest, NativePlatform.ApplicationCheckResponse, NativePlatform.ApplicationCheckResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Same flow again, with the ApplicationReset request and response types and no arguments
	/// besides the callbacks.
	/// </summary>
	public static INetworkConnection ApplicationReset(Action<NativePlatform.ApplicationResetResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.ApplicationResetRequest request = new NativePlatform.ApplicationResetRequest(onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.ApplicationResetRequest, NativePlatform.ApplicationResetResponse, NativePlatform.ApplicationResetResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	#endregion


	#region Migration

	/// <summary>
	/// Marked Obsolete, so each call site gets a compiler warning; the body still builds, checks
	/// and connects a request exactly as the other calls do.
	/// </summary>
	[Obsolete("使用してください")]
	public static INetworkConnection MigrationCreate(Action<NativePlatform.MigrationCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationCreateRequest request = new NativePlatform.MigrationCreateRequest(onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationCreateRequest, NativePlatform.MigrationCreateResponse, NativePlatform.MigrationCreateResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Obsolete like MigrationCreate, with the same build, check and connect steps for the
	/// MigrationSetting types.
	/// </summary>
	[Obsolete("使用してください")]
	public static INetworkConnection MigrationSetting(Action<NativePlatform.MigrationSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationSettingRequest request = new NativePlatform.MigrationSettingRequest(onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationSettingRequest, NativePlatform.MigrationSettingResponse, NativePlatform.MigrationSettingResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Not marked Obsolete, unlike MigrationCreate and MigrationSetting; it sends only what its
	/// request constructor sets up.
	/// </summary>
	public static INetworkConnection MigrationUserCreate(Action<NativePlatform.MigrationUserCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationUserCreateRequest request = new NativePlatform.MigrationUserCreateRequest(onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationUserCreateRequest, NativePlatform.MigrationUserCreateResponse, NativePlatform.MigrationUserCreateResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);
		
		return connection;
	}

	/// <summary>
	/// Mind the mapping: user_id is written to dto.user.uid and migration_id to
	/// dto.migration.token. Both are strings, so swapping the two arguments at a call site compiles
	/// and sends each value in the other's field.
	/// </summary>
	public static INetworkConnection MigrationUserSetting(string user_id, string migration_id, Action<NativePlatform.MigrationUserSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationUserSettingRequest.Dto dto = new NativePlatform.MigrationUserSettingRequest.Dto();

		dto.migration.token = migration_id;
		dto.user.uid = user_id;

		NativePlatform.MigrationUserSettingRequest request = new NativePlatform.MigrationUserSettingRequest(dto, onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationUserSettingRequest, NativePlatform.MigrationUserSettingResponse, NativePlatform.MigrationUserSettingResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// overwrite is passed straight into dto.migration.overwrite; for example
	/// MigrationLanrorioCreate(x, true, ...) sends migration.lanrorio = x and migration.overwrite =
	/// true.
	/// </summary>
	public static INetworkConnection MigrationLanrorioCreate(string lanrorio, bool overwrite, Action<NativePlatform.MigrationLanrorioCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationLanrorioCreateRequest.Dto dto = new NativePlatform.MigrationLanrorioCreateRequest.Dto();

		dto.migration.lanrorio = lanrorio;
		dto.migration.overwrite = overwrite;

		NativePlatform.MigrationLanrorioCreateRequest request = new NativePlatform.MigrationLanrorioCreateRequest(dto, onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationLanrorioCreateRequest, NativePlatform.MigrationLanrorioCreateResponse, NativePlatform.MigrationLanrorioCreateResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// The Setting variant carries only the lanrorio value and has no overwrite flag.
	/// </summary>
	public static INetworkConnection MigrationLanrorioSetting(string lanrorio, Action<NativePlatform.MigrationLanrorioSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationLanrorioSettingRequest.Dto dto = new NativePlatform.MigrationLanrorioSettingRequest.Dto();

		dto.migration.lanrorio = lanrorio;

		NativePlatform.MigrationLanrorioSettingRequest request = new NativePlatform.MigrationLanrorioSettingRequest(dto, onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationLanrorioSettingRequest, NativePlatform.MigrationLanrorioSettingResponse, NativePlatform.MigrationLanrorioSettingResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Mirrors MigrationLanrorioCreate, with the string stored in dto.migration.google instead of
	/// dto.migration.lanrorio.
	/// </summary>
	public static INetworkConnection MigrationGoogleCreate(string google, bool overwrite, Action<NativePlatform.MigrationGoogleCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationGoogleCreateRequest.Dto dto = new NativePlatform.MigrationGoogleCreateRequest.Dto();

		dto.migration.google = google;
		// overwrite is sent as given, as in MigrationLanrorioCreate.
		dto.migration.overwrite = overwrite;

		NativePlatform.MigrationGoogleCreateRequest request = new NativePlatform.MigrationGoogleCreateRequest(dto, onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGoogleCreateRequest, NativePlatform.MigrationGoogleCreateResponse, NativePlatform.MigrationGoogleCreateResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Mirrors MigrationLanrorioSetting, filling dto.migration.google and nothing else.
	/// </summary>
	public static INetworkConnection MigrationGoogleSetting(string google, Action<NativePlatform.MigrationGoogleSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationGoogleSettingRequest.Dto dto = new NativePlatform.MigrationGoogleSettingRequest.Dto();

		dto.migration.google = google;

		NativePlatform.MigrationGoogleSettingRequest request = new NativePlatform.MigrationGoogleSettingRequest(dto, onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGoogleSettingRequest, NativePlatform.MigrationGoogleSettingResponse, NativePlatform.MigrationGoogleSettingResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	#endregion


	#region ユーザー

	/// <summary>
	/// UserCheck, UserGet and UserUpdate are all Obsolete and callback-only; each still returns
	/// null or a connected INetworkConnection in the same way as the non-obsolete calls.
	/// </summary>
	[Obsolete("使用してください")]
	public static INetworkConnection UserCheck(Action<NativePlatform.UserCheckResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.UserCheckRequest request = new NativePlatform.UserCheckRequest(onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.UserCheckRequest, NativePlatform.UserCheckResponse, NativePlatform.UserCheckResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	[Obsolete("使用してください")]
	public static INetworkConnection UserGet(Action<NativePlatform.UserGetResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.UserGetRequest request = new NativePlatform.UserGetRequest(onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.UserGetRequest, NativePlatform.UserGetResponse, NativePlatform.UserGetResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	[Obsolete("使用してください")]
	public static INetworkConnection UserUpdate(Action<NativePlatform.UserUpdateResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.UserUpdateRequest request = new NativePlatform.UserUpdateRequest(onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.UserUpdateRequest, NativePlatform.UserUpdateResponse, NativePlatform.UserUpdateResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	#endregion


	#region InAppPurchase

	/// <summary>
	/// Unlike the methods above, the purchase calls return the request object itself: this method
	/// does no response check and calls neither Request nor Connect, so what happens next is left
	/// to the request type and to the caller.
	/// </summary>
	public static NativePlatform.CanMakePaymentsRequest CanMakePayments(Action<NativePlatform.CanMakePaymentsResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.CanMakePaymentsRequest request = new NativePlatform.CanMakePaymentsRequest(onSuccess, onError);
		return request;
	}
	/// <summary>
	/// The success callback receives a ProductsList object rather than a response Dto, and the same
	/// object type is returned.
	/// </summary>
	public static NativePlatform.ProductsList ProductsList(Action<NativePlatform.ProductsList> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.ProductsList request = new NativePlatform.ProductsList(onSuccess, onError);
		return request;
	}

	/// <summary>
	/// productId and description are passed to the Purchase constructor in that order; success
	/// likewise hands back a Purchase object.
	/// </summary>
	public static NativePlatform.Purchase Purchase(string productId, string description, Action<NativePlatform.Purchase> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.Purchase request = new NativePlatform.Purchase(productId, description, onSuccess, onError);
		return request;
	}

	/// <summary>
	/// Callback-only, like ProductsList; it returns the new Recovery object without sending
	/// anything from this method.
	/// </summary>
	public static NativePlatform.Recovery Recovery(Action<NativePlatform.Recovery> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.Recovery request = new NativePlatform.Recovery(onSuccess, onError);
		return request;
	}


	#endregion


	/* Google Play Games 認証情報 */
	#region Google Play Games 認証情報

	public static INetworkConnection MigrationGooglePlayCreate(string authCode, bool overwrite, Action<NativePlatform.MigrationGooglePlayCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		// authCode goes into dto.migration.googlePlay, which must already exist on a new Dto or
		// this assignment throws, and overwrite goes into dto.migration.overwrite as in the other
		// Create calls.
		NativePlatform.MigrationGooglePlayCreateRequest.Dto dto = new NativePlatform.MigrationGooglePlayCreateRequest.Dto();

		dto.migration.googlePlay.authCode = authCode;
		dto.migration.overwrite = overwrite;

		NativePlatform.MigrationGooglePlayCreateRequest request = new NativePlatform.MigrationGooglePlayCreateRequest(dto, onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGooglePlayCreateRequest, NativePlatform.MigrationGooglePlayCreateResponse, NativePlatform.MigrationGooglePlayCreateResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Named Apply but built from the Setting request and response types, carrying only authCode.
	/// </summary>
	public static INetworkConnection MigrationGooglePlayApply(string authCode, Action<NativePlatform.MigrationGooglePlaySettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationGooglePlaySettingRequest.Dto dto = new NativePlatform.MigrationGooglePlaySettingRequest.Dto();

		dto.migration.googlePlay.authCode = authCode;

		NativePlatform.MigrationGooglePlaySettingRequest request = new NativePlatform.MigrationGooglePlaySettingRequest(dto, onSuccess, onError);

		// There is no request.response check in this method, so it does not stop early with null;
		// it passes the request to Request and then Connect whatever its response holds.
		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGooglePlaySettingRequest, NativePlatform.MigrationGooglePlaySettingResponse, NativePlatform.MigrationGooglePlaySettingResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Named Check but built from the Get request and response types; like the Apply call it skips
	/// the response check.
	/// </summary>
	public static INetworkConnection MigrationGooglePlayCheck(string authCode, Action<NativePlatform.MigrationGooglePlayGetResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationGooglePlayGetRequest.Dto dto = new NativePlatform.MigrationGooglePlayGetRequest.Dto();

		dto.migration.googlePlay.authCode = authCode;

		NativePlatform.MigrationGooglePlayGetRequest request = new NativePlatform.MigrationGooglePlayGetRequest(dto, onSuccess, onError);

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGooglePlayGetRequest, NativePlatform.MigrationGooglePlayGetResponse, NativePlatform.MigrationGooglePlayGetResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}
	public static INetworkConnection MigrationGooglePlayRemove(string authCode, bool forceRemove, Action<NativePlatform.MigrationGooglePlayRemoveResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationGooglePlayRemoveRequest.Dto dto = new NativePlatform.MigrationGooglePlayRemoveRequest.Dto();

		dto.migration.googlePlay.authCode = authCode;
		// forceRemove is written to dto.migration.forceRemove next to the authCode; this request
		// has no overwrite flag, and again no response check follows.
		dto.migration.forceRemove = forceRemove;

		NativePlatform.MigrationGooglePlayRemoveRequest request = new NativePlatform.MigrationGooglePlayRemoveRequest(dto, onSuccess, onError);

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGooglePlayRemoveRequest, NativePlatform.MigrationGooglePlayRemoveResponse, NativePlatform.MigrationGooglePlayRemoveResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}



	#endregion
	/* Google Play Games 認証情報 */

	#region GameCenter 認証情報

	public static INetworkConnection MigrationGameCenterCreate(bool overwrite, Action<NativePlatform.MigrationGameCenterCreateResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		// Same flow as the Google Play Create call, but the link data comes from stored state
		// instead of from a parameter.
		NativePlatform.MigrationGameCenterCreateRequest.Dto dto = new NativePlatform.MigrationGameCenterCreateRequest.Dto();

		// If SetGameCenterSignature has not been called yet, _userSignature still holds its
		// initial null and that null goes into the Dto; a later SetGameCenterSignature does not
		// change a Dto already built here.
		dto.migration.gameCenter = _userSignature;
		dto.migration.overwrite = overwrite;

		NativePlatform.MigrationGameCenterCreateRequest request = new NativePlatform.MigrationGameCenterCreateRequest(dto, onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGameCenterCreateRequest, NativePlatform.MigrationGameCenterCreateResponse, NativePlatform.MigrationGameCenterCreateResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Replaces the stored signature for every later Game Center Create, Apply, Check and Remove
	/// call; passing null returns the field to its initial state.
	/// </summary>
	public static void SetGameCenterSignature(NativePlatformManager.GameCenterUserSignature userSignature)
	{
		_userSignature = userSignature;
	}

	/// <summary>
	/// Only creates and returns the UserSignatureRequest; nothing in this method writes
	/// _userSignature, and within this class only SetGameCenterSignature does.
	/// </summary>
	public static NativePlatform.UserSignatureRequest RequestGameCenterSignature(Action<NativePlatform.UserSignatureResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.UserSignatureRequest request = new NativePlatform.UserSignatureRequest(onSuccess, onError);
		return request;
	}

	/// <summary>
	/// Apply uses the Setting request types and, unlike the Check and Remove calls, keeps the null
	/// response check.
	/// </summary>
	public static INetworkConnection MigrationGameCenterApply(Action<NativePlatform.MigrationGameCenterSettingResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationGameCenterSettingRequest.Dto dto = new NativePlatform.MigrationGameCenterSettingRequest.Dto();

		dto.migration.gameCenter = _userSignature;

		NativePlatform.MigrationGameCenterSettingRequest request = new NativePlatform.MigrationGameCenterSettingRequest(dto, onSuccess, onError);

		if (null == request.response)
		{
			return null;
		}

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGameCenterSettingRequest, NativePlatform.MigrationGameCenterSettingResponse, NativePlatform.MigrationGameCenterSettingResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	/// <summary>
	/// Like MigrationGooglePlayCheck, this sends the Get request with the current signature and no
	/// response check.
	/// </summary>
	public static INetworkConnection MigrationGameCenterCheck(Action<NativePlatform.MigrationGameCenterGetResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationGameCenterGetRequest.Dto dto = new NativePlatform.MigrationGameCenterGetRequest.Dto();

		dto.migration.gameCenter = _userSignature;

		NativePlatform.MigrationGameCenterGetRequest request = new NativePlatform.MigrationGameCenterGetRequest(dto, onSuccess, onError);

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGameCenterGetRequest, NativePlatform.MigrationGameCenterGetResponse, NativePlatform.MigrationGameCenterGetResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	public static INetworkConnection MigrationGameCenterRemove(bool forceRemove, Action<NativePlatform.MigrationGameCenterRemoveResponse.Dto> onSuccess, Action<ErrorDto> onError)
	{
		NativePlatform.MigrationGameCenterRemoveRequest.Dto dto = new NativePlatform.MigrationGameCenterRemoveRequest.Dto();

		dto.migration.gameCenter = _userSignature;
		// forceRemove is stored beside whatever signature _userSignature holds at this moment.
		dto.migration.forceRemove = forceRemove;

		NativePlatform.MigrationGameCenterRemoveRequest request = new NativePlatform.MigrationGameCenterRemoveRequest(dto, onSuccess, onError);

		INetworkConnection connection = MonoBehaviourSingleton<NativePlatformManager>.Instance.Request<NativePlatform.MigrationGameCenterRemoveRequest, NativePlatform.MigrationGameCenterRemoveResponse, NativePlatform.MigrationGameCenterRemoveResponse.Dto>(request);
		MonoBehaviourSingleton<NativePlatformManager>.Instance.Connect(connection);

		return connection;
	}

	#endregion

	#region private
	/// <summary>
	/// Static, so one value is shared by all callers; it starts null and in this class changes only
	/// through SetGameCenterSignature.
	/// </summary>
	private static NativePlatformManager.GameCenterUserSignature _userSignature = null;
	#endregion

}
