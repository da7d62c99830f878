/*
 * Provides the cells of the gift log scroll view, showing one GiftStatus per GiftLogListParts
 * cell. The base class passes the list through SortData, then calls SetTheContents for each index,
 * and GiftLogListBuilder fills each cell.
 */
using Valdezo.Scene.Common.UI.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Gift
{
    /// <summary>スクロールビューで使用する項目</summary>
    public class ScrollViewGiftLogList : ScrollViewWrapper<GiftLogListParts, GiftStatus> 
    {
        /// <summary>スクロールビューで使用する項目</summary>
        public ScrollViewGiftLogList()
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
            // Log entries keep the order in which they were supplied.
            return dataOriginalCopyList;
        }

        /// <summary>パーツにデータを設定</summary>
        protected override void SetTheContents(GiftLogListParts cell, int index, GiftStatus data)
        {
            // The cell needs its status first, because GiftLogListBuilder.SetData reads it from
            // the cell alone.
            cell.GiftStatus_ = DataSortList_[index];
            GiftLogListBuilder.SetData(cell);
            cell.SetDepth(0);
            cell.SetGiftIconTexture();
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
        }
    }
}
