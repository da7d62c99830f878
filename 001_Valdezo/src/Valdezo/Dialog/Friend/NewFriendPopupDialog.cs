/*
 * Lists the friends flagged as new in the cached friend list response. The scroll view is filled
 * from inside the base dialog's open callback, after complete has run. The OK button only plays a
 * sound and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class NewFriendPopupDialog : BaseDialog
    {
        /// <summary>OKボタン</summary>
        [SerializeField] private UIButton okButton_;

        public ScrollViewNewFriendList scrollViewNewFriendList_;

        /// <summary>
        /// NewFriendのダイアログを開く
        /// </summary>
        /// <param name="complete"></param>
        public void OpenDialog(Action complete)
        {
            base.OpenDialog(() =>
            {
                if (complete != null)
                {
                    complete();
                }

                CreateNewFriendParts();
            });
        }

        /// <summary>
        /// 新規フレンドパーツの生成
        /// </summary>
        private void CreateNewFriendParts()
        {
            // Only entries whose IsNew is exactly 1 are kept, each wrapped in a FriendStatus, in
            // the order of the response list.
            var newFriendList_ = new List<FriendStatus>();
            DataManager.ResponseFriendList.FriendInfoList.ForEach(friend =>
            {
                if (friend.IsNew == 1)
                {
                    newFriendList_.Add(new FriendStatus(friend));
                }
            });
            // With no new friends, an error is logged and the dialog closes. Execution then
            // continues, so PanelActivate still receives the empty list.
            if(newFriendList_.Count <= 0)
            {
                Log.Error("新規フレンドのカウントが0なのに開いた");
                CloseDialog();
            }
            scrollViewNewFriendList_.PanelActivate(newFriendList_);
        }

        /// <summary>
        /// 確定ボタン
        /// </summary>
        public void OnOKButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            CloseDialog();
        }
    }
}
