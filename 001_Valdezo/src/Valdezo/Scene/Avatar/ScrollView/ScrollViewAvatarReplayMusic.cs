/*
 * Scroll view of twenty music rows for the avatar replay screen, each with a lock flag that starts
 * on and flips when its protection control is clicked. OnStart calls SetUp, which installs the tap
 * handler and activates the panel with new rows. SetTheContents connects each cell to
 * OnClickProtection and shows the icon for the row's stored flag.
 */
using System.Collections.Generic;
using Valdezo.Scene.Common.UI.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
    /// <summary>
    /// アバターリプレイ画面の楽曲部分
    /// </summary>
    public class ScrollViewAvatarReplayMusic : ScrollViewWrapper<ScrollRowAvatarReplayMusic, ScrollViewAvatarReplayMusic.Data>
    {
        [System.Serializable]
        public sealed class Data
        {
            /// <summary>
            /// Starts locked. Because the flag lives in the row data, it survives each time the
            /// row's contents are set again.
            /// </summary>
            public bool IsLock = true;
        }
       
        protected override void OnStart()
        {
            base.OnStart();
            SetUp();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void SetUp()
        {
            // OnNormalTapAction_を書き換える
            NormalTapAction_ = OnNormalTap;

            List<Data> allDataSet = new List<Data>();
            // The row count is fixed at 20.
            for (int i = 0; i < 20; i++)
            {
                allDataSet.Add(new Data());
            }
            
            base.PanelActivate(allDataSet);
        }

        /// <summary>
        /// データのソートの実装,
        /// </summary>
        /// <param name="dataOriginalCopyList">Data original copy list.</param>
        protected override List<Data> SortData(List<Data> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        /// <summary>
        /// セルへのデータセットのコールバック。
        /// 表示条件に応じてセルの中のどの親オブジェクトを表示するか制御することで、
        /// Singleかmultiかに対応する。
        /// セルの大小に対応する場合はsetCellScaleをオーバーライドして、スケール調整する
        /// </summary>
        /// <param name="cell">Cell.</param>
        /// <param name="index">Index.</param>
        /// <param name="data">Data.</param>
        protected override void SetTheContents(ScrollRowAvatarReplayMusic cell, int index, Data data)
        {
            // タップ座標をいったんクリアする.
            cell.TouchPosOnCell_ = Vector3.zero;

            // オブジェクトのアクティベートを確認
            cell.CachedGameObject_.SetActive(true);

            // Set
            cell.SetUp(OnClickProtection);
            // The icon is set from the stored flag each time the contents are set.
            cell.viewContainer.SetProtectIcon(data.IsLock);
        }

        /// <summary>
        /// 通常のクリックを行った時にセル側に通知される関数。
        /// 例）表示切り替え (コメント許可)
        /// </summary>
        /// <param name="cell">Cell.</param>
        public void OnNormalTap(ScrollRowAvatarReplayMusic cell)
        {
            // タップチェック
            if (!cell.TapCheck())
            {
                // Taps that fail the cell's own TapCheck stop here; passing ones do nothing
                // further.
                return;
            }
        }

        private void OnClickProtection(ScrollRowAvatarReplayMusic cell)
        {
            Data data = GetDataByCell(cell);
            // Flips the stored flag and redraws the icon right away, so data and icon stay in
            // step.
            data.IsLock = !data.IsLock;
            cell.viewContainer.SetProtectIcon(data.IsLock);
        }
    }
}
