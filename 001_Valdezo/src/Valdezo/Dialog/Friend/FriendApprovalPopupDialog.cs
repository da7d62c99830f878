/*
 * Popup for answering another player's friend request. After the base open finishes, OpenDialog
 * stores the FriendStatus and calls InitializationPopup. That method requests the player's profile
 * for the nickname and level, copies the skill text from the FriendStatus, colours the frame and
 * level by the support card's category, and loads the round girl icon. The approval button sends a
 * reply and, by result code, schedules an error popup, schedules OpenFriendApprovalPopup, or posts
 * a notification. It then closes.
 */
namespace Valdezo.Dialog.Friend
{
    using Valdezo.Common;
    using Valdezo.Debug;
    using Valdezo.Scene;
    using Valdezo.Scene.CommonUI;
    using Valdezo.Scene.Friend.ScrollView;
    using Valdezo.Utility;
    using DataManager = Valdezo.Data.DataManager;

    public class FriendApprovalPopupDialog : BaseDialog
    {
        private FriendApprovalErrorPopupDialog friendApprovalErrorPopupDialog_;

        public FriendStatus friendStatus_;

        public UISprite iconFrame_;

        [UnityEngine.SerializeField]
        public UIButton approvalButton_;

        [UnityEngine.SerializeField]
        private UILabel approvalButtonLabel_;

        [UnityEngine.SerializeField]
        private UIButton cancelButton_;

        [UnityEngine.SerializeField]
        private UILabel cancelButtonLabel_;

        [UnityEngine.SerializeField]
        private UILabel levelLabel_;

        [UnityEngine.SerializeField]
        private UILabel levelLabelBase_;

        public UITexture girlTexture_;

        public string girlTextureKey_;

        [UnityEngine.SerializeField]
        private UILabel userNameLabel_;

        [UnityEngine.SerializeField]
        private UILabel supportSkillNameLabel_;

        [UnityEngine.SerializeField]
        private UILabel supportSkillDetailLabel_;

        [UnityEngine.SerializeField]
        private UILabel centerCommentLabel_;

        [UnityEngine.SerializeField]
        private UILabel bottomCommentLabel_;

        /// <summary>
        /// Handle of the pending icon load; GetRoundTexture stops it before queueing a new one and
        /// keeps the new handle here.
        /// </summary>
        public string loadQue_ = string.Empty;

        /// <summary>
        /// ガール画像の丸アイコンキャッシュ用のコンテナ名
        /// </summary>
        private readonly string roundTextureContainerName_ = "GetRoundTexture_FriendApprovalPopup";

        /// <summary>
        /// Does nothing on awake and makes no base call.
        /// </summary>
        protected override void OnAwake()
        {
        }

        public void OpenDialog(System.Action complete, FriendStatus data)
        {
            // complete runs before SetVariableStatus, so at that moment friendStatus_ still holds
            // the earlier value, which is null on a first open.
            base.OpenDialog(() =>
            {
                if (complete != null)
                {
                    complete();
                }
                this.SetVariableStatus(data);
                // InitializationPopup reads friendStatus_, so it must come after
                // SetVariableStatus.
                this.InitializationPopup();
            }, null, false);
        }

        public void SetVariableStatus(FriendStatus data)
        {
            this.friendStatus_ = data;
        }
        public void OnApprovalButton()
        {
             MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
            RequestFriendReplyapply param = new RequestFriendReplyapply();
            param.PlayerCode = this.friendStatus_.UserCode_;
            param.IsAccept = 1;
            
            Valdezo.Debug.Log.DebugHR(this.friendStatus_.UserCode_);
            
            // Everything below runs in the response callback, after
            // DataManager.ResponseFriendReplyapply is filled.
            ApiManager.Instance.FriendReplyapply(param, () =>
            {
                // Result 4 and result 1 each schedule another popup after 0.3 seconds; any other
                // result posts an info notification. In every case the dialog closes right after,
                // and the scheduled call fires only if this component still exists when the delay
                // ends.
                if(DataManager.ResponseFriendReplyapply.Result == 4)
                { 
                    // Invoke takes the method name as a string, so renaming the target method
                    // needs this string changed too; the compiler does not check it.
                    this.Invoke("OpenFriendApprovalErrorPopup", 0.3f);
                }
                else if(DataManager.ResponseFriendReplyapply.Result == 1)
                {
                    this.Invoke("OpenFriendApprovalPopup", 0.3f);
                }
                else 
                {
                    CommonUIManager.Instance_.CommonNotification_.SendNotification(Localization.Get("Common_Notification_FriendApprove"), Valdezo.Scene.CommonUI.Notifier.NotifyIconType.Info, Valdezo.Scene.GameManager.Displays.None);
                }
                Valdezo.Debug.Log.DebugHR(Valdezo.Data.DataManager.ResponseFriendReplyapply.Result);
                this.CloseDialog();
            });
        }

