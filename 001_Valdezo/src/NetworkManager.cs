/*
 * Sends game API calls as POST requests through the shared ValdezoHttpClientManager queue and
 * handles each response before the caller's success delegate runs. ApiRequest encodes the body,
 * signs it with a SHA-1 hash of the body plus the stored Hash and ClientId, and attaches player
 * tokens and a stored request counter. The success delegate decodes the reply as JSON or as
 * decrypted MessagePack, then updates DataManager.StatusServer from headers and body: review
 * version, minimum app versions, maintenance and data update times. It then either starts an asset
 * download through updateCheck or calls the caller's delegate directly. Error dialogs offer Retry,
 * which restarts whatever is still queued, or RetrySavedApiRequest, which re-sends the single
 * request kept in SavedValdezoHttpClientDataForRetry. Pausing the app cancels HTTP work and
 * resuming retries it, and Banner images are cached once under the persistent data path.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;

using Valdezo.Network;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Parts;
using Valdezo.Utility;
using PopUpDefinition = Valdezo.Scene.CommonUI.PopUpDefinition;

#region http status codes
// 200 OK
// 201 Created
// 202 Accepted
// 204 No Content
// 208 Already Reported
// 400 Bad Request
// 401 Unauthorized
// 403 Forbidden
// 404 Not Found
// 405 Method Not Allowed
// 406 Not Acceptable
// 408 Request Timeout
// 409 Conflict
// 413 Payload Too Large
// 415 Unsupported Media Type
// 426 Upgrade Required
// 500 Internal Server Error
// 501 Not Implemented
// 502 Bad Gateway
// 503 Service Unavailable
// 504 Gateway Timeout
#endregion http status codes

public class NetworkManager : Singleton<NetworkManager>
{
    #region constant
    /// <summary>
    /// Delay passed to Invoke in Retry before retryImpl runs; 0.016 seconds is about one frame at
    /// 60 frames per second.
    /// </summary>
    private const float OneFrameSec = 0.016f;

    /// <summary>
    /// Response header names: the review header is read by both CheckReviewVersion and
    /// setReviewVersion, the two minimum-version headers only by setForceUpdateVersion.
    /// </summary>
    private const string HeaderReviewVersion = "x-review-app-version";
    private const string HeaderAppVersionIos = "x-ios-min-app-version";
    private const string HeaderAppVersionAndroid = "x-android-min-app-version";
    #endregion constant

    //---------------------------------------------------------------------------------------------------
    #region member variable
    private UITextList uiTextList_;

    /// <summary>
    /// Set by updateCheck when server update times are ahead of local ones and cleared only in the
    /// download completion callback, so while it stays true every later updateCheck starts a
    /// download even when the times match.
    /// </summary>
    private bool isAssetDownload_ = false;

    /// <summary>
    /// Holds at most one request to re-send; it is assigned only when null, so the first saved
    /// failure is kept, and it is cleared by a later success with the exact same url or by
    /// ResetHttpClientDataForRetry.
    /// </summary>
    public ValdezoHttpClientDataForRetry SavedValdezoHttpClientDataForRetry = null;

    // updateCheckを行わないurlのリスト
    private readonly List<string> noUpdateCheckUrlList_ = new List<string>(){
        "manage/getplayertoken",
        "manage/regist",
        "player/getlp",
        "event/getopenevent",
        "stage/entry",
        "stage/continue",
        "stage/close",
        "invite/",
        "shop/",
        "gacha/",
        "notice/",
        "purchase/",
        "campaign/",
        "migration/",
        "tutorial/",
        "manage/title",
    };

    // 強制でタイトル画面へ戻るリクエストurlリスト
    private List<string> forceJumpToTitleList_ = new List<string>(){
        // 抽選
        "gacha/lot",
        // カードのガシャ数
        "shop/buycardlimit",
        // コスチュームのガシャ数
        "shop/buycostumelimit",
    };

    #endregion member variable

    /// <summary>
    /// Empty constructor; setup happens in OnInitialize.
    /// </summary>
    public NetworkManager()
    { }

    /// <summary>
    /// The array order is the index order of StatusServer.D in setDataUpdateTime, and updateCheck
    /// compares D element by element and expects exactly these 4 entries.
    /// </summary>
    static readonly string[] HeaderDataUpdateTime = {
        "x-master-last-updated-at",
        "x-music-last-updated-at",
        "x-assets-last-updated-at",
        "x-story-last-updated-at"
    };

    //---------------------------------------------------------------------------------------------------
    #region public
    //-------------------------------------------------------
    #region override
    // Use this for initialization
    public override void OnInitialize()
    {
        // Keeps this object, with its saved retry request and download flag, alive across scene
        // loads.
        DontDestroyOnLoad(this);
    }
    #endregion override

    //-------------------------------------------------------
    public IEnumerator ApiRequest(string url, byte[] requestParameter, ValdezoHttpClientData.ValdezoHttpSuccessDelegate success, bool isSpinnerEnable = true)
    {
        // Only activation is optional; the success path still deactivates the spinner
        // unconditionally, so a spinner shown by someone else can be hidden by this request.
        if (isSpinnerEnable == true)
        {
            activeSpinner();
        }
        GameObject firstDownload = GameObject.FindGameObjectWithTag("FirstDownload");
        if (firstDownload != null)
        {
            this.uiTextList_ = firstDownload.GetComponentInChildren<UITextList>();
        }
        DataManager.PlayerData.Ngword = false;

        // Stays empty when requestParameter is null in either format, and the session hash is then
        // computed over the common header alone.
        string base64EncryptData = string.Empty;
        // With CryptRijndael the bytes are encrypted into base64 text; in any other format they
        // are only converted to a string with ConvertByteToStringEncode.
        if (DataManager.PlayerData.DataFormat == DataFormat.CryptRijndael)
        {
            if (requestParameter != null)
            {
                // byte配列になったものを暗号化する
                base64EncryptData = CryptUtility.Encrypt(requestParameter, "CHANGE_ME_KEY_16");
            }

        }
        else
        {
            /// byte配列をStringにしてしまう。
            if (requestParameter != null)
            {
                base64EncryptData = ConvertUtility.ConvertByteToStringEncode(requestParameter);
            }
        }

        // Hash input is body text followed by requestCommonHeader(), which is Hash then ClientId;
        // for body "abc", Hash "h" and ClientId "c" it hashes "abchc".
        string requestHash = CryptUtility.GetSha1Hash(base64EncryptData + requestCommonHeader());
        // Read now but incremented only in the success callback, so the same id goes out on every
        // attempt until a response is decoded.
        string responseId = DataManager.UserPreference.ResponseId.ToString();

        ValdezoHttpRequest httpRequest = new ValdezoHttpRequest();
        httpRequest.SetUrl(url);
        httpRequest.SetHeader("Content-Type", "text/plain");
        httpRequest.SetHeader("HTTP_REQ_SESSION", requestHash);
        httpRequest.SetHeader("HTTP_REQ_UNIQUE", DataManager.PlayerToken);
        httpRequest.SetHeader("HTTP_REQ_USERTOKEN", DataManager.PlayerData.UserToken);
        httpRequest.SetHeader("HTTP_API_VERSION", "23.0");
        httpRequest.SetHeader("HTTP_REQ_ID", responseId);
        /** @note クライアントバージョン */
        httpRequest.SetHeader("HTTP_CLIENT_VERSION", Valdezo.Utility.DeviceUtility.AppVersion);

        httpRequest.SetContentString(base64EncryptData);
        httpRequest.SetMethodPost();

        // Progress is drawn only while the spinner is active, so a request started with
        // isSpinnerEnable false shows no progress unless another spinner is up.
        ValdezoHttpClientData.ValdezoHttpProgressDelegate progressDelegate = (response) => { if(CommonUIManager.Instance_.Spinner_.IsActive()){ CommonUIManager.Instance_.Spinner_.Progression(response.GetProgress(), 0, 0); }};

        ValdezoHttpClientData.ValdezoHttpSuccessDelegate succDelegate = (httpData) =>
        {
            Dbg.Info("ApiRequest Success (url:" + httpData.Request.GetUrl() + ")", null);
            // 初回API(check,getPlayerToken,title)以外でリクエストIDを更新する
            if ((url.Contains("/manage/check") == false) && (url.Contains("/manage/title") == false) && (url.Contains("/manage/getplayertoken") == false))
            {
                // Incremented for every url except check, title and getplayertoken, and saved at
                // once so it survives a restart; if 41 was sent, 42 is stored and sent next. This
                // happens before the body is decoded, so even a broken response advances it.
                DataManager.UserPreference.ResponseId += 1;
                UserPreferenceUtility.Save(DataManager.UserPreference);
            }

            // An empty avatar table means master data is not loaded yet; if parsing fails the
            // stored master is deleted and a dialog with no retry delegate is shown, and the
            // caller's success never runs.
            if (DataManager.MasterData.MasterAvatar.Count == 0)
            {
                if (!MasterDataUtility.ParseAllMasterData())
                {
                    Dbg.Info("After Api Succeeded, found broken master", null);
                    UserPreferenceUtility.MasterDelete();
                    NetworkException.Valdezo_Specific_Error valdezo_specific_error = new NetworkException.Valdezo_Specific_Error();
                    valdezo_specific_error.CapacityOver = false;
                    valdezo_specific_error.IsUserBlocked = false;
                    valdezo_specific_error.IsMasterBroken = true;
                    NetworkException.Dialog(valdezo_specific_error, null, false);

                    return;
                }
            }

            var response = httpData.Response;
            var headers = response.GetHeaders();
            Dictionary<object, object> data = null;
            // Only an exact "application/json" value takes the JSON path; any other content type
            // is treated as encrypted MessagePack.
            if (response.GetHeaders()["Content-Type"] == "application/json")
            {
                data = RFMiniJSON.Json.Deserialize(response.ContentToString()) as Dictionary<object, object>;
            }
            else
            {
                try
                {
                    // Decrypted bytes are unpacked into a dictionary whose keys are byte arrays,
                    // which is why setReviewVersion and isMaintenanceFromResponse decode each key
                    // to a string before comparing.
                    var decryptedData = CryptUtility.Decrypt(response.ContentToString()); // 第二引数不要
                    MsgPack.BoxingPacker packer = new MsgPack.BoxingPacker();
                    data = packer.Unpack(decryptedData) as Dictionary<object, object>;
                }
                catch (Exception ex)
                {
                    Dbg.Error("Api Succeeded. But response data is broken. ExceptionName: " + ex.ToString(), null);

                    // Saves this request only when nothing is saved yet; the dialog's retry goes
                    // through apiRetryDelegate to RetrySavedApiRequest, and with
                    // NeedUpdatingResponseId false it re-sends the same HTTP_REQ_ID.
                    if (this.SavedValdezoHttpClientDataForRetry == null)
                    {
                        Singleton<NetworkManager>.Instance.SavedValdezoHttpClientDataForRetry = new ValdezoHttpClientDataForRetry(httpData, false);
                    }

                    NetworkException.Valdezo_Specific_Error valdezo_specific_error = new NetworkException.Valdezo_Specific_Error();
                    valdezo_specific_error.CapacityOver = false;
                    valdezo_specific_error.IsResponseDataBroken = true;
                    NetworkException.Dialog(valdezo_specific_error, this.apiRetryDelegate(), false);
                    return;
                }
            }

            // 審査中バージョン取得
            if (url.Contains("/manage/title"))
            {
                // Only the title response can set DataManager.IsReview, and CheckReviewVersion
                // never sets it back to false.
                CheckReviewVersion(headers);
            }

            // レビュー中バージョンとアプリのバージョンの情報を取得
            this.setReviewVersion(headers, data);

            // 審査中バージョンアップデートダイアログ
            if(Valdezo.Utility.DeviceUtility.IsNextUpdateApp())
            {
                // When IsNextUpdateApp is true the caller's delegate runs right away, skipping
                // force-update, maintenance and update-time handling, spinner deactivation,
                // clearing of the saved retry request and updateCheck.
                if(success != null)
                {
                    success.Invoke(httpData);
                }
                return;
            }

            // 強制バージョンアップデート情報取得
            setForceUpdateVersion(headers);

            // バージョンアップデートダイアログ
            if (Valdezo.Utility.DeviceUtility.IsUpdateApp())
            {
                // Shows the update dialog and returns without calling the caller's success
                // delegate or hiding the spinner.
                NetworkException.AppUpdateDialog();
                return;
            }

            // メンテナンスレスポンスからメンテナンスに入るかどうかチェック
            if (isMaintenanceFromResponse(data))
            {
                // isMaintenanceFromResponse has already updated the status and shown the
                // maintenance dialog; the request is saved here so it can be re-sent after
                // maintenance, and the caller's delegate is not called.
                Dbg.Info("In Maintenance", null);
                if (this.SavedValdezoHttpClientDataForRetry == null)
                {
                    Singleton<NetworkManager>.Instance.SavedValdezoHttpClientDataForRetry = new ValdezoHttpClientDataForRetry(httpData, false);
                }
                return;
            }

            // データ更新時刻の反映
            if (NoUpdateCheck(url) == false && setDataUpdateTime(headers) == false)
            {
                // Urls matched by NoUpdateCheck skip the header parse; all others need all four
                // update-time headers as integers, otherwise a dialog with no retry delegate is
                // shown and DataManager.StatusServer keeps its old values.
                Dbg.Error("Invalid ResponseHeaders", null);
                CommonUIManager.Instance_.Spinner_.Deactive();
                NetworkException.Dialog(null, null, false);
                return;
            }

            deactiveSpinner();


            // Retryのために退避していたデータを消す
            if (this.SavedValdezoHttpClientDataForRetry != null
                && this.SavedValdezoHttpClientDataForRetry.Request != null
                && this.SavedValdezoHttpClientDataForRetry.Request.GetUrl() == url)
            {
                // Clears the saved request only when its url equals this one exactly, so success
                // of a different API leaves an earlier failure saved.
                this.SavedValdezoHttpClientDataForRetry = null;
            }

            // パッチ/アセットのチェック
            if (url.Contains("/manage/check") == false && NoUpdateCheck(url) == false && DataManager.UserPreference.TutorialClearFlag == true)
            {
                // updateCheck runs only after the tutorial is cleared, for urls that are neither
                // check nor in the no-update list, and it calls success itself once any download
                // finishes.
                this.updateCheck(success, httpData);
            }
            else
            {
                // 処理終了したのでコールバックする
                if (success != null)
                {
                    success.Invoke(httpData);
                }
            }

        };

        // Logs url, status code and error code, then picks between the force-title popup and the
        // normal error dialog.
        ValdezoHttpClientData.ValdezoHttpErrorDelegate errorDelegate = (httpData) =>
        {
            var builder = new StringBuilder();
            builder.Append("ApiRequest Error (url:");
            builder.Append(httpData.Request.GetUrl());
            builder.Append(", ");
            if (httpData.Response == null)
            {
                builder.Append("response:null)");
            }
            else
            {
                builder.Append("statusCode:");
                builder.Append(httpData.Response.GetStatusCode().ToString());
                builder.Append(", ");
                if (httpData.Response.HttpError == null)
                {
                    builder.Append("error:null)");
                }
                else
                {
                    builder.Append("errorCode:");
                    builder.Append(httpData.Response.HttpError.GetErrorCode());
                    builder.Append(")");
                }
            }
            Dbg.Error(builder.ToString(), null);
            var response = httpData.Response;

            // For gacha and purchase-limit urls no retry is offered: the popup shows the HttpError
            // code, or the status code when HttpError is null, and its single button jumps to the
            // pre-title scene.
            if (this.isForceTitleCheck(url) == true)
            {
                deactiveSpinner();

                long errorCode;

                if (response.HttpError != null)
                {
                    errorCode = response.HttpError.GetErrorCode();
                }
                else
                {
                    errorCode = response.GetStatusCode();
                }

                PopUpDefinition.PopUp popUp = CommonUIManager.Instance_.PopUp_;
                popUp.Activate(PopUpDefinition.PopUp.Size.Normal, Localization.Get("Error_ForceTitle_Title"), string.Format(Localization.Get("Error_ForceTitle_Body"), errorCode.ToString()),
                               new List<PopUpDefinition.ButtonData>()
                {
                    new PopUpDefinition.ButtonData(
                        PopUpDefinition.ButtonData.Type.Pink,
                        Localization.Get("Error_Reboot"),
                        Singleton<ValdezoSceneManager>.Instance.JumpToPreTitleDelegate()),
                },
                false, false);

                return;
            }


            // Both dialogs get retryDelegate, so their retry button calls Retry, which restarts
            // the client queue when it still holds entries.
            if (response.HttpError == null)
            {
                NetworkException.Dialog(response.GetStatusCode().ToString(), this.retryDelegate(), false);
            }
            else
            {
                NetworkException.Dialog(response.HttpError, this.retryDelegate(), false);
            }
        };

        Dbg.Info("ApiRequest Add ConnectionQueue (url:" + url + ")", null);
        // Queued before the reachability check, so when offline the request is already in the
        // queue and Retry finds it there once the network is back.
        Singleton<ValdezoHttpClientManager>.Instance.AddHttpDataQueue(httpRequest, progressDelegate, succDelegate, errorDelegate);

        if (NetworkUtility.IsNetworkReachable() == false)
        {
            ValdezoHttpClientError error = new ValdezoHttpClientError();
            NetworkException.Dialog(error, this.retryDelegate(), false);
            yield break;
        }

        Dbg.Info("ApiRequest Start (url:" + url + ")", null);
        Singleton<ValdezoHttpClientManager>.Instance.HttpStart();

        // The coroutine ends after one frame; the outcome arrives only through the delegates, so
        // yielding on this coroutine does not wait for the response.
        yield return null;
    }

    /// <summary>
    /// ヘッダからデータ更新時刻を取得して反映
    /// </summary>
    /// <param name="headers"></param>
    /// <returns></returns>
    private bool setDataUpdateTime(Dictionary<string, string> headers)
    {
        // ヘッダの時刻取得
        StatusServer tmpStatus = new StatusServer(DataManager.StatusServer);
        // D is rebuilt as 4 zeros on a copy and filled by index; the first missing or non-numeric
        // header, e.g. a music time of "abc", returns false and discards the copy.
        tmpStatus.D = new List<int>();
        for ( int i = 0 ; i < HeaderDataUpdateTime.Length ; ++i )
        {
            tmpStatus.D.Add(0);
        }
        for ( int i = 0 ; i < HeaderDataUpdateTime.Length ; ++i )
        {
            int dataUpdateTime;
            if (getIntFromHeader(headers, HeaderDataUpdateTime[i], out dataUpdateTime))
            {
                tmpStatus.D[i] = dataUpdateTime;
            }
            else
            {
                return false;
            }
        }
        // Assigns a new StatusServer built from the filled copy instead of editing the shared
        // instance in place.
        DataManager.StatusServer = new StatusServer(tmpStatus);

        return true;
    }

    /// <summary>
    /// Returns false with 0 when the header is absent or int.TryParse fails; true only for a
    /// parsable integer.
    /// </summary>
    private static bool getIntFromHeader(Dictionary<string, string> headers, string headerKey, out int returnTime) {
        // 任意のヘッダーにtargetValueが含まれているかチェック
        if (headers.ContainsKey(headerKey))
        {
            var returnString = headers[headerKey];
            return int.TryParse(returnString, out returnTime);
        }
        returnTime = 0;
        return false;
    }

    /// <summary>
    /// 審査中バージョン取得
    /// </summary>
    /// <param name="headers"></param>
    private void CheckReviewVersion(Dictionary<string, string> headers)
    {
        string reviewVersion = null;

        // 任意のヘッダーにtargetValueが含まれているかチェック
        if (headers.ContainsKey(HeaderReviewVersion))
        {
            reviewVersion = headers[HeaderReviewVersion];
        }

        // A missing or empty header leaves IsReview as it was.
        if (!string.IsNullOrEmpty(reviewVersion))
        {
            // 審査用に配信されたバージョンからアップデートする。
            if (DeviceUtility.IsNextUpdateAppBeforeGetStatus(reviewVersion))
            {
                DataManager.IsReview = true;
            }
        }
    }

    /// <summary>
    /// レビュー中バージョンとアプリのバージョンの情報を取得
    /// </summary>
    /// <param name="headers"></param>
    private void setReviewVersion(Dictionary<string, string> headers, Dictionary<object, object> data)
    {
        // ヘッダに審査中のバージョン情報を持っていた場合セットする
        var reviewVersion = "";
        // 任意のヘッダーにtargetValueが含まれているかチェック
        if (headers.ContainsKey(HeaderReviewVersion))
        {
            reviewVersion = headers[HeaderReviewVersion];
        }

        // data の中にgetStatusの情報( key: AppReviewVersion ) があった場合セットする
        if (data != null)
        {
            // A body key "AppReviewVersion" overrides the header value, and the last matching key
            // wins.
            foreach (var items in data)
            {
                var key = items.Key as byte[];

                string keyString = ConvertUtility.ConvertByteToStringEncode(key);
                if (keyString == "AppReviewVersion")
                {
                    reviewVersion = ConvertUtility.ConvertByteToStringEncode(items.Value as byte[]);
                }
            }
        }

        // 審査用に配信されたバージョンでない場合
        if(!string.IsNullOrEmpty(reviewVersion) &&
            DataManager.StatusServer.AA != reviewVersion)
        {
            // AA changes only when the new value differs and passes IsOkVersionStrings; otherwise
            // StatusServer is still replaced with an equal copy.
            StatusServer toStatus = new StatusServer(DataManager.StatusServer);
            if (DataManager.StatusServer.AA != reviewVersion && DeviceUtility.IsOkVersionStrings(reviewVersion))
            {
                toStatus.AA = reviewVersion;
            }
            DataManager.StatusServer = new StatusServer(toStatus);
        }
    }

    /// <summary>
    /// レスポンスのメンテナンス情報でメンテナンスに入るかどうかのチェック
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    private bool isMaintenanceFromResponse(Dictionary<object, object> data)
    {
        if (data != null)
        {
            foreach (var items in data)
            {
                var key = items.Key as byte[];
                var keyString = ConvertUtility.ConvertByteToStringEncode(key);
                // The maintenance key is ignored while IsNextUpdateApp is true, so that build
                // skips the maintenance dialog.
                if (keyString == "Maintenance" &&
                        !DeviceUtility.IsNextUpdateApp())
                { // 審査中バージョンはメンテナンスに入らない。入ると詰む
                    var toStatus = new StatusServer(DataManager.StatusServer);
                    // S is set to 1, T gets the title, and B joins the messages with newlines;
                    // messages ["A","B"] give "A\nB". The maintenance dialog is then shown and
                    // true is returned.
                    toStatus.S = 1;

                    foreach (var item in items.Value as Dictionary<object, object>)
                    {
                        var itemKey = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
                        if (itemKey == "title")
                        {
                            toStatus.T = ConvertUtility.ConvertByteToStringEncode(item.Value as byte[]);
                        }
                        else if (itemKey == "messages")
                        {
                            StringBuilder builder = new StringBuilder();
                            foreach (var item2 in (item.Value as object[]))
                            {
                                if (builder.Length != 0)
                                {
                                    builder.Append("\n");
                                }
                                builder.Append(
                                    ConvertUtility.ConvertByteToStringEncode(item2 as byte[])
                                );
                            }
                            toStatus.B = builder.ToString();
                        }
                    }
                    DataManager.StatusServer = new StatusServer(toStatus);
                    NetworkException.MaintenanceDialog();
                    return true;
                }
            }
        }

        // Reached when the body has no active maintenance entry: a status still at S == 1 is reset
        // to 0 with T and B emptied, so the end of maintenance is picked up by the next response.
        if (DataManager.StatusServer.S == 1)
        {
            // メンテ解除された場合
            var toStatus = new StatusServer(DataManager.StatusServer);
            toStatus.S = 0;
            toStatus.T = string.Empty;
            toStatus.B = string.Empty;
            DataManager.StatusServer = new StatusServer(toStatus);
        }

        return false;
    }

    /// <summary>
    /// 強制バージョンアップデート情報取得
    /// </summary>
    /// <param name="headers"></param>
    private void setForceUpdateVersion(Dictionary<string, string> headers)
    {
        // ヘッダに強制アップデート情報持っていた場合セットする。

        string iosAppVersion = null;
        // 任意のヘッダーにtargetValueが含まれているかチェック
        if (headers.ContainsKey(HeaderAppVersionIos))
        {
            iosAppVersion = headers[HeaderAppVersionIos];
        }
        string androidAppVersion = null;
        // 任意のヘッダーにtargetValueが含まれているかチェック
        if (headers.ContainsKey(HeaderAppVersionAndroid))
        {
            androidAppVersion = headers[HeaderAppVersionAndroid];
        }
        // Since && binds tighter than ||, this reads as "iOS header present and different, or
        // Android header present and different"; each field is then updated separately when it
        // differs and passes IsOkVersionStrings.
        if (!string.IsNullOrEmpty(iosAppVersion) && DataManager.StatusServer.VI != iosAppVersion
            || !string.IsNullOrEmpty(androidAppVersion) && DataManager.StatusServer.VA != androidAppVersion)
        {
            StatusServer toStatus = new StatusServer(DataManager.StatusServer);
            if (DataManager.StatusServer.VI != iosAppVersion && DeviceUtility.IsOkVersionStrings(iosAppVersion))
            {
                toStatus.VI = iosAppVersion;
            }
            if (DataManager.StatusServer.VA != androidAppVersion && DeviceUtility.IsOkVersionStrings(androidAppVersion))
            {
                toStatus.VA = androidAppVersion;
            }
            DataManager.StatusServer = new StatusServer(toStatus);
        }
    }

    /// <summary>
    /// Wraps localApiRetry for dialog buttons; the bool from RetrySavedApiRequest is discarded on
    /// this path.
    /// </summary>
    public EventDelegate apiRetryDelegate()
    {
        return new EventDelegate(this.localApiRetry);
    }

    private void localApiRetry()
    {
        this.RetrySavedApiRequest();
    }

    /// <summary>
    ///   Retry()時のエラーなどによって一度退避していたAPIリクエストを再試行する
    /// </summary>
    ///
    /// <returns>
    /// 一度退避していたAPIリクエストがあったかどうか。
    /// true であればあったことを、false であればなかったことを示す。
    /// </returns>
    public bool RetrySavedApiRequest()
    {
        if (this.SavedValdezoHttpClientDataForRetry == null)
        {
            // Nothing saved means nothing is sent, and false is returned.
            return false;
        }

        // Tokens are rewritten with the current DataManager values, since the saved request still
        // carries the ones from its first send.
        this.SavedValdezoHttpClientDataForRetry.Request.SetHeader("HTTP_REQ_UNIQUE", DataManager.PlayerToken);
        this.SavedValdezoHttpClientDataForRetry.Request.SetHeader("HTTP_REQ_USERTOKEN", DataManager.PlayerData.UserToken);

        if (this.SavedValdezoHttpClientDataForRetry.NeedUpdatingResponseId == true)
        {
            // Unlike the success path, this increment is not written out with
            // UserPreferenceUtility.Save.
            DataManager.UserPreference.ResponseId += 1;
            this.SavedValdezoHttpClientDataForRetry.Request.SetHeader("HTTP_REQ_ID", DataManager.UserPreference.ResponseId.ToString());
        }

        // Queued before the reachability check, so when offline the copy stays queued for Retry;
        // the saved entry itself is not cleared here.
        Singleton<ValdezoHttpClientManager>.Instance.AddHttpDataQueue(this.SavedValdezoHttpClientDataForRetry);

        if (NetworkUtility.IsNetworkReachable() == false)
        {
            ValdezoHttpClientError error = new ValdezoHttpClientError();
            NetworkException.Dialog(error, this.retryDelegate(), false);

            return false;
        }

        Singleton<ValdezoHttpClientManager>.Instance.HttpStart();

        return true;
    }

    //-------------------------------------------------------
    public void ResetHttpClientDataForRetry()
    {
        this.SavedValdezoHttpClientDataForRetry = null;
    }

    //-------------------------------------------------------
    public bool NoUpdateCheck(string url)
    {
        foreach(var u in noUpdateCheckUrlList_) {
            if(url.Contains(u)) {
                return true;
            }
        }
        return(false);
    }

    //-------------------------------------------------------
    /// <summary>
    /// 強制タイトル画面遷移のAPIチェック
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    private bool isForceTitleCheck(string url)
    {
        // Substring match against forceJumpToTitleList_, so any url containing "gacha/lot" gets
        // the force-title popup on error.
        foreach (var u in forceJumpToTitleList_)
        {
            if (url.Contains(u))
            {
                return true;
            }
        }
        return (false);
    }

    //-------------------------------------------------------
    public void Banner(string url, Action<byte[]> bannerSuccessCallback)
    {
        // Cache files live under "bnr" in the persistent data path and are named only by the file
        // name part of url, so "a/top.png" and "b/top.png" use the same file.
        string persistDirPath           = FileUtility.GetPersistentDataPath() + "/bnr";

        if( FileUtility.IsFileExists(persistDirPath) == false ){
            FileUtility.CreateDirectory(persistDirPath);
        }
        var filePath                    = persistDirPath + "/" + Path.GetFileName(url);
        // A cached file makes the callback run synchronously with its bytes; otherwise the
        // download coroutine uses DataManager.UserPreference.Webview prefixed to url.
        if (FileUtility.IsFileExists(filePath))
        {
            // ローカルに保存済みの場合はローカルから取得
            bannerSuccessCallback(FileUtility.ReadAllBytes(filePath));
        }
        else
        {
            StartCoroutine(bannerRequest(DataManager.UserPreference.Webview + url, bannerSuccessCallback));
        }
    }
    #endregion public

    //---------------------------------------------------------------------------------------------------
    #region private
    //-------------------------------------------------------
    private IEnumerator bannerRequest(string url, Action<byte[]> bannerSuccessCallback)
    {
        // Only an extension containing ".png" gives image/png; "x.PNG" or "x.gif" are sent as
        // image/jpeg.
        var extension                     = Path.GetExtension(url);
        var contentType                   = "image/jpeg";
        if(extension.Contains(".png")){
            contentType                   = "image/png";
        }

        ValdezoHttpRequest request           = new ValdezoHttpRequest();
        request.SetUrl(url);
        request.SetHeader("Content-Type", contentType);
        request.SetNoRetryRequest(true);
        request.SetMethodGet();

        ValdezoHttpClientData.ValdezoHttpProgressDelegate progressDelegate = (response) => { if(CommonUIManager.Instance_.Spinner_.IsActive()){ CommonUIManager.Instance_.Spinner_.Progression(response.GetProgress(), 0, 0); }};

        ValdezoHttpClientData.ValdezoHttpSuccessDelegate successDelegate = (httpData) =>
        {
            // The directory is checked again because the success callback can run long after
            // Banner created it.
            string persistDirPath         = FileUtility.GetPersistentDataPath() + "/bnr";

            if( FileUtility.IsFileExists(persistDirPath) == false ){
                FileUtility.CreateDirectory(persistDirPath);
            }

            var imgBytes                  = httpData.Response.ContentToBytes();
            var filePath                  = persistDirPath + "/" + Path.GetFileName(url);
            // The downloaded bytes are written before the callback, so later Banner calls for this
            // file name read from disk.
            FileUtility.WriteAllBytes(filePath, imgBytes, true);

            // 取得してきた画像をActionに渡す
            bannerSuccessCallback(imgBytes);
        };

        // Failure passes an empty array and writes no file, so the callback must handle length 0
        // and the next Banner call downloads again.
        ValdezoHttpClientData.ValdezoHttpErrorDelegate errorDelegate = (httpData) =>
        {
            // 取得失敗したら空のデータをActionに渡す
            bannerSuccessCallback(new byte[] { });
        };

        Singleton<ValdezoHttpClientManager>.Instance.AddHttpDataQueue(request, progressDelegate, successDelegate, errorDelegate);

        if (NetworkUtility.IsNetworkReachable() == false)
        {
            ValdezoHttpClientError error     = new ValdezoHttpClientError();
            NetworkException.Dialog(error,this.retryDelegate(), false);
            yield break;
        }

        Singleton<ValdezoHttpClientManager>.Instance.HttpStart();

        yield return null;
    }

    // プログレスとリトライ抜きでの成功・失敗が返ってくる
    /// <summary>
    /// パッチ/アセットのチェック
    /// </summary>
    /// <param name="success"></param>
    /// <param name="httpData"></param>
    private void updateCheck(ValdezoHttpClientData.ValdezoHttpSuccessDelegate success, ValdezoHttpClientData httpData)
    {

        // A local D whose count is not 4 forces a download; otherwise any index where the server
        // time is larger does, e.g. server [10,5,7,3] against local [10,5,6,3] at index 2. A null
        // local D leaves the flag as it was.
        if (DataManager.UserPreference.TutorialClearFlag &&
            DataManager.UserPreference.CurrentStatus.D != null)
        {
            if (DataManager.UserPreference.CurrentStatus.D.Count != 4)
            {
                this.isAssetDownload_ = true;
            }
            else if (DataManager.StatusServer.D.Count == 4)
            {
                for (var i = 0;i < DataManager.StatusServer.D.Count;++i)
                {
                    if (DataManager.StatusServer.D[i] > DataManager.UserPreference.CurrentStatus.D[i])
                    {
                        /// 検証用ソースorマスタ
                        this.isAssetDownload_ = true;
                        break;
                    }
                }
            }
        }
        if (isAssetDownload_)
        {
            // アセットのアップデートが必要な時だけアセットダウンロードとパッチを実行する(それ以外はすぐ返す)
            Singleton<AssetDownloadManager>.Instance.Download(() =>
            {
                // The download callback clears the flag and marks the tutorial download complete
                // before calling the caller's delegate with the original response.
                this.isAssetDownload_ = false;
                DataManager.UserPreference.TutorialDownloadCompletedFlag = true;
                // 処理終了したのでコールバックする
                if (success != null)
                {
                    success(httpData);
                }
            }, DownloadShow.Full, DownloadType.All, false, null, new string[] { "1" });
        }
        else
        {
            // No download needed, so the caller's delegate runs right away with the same response
            // data.
            if (success != null)
            {
                // 処理終了したのでコールバックする
                success(httpData);
            }
        }
    }


    private string requestCommonHeader()
    {
        // Values in memory are used first; if either is empty they are reloaded from saved
        // preferences and copied back into memory.
        string clientIdString = DataManager.UserPreference.ClientId;
        string hashString = DataManager.UserPreference.Hash;

        if (string.IsNullOrEmpty(clientIdString) || string.IsNullOrEmpty(hashString))
        {
            // レスポンス後にClientIdとHashだけは更新しているので
            UserPreference up = UserPreferenceUtility.Load();

            if (string.IsNullOrEmpty(up.ClientId) || string.IsNullOrEmpty(up.Hash))
            {
                // Returning empty makes the session hash cover only the body.
                return string.Empty;
            }

            DataManager.UserPreference.ClientId = up.ClientId;
            DataManager.UserPreference.Hash = up.Hash;
            clientIdString = up.ClientId;
            hashString = up.Hash;
        }

        // Hash comes before ClientId, matching the concatenation order in ApiRequest's session
        // hash.
        return hashString + clientIdString;
    }

    /// <summary>
    /// スピナー表示（もしすでに出てたら何もしない）
    /// </summary>
    private void activeSpinner()
    {
        CommonUIManager.Instance_.Spinner_.Active();
    }

    private void deactiveSpinner()
    {
        // Hides the spinner directly, without checking whether this manager showed it.
        CommonUIManager.Instance_.Spinner_.Deactive();
    }
    #endregion private

    //---------------------------------------------------------------------------------------------------

    #region リトライ
    /// 図一
    /// アプリ起動
    /// ↓
    /// Check
    /// ↓    ↓
    /// 失敗  成功
    /// ↓     ↓
    /// 中段へ 下段へ
    /// 図二
    /// アプリ起動
    /// ↓
    /// Check -> -> -> -------->↑
    /// ↓                       ↑
    /// 失敗θ<---------------θ    ↑
    /// ↓                    ↑    ↑
    /// AAUD->-> -->Retry->失敗-θ  ↑
    /// ↓                         ↑
    /// 成功-----------------------θ
    ///
    /// Check: リトライひとつあたりの寿命は短い
    /// AAUD: アプリな起動などの際に複数リトライは開始されうる
    #region OnApplicationPause
    public void OnApplicationPause(bool pauseStatus)
    {
        // With an empty InviteCode both pause and resume are ignored, so no HTTP cancel or retry
        // happens.
        if (string.IsNullOrEmpty(DataManager.UserPreference.InviteCode))
        {
            return;
        }

        if (pauseStatus)
        {
            // Pausing cancels the current transfer; Retry on resume restarts whatever the queue
            // still holds.
            Singleton<ValdezoHttpClientManager>.Instance.HttpCancel();
        }
        else
        {
            // On resume nothing is restarted when HTTP is finished during gameplay, or when a
            // pre-tutorial asset download is running; only the spinner is hidden.
            if (Singleton<ValdezoHttpClientManager>.Instance.IsHttpFinished()
                && GameManager.Instance_.CurrentScene_ == GameManager.Scenes.InGamePlay)
            {
                deactiveSpinner();
                return;
            }

            if (DataManager.UserPreference.TutorialClearFlag == false
                && Singleton<AssetDownloadManager>.Instance.IsAssetDownload())
            {
                deactiveSpinner();
                return;
            }

            // Time-based values are recalculated before the retry, so requests sent after resume
            // see the updated state.
            UpdatePlayerLp();

            this.Retry();
        }
    }

    private void UpdatePlayerLp()
    {
        // Delegates to DataManager.ResumeTimeCalc.
        Singleton<DataManager>.Instance.ResumeTimeCalc();
    }
    #endregion OnApplicationPause

    #region Retry
    public EventDelegate retryDelegate()
    {
        // Used as the retry action of error dialogs throughout this class.
        return new EventDelegate(this.Retry);
    }

    public void Retry()
    {
        // スピナーのactive/deactiveをこの中に記述しては後ろが消えてしまう
        if (Singleton<ValdezoHttpClientManager>.Instance.CountHttpDataQueue() > 0)
        {
            // ダイアログを確実に消せるように少し待つ
            activeSpinner();
            // Method.Name turns the delegate into the "retryImpl" string that MonoBehaviour.Invoke
            // looks up by name, called after OneFrameSec.
            Invoke(new Action(this.retryImpl).Method.Name, NetworkManager.OneFrameSec);
        }
        else
        {
            deactiveSpinner();
        }
    }
    private void retryImpl()
    {
        // The queue is checked again because it can empty during the delay.
        if (Singleton<ValdezoHttpClientManager>.Instance.CountHttpDataQueue() > 0)
        {
            if (NetworkUtility.IsNetworkReachable() == false)
            {
                // Still offline shows another dialog whose retry calls Retry again, repeating
                // until the network is reachable.
                deactiveSpinner();
                ValdezoHttpClientError error = new ValdezoHttpClientError();
                NetworkException.Dialog(error, this.retryDelegate(), false);
                return;
            }

            // A popup still on screen stops the restart and hides the spinner; the queue is left
            // as it is for the next Retry.
            if (CommonUIManager.Instance_.PopUp_.IsShow() == false)
            {
                activeSpinner();
                Singleton<ValdezoHttpClientManager>.Instance.HttpStart();

                // After restarting HTTP, a non-idle asset download is told to run its own pause
                // handling.
                if (AssetDownloadManager.GetDownloadStatus() != AssetDownloadStatus.Idle)
                {
                    // AAUD移行
                    Singleton<AssetDownloadManager>.Instance.ApplicationPause();
                }
            }
            else
            {
                deactiveSpinner();
            }
        }
        else
        {
            deactiveSpinner();
        }
    }
    #endregion Retry

    /// <summary>
    /// エラーやアプリ停止時にキャッシュを破棄してしまう
    /// </summary>
    public void CacheAllClear()
    {
        // In-flight work is cancelled before the queue is emptied;
        // SavedValdezoHttpClientDataForRetry is not touched, so RetrySavedApiRequest can still
        // re-send it.
        Singleton<ValdezoHttpClientManager>.Instance.HttpCancel();
        Singleton<ValdezoHttpClientManager>.Instance.AllClearHttpDataQueue();
    }
    #endregion
}
