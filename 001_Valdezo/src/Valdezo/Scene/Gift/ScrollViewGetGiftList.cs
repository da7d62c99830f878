/*
 * Provides the cells of a scroll view of obtained gifts, with one GiftStatus per cell. The
 * ScrollViewWrapper base supplies the data list and calls SortData before SetTheContents fills
 * each cell with a reward name.
 */
using Valdezo.Scene.Common.UI.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Gift
{
    /// <summary>スクロールビューで使用する項目</summary>
    public class ScrollViewGetGiftList : ScrollViewWrapper<GetGiftParts, GiftStatus>
    {
        /// <summary>スクロールビューで使用する項目</summary>
        public ScrollViewGetGiftList()
        {
        }
        
        /// <summary>開始処理</summary>
        protected override void OnStart()
        {
            base.OnStart();
        }
        
        /// <summary>データの並び替え</summary>
        protected override System.Collections.Generic.List<GiftStatus> SortData(System.Collections.Generic.List<GiftStatus> dataOriginalCopyList)
        {
            // The list comes back unchanged, so cells keep the order of the copied source list.
            return dataOriginalCopyList;
        }
        
        /// <summary>パーツにデータを設定</summary>
        protected override void SetTheContents(GetGiftParts cell, int index, GiftStatus data)
        {
            // The cell's status is read from DataSortList_ by index, while the label below uses
            // the data argument.
            cell.GiftStatus_ = DataSortList_[index];
            // The reward text is built from the gift's type, item id and count.
            cell.label_.text = Valdezo.Utility.FindData.GetRewardName(data.Type_, data.ItemId_, data.Count_, true);
            // Cell state is reset on every fill, because a cell may have shown other data before.
            cell.SetDepth(0);
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
        }
    }
}