        public void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);         
            this.CloseDialog();
        }

        private void InitializationPopup()
        {
            var param = new RequestProfileOther();
            param.PlayerCode = this.friendStatus_.UserCode_;

            // The profile request is asynchronous, while SetRoundTexture below runs at once, so
            // the icon load starts before the labels are filled.
            ApiManager.Instance.ProfileOther(param, () =>
            {
                //ニックネーム
                this.userNameLabel_.text = DataManager.ResponseProfileOther.GuestProfile.Nickname;
                //ガールレベル
                this.levelLabel_.text = "Lv:" + DataManager.ResponseProfileOther.GuestProfile.SupportCardInfo.Level.ToString();
                // Both level labels get the same text, and only levelLabel_ is recoloured below.
                this.levelLabelBase_.text = "Lv:" + DataManager.ResponseProfileOther.GuestProfile.SupportCardInfo.Level.ToString();
                //サポートスキル名
                this.supportSkillNameLabel_.text = this.friendStatus_.SupportSkillName_;
                //サポートスキル詳細
                this.supportSkillDetailLabel_.text = this.friendStatus_.SupportSkillDetail_;

                // Linear scan of the master cards for the support card id. The first match sets
                // the frame and level colours from its category and shows the frame; with no match
                // the frame is left untouched.
                foreach (var item in DataManager.MasterData.MasterCard)
                {
                    if (item.Card_id == friendStatus_.SupportCardId_)
                    {
                        this.iconFrame_.color = ValdezoColor.GetFaintColorByValdezoAttribute((ValdezoAttribute)item.Category);
                        this.levelLabel_.color = ValdezoColor.GetThinColorByValdezoAttribute((ValdezoAttribute)item.Category);
                        this.iconFrame_.gameObject.SetActive(true);
                        break;
                    }
                }
            });
            this.SetRoundTexture();
        }

        public void SetRoundTexture()
        {
            this.GetRoundTexture();
        }

        private void GetRoundTexture()
        {
            // Stops the load held in loadQue_ within this player's container before starting
            // another.
            TextureCacher.Instance.GetContainer(this.roundTextureContainerName_ + this.friendStatus_.UserCode_).StopLoad(this.loadQue_);
            // The key is the support card id as text, so id 1203 gives "1203".
            this.girlTextureKey_ = this.friendStatus_.SupportCardId_.ToString();
            // The container name joins the fixed prefix with the user code, so each player gets
            // its own container. The returned handle is kept for the next StopLoad.
            this.loadQue_ = TextureCacher.Instance.GetContainer(this.roundTextureContainerName_ + this.friendStatus_.UserCode_).LoadTexture(this.girlTexture_, Format.GirlsRoundIcon, this.girlTextureKey_, this.GetRoundTextureCallBack);
        }

        private void GetRoundTextureCallBack(string id)
        {
            // When the load reports back, the whole per-player container is cleared by key, and
            // the id argument is not used.
            TextureCacher.ClearByKey(this.roundTextureContainerName_ + this.friendStatus_.UserCode_);
        }
        private void OpenFriendApprovalErrorPopup()
        {
            // Created from a fixed prefab path and opened with no callback; the reference is kept
            // so CloseFriendApprovalErrorCancelPopup can close it.
            this.friendApprovalErrorPopupDialog_ = DialogsManager.CreateDialog<FriendApprovalErrorPopupDialog>("Prefab/Dialog/Dialogs/FriendApprovalErrorPopupDialog");
            this.friendApprovalErrorPopupDialog_.OpenDialog(null);
        }
        private void CloseFriendApprovalErrorCancelPopup()
        {
            this.friendApprovalErrorPopupDialog_.CloseDialog();
        }
    }
}
