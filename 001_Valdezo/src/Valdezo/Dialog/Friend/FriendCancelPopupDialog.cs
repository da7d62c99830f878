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
    public class FriendCancelPopupDialog : FriendStatusPopupDialogBase
    {
        protected override string TextureContainer_
        {
            get { return "FriendCancelPopup"; }
        }

        /// <summary>フレンド解除ボタン</summary>
        public UIButton OKButton_;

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
    }
}
