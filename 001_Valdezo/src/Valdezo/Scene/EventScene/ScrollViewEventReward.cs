/*
 * Shows the event point rewards in rows of ScrollRowEventReward. PanelActivate wraps each
 * ValdezoEventRewardAll in a ScrollData, keeping list order, and passes the list to the base
 * PanelActivate, optionally starting at a given index. SetTheContents then clears the cell's
 * carried-over touch position, activates the cell and calls its SetUp with the wrapped reward.
 */
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// イベントのスクロールビュー.
    /// </summary>
    public class ScrollViewEventReward : ScrollViewWrapper<ScrollRowEventReward, ScrollViewEventReward.ScrollData>
    {
        /// <summary>
        /// スクロールビューの初期化.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            // Set after the base start-up so touch input stays enabled for this list.
            IsDisableTouch_ = false;
        }

        /// <summary>
        /// リワードデータリストでパネルがアクティブになったら呼ぶ.
        /// </summary>
        /// <param name="rewardList"></param>
        public void PanelActivate(List<ValdezoEventRewardAll> rewardList)
        {
            // An empty reward list gives an empty scroll data list.
            List<ScrollData> scrollData = new List<ScrollData>();
            foreach (ValdezoEventRewardAll _data in rewardList)
            {
                scrollData.Add(new ScrollData(_data));
            }

            // Starts at index 0; the overload below differs only in taking the start index from
            // the caller.
            base.PanelActivate(scrollData, 0, false);
        }

        /// <summary>
        /// 上の公開メソッドに位置情報足しただけ.
        /// </summary>
        /// <param name="rewardList"></param>
        /// <param name="index"></param>
        public void PanelActivate(List<ValdezoEventRewardAll> rewardList, int index)
        {
            List<ScrollData> scrollData = new List<ScrollData>();
            foreach (ValdezoEventRewardAll _data in rewardList)
            {
                scrollData.Add(new ScrollData(_data));
            }

            base.PanelActivate(scrollData, index, false);
        }

        // --------------------------------
        #region Function

        /// <summary>
        /// データの並び変え.
        /// </summary>
        protected override List<ScrollData> SortData(
            List<ScrollData> dataOriginalCopyList)
        {
            // Keeps list order.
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
            ScrollRowEventReward cell,
            int index,
            ScrollData data)
        {
            // フレームイベントの引き継ぎをクリアする場合はここで.
            cell.TouchPosOnCell_ = UnityEngine.Vector3.zero;

            // 表示する場合はここで.
            cell.CachedGameObject_.SetActive(true);

            // SetUp runs after activation, so the row is already active when its labels and
            // texture load are set.
            cell.SetUp(data.eventReward_);
        }

        #endregion

        /// <summary>
        /// スクロールビューのデータクラス.
        /// </summary>
        public class ScrollData
        {
            /// <summary>
            /// リワードのデータ.
            /// </summary>
            public ValdezoEventRewardAll eventReward_;

            /// <summary>
            /// コンストラクタ.
            /// </summary>
            public ScrollData(ValdezoEventRewardAll eventReward)
            {
                this.eventReward_ = eventReward;
            }
        }
    }
}
