/*
 * Drives a profile screen that shows either the player's own profile or another player's. Each
 * Active*ProfileDisplay call first resets the view to hidden buttons and panels. It then requests
 * the profile from the server, and in the response callback fills the ProfileInfoBuilder and sets
 * the action buttons. Button handlers are bound once in Awake and only run whatever callbacks the
 * Set*Button methods last stored, so the same buttons can serve either display. For another
 * player, the friendship flags pick the friend-request and message button modes, and a coroutine
 * waits for the avatar swap before starting the profile wait motion.
 */
using Valdezo.Avatar;
using Valdezo.CharacterInfo;
using Valdezo.Data;
using Valdezo.EventScript;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using System;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Profile
{
    public class CommonProfileDisplay : MonoBehaviour
    {
        [SerializeField]
        private ProfileInfoBuilder profileInfo_;
        /// <summary>
        /// Groups the mini avatar panel's root and labels, so SetAvaterInfoMiniDisp can hide the
        /// whole panel through parent_.
        /// </summary>
        [Serializable]
        public struct AvaterInfoMiniDispObject
        {
            public GameObject parent_;
            public UILabel friendLevelLabel_;
            public UILabel avaterNameLabel_;
            public UILabel avateRubyNameLabel_;
        }

        public ProfileInfoBuilder ProfileInfo_
        {
            get { return profileInfo_; }
        }
        /// <summary>
        /// Support card id of the last other player shown. Only the ProfileOther callback sets it;
        /// neither InitializeData nor the self display resets it.
        /// </summary>
        public int GuestCardId_ { get; private set; }

        [SerializeField]
        private ButtonObject sendMessageButton_;
        [SerializeField]
        private ButtonObject friendRequestButton_;
        [SerializeField]
        private ButtonObject friendCancelButton_;
        [SerializeField]
        private ButtonObject favoriteGirlSettingButton_;
        [SerializeField]
        private ButtonObject favoriteGirlChangeButton_;
        [SerializeField]
        private AvaterInfoMiniDispObject avaterInfoMiniDisp_;

        /// <summary>
        /// Callbacks the click handlers run. Each Set*Button call replaces them, and the Hide mode
        /// or a null player data clears some of them.
        /// </summary>
        private Action changeSendMessageButtonAction_;
        private Action changeFriendRequestButtonAction_;
        private Action changeFriendCancelButtonAction_;
        private Action changeFavoriteGirlChangeButtonAction_;

        /// <summary>
        /// Handlers are added once here. InitializeData also runs again at the start of each
        /// Active* call.
        /// </summary>
        private void Awake()
        {
            RegisterDelegateMethod();
            InitializeData();
        }
        /// <summary>
        /// メソッドのデリゲートを登録する
        /// </summary>
        private void RegisterDelegateMethod()
        {
            // EventDelegate.Add appends to existing handlers. Both favourite-girl buttons share
            // one handler, so they run the same callback.
            EventDelegate.Add(sendMessageButton_.Button_.onClick, SendMessageButtonEventDelegateMethod);
            EventDelegate.Add(friendRequestButton_.Button_.onClick, FriendRequestButtonEventDelegateMethod);
            EventDelegate.Add(friendCancelButton_.Button_.onClick, FriendCancelButtonEventDelegateMethod);
            EventDelegate.Add(favoriteGirlSettingButton_.Button_.onClick, FavoriteGirlButtonEventDelegateMethod);
            EventDelegate.Add(favoriteGirlChangeButton_.Button_.onClick, FavoriteGirlButtonEventDelegateMethod);
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        private void InitializeData()
        {
            // Puts everything in its hidden state, so nothing from an earlier display shows while
            // the request is pending.
            profileInfo_.Deactive();
            SetFriendRequestButton(FriendRequestMode.Hide);
            SetSendMessageButton(SendMessageMode.Hide);
            SetFavoriteGirlChangeButton(null);
            SetAvaterInfoMiniDisp(null);
        }

        public void ActiveSelfProfileDisplay(Action changeNameAction, Action changeIntroductionAction, Action favoriteGirlChangeAction)
        {
            //毎回初期化
            InitializeData();

            // All view updates happen in the callback after ProfileGet completes, reading
            // DataManager.PlayerData at that point.
            Singleton<ApiManager>.Instance.ProfileGet(() =>
            {
                var info = Singleton<AvatarBehaviourManager>.Instance.GetPlayerAvatarInfoStandard();
                // The card shown as the support girl and for the skills is looked up from the
                // player's LeadPlayerCardId.
                var supportCardInfo = FindData.GetPlayerCardInfo(DataManager.PlayerData.PlayerInfo.LeadPlayerCardId);

                //画面更新
                profileInfo_.Active();
                profileInfo_.SetChangeUserNameButton(changeNameAction);
                profileInfo_.SetChangeSelfIntroductionButton(changeIntroductionAction);
                profileInfo_.SetUserLevel(DataManager.PlayerData.PlayerInfo.Level);
                profileInfo_.SetUserName(DataManager.PlayerData.NickName);
                profileInfo_.SetUserId(DataManager.PlayerData.InviteCode);
                profileInfo_.SetSelfIntroduction(DataManager.PlayerData.Comment);                
                profileInfo_.SetLeadSkills(supportCardInfo);
                profileInfo_.SetShoutSkills(supportCardInfo);
                profileInfo_.SetSupportGirl(supportCardInfo);
                profileInfo_.SetClearNum(DataManager.PlayerData.ClearCountEasy, DataManager.PlayerData.ClearCountNormal,
                                                  DataManager.PlayerData.ClearCountHard, DataManager.PlayerData.ClearCountExpert);

                // On the player's own profile the message and friend buttons are hidden. The
                // favourite-girl button depends on whether a favourite avatar id is set.
                SetSendMessageButton(SendMessageMode.Hide);
                SetFriendRequestButton(FriendRequestMode.Hide);                
                SetFavoriteGirlChangeButton(DataManager.PlayerData, favoriteGirlChangeAction);
                // Without avatar info the mini panel stays hidden.
                if (info == null)
                {
                    //キャラクタデータがとれていない
                    SetAvaterInfoMiniDisp(null);
                }
                else
                {
                    SetAvaterInfoMiniDisp(info.AvatarInfo.AvatarId, info.AvatarInfo.Level);
                }
            });
        }
        public void ActiveOtherProfileDisplay(string playerCode, Action sendMessageAction, Action friendRequestAction, Action friendCancelAction)
        {
            //毎回初期化
            InitializeData();

            RequestProfileOther data = new RequestProfileOther();
            // The request takes its player code from DataManager.ProfilePrepareData.
            data.PlayerCode = DataManager.ProfilePrepareData.OtherPlayerCode_;
            Singleton<ApiManager>.Instance.ProfileOther(data, () =>
            {
                var otherData = DataManager.ResponseProfileOther.GuestProfile;
                // A missing guest profile returns here and leaves the hidden state from
                // InitializeData in place.
                if (otherData == null) { return; }

                //サポートカード設定
                GuestCardId_ = otherData.SupportCardInfo.CardId;
                var supportCardInfo = MasterDataUtility.GetCard(otherData.SupportCardInfo);

                //画面更新
                profileInfo_.Active();
                profileInfo_.SetChangeUserNameButton(null);
                profileInfo_.SetChangeSelfIntroductionButton(null);                
                profileInfo_.SetUserLevel(otherData.Level);
                profileInfo_.SetUserName(otherData.Nickname);
                profileInfo_.SetUserId(otherData.PlayerCode);
                profileInfo_.SetSelfIntroduction(otherData.Comment);                
                profileInfo_.SetSupportSkills(supportCardInfo);
                profileInfo_.SetShoutSkills(supportCardInfo);
                profileInfo_.SetSupportGirl(supportCardInfo);
                profileInfo_.SetClearNum(otherData.ClearCountEasy, otherData.ClearCountNormal,
                                                  otherData.ClearCountHard, otherData.ClearCountExpert);

                //ボタンの状態変更
                if (Utility.Utility.ConvertBool(otherData.IsFriend))
                {
                    //フレンドの場合
                    SetFriendRequestButton(FriendRequestMode.Cancel, friendRequestAction, friendCancelAction);
                    // Friends get the cancel button and an enabled message button. IsFriend is
                    // checked first, so it wins when both flags are set.
                    SetSendMessageButton(SendMessageMode.Send, sendMessageAction);
                }
                else if (Utility.Utility.ConvertBool(otherData.IsFriendApplyReady))
                {
                    //フレンド申請できる
                    SetFriendRequestButton(FriendRequestMode.Request, friendRequestAction, friendCancelAction);
                    // Not a friend but able to apply: the request button is enabled, and the
                    // message button is shown but disabled.
                    SetSendMessageButton(SendMessageMode.NotSend, sendMessageAction);                    
                }
                else
                {
                    //フレンド申請できない
                    SetFriendRequestButton(FriendRequestMode.NotRequest, friendRequestAction, friendCancelAction);
                    // Neither flag is set: the request and message buttons are both shown
                    // disabled.
                    SetSendMessageButton(SendMessageMode.NotSend, sendMessageAction);                    
                }

                SetFavoriteGirlChangeButton(null);
                // The mini panel uses the guest's avatar id and level, not the local player's
                // avatar.
                SetAvaterInfoMiniDisp(otherData.AvatarId, otherData.AvatarLevel);                

                // The wait motion starts only after ShowOtherAvatar sees the avatar change finish.
                StartCoroutine(ShowOtherAvatar(otherData, () =>
                {
                    //待機
                    CommonUIManager.Instance_.AvatarManager_.WaitModeStart(AvatarWaitMotionManager.WaitType.Profile);
                }));
            });
        }

        /// <summary>
        /// Polls once per frame until ChangeAvatar's callback sets isChangeAvatar; the do-while
        /// yields at least one frame even if the callback ran at once. The callback also sets the
        /// character's horizontal offset and the knee-up camera before the completion runs.
        /// </summary>
        private IEnumerator ShowOtherAvatar(GuestProfileInfo guestProfileInfo, Action complate = null)
        {
            bool isChangeAvatar = false;
            CommonUIManager.Instance_.AvatarManager_.ChangeAvatar(guestProfileInfo.AvatarId, guestProfileInfo.HeadCostumeId,
                                                                                guestProfileInfo.BodyCostumeId, guestProfileInfo.FootCostumeId, () =>
                                                                                {
                                                                                    isChangeAvatar = true;
                                                                                    Singleton<ScriptCharacter>.Instance.HorizontalOffset = -465;
                                                                                    Singleton<ScriptCharacter>.Instance.CmrType = ScriptCharacter.CameraType.KneeUp;
                                                                                });
            do { yield return null; } while (!isChangeAvatar);
            Utility.Utility.ExecuteAction(complate);
        }

        /// <summary>
        /// メッセージ送信ボタン設定
        /// </summary>
        public void SetSendMessageButton(SendMessageMode mode)
        {
            // Reuses the stored action, so only the mode changes.
            SetSendMessageButton(mode, changeSendMessageButtonAction_);
        }
        public void SetSendMessageButton(SendMessageMode mode, Action action)
        {
            switch (mode)
            {
                case SendMessageMode.Hide:
                    // Hide deactivates the sprite's object but leaves the button enabled, so Send
                    // later only needs to reactivate it.
                    sendMessageButton_.Sprite_.cachedGameObject.SetActive(false);
                    sendMessageButton_.Button_.isEnabled = true;
                    break;
                case SendMessageMode.NotSend:
                    sendMessageButton_.Sprite_.cachedGameObject.SetActive(true);
                    // NotSend keeps the button visible but disables clicks.
                    sendMessageButton_.Button_.isEnabled = false;
                    break;
                case SendMessageMode.Send:
                    sendMessageButton_.Sprite_.cachedGameObject.SetActive(true);
                    sendMessageButton_.Button_.isEnabled = true;
                    break;
            }

            // Stored for every mode, including Hide.
            changeSendMessageButtonAction_ = action;
        }

        /// <summary>
        /// フレンド申請ボタンの設定
        /// </summary>
        public void SetFriendRequestButton(FriendRequestMode mode)
        {
            // Passes the stored actions back in, so only the mode changes.
            SetFriendRequestButton(mode, changeFriendRequestButtonAction_, changeFriendCancelButtonAction_);
        }
        public void SetFriendRequestButton(FriendRequestMode mode, Action friendRequestAction, Action friendCancelAction)
        {
            switch (mode)
            {
                case FriendRequestMode.Hide:
                    // Hide clears only the request action and returns before the final
                    // assignments, so the stored cancel action is kept.
                    changeFriendRequestButtonAction_ = null;
                    friendRequestButton_.Sprite_.cachedGameObject.SetActive(false);
                    friendRequestButton_.Button_.isEnabled = true;
                    friendCancelButton_.Sprite_.cachedGameObject.SetActive(false);
                    return;
                case FriendRequestMode.Cancel:
                    // Cancel mode, for an existing friend, shows only the cancel button.
                    friendRequestButton_.Sprite_.cachedGameObject.SetActive(false);
                    friendRequestButton_.Button_.isEnabled = true;
                    friendCancelButton_.Sprite_.cachedGameObject.SetActive(true);
                    break;
                case FriendRequestMode.Request:
                    friendRequestButton_.Sprite_.cachedGameObject.SetActive(true);
                    friendRequestButton_.Button_.isEnabled = true;
                    friendCancelButton_.Sprite_.cachedGameObject.SetActive(false);
                    break;
                case FriendRequestMode.NotRequest:
                    friendRequestButton_.Sprite_.cachedGameObject.SetActive(true);
                    // NotRequest shows the request button but disables clicks.
                    friendRequestButton_.Button_.isEnabled = false;
                    friendCancelButton_.Sprite_.cachedGameObject.SetActive(false);
                    break;
            }

            changeFriendRequestButtonAction_ = friendRequestAction;
            changeFriendCancelButtonAction_ = friendCancelAction;
        }

        /// <summary>
        /// 推し子ボタンの設定
        /// </summary>
        public void SetFavoriteGirlChangeButton(PlayerData playerdata)
        {
            SetFavoriteGirlChangeButton(playerdata, changeFavoriteGirlChangeButtonAction_);
        }
        public void SetFavoriteGirlChangeButton(PlayerData playerdata, Action action)
        {
            if (playerdata == null)
            {
                // A null player data hides both favourite buttons and clears the action;
                // InitializeData and the other-player display pass null.
                changeFavoriteGirlChangeButtonAction_ = null;
                favoriteGirlSettingButton_.Sprite_.cachedGameObject.SetActive(false);
                favoriteGirlChangeButton_.Sprite_.cachedGameObject.SetActive(false);
                return;
            }
            // A blank favourite avatar id shows the setting button; otherwise the change button
            // shows. Both run the same handler.
            if (StringUtility.IsNullOrWhiteSpace(playerdata.PlayerInfo.FavoritePlayerAvatarId))
            {
                favoriteGirlSettingButton_.Sprite_.cachedGameObject.SetActive(true);
                favoriteGirlChangeButton_.Sprite_.cachedGameObject.SetActive(false);
            }
            else
            {
                favoriteGirlSettingButton_.Sprite_.cachedGameObject.SetActive(false);
                favoriteGirlChangeButton_.Sprite_.cachedGameObject.SetActive(true);
            }

            changeFavoriteGirlChangeButtonAction_ = action;
        }

        /// <summary>
        /// 推し子ミニ表示の設定
        /// </summary>
        public void SetAvaterInfoMiniDisp(int? avatarId, int avatarLevel = 0)
        {
            // A null id, or an id with no master avatar, hides the panel. Example: a level of 12
            // shows the localized level caption followed by "12".
            MasterAvatar avaterData = null;
            if (avatarId != null) {
                avaterData = FindData.GetMasterAvatar(avatarId.Value);
            }

            if (avaterData == null) {
                avaterInfoMiniDisp_.parent_.SetActive(false);
                return;
            }
            avaterInfoMiniDisp_.parent_.SetActive(true);

            //表示用レベルをセット
            avaterInfoMiniDisp_.avaterNameLabel_.text = avaterData.Name;
            avaterInfoMiniDisp_.friendLevelLabel_.text = Localization.Get("Caption_Lv") + avatarLevel;

            // The ruby label is grade text, a space, then club text. It is cleared when the master
            // character is missing, while the name and level labels stay set.
            var masterCharacter = FindData.GetMasterCharacter(avaterData.Character_id);
            if (masterCharacter == null) {
                avaterInfoMiniDisp_.avateRubyNameLabel_.text = string.Empty;
                return;
            }
            var charInfo = new CharacterInfoDictionary();
            avaterInfoMiniDisp_.avateRubyNameLabel_.text = charInfo.GetCharacterGrade(masterCharacter.Character_grade_id) + " " + charInfo.GetCharacterClub(masterCharacter.Character_club_id);
        }

        /// <summary>
        /// The handlers read the stored action at click time, so later Set* calls take effect
        /// without rebinding.
        /// </summary>
        private void SendMessageButtonEventDelegateMethod()
        {
            Utility.Utility.ExecuteAction(changeSendMessageButtonAction_);
        }

        private void FriendRequestButtonEventDelegateMethod()
        {
            Utility.Utility.ExecuteAction(changeFriendRequestButtonAction_);
        }

        private void FriendCancelButtonEventDelegateMethod()
        {
            Utility.Utility.ExecuteAction(changeFriendCancelButtonAction_);
        }

        private void FavoriteGirlButtonEventDelegateMethod()
        {
            // Only the favourite-girl handler plays the OK sound itself before running its
            // callback.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
            Utility.Utility.ExecuteAction(changeFavoriteGirlChangeButtonAction_);
        }
    }
}
