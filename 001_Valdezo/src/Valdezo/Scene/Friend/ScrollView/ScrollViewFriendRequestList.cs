/*
 * Fills each sent-request row from a FriendStatus: the name, the level, the support skill's name
 * and detail, and the support card texture. Only then is the row shown.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Friend.Request;

namespace Valdezo.Scene.Friend.ScrollView
{
    /// <summary>
    /// Scroll list of the friend requests the player has sent; rows keep the order the display gives.
    /// </summary>
    public class ScrollViewFriendRequestList : ScrollViewWrapper<RequestFriendListParts, FriendStatus>
    {
        protected override List<FriendStatus> SortData(List<FriendStatus> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(RequestFriendListParts cell, int index, FriendStatus data)
        {
            // Must come before SetGirlCardTexture, which reads SupportCardId_ from this
            // FriendStatus_.
            cell.FriendStatus_ = data;
            cell.nameLabel_.text = data.Name_;
            cell.levelLabel_.text = "Lv:" + data.Level_;
            cell.supportSkillNameLabel_.text = data.SupportSkillName_;
            cell.supportSkillDetailLabel_.text = data.SupportSkillDetail_;
            // SetDepth is called with a base of 0 before the texture load and the activation.
            cell.SetDepth(0);
            cell.SetGirlCardTexture();
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
        }
    }
}
