/*
 * Shows another player's profile and support card in a popup and lets the user withdraw a pending
 * friend request to that player. OpenDialog stores the FriendStatus first, because every later
 * step reads friendStatus_. InitializationPopup then sends a profile request whose callback fills
 * the labels and the frame colour, and the round card icon load starts straight after without
 * waiting for that callback. The withdraw button sends a cancel-apply request and closes the
 * dialog at once, and the request's callback only logs.
 */
using System;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// ポップアップ
    /// </summary>
    public class FriendRequestCancelPopupDialog : BaseDialog
    {
        public FriendStatus friendStatus_;

        /// <summary>フレンド申し込み取り消しボタン</summary>
        public UIButton RequestCancelButton_;

        [SerializeField] private UILabel RequestCancelButtonLabel_;

        [SerializeField] private UIButton cancelButton_;

        [SerializeField] private UILabel cancelButtonLabel_;

        [SerializeField] private UILabel levelLabel_;


        public UISprite iconFrame_;

        [SerializeField] private UILabel levelLabelBase_;

        public UITexture girlTexture_;

        public string girlTextureKey_;

        public string loadQue_ = string.Empty;

        [SerializeField] private UILabel userNameLabel_;

        [SerializeField] private UILabel supportSkillNameLabel_;

        [SerializeField] private UILabel supportSkillDetailLabel_;


        //画像周り
        private readonly string roundTextureContainerName_ = "GetRoundTexture_FriendRefusalPopup";

        /// <summary>
        /// ダイアログを開く処理
        /// </summary>
        /// <param name="complete"></param>
        public void OpenDialog(Action complete, FriendStatus data)
        {
            // Must run before InitializationPopup, which reads UserCode_ and SupportCardId_ from
            // friendStatus_.
            SetVariableStatus(data);
            InitializationPopup();

            // The wrapper skips complete when it is null, so callers may pass null.
            base.OpenDialog(() =>
            {
                if (complete != null)
                {
                    complete();
                }
            });
        }

        public void SetVariableStatus(FriendStatus data)
        {
            friendStatus_ = data;
        }

        /// <summary>
        /// リクエスト申し込み取り消しボタンボタン
        /// </summary>
        public void OnRequestCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            var param = new RequestFriendCancelapply();
            // The request targets the player whose card is shown. CloseDialog below is called
            // right after sending, not from the success callback, so the dialog closes whatever
            // the result.
            param.PlayerCode = friendStatus_.UserCode_;
            Singleton<ApiManager>.Instance.FriendCancelapply(param,
                () =>
                {
                    Log.DebugHR("フレンド取り消し成功");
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
        private void InitializationPopup()
        {
            var profileReq = new RequestProfileOther();
            profileReq.PlayerCode = friendStatus_.UserCode_;
            Log.DebugHR(friendStatus_.UserCode_);
            // The callback takes no arguments and reads the shared
            // DataManager.ResponseProfileOther, so it relies on that field holding this player's
            // profile when it runs.
            Singleton<ApiManager>.Instance.ProfileOther(profileReq, () =>
            {
                //ラベル変更
                userNameLabel_.text = DataManager.ResponseProfileOther.GuestProfile.Nickname;
                // Both level labels get the same text, so level 35 gives "Lv:35" on each. Only
                // levelLabel_ is recoloured below.
                levelLabel_.text =
                    "Lv:" + DataManager.ResponseProfileOther.GuestProfile.SupportCardInfo.Level.ToString();
                levelLabelBase_.text =
                    "Lv:" + DataManager.ResponseProfileOther.GuestProfile.SupportCardInfo.Level.ToString();
                supportSkillNameLabel_.text = friendStatus_.SupportSkillName_;
                supportSkillDetailLabel_.text = friendStatus_.SupportSkillDetail_;

                //下地枠色
                foreach (var cardData in DataManager.MasterData.MasterCard)
                {
                    // The first master card whose id matches the support card sets the attribute
                    // colours and shows the frame. With no match, the frame's colour and active
                    // state are left as they were.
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
            });
            // Called outside the profile callback, so the icon load starts without waiting for the
            // profile.
            SetRoundTexture();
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
        /// The container is named by the prefix followed by the user code, so each player has its
        /// own container. The load recorded in loadQue_ is stopped before a new one is queued, and
        /// the handle returned by LoadTexture replaces it for the next stop.
        /// </summary>
        private void GetRoundTexture()
        {
            // キャッシング処理をストップ
            TextureCacher.Instance.GetContainer(roundTextureContainerName_ + friendStatus_.UserCode_)
                .StopLoad(loadQue_);
            // The support card id, as text, is the texture key within the container.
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
    }
}
