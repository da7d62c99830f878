/*
 * Sends each game request and turns the answer into stored state. A public method picks a path,
 * builds the body (pack for calls without tokens, token() or tokens() for calls without a request
 * of their own, MakeRequestParameter for the rest) and gives send a store function that wraps the
 * answer's Data in its Response class and assigns it to the matching DataManager slot. send runs
 * NetworkManager.ApiRequest as a coroutine on NetworkManager. decode reads the body as JSON or as
 * decrypted MsgPack, and find picks out Info and Data. Info is checked before Data is applied and
 * the callback runs. Boot has a fixed order: ConnectionOnBoot registers the device when needed,
 * then registers the player or fetches its token, and only then runs its callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TalsaRa;
using Valdezo.Data;
using Valdezo.Network;
using Valdezo.Scene;
using Valdezo.Utility;

/// <summary>
/// Every call to the game's server. Each public method names its API path (ApiServer + "/" + path),
/// the request it sends and the Response* class its answer becomes; send() makes the round trip
/// through NetworkManager.ApiRequest, keeps the answer in its DataManager slot, copies the
/// player's own state into PlayerData and then calls the caller's callback. An answer is a map of
/// "Info" (Status, Code, Time, ...) and "Data" (the Response* fields).
/// </summary>
public class ApiManager : Singleton<ApiManager>
{
    //---------------------------------------------------------------------------------------------------
    #region override
    public override void OnInitialize()
    {
        // Marks this component's GameObject to survive scene loads, so later calls reach the same
        // ApiManager instance after a scene change instead of one destroyed with the old scene.
        DontDestroyOnLoad(this);
    }
    #endregion override

    //---------------------------------------------------------------------------------------------------
    #region 起動・管理
    /// <summary>
    /// Registers the device with the platform when it has no user token yet, takes the device's
    /// platform credentials, then registers a new player (no ClientId yet) or fetches the player
    /// token of the saved one. The game clock is set from the answer.
    /// </summary>
    public void ConnectionOnBoot(Action callback)
    {
        // The platform identity lives in NativePlatformManager. An empty or null user_token means
        // the device has not been registered with the platform yet.
        NativePlatformManager platform = MonoBehaviourSingleton<NativePlatformManager>.Instance;
        if (string.IsNullOrEmpty(platform.user_token))
        {
            // connectPlayer runs only after DeviceRegister answers. On failure platformError shows
            // a dialog without retry, and the boot callback never runs.
            NativePlatformApi.DeviceRegister(dto => connectPlayer(callback), platformError);
            // Returning here keeps connectPlayer from running twice: once now without a token, and
            // again from the registration callback.
            return;
        }
        // A device that already has a user token goes straight to the player step.
        connectPlayer(callback);
    }

    /// <summary>
    /// Second boot step, reached directly or from the DeviceRegister callback.
    /// </summary>
    private void connectPlayer(Action callback)
    {
        NativePlatformManager platform = MonoBehaviourSingleton<NativePlatformManager>.Instance;
        // Copies the platform's device id and user token into PlayerData, so PlayerData holds them
        // before either request below is built.
        DataManager.PlayerData.DeviceId = platform.device_id;
        DataManager.PlayerData.UserToken = platform.user_token;

        // A ClientId saved by an earlier boot means the server already knows this player, so only
        // its token is fetched. A null or empty ClientId leads to manage/regist instead.
        if (!string.IsNullOrEmpty(DataManager.UserPreference.ClientId))
        {
            GetPlayerToken(callback);
            return;
        }
        // The store lambda is an assignment expression. It builds ResponseRegist, puts it in its
        // slot and returns the same object, which send then hands to the parser.
        send("manage/regist", MakeRequestParameter.Regist(), d => DataManager.ResponseRegist = new ResponseRegist(d), () =>
        {
            ResponseRegist regist = DataManager.ResponseRegist;
            UserPreference preference = DataManager.UserPreference;
            // The identity the server issued is copied into the saved preference: ClientId, Hash,
            // InviteCode, and the registration time converted from Unix time to a DateTime.
            preference.ClientId = regist.ClientId;
            preference.Hash = regist.Hash;
            preference.InviteCode = regist.InviteCode;
            preference.ResistDate = TimeUtility.GetUnixTimeToDateTime(regist.ResistDate);
            // PlayerData gets the same invite code that GetPlayerToken later copies from the saved
            // preference.
            DataManager.PlayerData.InviteCode = regist.InviteCode;
            // The player token is stored before the callback runs, so requests the caller builds
            // afterwards are built after it is in place.
            DataManager.PlayerToken = regist.PlayerToken;
            // DataManager.Info is read here as this answer's Info, and its Time starts the game
            // clock.
            DataManager.GameTime = DataManager.Info.Time;
            // The preference is saved before the callback. A later boot then finds ClientId and
            // takes the GetPlayerToken path instead of registering a second player.
            UserPreferenceUtility.Save(preference);
            invoke(callback);
        });
    }

    public void GetPlayerToken(Action callback)
    {
        // Boot path for a saved player. Only the player token is read from this answer.
        send("manage/getplayertoken", MakeRequestParameter.GetPlayerToken(), d => DataManager.ResponseGetPlayerToken = new ResponseGetPlayerToken(d), () =>
        {
            DataManager.PlayerToken = DataManager.ResponseGetPlayerToken.PlayerToken;
            // The invite code comes from the preference saved at registration, not from this
            // answer.
            DataManager.PlayerData.InviteCode = DataManager.UserPreference.InviteCode;
            // The clock is set the same way as after registration, so both boot paths leave
            // GameTime taken from the latest answer's Info.
            DataManager.GameTime = DataManager.Info.Time;
            invoke(callback);
        });
    }

    public void ManageTitle(Action callback)
    {
        // This request carries no token. pack encodes a RequestZero in the player's DataFormat,
        // and the answer replaces ResponseManageTitle.
        send("manage/title", pack(new RequestZero()), d => DataManager.ResponseManageTitle = new ResponseManageTitle(d), callback);
    }

    /// <summary>
    /// Asks the server only for its state; NetworkManager shows the maintenance notice when the
    /// answer carries one, and the callback runs only when there is none.
    /// </summary>
    public void MaintenanceCheck(Action callback)
    {
        // Because store is null, send skips Data entirely. The Info check in send still runs, and
        // it alone decides whether the callback is reached.
        send("manage/check", pack(new RequestZero()), null, callback);
    }

    /// <summary>
    /// Registers again under the caller's user token and takes its player token, which the
    /// following calls send; the caller takes the rest of the identity from DataManager.ResponseRegist.
    /// </summary>
    public void Reregist(RequestRegist request, Action callback)
    {
        // The answer fills the same ResponseRegist slot as manage/regist and replaces any
        // registration answer kept there.
        send("manage/reregist", MakeRequestParameter.ReRegist(request), d => DataManager.ResponseRegist = new ResponseRegist(d), () =>
        {
            // Only the token is taken here. UserPreference is neither written nor saved by this
            // method.
            DataManager.PlayerToken = DataManager.ResponseRegist.PlayerToken;
            invoke(callback);
        });
    }

    /// <summary>
    /// The OK button of NetworkException.FindCampaign calls this by name.
    /// </summary>
    public void JumpToPreTitle()
    {
        // Only forwards. All scene handling is in ValdezoSceneManager.
        Singleton<ValdezoSceneManager>.Instance.JumpToPreTitle();
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region データ引き継ぎ
    /// <summary>
    /// Uploads the saved data (uploaded), then has the platform issue the id and code of the
    /// takeover into PlayerData (issued).
    /// </summary>
    public void MigrationUpload(Action uploaded, Action issued)
    {
        // The upload runs first, and the takeover code is requested only after the server accepts
        // it. An upload that fails never reaches the platform call, because send does not call
        // back.
        JustMigrationUpload(() =>
        {
            // uploaded runs before the platform call starts, so it fires even when issuing the
            // code then fails.
            invoke(uploaded);
            NativePlatformApi.MigrationUserCreate(dto =>
            {
                // The id and code are kept only in PlayerData. Nothing here writes them to the
                // saved preference.
                DataManager.PlayerData.MigrationUserId = dto.user_id;
                DataManager.PlayerData.MigrationToken = dto.migration_token;
                // On a platform failure platformError shows a dialog, and issued is never called.
                invoke(issued);
            }, platformError);
        });
    }

    public void JustMigrationUpload(Action callback)
    {
        // Upload without the platform step. MigrationUpload wraps it with the takeover-code
        // request.
        send("migration/upload", MakeRequestParameter.MigrationUpload(), d => DataManager.ResponseMigrationUpload = new ResponseMigrationUpload(d), callback);
    }

    /// <summary>
    /// Fetches the saved data the old device uploaded and makes it this device's saved data.
    /// </summary>
    public void MigrationDownload(Action callback)
    {
        // Sent with only the player token. The answer's Data is the saved file as Base64 text.
        send("migration/download", token(), d => DataManager.ResponseMigrationDownload = new ResponseMigrationDownload(d), () =>
        {
            // An empty or null Data leaves the current saved data untouched, and the callback
            // still runs.
            if (!string.IsNullOrEmpty(DataManager.ResponseMigrationDownload.Data))
            {
                // The file path is SavePath and FileName joined by plain concatenation, so the
                // separator between them has to come from one of the two.
                string folder = UserPreferenceUtility.SavePath();
                if (!FileUtility.IsFileExists(folder))
                {
                    FileUtility.CreateDirectory(folder);
                }
                // Convert.FromBase64String throws on text that is not Base64. Nothing here catches
                // it, and in that case the callback below is not reached.
                FileUtility.WriteAllBytes(folder + UserPreferenceConst.FileName, Convert.FromBase64String(DataManager.ResponseMigrationDownload.Data));
                // Reloading replaces DataManager.UserPreference with what was just written, so
                // ClientId and the other saved fields now come from the downloaded file.
                DataManager.UserPreference = UserPreferenceUtility.Load();
            }
            invoke(callback);
        });
    }

    /// <summary>
    /// Takes over the platform account given by the takeover id and code; its user token becomes
    /// the player's.
    /// </summary>
    public void ParrotMigrationSetting(string userId, string migrationToken, Action success, Action<ErrorDto> error)
    {
        NativePlatformApi.MigrationUserSetting(userId, migrationToken, dto =>
        {
            // user_token is read inside the success callback, after the platform has finished the
            // takeover, not before the call.
            DataManager.PlayerData.UserToken = MonoBehaviourSingleton<NativePlatformManager>.Instance.user_token;
            invoke(success);
        }, e =>
        {
            // With no error callback a failed takeover is dropped silently. No platformError
            // dialog is shown here, unlike the Game Center create, apply and remove calls.
            if (error != null)
            {
                error(e);
            }
        });
    }

    /// <summary>
    /// Game Center sign-in goes through the GameKit plugin; without it the sign-in fails.
    /// </summary>
    public void GameCenterLogin(Action success, Action error)
    {
        // An existing plugin instance is reused; otherwise one is created.
        PluginGameKit plugin = PluginGameKit.instance != null ? PluginGameKit.instance : PluginGameKit.CreatePlugin();
        // Only whether a plugin object exists decides between success and error. Nothing here
        // waits for the player to actually sign in.
        invoke(plugin != null ? success : error);
    }

    public void ParrotSetGameCenterSignature(Action callback)
    {
        // Two platform steps: the signature is requested, then passed to SetGameCenterSignature
        // before the callback runs. A failed request shows the dialog and skips the callback.
        NativePlatformApi.RequestGameCenterSignature(dto =>
        {
            NativePlatformApi.SetGameCenterSignature(dto.userSignature);
            invoke(callback);
        }, platformError);
    }

    /// <summary>
    /// success: an account is linked to this Game Center player; error: the platform's code
    /// (migration.notFound, migration.userDiffer, ...); failed: no answer.
    /// </summary>
    public void ParrotGameCenterMigrationCheck(Action success, Action<string> error, Action failed)
    {
        // Any successful answer runs success; the dto is not inspected.
        NativePlatformApi.MigrationGameCenterCheck(dto => invoke(success), e =>
        {
            // Disconnected and unknown network errors count as no answer. The dialog is shown,
            // failed runs, and the caller gets no code.
            if (e is ErrorNetworkDisconnected || e is ErrorNetworkUnknown)
            {
                platformError(e);
                invoke(failed);
            }
            else if (error != null)
            {
                // Any other error is passed on as its code alone, with no dialog, so the caller
                // decides what to show. With error null it is dropped.
                error(e.code);
            }
        });
    }

    public void ParrotGameCenterMigrationCreate(bool overwrite, Action success, Action error)
    {
        // overwrite goes straight to the platform. On failure the dialog is shown first, then
        // error runs.
        NativePlatformApi.MigrationGameCenterCreate(overwrite, dto => invoke(success), e => { platformError(e); invoke(error); });
    }

    public void ParrotGameCenterMigrationApply(Action success, Action error)
    {
        NativePlatformApi.MigrationGameCenterApply(dto =>
        {
            // As in ParrotMigrationSetting, the user token is read again from the platform manager
            // once applying succeeds.
            DataManager.PlayerData.UserToken = MonoBehaviourSingleton<NativePlatformManager>.Instance.user_token;
            invoke(success);
        }, e => { platformError(e); invoke(error); });
    }

    public void ParrotGameCenterMigrationRemove(bool forceRemove, Action success, Action error)
    {
        // forceRemove goes straight to the platform. Failure shows the dialog and then calls
        // error.
        NativePlatformApi.MigrationGameCenterRemove(forceRemove, dto => invoke(success), e => { platformError(e); invoke(error); });
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region ホーム
    public void HomeLogin(Action callback)
    {
        // tokens() sends both the player token and the user token. The calls that use token() send
        // only the player token.
        send("home/login", tokens(), d => DataManager.ResponseHomeLogin = new ResponseHomeLogin(d), callback);
    }

    /// <summary>
    /// apiEnd and then bannerLoad run once the home info is kept.
    /// </summary>
    public void HomeGethomeinfo(Action apiEnd, Action bannerLoad)
    {
        // Both actions run in this order once the slot is set. Either may be null, because invoke
        // skips a null action.
        send("home/gethomeinfo", token(), d => DataManager.ResponseHomeGethomeinfo = new ResponseHomeGethomeinfo(d), () =>
        {
            invoke(apiEnd);
            invoke(bannerLoad);
        });
    }

    public void HomeSetFavoriteavatar(RequestHomeSetfavoriteavatar request, Action callback)
    {
        // Calls with fields of their own pass the caller's request object to
        // GetRequestSetPlayerToken. The answer replaces ResponseHomeSetfavoriteavatar.
        send("home/setfavoriteavatar", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseHomeSetfavoriteavatar = new ResponseHomeSetfavoriteavatar(d), callback);
    }

    public void HomeSetleadcard(RequestHomeSetleadcard request, Action callback)
    {
        send("home/setleadcard", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseHomeSetleadcard = new ResponseHomeSetleadcard(d), callback);
    }

    public void HomeWebpagestart(RequestHomeWebpagestart request, Action callback)
    {
        // Web page start and end are separate calls with separate slots, so the answer to one
        // never overwrites the other.
        send("home/webpagestart", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseHomeWebpagestart = new ResponseHomeWebpagestart(d), callback);
    }

    public void HomeWebpageend(RequestHomeWebpageend request, Action callback)
    {
        send("home/webpageend", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseHomeWebpageend = new ResponseHomeWebpageend(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region プレイヤー・プロフィール
    public void PlayerGetStatus(Action callback)
    {
        // Each call overwrites its own slot. With two calls to the same path in flight, the slot
        // ends up with the answer that arrived last.
        send("player/getstatus", token(), d => DataManager.ResponsePlayerGetstatus = new ResponsePlayerGetstatus(d), callback);
    }

    public void ProfileGet(Action callback)
    {
        send("profile/get", token(), d => DataManager.ResponseProfileGet = new ResponseProfileGet(d), callback);
    }

    public void ProfileOther(RequestProfileOther request, Action callback)
    {
        // Another player's profile is kept in ResponseProfileOther, apart from the player's own
        // ResponseProfileGet.
        send("profile/other", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseProfileOther = new ResponseProfileOther(d), callback);
    }

    public void ProfileSetname(RequestProfileSetname request, Action callback)
    {
        send("profile/setname", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseProfileSetname = new ResponseProfileSetname(d), callback);
    }

    public void ProfileSetcomment(RequestProfileSetcomment request, Action callback)
    {
        send("profile/setcomment", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseProfileSetcomment = new ResponseProfileSetcomment(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region カード
    public void CardList(Action callback)
    {
        // Sends only the player token. The whole answer replaces ResponseCardList.
        send("card/list", token(), d => DataManager.ResponseCardList = new ResponseCardList(d), callback);
    }

    public void CardProtect(RequestCardProtect request, Action callback)
    {
        send("card/protect", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseCardProtect = new ResponseCardProtect(d), callback);
    }

    public void CardUpgrade(RequestCardUpgrade request, Action callback)
    {
        send("card/upgrade", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseCardUpgrade = new ResponseCardUpgrade(d), callback);
    }

    public void CardEvolve(RequestCardEvolve request, Action callback)
    {
        send("card/evolve", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseCardEvolve = new ResponseCardEvolve(d), callback);
    }

    public void CardSell(RequestCardSell request, Action callback)
    {
        // The sale is built from the caller's request. The answer replaces ResponseCardSell and is
        // also passed to the parser.
        send("card/sell", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseCardSell = new ResponseCardSell(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region コスチューム
    public void CostumeProtect(RequestCostumeProtect request, Action callback)
    {
        send("costume/protect", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseCostumeProtect = new ResponseCostumeProtect(d), callback);
    }

    public void CostumeUpgrade(RequestCostumeUpgrade request, Action callback)
    {
        send("costume/upgrade", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseCostumeUpgrade = new ResponseCostumeUpgrade(d), callback);
    }

    public void CostumeLimitbreak(RequestCostumeLimitbreak request, Action callback)
    {
        send("costume/limitbreak", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseCostumeLimitbreak = new ResponseCostumeLimitbreak(d), callback);
    }

    public void CostumeSell(RequestCostumeSell request, Action callback)
    {
        // Costume calls mirror the card calls, but each has its own path and its own slot.
        send("costume/sell", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseCostumeSell = new ResponseCostumeSell(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region アバター
    public void GetAvatarList(Action callback)
    {
        // The avatar list sends only the player token and replaces ResponseAvatarList.
        send("avatar/list", token(), d => DataManager.ResponseAvatarList = new ResponseAvatarList(d), callback);
    }

    public void AvatarInvite(RequestAvatarInvite request, Action callback)
    {
        send("avatar/invite", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseAvatarInvite = new ResponseAvatarInvite(d), callback);
    }

    public void AvatarLevelup(RequestAvatarLevelup request, Action callback)
    {
        send("avatar/levelup", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseAvatarLevelup = new ResponseAvatarLevelup(d), callback);
    }

    public void AvatarSetcostume(RequestAvatarSetcostume request, Action callback)
    {
        send("avatar/setcostume", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseAvatarSetcostume = new ResponseAvatarSetcostume(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region ユニット
    public void DeckList(Action callback)
    {
        send("deck/list", token(), d => DataManager.ResponseDeckList = new ResponseDeckList(d), callback);
    }

    public void DeckUpdate(RequestDeckUpdate request, Action callback)
    {
        // Deck update and delete each keep their answer in their own slot, so ResponseDeckList is
        // changed only by deck/list.
        send("deck/update", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseDeckUpdate = new ResponseDeckUpdate(d), callback);
    }

    public void DeckDelete(RequestDeckDelete request, Action callback)
    {
        send("deck/delete", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseDeckDelete = new ResponseDeckDelete(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region ステージ
    public void StageDailylist(Action callback)
    {
        send("stage/dailylist", token(), d => DataManager.ResponseStageDailylist = new ResponseStageDailylist(d), callback);
    }

    public void StageGuestlist(Action callback)
    {
        send("stage/guestlist", token(), d => DataManager.ResponseStageGuestlist = new ResponseStageGuestlist(d), callback);
    }

    public void StageEntry(RequestStageEntry request, Action callback = null)
    {
        // callback is optional. invoke skips a null one, so a caller may send and later read
        // ResponseStageEntry.
        send("stage/entry", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseStageEntry = new ResponseStageEntry(d), callback);
    }

    public void StageContinue(RequestStageContinue request, Action callback = null)
    {
        // Continue and close send the user token as well as the player token; entry sends only the
        // player token.
        send("stage/continue", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponseStageContinue = new ResponseStageContinue(d), callback);
    }

    public void StageClose(RequestStageClose request, Action callback = null)
    {
        send("stage/close", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponseStageClose = new ResponseStageClose(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region プレゼント
    public void GiftAlltab(RequestGiftAlltab request, Action callback)
    {
        send("gift/alltab", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseGiftAlltab = new ResponseGiftAlltab(d), callback);
    }

    public void GiftTabpage(RequestGiftTabpage request, Action callback)
    {
        send("gift/tabpage", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseGiftTabpage = new ResponseGiftTabpage(d), callback);
    }

    public void GiftAllhistory(RequestGiftAllhistory request, Action callback)
    {
        send("gift/allhistory", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseGiftAllhistory = new ResponseGiftAllhistory(d), callback);
    }

    public void GiftGettaball(RequestGiftGetlist request, Action callback)
    {
        // The path is gift/gettaball, but the request type is RequestGiftGetlist and the answer
        // goes into the ResponseGiftGetlist slot.
        send("gift/gettaball", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponseGiftGetlist = new ResponseGiftGetlist(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region フレンド
    public void FriendTop(Action callback)
    {
        send("friend/top", token(), d => DataManager.ResponseFriendTop = new ResponseFriendTop(d), callback);
    }

    public void FriendList(Action callback)
    {
        send("friend/list", token(), d => DataManager.ResponseFriendList = new ResponseFriendList(d), callback);
    }

    public void FriendRecvapplylist(Action callback)
    {
        send("friend/recvapplylist", token(), d => DataManager.ResponseFriendRecvapplylist = new ResponseFriendRecvapplylist(d), callback);
    }

    public void FriendSendapplylist(Action callback)
    {
        send("friend/sendapplylist", token(), d => DataManager.ResponseFriendSendapplylist = new ResponseFriendSendapplylist(d), callback);
    }

    public void FriendSearchid(RequestFriendSearchid request, Action callback)
    {
        send("friend/searchid", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseFriendSearchid = new ResponseFriendSearchid(d), callback);
    }

    public void FriendSearchnickname(RequestFriendSearchnickname request, Action callback)
    {
        send("friend/searchnickname", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseFriendSearchnickname = new ResponseFriendSearchnickname(d), callback);
    }

    public void FriendSendapply(RequestFriendSendapply request, Action callback)
    {
        send("friend/sendapply", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseFriendSendapply = new ResponseFriendSendapply(d), callback);
    }

    public void FriendCancelapply(RequestFriendCancelapply request, Action callback)
    {
        send("friend/cancelapply", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseFriendCancelapply = new ResponseFriendCancelapply(d), callback);
    }

    public void FriendReplyapply(RequestFriendReplyapply request, Action callback)
    {
        send("friend/replyapply", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseFriendReplyapply = new ResponseFriendReplyapply(d), callback);
    }

    public void FriendRelease(RequestFriendRelease request, Action callback)
    {
        send("friend/release", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseFriendRelease = new ResponseFriendRelease(d), callback);
    }

    public void InviteGetstatus(Action callback)
    {
        // The invite status sends only the player token and replaces ResponseInviteGetstatus.
        send("invite/getstatus", token(), d => DataManager.ResponseInviteGetstatus = new ResponseInviteGetstatus(d), callback);
    }

    public void InviteSendcode(RequestInviteSendcode request, Action callback)
    {
        send("invite/sendcode", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseInviteSendcode = new ResponseInviteSendcode(d), callback);
    }

    public void MessageGetfriendmessage(RequestMessageGetfriendmessage request, Action callback)
    {
        send("message/getfriendmessage", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseMessageGetfriendmessage = new ResponseMessageGetfriendmessage(d), callback);
    }

    public void MessageSendfriendmessage(RequestMessageSendfriendmessage request, Action callback)
    {
        send("message/sendfriendmessage", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseMessageSendfriendmessage = new ResponseMessageSendfriendmessage(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region ガチャ・ショップ・課金
    public void GachaGetstatus(Action callback)
    {
        send("gacha/getstatus", token(), d => DataManager.ResponseGachaGetstatus = new ResponseGachaGetstatus(d), callback);
    }

    public void GachaLot(RequestGachaLot request, Action callback)
    {
        // A gacha draw sends both tokens, while gacha/getstatus sends only the player token.
        send("gacha/lot", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponseGachaLot = new ResponseGachaLot(d), callback);
    }

    public void ShopList(Action callback)
    {
        send("shop/list", token(), d => DataManager.ResponseShopList = new ResponseShopList(d), callback);
    }

    /// <summary>
    /// Registers the stones of a purchase the platform has as paid.
    /// </summary>
    public void ShopBuystoneregist(RequestShopBuystoneregist request, Action callback)
    {
        send("shop/buystoneregist", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseShopBuystoneregist = new ResponseShopBuystoneregist(d), callback);
    }

    public void ShopLpfullrecovery(RequestShopLpfullrecovery request, Action callback)
    {
        // Full recovery and the limit purchases below send the user token as well.
        send("shop/lpfullrecovery", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponseShopLpfullrecovery = new ResponseShopLpfullrecovery(d), callback);
    }

    public void ShopBuycardlimit(RequestShopBuycardlimit request, Action callback)
    {
        send("shop/buycardlimit", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponseShopBuycardlimit = new ResponseShopBuycardlimit(d), callback);
    }

    public void ShopBuycostumelimit(RequestShopBuycostumelimit request, Action callback)
    {
        send("shop/buycostumelimit", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponseShopBuycostumelimit = new ResponseShopBuycostumelimit(d), callback);
    }

    public void PurchaseGetstone(Action callback = null)
    {
        // callback defaults to null. The stone read sends both tokens, through tokens().
        send("purchase/getstone", tokens(), d => DataManager.ResponsePurchaseGetstone = new ResponsePurchaseGetstone(d), callback);
    }

    public void PurchaseGetInfo(RequestPurchaseGetinfo request, Action callback)
    {
        send("purchase/getinfo", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponsePurchaseGetinfo = new ResponsePurchaseGetinfo(d), callback);
    }

    public void PurchaseGetPurchaseMonth(Action callback)
    {
        // The monthly purchase total is also read with both tokens.
        send("purchase/getpurchasemonth", tokens(), d => DataManager.ResponsePurchaseGetPurchaseMonth = new ResponsePurchaseGetPurchaseMonth(d), callback);
    }

    public void PurchaseCheckAlert(RequestPurchaseCheckAlert request, Action callback)
    {
        send("purchase/checkalert", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponsePurchaseCheckAlert = new ResponsePurchaseCheckAlert(d), callback);
    }

    public void PurchaseSetbirthday(RequestPurchaseSetbirthday request, Action callback)
    {
        // Sends both tokens. The answer replaces ResponsePurchaseSetbirthday.
        send("purchase/setbirthday", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponsePurchaseSetbirthday = new ResponsePurchaseSetbirthday(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region ストーリー・ボイス
    public void StoryNoticestory(RequestStoryNoticestory request, Action callback)
    {
        // The story notices send both tokens, unlike the mission and notice calls below.
        send("story/noticestory", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponseStoryNoticestory = new ResponseStoryNoticestory(d), callback);
    }

    public void StoryNoticeepisode(RequestStoryNoticeepisode request, Action callback)
    {
        send("story/noticeepisode", MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken(request), d => DataManager.ResponseStoryNoticeepisode = new ResponseStoryNoticeepisode(d), callback);
    }

    public void VoiceGetcardlist(RequestVoiceGetcardlist request, Action callback)
    {
        // The voice calls use their own MakeRequestParameter builders rather than
        // GetRequestSetPlayerToken, so the tokens they carry are set by those builders.
        send("voice/getcardlist", MakeRequestParameter.VoiceGetcardlist(request), d => DataManager.ResponseVoiceGetcardlist = new ResponseVoiceGetcardlist(d), callback);
    }

    public void VoiceNoticecardlist(RequestVoiceNoticecardlist request, Action callback)
    {
        send("voice/noticecardlist", MakeRequestParameter.VoiceNoticecardlist(request), d => DataManager.ResponseVoiceNoticecardlist = new ResponseVoiceNoticecardlist(d), callback);
    }

    public void VoiceNoticeavatarlist(RequestVoiceNoticeavatarlist request, Action callback)
    {
        send("voice/noticeavatarlist", MakeRequestParameter.VoiceNoticeavatarlist(request), d => DataManager.ResponseVoiceNoticeavatarlist = new ResponseVoiceNoticeavatarlist(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region ミッション・お知らせ
    public void MissionProgressList(Action callback)
    {
        // The mission progress list sends only the player token.
        send("mission/progresslist", token(), d => DataManager.ResponseMissionProgressList = new ResponseMissionProgressList(d), callback);
    }

    public void MissionRewardList(RequestMissionRewardList request, Action callback)
    {
        send("mission/rewardlist", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseMissionRewardList = new ResponseMissionRewardList(d), callback);
    }

    public void MissionClear(RequestMissionClear request, Action callback)
    {
        send("mission/clear", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseMissionClear = new ResponseMissionClear(d), callback);
    }

    public void NoticeBeginnerpopup(Action callback)
    {
        // The beginner popup is read with only the player token.
        send("notice/beginnerpopup", token(), d => DataManager.ResponseNoticeBeginnerpopup = new ResponseNoticeBeginnerpopup(d), callback);
    }

    public void NoticeReceipt(RequestNoticeReceipt request, Action callback)
    {
        send("notice/receipt", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseNoticeReceipt = new ResponseNoticeReceipt(d), callback);
    }

    public void NoticeReviewPopup(RequestNoticeReviewPopup request, Action callback)
    {
        send("notice/reviewpopup", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseNoticeReviewPopup = new ResponseNoticeReviewPopup(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region ランキング
    public void RankingGettop(RequestRankingGettop request, Action callback)
    {
        // Ranking reads take a caller request that names what to fetch. Each kind has its own
        // slot.
        send("ranking/gettop", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseRankingGettop = new ResponseRankingGettop(d), callback);
    }

    public void RankingGetrival(RequestRankingGetrival request, Action callback)
    {
        send("ranking/getrival", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseRankingGetrival = new ResponseRankingGetrival(d), callback);
    }

    public void RankingGetpart(RequestRankingGetpart request, Action callback)
    {
        send("ranking/getpart", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseRankingGetpart = new ResponseRankingGetpart(d), callback);
    }

    public void RankingGetfriend(RequestRankingGetfriend request, Action callback)
    {
        send("ranking/getfriend", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseRankingGetfriend = new ResponseRankingGetfriend(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region イベント
    public void EventGetopenevent(Action callback)
    {
        send("event/getopenevent", token(), d => DataManager.ResponseEventGetopenevent = new ResponseEventGetopenevent(d), callback);
    }

    public void EventGeteventtop(Action callback)
    {
        send("event/geteventtop", token(), d => DataManager.ResponseEventGeteventtop = new ResponseEventGeteventtop(d), callback);
    }

    public void EventSoulGeteventtop(Action callback)
    {
        // The soul and ghost events have their own path prefixes, eventsoul/ and eventghost/, and
        // their own slots. All three top reads send only the player token.
        send("eventsoul/geteventtop", token(), d => DataManager.ResponseEventSoulGeteventtop = new ResponseEventSoulGeteventtop(d), callback);
    }

    public void EventGhostGeteventtop(Action callback)
    {
        send("eventghost/geteventtop", token(), d => DataManager.ResponseEventGhostGeteventtop = new ResponseEventGhostGeteventtop(d), callback);
    }

    public void EventGeteventmusic(RequestEventGeteventmusic request, Action callback)
    {
        send("event/geteventmusic", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGeteventmusic = new ResponseEventGeteventmusic(d), callback);
    }

    public void EventGhostGeteventmusic(RequestEventGhostGeteventmusic request, Action callback)
    {
        send("eventghost/geteventmusic", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostGeteventmusic = new ResponseEventGhostGeteventmusic(d), callback);
    }

    public void EventGhostMatching(RequestEventGhostMatching request, Action callback)
    {
        // Each ghost-event step (matching, retry, gameover, result) keeps its answer in its own
        // slot, so reading one never shows another step's answer.
        send("eventghost/matching", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostMatching = new ResponseEventGhostMatching(d), callback);
    }

    public void EventGhostRetry(RequestEventGhostRetry request, Action callback)
    {
        send("eventghost/retry", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostRetry = new ResponseEventGhostRetry(d), callback);
    }

    public void EventGhostGameover(RequestEventGhostGameover request, Action callback)
    {
        send("eventghost/gameover", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostGameover = new ResponseEventGhostGameover(d), callback);
    }

    public void EventGhostResult(RequestEventGhostResult request, Action callback)
    {
        send("eventghost/result", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostResult = new ResponseEventGhostResult(d), callback);
    }

    public void EventrankingGeteventtop(RequestEventrankingGeteventtop request, Action callback)
    {
        // Three ranking families share one shape: eventranking, eventghostranking and
        // eventsoulranking each have top, rival, part, friend and rewardrankingall.
        send("eventranking/geteventtop", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventrankingGeteventtop = new ResponseEventrankingGeteventtop(d), callback);
    }

    public void EventrankingGeteventrival(RequestEventrankingGeteventrival request, Action callback)
    {
        send("eventranking/geteventrival", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventrankingGeteventrival = new ResponseEventrankingGeteventrival(d), callback);
    }

    public void EventrankingGeteventpart(RequestEventrankingGeteventpart request, Action callback)
    {
        send("eventranking/geteventpart", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventrankingGeteventpart = new ResponseEventrankingGeteventpart(d), callback);
    }

    public void EventrankingGeteventfriend(RequestEventrankingGeteventfriend request, Action callback)
    {
        send("eventranking/geteventfriend", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventrankingGeteventfriend = new ResponseEventrankingGeteventfriend(d), callback);
    }

    public void EventrankingGetrewardrankingall(RequestEventrankingGetrewardrankingall request, Action callback)
    {
        send("eventranking/getrewardrankingall", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventrankingGetrewardrankingall = new ResponseEventrankingGetrewardrankingall(d), callback);
    }

    public void EventGhostrankingGeteventtop(RequestEventGhostrankingGeteventtop request, Action callback)
    {
        send("eventghostranking/geteventtop", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostrankingGeteventtop = new ResponseEventGhostrankingGeteventtop(d), callback);
    }

    public void EventGhostrankingGeteventrival(RequestEventGhostrankingGeteventrival request, Action callback)
    {
        send("eventghostranking/geteventrival", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostrankingGeteventrival = new ResponseEventGhostrankingGeteventrival(d), callback);
    }

    public void EventGhostrankingGeteventpart(RequestEventGhostrankingGeteventpart request, Action callback)
    {
        send("eventghostranking/geteventpart", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostrankingGeteventpart = new ResponseEventGhostrankingGeteventpart(d), callback);
    }

    public void EventGhostrankingGeteventfriend(RequestEventGhostrankingGeteventfriend request, Action callback)
    {
        send("eventghostranking/geteventfriend", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostrankingGeteventfriend = new ResponseEventGhostrankingGeteventfriend(d), callback);
    }

    public void EventGhostrankingGetrewardrankingall(RequestEventGhostrankingGetrewardrankingall request, Action callback)
    {
        send("eventghostranking/getrewardrankingall", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventGhostrankingGetrewardrankingall = new ResponseEventGhostrankingGetrewardrankingall(d), callback);
    }

    public void EventSoulrankingGeteventtop(RequestEventSoulrankingGeteventtop request, Action callback)
    {
        send("eventsoulranking/geteventtop", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventSoulrankingGeteventtop = new ResponseEventSoulrankingGeteventtop(d), callback);
    }

    public void EventSoulrankingGeteventrival(RequestEventSoulrankingGeteventrival request, Action callback)
    {
        send("eventsoulranking/geteventrival", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventSoulrankingGeteventrival = new ResponseEventSoulrankingGeteventrival(d), callback);
    }

    public void EventSoulrankingGeteventpart(RequestEventSoulrankingGeteventpart request, Action callback)
    {
        send("eventsoulranking/geteventpart", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventSoulrankingGeteventpart = new ResponseEventSoulrankingGeteventpart(d), callback);
    }

    public void EventSoulrankingGeteventfriend(RequestEventSoulrankingGeteventfriend request, Action callback)
    {
        send("eventsoulranking/geteventfriend", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventSoulrankingGeteventfriend = new ResponseEventSoulrankingGeteventfriend(d), callback);
    }

    public void EventSoulrankingGetrewardrankingall(RequestEventSoulrankingGetrewardrankingall request, Action callback)
    {
        send("eventsoulranking/getrewardrankingall", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseEventSoulrankingGetrewardrankingall = new ResponseEventSoulrankingGetrewardrankingall(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region ミュージックビデオ
    public void MusicVideoTop(RequestMusicVideoTop request, Action callback)
    {
        // Music video top, start and end each send the caller's request and keep their own answer.
        send("musicvideo/top", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseMusicVideoTop = new ResponseMusicVideoTop(d), callback);
    }

    public void MusicVideoStart(RequestMusicVideoStart request, Action callback)
    {
        send("musicvideo/start", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseMusicVideoStart = new ResponseMusicVideoStart(d), callback);
    }

    public void MusicVideoEnd(RequestMusicVideoEnd request, Action callback)
    {
        send("musicvideo/end", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseMusicVideoEnd = new ResponseMusicVideoEnd(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region チュートリアル
    public void TutorialSetstatus(RequestTutorialSetstatus request, Action callback)
    {
        // Tutorial status sends the caller's request, while gachalots and close send only the
        // player token.
        send("tutorial/setstatus", MakeRequestParameter.GetRequestSetPlayerToken(request), d => DataManager.ResponseTutorialSetstatus = new ResponseTutorialSetstatus(d), callback);
    }

    public void TutorialGachalots(Action callback)
    {
        send("tutorial/gachalots", token(), d => DataManager.ResponseTutorialGachalots = new ResponseTutorialGachalots(d), callback);
    }

    public void TutorialClose(Action callback)
    {
        send("tutorial/close", token(), d => DataManager.ResponseTutorialClose = new ResponseTutorialClose(d), callback);
    }
    #endregion

    //---------------------------------------------------------------------------------------------------
    #region private
    /// <summary>
    /// The round trip: posts request to path, and on an answer without error keeps what store
    /// makes of its Data (null: nothing to keep) and calls callback. A server error goes to
    /// NetworkException, whose retry sends the same request again.
    /// </summary>
    private void send(string path, byte[] request, Func<Dictionary<object, object>, object> store, Action callback)
    {
        // The URL is joined with a single slash, so path must not start with one. An ApiServer of
        // "A" and path "card/list" give "A/card/list", and an ApiServer ending in "/" gives a
        // double slash.
        string url = DataManager.UserPreference.ApiServer + "/" + path;
        NetworkManager network = Singleton<NetworkManager>.Instance;
        // The coroutine runs on NetworkManager, so the request keeps going however this
        // component's scene changes.
        network.StartCoroutine(network.ApiRequest(url, request, httpData =>
        {
            // decode returns null for a body it cannot read; the check below handles that case.
            Dictionary<object, object> answer = decode(httpData.Response);
            // A fresh parser is made for each answer, so nothing from an earlier answer carries
            // over through it.
            ParseResponseParameter parser = new ParseResponseParameter();
            // The retry captures the same path, request bytes, store and callback. A resend
            // therefore posts exactly the bytes built at the first call, including any tokens they
            // carried.
            EventDelegate retry = new EventDelegate(() => send(path, request, store, callback));
            if (answer == null)
            {
                // An unreadable answer opens the dialog with no error object and the retry. The
                // callback runs only if a retry later succeeds.
                NetworkException.Dialog(null, retry, false);
                return;
            }
            // A false result from CheckInfo stops here without storing Data or running the
            // callback. The retry given to it is the resend path.
            if (!parser.CheckInfo(find(answer, "Info") as Dictionary<object, object>, retry))
            {
                return;
            }
            if (store != null)
            {
                // store both fills the DataManager slot and returns the object, and Apply receives
                // that same object.
                parser.Apply(store(find(answer, "Data") as Dictionary<object, object>));
            }
            // Reached only when the answer decoded and its Info passed the check.
            invoke(callback);
        }));
    }

    /// <summary>
    /// The answer body as NetworkManager reads it: JSON when so typed, else encrypted MsgPack.
    /// </summary>
    private static Dictionary<object, object> decode(ValdezoHttpResponse response)
    {
        string contentType;
        // The header must equal "application/json" exactly. A value such as "application/json;
        // charset=utf-8" fails the test and is read as MsgPack.
        if (response.GetHeaders().TryGetValue("Content-Type", out contentType) && contentType == "application/json")
        {
            // The cast yields null when the JSON is not an object, for example an array, and send
            // then shows the retry dialog.
            return RFMiniJSON.Json.Deserialize(response.ContentToString()) as Dictionary<object, object>;
        }
        try
        {
            // The content string is decrypted first, then unpacked. The result counts only if it
            // is a map.
            return new MsgPack.BoxingPacker().Unpack(CryptUtility.Decrypt(response.ContentToString())) as Dictionary<object, object>;
        }
        catch (Exception ex)
        {
            // Any failure in decrypting or unpacking is logged and turned into null, which send
            // answers with the retry dialog.
            Dbg.Error("Api answer is broken: " + ex, null);
            return null;
        }
    }

    /// <summary>
    /// The value under key, whether the map's keys are byte strings (MsgPack) or strings (JSON).
    /// </summary>
    private static object find(Dictionary<object, object> map, string key)
    {
        // Linear scan over the map, returning the first key whose text matches.
        foreach (var pair in map)
        {
            // A key that is not a string is taken as a byte array and converted to text, so
            // MsgPack keys compare like JSON ones.
            string name = pair.Key as string ?? ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The comparison is ordinal and case-sensitive, so "info" does not match "Info".
            if (name == key)
            {
                return pair.Value;
            }
        }
        // A missing key gives null, and the caller's as-cast keeps it null.
        return null;
    }

    /// <summary>
    /// A request carrying only the player token.
    /// </summary>
    private static byte[] token()
    {
        // Used by the calls that take no request from the caller. RequestBase is the request type
        // passed to the builder.
        return MakeRequestParameter.GetRequestSetPlayerToken<RequestBase>();
    }

    /// <summary>
    /// A request carrying the player token and the user token.
    /// </summary>
    private static byte[] tokens()
    {
        // Like token(), but with RequestUserBase and the builder that also sets the user token.
        return MakeRequestParameter.GetRequestSetPlayerTokenAndUserToken<RequestUserBase>();
    }

    /// <summary>
    /// Encodes a request without tokens in the player's DataFormat.
    /// </summary>
    private static byte[] pack<T>(T request)
    {
        // Only DataFormat.Json selects JSON. Any other value falls through to MsgPack.
        if (DataManager.PlayerData.DataFormat == DataFormat.Json)
        {
            return ConvertUtility.ConvertClassToJson(request);
        }
        return ConvertUtility.ConvertClassToMsgPack(request);
    }

    private static void platformError(ErrorDto error)
    {
        // Shows the platform error with no retry delegate, so the failed platform call is not sent
        // again from the dialog.
        NetworkException.Dialog(error, null, false);
    }

    private static void invoke(Action callback)
    {
        // Null check, so every callback parameter in this class may be null.
        if (callback != null)
        {
            callback();
        }
    }
    #endregion
}
