/*
 * Provides the cells of the gift list scroll view, with one GiftStatus per GiftListParts cell. The
 * wrapper base calls SortData once and then SetTheContents for each visible index, and
 * GiftListBuilder fills the cell's contents.
 */
using Valdezo.Scene.Common.UI.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Gift
{
    /// <summary>スクロールビューで使用する項目</summary>
    public class ScrollViewGiftList : ScrollViewWrapper<GiftListParts, GiftStatus> 
    {
        /// <summary>スクロールビューで使用する項目</summary>
        public ScrollViewGiftList()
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
            // No sorting is done here: the display order is the order of the source list.
            return dataOriginalCopyList;
        }

        /// <summary>パーツにデータを設定</summary>
        protected override void SetTheContents(GiftListParts cell, int index, GiftStatus data)
        {
            // The status must be assigned before GiftListBuilder.SetData, which receives only the
            // cell.
            cell.GiftStatus_ = DataSortList_[index];
            GiftListBuilder.SetData(cell);
            cell.SetDepth(0);
            // The icon texture is set after the depth reset, once the cell holds its new status.
            cell.SetGiftIconTexture();
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
        }
    }
}
