/*
 * Scroll list of new-friend rows, kept in the order they arrive. Each row is filled through the
 * NewFriendListBuilder extension SetData.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Scene.Friend.Message;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Dialog;
using Valdezo.Dialog.Friend;
using Valdezo.Scene.Friend.Top;

namespace Valdezo.Scene.Friend.ScrollView
{
    public class ScrollViewNewFriendList : ScrollViewWrapper<NewFriendInformationParts, FriendStatus>
    {

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override List<FriendStatus> SortData(List<FriendStatus> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(NewFriendInformationParts cell, int index, FriendStatus data)
        {
            // The status is read from DataSortList_ by index, not taken from the data argument. It
            // must be set before SetData, because every setter reads FriendStatus_.
            cell.FriendStatus_ = DataSortList_[index];
            cell.SetData();
            cell.SetDepth(0);
            cell.SetRoundTexture();
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
        }
    }
}
