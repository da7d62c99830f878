/*
 * A row for a sent friend request, whose fields ScrollViewFriendRequestList fills. Each of its
 * buttons plays a sound. One then opens the cancel popup for FriendStatus_; the other stores the
 * player's code and fades to that player's profile.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Friend;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Friend.ScrollView;

namespace Valdezo.Scene.Friend.Request
{
    /// <summary>
    /// One friend request the player has sent: opens the profile or takes the request back.
    /// </summary>
    public class RequestFriendListParts : ScrollRowBase
    {
        public FriendStatus FriendStatus_;

        public UITextureCacher girlCardTexture_;

        public UILabel levelLabel_;

        public UILabel nameLabel_;

        public UILabel supportSkillNameLabel_;

        public UILabel supportSkillDetailLabel_;

        public void SetDepth(int baseDepth)
        {
        }

        public void SetGirlCardTexture()
        {
            // Any load still running on this texture is stopped before the load for the current
            // support card starts.
            girlCardTexture_.StopLoad();
            girlCardTexture_.LoadTexture(FriendStatus_.SupportCardId_.ToString());
        }

        public void OnRequestCancelButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            var dialog = DialogsManager.CreateDialog<FriendRequestCancelPopupDialog>("Prefab/Dialog/Dialogs/FriendRequestCancelPopupDialog");
            // The list is asked for again after the cancel, which the calls' queue sends first.
            EventDelegate.Add(dialog.RequestCancelButton_.onClick, GetComponentInParent<RequestFriendListDisplay>().CreateRequestFriendListParts);
            // The popup is handed this row's FriendStatus_ when it opens.
            dialog.OpenDialog(null, FriendStatus_);
        }

        public void OnBodyButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The code is stored before the fade, so it is in place when ProfileOther opens.
            DataManager.ProfilePrepareData.OtherPlayerCode_ = FriendStatus_.UserCode_;
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ProfileOther, Color.black);
        }
    }
}
