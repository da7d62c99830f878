using System;
using Valdezo.Common;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// Asks whether to remove a friend; the row that opens it hooks OKButton_ to the release.
    /// </summary>
    public class FriendCancelPopupDialog : BaseDialog
    {
        private const string TEXTURE_CONTAINER = "FriendCancelPopup";

        /// <summary>フレンド解除ボタン</summary>
        public UIButton OKButton_;

        [SerializeField] private UILabel userNameLabel_;

        [SerializeField] private UILabel levelLabel_;

        [SerializeField] private UILabel supportSkillNameLabel_;

        [SerializeField] private UILabel supportSkillDetailLabel_;

        [SerializeField] private UITexture girlTexture_;

        public void OpenDialog(Action complete, FriendStatus data)
        {
            userNameLabel_.text = data.Name_;
            levelLabel_.text = "Lv:" + data.cardLevel_;
            supportSkillNameLabel_.text = data.SupportSkillName_;
            supportSkillDetailLabel_.text = data.SupportSkillDetail_;
            TextureCacher.Instance.GetContainer(TEXTURE_CONTAINER).LoadTexture(girlTexture_, Format.GirlsRoundIcon, data.SupportCardId_.ToString(), (Action<string>)null);

            base.OpenDialog(complete);
        }

        /// <summary>
        /// Opens the popup with OK sending the release itself; the server's answer goes to
        /// apiSuccessAction once the popup has closed.
        /// </summary>
        public void OpenDialog(Action complete, FriendStatus data, Action<ResponseFriendRelease> apiSuccessAction)
        {
            EventDelegate.Set(OKButton_.onClick, () =>
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                RequestFriendRelease request = new RequestFriendRelease();
                request.PlayerCode = data.UserCode_;
                Singleton<ApiManager>.Instance.FriendRelease(request,
                    () => CloseDialog(() => apiSuccessAction(Valdezo.Data.DataManager.ResponseFriendRelease)));
            });
            OpenDialog(complete, data);
        }

        public void OnCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }

        private void OnDestroy()
        {
            TextureCacher.ClearByKey(TEXTURE_CONTAINER);
        }
    }
}
