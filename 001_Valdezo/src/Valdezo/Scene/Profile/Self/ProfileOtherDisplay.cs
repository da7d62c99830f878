/*
 * Display for another player's profile, registered as the ProfileOther entry among GameManager's
 * displays. On activation it sets the script character camera to knee-up. It then hands
 * CommonProfileDisplay the other player's code from ProfilePrepareData plus three button
 * callbacks. On deactivation it clears the textures cached under the profile key. The friend
 * request and cancel buttons open dialogs built from ResponseProfileOther, and the API results
 * returned to their callbacks switch the request and message buttons.
 */
using System.Collections;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Dialog.Friend;
using Valdezo.EventScript;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Utility;

namespace Valdezo.Scene.Profile.Self
{
    public class ProfileOtherDisplay : DisplayBase
    {
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.ProfileOther;
            }
        }

        //*****************************************
        // UI表示関連
        //*****************************************

        // 共通プロフィール表示UI
        [UnityEngine.SerializeField]
        private CommonProfileDisplay commonProfileDisplay_;

        //*****************************************
        // パブリックメソッド
        //*****************************************
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // Releases the favorite-girl icon textures that ProfileInfoBuilder cached under this
            // key.
            TextureCacher.ClearByKey(ProfileSceneManager.TextureCacherKeyStr);

            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            Singleton<ScriptCharacter>.Instance.CmrType = ScriptCharacter.CameraType.KneeUp;

            // 共通プロフィール
            commonProfileDisplay_.ActiveOtherProfileDisplay(
                                        DataManager.ProfilePrepareData.OtherPlayerCode_,
                                        SendMessageButton,
                                        FriendRequestButtonDelegate,
                                        FriendCancelButtonDelegate);

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        //*****************************************
        // ボタンデリゲート
        //*****************************************
        /// <summary>
        /// メッセージを送るボタン
        /// </summary>
        private void SendMessageButton()
        {
            // ポップアップを開く音
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

            // メッセージ送信ダイアログを開く
            DialogsManager.CreateDialog<FriendMessagePlatePopup>(
                "Prefab/Dialog/Dialogs/Friend/FriendMessagePlatePopup").OpenDialog(
                null,
                DataManager.ProfilePrepareData.OtherPlayerCode_);
        }

        /// <summary>
        /// 友達申請ボタン
        /// </summary>
        private void FriendRequestButtonDelegate()
        {
            // ポップアップを開く音
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

            // Reads the guest profile from ResponseProfileOther, so that response must already be
            // loaded when the button is pressed; the whole response is also passed to the dialog.
            DialogsManager.CreateDialog<FriendRequestPopupDialog>(
                "Prefab/Dialog/Dialogs/FriendRequestPopupDialog").OpenDialog(
                null,
                new FriendStatus(
                    DataManager.ResponseProfileOther.GuestProfile.PlayerCode,
                    DataManager.ResponseProfileOther.GuestProfile.SupportCardInfo.CardId),
                FriendRequestApiComplete, DataManager.ResponseProfileOther);
        }

        /// <summary>
        /// 友達申請APIデリゲート
        /// </summary>
        private void FriendRequestApiComplete(ResponseFriendSendapply result)
        {
            Log.Debug("申請APIデリゲート結果："+ result.Result);

            // These defaults apply to any result code not listed below: the request button is
            // shown and messaging is off.
            FriendRequestMode requestMode = FriendRequestMode.Request;
            SendMessageMode  sendMessageMode = SendMessageMode.NotSend;

            switch (result.Result)
            {
                // Failures disable requesting. Sent or already-sent requests keep request mode.
                // Waiting or accepted results switch to cancel mode and enable messaging.
                case (int)FriendApplyResult.FailureOther:
                case (int)FriendApplyResult.FailureNoPlayer:
                    requestMode = FriendRequestMode.NotRequest;
                    sendMessageMode = SendMessageMode.NotSend;
                    break;

                case (int)FriendApplyResult.SuccessSent:
                case (int)FriendApplyResult.SuccessAlreadySent:
                    requestMode = FriendRequestMode.Request;
                    sendMessageMode = SendMessageMode.NotSend;
                    break;

                case (int)FriendApplyResult.SuccessNowWaitOther:
                case (int)FriendApplyResult.SuccessAlreadyAccept:
                    requestMode = FriendRequestMode.Cancel;
                    sendMessageMode = SendMessageMode.Send;
                    break;
            }

            // ボタンを切り替える
            commonProfileDisplay_.SetFriendRequestButton(requestMode);
            commonProfileDisplay_.SetSendMessageButton(sendMessageMode);
        }

        /// <summary>
        /// 友達解除ボタン
        /// </summary>
        private void FriendCancelButtonDelegate()
        {
            // ポップアップを開く音
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

            // Builds its FriendStatus from the same guest profile fields as the request button, so
            // ResponseProfileOther must be loaded here too.
            DialogsManager.CreateDialog<FriendCancelPopupDialog>(
                "Prefab/Dialog/Dialogs/FriendCancelPopupDialog").OpenDialog(
                null,
                new FriendStatus(
                    DataManager.ResponseProfileOther.GuestProfile.PlayerCode,
                    DataManager.ResponseProfileOther.GuestProfile.SupportCardInfo.CardId),
                FriendCancelApiComplete);
        }


        /// <summary>
        /// 友達解除APIデリゲート
        /// </summary>
        private void FriendCancelApiComplete(ResponseFriendRelease result)
        {
            // Only this result code is treated as failure: it logs and leaves the buttons
            // unchanged. Any other result resets them to request mode with messaging off.
            if (result.Result == (int)FriendReleaseResult.FailureAlreadyRelease)
            {
                Log.Error("エラー : 解除できない");
                return;
            }

            // ボタンを切り替える
            commonProfileDisplay_.SetFriendRequestButton(FriendRequestMode.Request);
            commonProfileDisplay_.SetSendMessageButton(SendMessageMode.NotSend);
        }
    }
}
