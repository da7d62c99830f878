/*
 * Scroll list of friend rows for the message screen that tracks one selected row and marks it with
 * an arrow. The selection is set by Initialize, replaced by a tap, or cleared by
 * DeactiveAllArrows. SetTheContents compares each row's index with the stored selection every time
 * a row is filled, so the arrow follows the data as rows are reused. A tap first updates the
 * selection and then forwards the row to the action given through SetNormalTapAction.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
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
    public class ScrollViewMessageFriendList : ScrollViewWrapper<MessageFriendListParts, FriendStatus>
    {
        /// <summary>
        /// Data index of the row that shows the arrow. -1 means no row, since no row index can
        /// equal it.
        /// </summary>
        private int SelectedCellIndex_;
        private Action<MessageFriendListParts> additionalNormalTapAction_; // 既存のNormalTapとは別に定義

        public void SetNormalTapAction(Action<MessageFriendListParts> normalTapAction)
        {
            additionalNormalTapAction_ = normalTapAction;
        }

        protected override void OnStart()
        {
            base.OnStart();
            NormalTapAction_ = this.OnNormalTapAction;//タップ時のアクション登録
        }

        /// <summary>
        /// Keeps the incoming order unchanged.
        /// </summary>
        protected override List<FriendStatus> SortData(List<FriendStatus> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(MessageFriendListParts cell, int index, FriendStatus data)
        {
            cell.FriendStatus_ = data;
            cell.SetData();
            cell.SetDepth(0);
            cell.SetArrowActive(SelectedCellIndex_ == index);// 即時反映
            cell.SetRoundTexture();
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
        }

        public void Initialize(int index)
        {
            SelectedCellIndex_ = index;
            // Scrolls to the selected index so the row that will carry the arrow is positioned
            // from the start.
            SetScrollPositionByIndex(SelectedCellIndex_, false);
        }

        /// <summary>
        /// Hides arrows on the cells that exist now and clears the selection, so no later fill
        /// shows an arrow again.
        /// </summary>
        public void DeactiveAllArrows()
        {
            SelectedCellIndex_ = -1;
            foreach (List<MessageFriendListParts> list in CellGroupList_)
            {
                foreach (MessageFriendListParts parts in list)
                {
                    parts.SetArrowActive(false);
                }
            }
        }

        private void OnNormalTapAction(MessageFriendListParts current)
        {
            // Only the stored index changes here. Arrows on rows already on screen are not updated
            // by this method; a row shows the new state when SetTheContents next fills it.
            SelectedCellIndex_ = current.Index_; // 選択状態を更新

            // 外部で設定された追加処理を呼び出す
            if (additionalNormalTapAction_ != null)
            {
                additionalNormalTapAction_(current);
            }
        }
    }
}
