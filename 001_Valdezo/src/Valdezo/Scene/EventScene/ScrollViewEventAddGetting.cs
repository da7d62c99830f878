/*
 * Shows AddGettingPartsStatus entries in a scroll view of AddGettingPopupParts cells. For each
 * row, SetTheContents assigns the status from DataSortList_ at the row's index rather than the
 * data argument. AddGettingPopupPartsBuilder then fills the visuals from that status, after which
 * the depth is reset to 0, the stored touch position cleared, and the cell activated.
 */
using Valdezo.Common;
using Valdezo.Scene.Common.UI.ScrollView;
using System.Collections.Generic;
using UnityEngine;


namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// 追加獲得のスクロールビュー
    /// </summary>
    public class ScrollViewEventAddGetting : ScrollViewWrapper<AddGettingPopupParts, AddGettingPartsStatus>
    {
        // --------------------------------
        #region Function

        /// <summary>
        /// スクロールビューの初期化.
        /// </summary>
        protected override void OnStart()
        {
            // Adds nothing beyond the base start-up.
            base.OnStart();
        }

        /// <summary>
        ///  データの並び変え.
        /// </summary>
        protected override List<AddGettingPartsStatus> SortData(
            List<AddGettingPartsStatus> dataOriginalCopyList)
        {
            // Keeps the caller's order; no sorting is applied.
            return dataOriginalCopyList;
        }

        //--------------------------------
        /// <summary>
        /// スクロールビューの中身のSetUp.
        /// </summary>
        /// <param name="cell">ScrollRowSimpleAssist1行分のパーツ.</param>
        /// <param name="index">インデックス.</param>
        /// <param name="data">データ.</param>
        protected override void SetTheContents(
            AddGettingPopupParts cell,
            int index,
			AddGettingPartsStatus data)
        {
            // 実際セットするデータ.
			cell.AddGettingPartsStatus_ = DataSortList_[index];

            // 表示物をセット.
			AddGettingPopupPartsBuilder.SetData(cell);

            // 深度を変更する場合はここで.
            cell.SetDepth(0);

            // フレームイベントの引き継ぎをクリアする場合はここで.
            cell.TouchPosOnCell_ = Vector3.zero;

            // 表示する場合はここで.
            cell.CachedGameObject_.SetActive(true);
        }

        #endregion
        // --------------------------------
    }
}
