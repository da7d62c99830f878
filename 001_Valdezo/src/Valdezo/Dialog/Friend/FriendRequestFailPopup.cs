/*
 * Tells the user a friend request could not be made and shows their current friend count against
 * the limit. One button plays a sound, slides to the friend list display and closes the popup; the
 * cancel button only plays a sound and closes it.
 */
using System;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Friend.ScrollView;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.Friend
{
    /// <summary>
    /// 申請失敗ポップアップ
    /// </summary>
    public class FriendRequestFailPopup : BaseDialog
    {
        /// <summary>フレンドリストボタン</summary>
        [SerializeField] private UIButton checkFriendButton_;

        [SerializeField] private UILabel checkFriendButtonLabel_;

        [SerializeField] private UIButton cancelButton_;

        [SerializeField] private UILabel cancelButtonLabel_;

        [SerializeField] private UILabel friendValueCommentLabel_;


        /// <summary>
        /// ダイアログを開く処理
        /// </summary>
        /// <param name="complete"></param>
        public void OpenDialog(Action complete)
        {
            // Set before base.OpenDialog, so the text is already in place when the popup opens. A
            // count of 50 with a limit of 50 reads "フレンド数  50/50".
            friendValueCommentLabel_.text = "フレンド数  " + DataManager.PlayerData.PlayerInfo.FriendCount + "/" +
                                            DataManager.PlayerData.PlayerInfo.FriendLimit;
            base.OpenDialog(() =>
            {
                if (complete != null)
                {
                    complete();
                }
            });
        }


        /// <summary>
        /// フレンドリストに移動ボタン
        /// </summary>
        public void OnCheckFriendButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // The display change is requested before CloseDialog, so the popup closes after the
            // transition has been started.
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FriendList);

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
    }
}
