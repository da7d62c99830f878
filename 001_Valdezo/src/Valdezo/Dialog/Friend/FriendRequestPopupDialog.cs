/*
 * Shows another player's profile and support card and lets the user send that player a friend
 * request. OpenDialog opens the base dialog first and fills it inside the open callback. It copies
 * the user code and card id into friendStatus_, fills the labels from a profile the caller passes
 * in or from a fresh profile request, and loads the round card icon. The request button sends the
 * apply request and closes at once; on success it shows a notice and passes the response to the
 * optional caller action. The hardware back key runs a caller-set action before closing.
 */
using Valdezo.Common;
using System;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// ポップアップ
    /// </summary>
    public class FriendRequestPopupDialog : BaseDialog
    {
        public FriendStatus friendStatus_;
        /// <summary>
        /// Set by the caller and run only from TouchBackButtonOnHard, not from the cancel button.
        /// </summary>
        public Action backButtonAction_;
        private int       nowFriendValue_;
        private int       maxFriendValue_;

        public static string popupPath_ = "Prefab/Dialog/Dialogs/FriendRequestPopupDialog";

        public UISprite       iconFrame_;
        [SerializeField]          private UILabel requestButtonLabel_;
        /// <summary>申請ボタン</summary>
        public  UIButton      requestButton_;

        [SerializeField] private  UILabel cancelButtonLabel_;
        public UIButton      cancelButton_;
        [SerializeField] private UILabel       levelLabel_;
        [SerializeField] private UILabel levelLabelBase_;

        public UITexture girlTexture_;

        public string girlTextureKey_;

        public string loadQue_ = string.Empty;
        [SerializeField] private UILabel userNameLabel_;

        [SerializeField] private UILabel supportSkillNameLabel_;

        [SerializeField] private UILabel supportSkillDetailLabel_;

        /// <summary>背景</summary>
        [SerializeField] private UISprite                backGround_;

        [SerializeField] private UILabel centerCommentLabel_;
        [SerializeField] private UILabel bottomCommentLabel_;

        [SerializeField] private UISprite requestButtonSprite_;

        [SerializeField] private UISprite   cancelButtonSprite_;
        [SerializeField] private UISprite   informationBackGround_;
        /// <summary>
        /// Assigned only by the four-argument OpenDialog. The three-argument overload leaves any
        /// earlier value in place.
        /// </summary>
        private                  Action<ResponseFriendSendapply> apiSuccessAction_;

        //画像周り
        private readonly         string roundTextureContainerName_ = "GetRoundTexture_FriendRefusalPopup";

        /// <summary>
        /// ダイアログを開く処理
        /// </summary>
        /// <param name="complete"></param>
        public void OpenDialog(Action complete, FriendStatus data, ResponseProfileOther responseProfileOther)
        {
            // Status and labels are set inside the open callback, after complete has run. This
            // means complete runs before friendStatus_ holds the new data, unlike in the cancel
            // dialog.
            base.OpenDialog(() =>
            {
                if (complete != null)
                {
                    complete();
                }
                SetVariableStatus(data);
                InitializationPopup(responseProfileOther);
            });
        }

        public void OpenDialog(Action complete, FriendStatus data,Action<ResponseFriendSendapply> apiSuccessAction, ResponseProfileOther responseProfileOther)
        {
            // Stored before delegating, because OnRequestButton reads it in the API success
            // callback.
            apiSuccessAction_ = apiSuccessAction;
            OpenDialog(complete,data,responseProfileOther);
        }

        public void SetVariableStatus(FriendStatus data)
        {
            // Keeps only the user code and support card id. The skill name and detail read later
            // come from this new FriendStatus, not from the passed data object.
            friendStatus_ = new FriendStatus(data.UserCode_, data.SupportCardId_);
        }

        /// <summary>
        /// 申請ボタン
        /// </summary>
        public void OnRequestButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            var param = new RequestFriendSendapply();
            param.PlayerCode = friendStatus_.UserCode_;
            // CloseDialog is called right after sending rather than in this callback, so the
            // dialog closes whatever the outcome. The callback still reads friendStatus_ and
            // apiSuccessAction_ from this dialog.
            Singleton<ApiManager>.Instance.FriendSendapply(param,
                () =>
                {
                    Log.DebugHR(friendStatus_.UserCode_);
                    Log.DebugHR(DataManager.ResponseFriendSendapply.Result);

                    CommonUIManager.Instance_.CommonNotification_.SendNotification("フレンド申請を行いました。",
                        Notifier.NotifyIconType.Info, GameManager.Displays.None);
                    // The response is read from DataManager.ResponseFriendSendapply, not from a
                    // callback argument. apiSuccessAction_ is null here if this instance was never
                    // opened through the four-argument overload.
                    Utility.Utility.ExecuteAction(apiSuccessAction_, DataManager.ResponseFriendSendapply, true);
                });

            CloseDialog();
        }

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        public void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }


        /// <summary>
        /// ポップアップの初期化処理
        /// </summary>
        private void InitializationPopup(ResponseProfileOther responseProfileOther)
        {
            // With no profile passed in, one is requested and the labels and icon are set in its
            // callback. Otherwise the same steps run at once on the given profile.
            if (responseProfileOther == null)
            {
                var profileReq = new RequestProfileOther();
                profileReq.PlayerCode = friendStatus_.UserCode_;
                Singleton<ApiManager>.Instance.ProfileOther(profileReq, () =>
                {
                    //ラベル変更
                    userNameLabel_.text = DataManager.ResponseProfileOther.GuestProfile.Nickname;
                    levelLabel_.text =
                        "Lv:" + DataManager.ResponseProfileOther.GuestProfile.SupportCardInfo.Level.ToString();
                    levelLabelBase_.text =
                        "Lv:" + DataManager.ResponseProfileOther.GuestProfile.SupportCardInfo.Level.ToString();
                    supportSkillNameLabel_.text = friendStatus_.SupportSkillName_;
                    supportSkillDetailLabel_.text = friendStatus_.SupportSkillDetail_;

                    //下地枠色
                    foreach (var cardData in DataManager.MasterData.MasterCard)
                    {
                        // The first matching master card sets both colours and shows the frame.
                        // With no match, they stay unchanged.
                        if (cardData.Card_id == friendStatus_.SupportCardId_)
                        {
                            iconFrame_.color =
                                ValdezoColor.GetFaintColorByValdezoAttribute((ValdezoAttribute)cardData.Category);
                            levelLabel_.color =
                                ValdezoColor.GetThinColorByValdezoAttribute((ValdezoAttribute)cardData.Category);
                            iconFrame_.gameObject.SetActive(true);
                            break;
                        }
                    }
                    // Called inside the callback in this branch, so the icon load starts only
                    // after the profile arrives, unlike in the cancel dialog.
                    SetRoundTexture();
                });
            }
            else
            {
                //ラベル変更
                userNameLabel_.text = responseProfileOther.GuestProfile.Nickname;
                levelLabel_.text =
                    "Lv:" + responseProfileOther.GuestProfile.SupportCardInfo.Level.ToString();
                levelLabelBase_.text =
                    "Lv:" + responseProfileOther.GuestProfile.SupportCardInfo.Level.ToString();
                supportSkillNameLabel_.text = friendStatus_.SupportSkillName_;
                supportSkillDetailLabel_.text = friendStatus_.SupportSkillDetail_;

                //下地枠色
                foreach (var cardData in DataManager.MasterData.MasterCard)
                {
                    if (cardData.Card_id == friendStatus_.SupportCardId_)
                    {
                        iconFrame_.color =
                            ValdezoColor.GetFaintColorByValdezoAttribute((ValdezoAttribute)cardData.Category);
                        levelLabel_.color =
                            ValdezoColor.GetThinColorByValdezoAttribute((ValdezoAttribute)cardData.Category);
                        iconFrame_.gameObject.SetActive(true);
                        break;
                    }
                }
                // The icon load starts immediately here, because the profile is already at hand.
                SetRoundTexture();
            }
            // Set in both branches without waiting for any profile request. For example, 12
            // friends against a limit of 50 shows "現在のフレンド数  12/50".
            centerCommentLabel_.text =
                "現在のフレンド数  " + DataManager.PlayerData.PlayerInfo.FriendCount + "/" +
                DataManager.PlayerData.PlayerInfo.FriendLimit;
        }

        /// <summary>
        /// 編成情報用のテクスチャセット
        /// </summary>
        public void SetRoundTexture()
        {
            //設定
            GetRoundTexture();
        }

        /// <summary>
        /// Loads the support card's round icon into girlTexture_ from a container named by the
        /// prefix plus the user code. The prefix is the same string the cancel dialog uses, so both
        /// dialogs address the same container for one user. The load recorded in loadQue_ is
        /// stopped before a new one is queued.
        /// </summary>
        private void GetRoundTexture()
        {
            // キャッシング処理をストップ
            TextureCacher.Instance.GetContainer(roundTextureContainerName_ + friendStatus_.UserCode_)
                .StopLoad(loadQue_);
            girlTextureKey_ = friendStatus_.SupportCardId_.ToString();
            loadQue_ = TextureCacher.Instance.GetContainer(roundTextureContainerName_ + friendStatus_.UserCode_)
                .LoadTexture(girlTexture_, Format.GirlsRoundIcon, girlTextureKey_, GetRoundTextureCallBack);
        }

        /// <summary>
        /// Passed to LoadTexture as its callback. It ignores id and clears the whole per-user
        /// container by its key.
        /// </summary>
        private void GetRoundTextureCallBack(string id)
        {
            // キャッシュをクリア
            TextureCacher.ClearByKey(roundTextureContainerName_ + friendStatus_.UserCode_);
        }

        /// <summary>
        /// Runs the caller's back action first, if one is set, then closes. The on-screen cancel
        /// button skips that action.
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            backButtonAction_?.Invoke();
            CloseDialog();
        }
    }
}
