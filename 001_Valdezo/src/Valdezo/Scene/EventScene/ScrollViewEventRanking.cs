/*
 * Lists ranking players in a scroll view of EventRankingParts rows. Over-drags past either end are
 * reported through the delegate fields onFirstCellShow_ and onLastCellShow_, which the owner
 * assigns. Each row is set up only from its Data's RankingPlayerInfo. After every base panel
 * update, a cell area shorter than the view is stretched to the view's height.
 */
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.EventScene
{
    /// <summary>
    ///  スクロールビューのランキング.
    /// </summary>
    public class ScrollViewEventRanking : ScrollViewWrapper<EventRankingParts, ScrollViewEventRanking.Data>
    {
        /// <summary>
        /// 最初が来たら呼ばれる.
        /// </summary>
        public OnFirstCellShow onFirstCellShow_;
        
        /// <summary>
        /// 最後が来たら呼ばれる.
        /// </summary>
        public OnLastCellShow onLastCellShow_;

        /// <summary>
        /// パネルアップデート.
        /// </summary>
        /// <param name="targetNoGroup">ターゲット.</param>
        /// <param name="isEndFit">最後に合わせるかどうか.</param>
        public override void PanelUpdate(int targetNoGroup = -1, bool isEndFit = false)
        {
            base.PanelUpdate(targetNoGroup, isEndFit);

            // When the cell parent is shorter than the scroll panel, for example 400 against 600,
            // its bottom anchor is set to -600 so it spans the view's full height. Resetting and
            // updating the anchors applies the new offset at once.
            if (cellParentpanel_.height < ScrollViewPanel_.height)
            {
                cellParentpanel_.bottomAnchor.absolute = -(int)ScrollViewPanel_.height;
                cellParentpanel_.ResetAnchors();
                cellParentpanel_.UpdateAnchors();
            }
        }

        /// <summary>
        /// スクロールビューの初期化.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// データの並び変え.
        /// </summary>
        protected override List<Data> SortData(
            List<Data> dataOriginalCopyList)
        {
            // The list order as given is kept.
            return dataOriginalCopyList;
        }

        /// <summary>
        /// スクロールビューの中身のSetUp.
        /// </summary>
        /// <param name="cell">ScrollRowSimpleAssist1行分のパーツ.</param>
        /// <param name="index">インデックス.</param>
        /// <param name="data">データ.</param>
        protected override void SetTheContents(
            EventRankingParts cell,
            int index,
            Data data)
        {
            // Only info_ is used, so a Data built with the ValdezoEventReward constructor passes a
            // null info_ to the row.
            cell.SetUp(data.info_);
        }
        
        /// <summary>
        /// 最初か最後が来たらよばれる. 
        /// </summary>
        /// <param name="isBefore">trueなら最初, falseなら最後.</param>
        protected override void OnOverDrag(bool isBefore)
        {
            // Both delegates are invoked without a null check, so the owner must assign them
            // before the user can drag past either end.
            if (isBefore)
            {
                onFirstCellShow_();
            }
            else
            {
                onLastCellShow_();
            }
        }

        /// <summary>
        /// イベントランキングの行データ.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// イベントリワードデータ.
            /// </summary>
            public ValdezoEventReward eventReward_;

            /// <summary>
            /// プレイヤー情報.
            /// </summary>
            public RankingPlayerInfo info_;

            /// <summary>
            /// コンストラクタ.
            /// </summary>
            /// <param name="eventReward">イベントリワードデータ.</param>
            public Data(ValdezoEventReward eventReward)
            {
                // Each constructor sets one field and leaves the other null.
                this.eventReward_ = eventReward;
            }

            /// <summary>
            /// コンストラクタ.
            /// </summary>
            /// <param name="info">イベントランキングデータ.</param>
            public Data(RankingPlayerInfo info)
            {
                this.info_ = info;
            }
        }

        /// <summary>
        /// 最初が来たときの処理.
        /// </summary>
        public delegate void OnFirstCellShow();
        
        /// <summary>
        /// 最後が来たときの処理.
        /// </summary>
        public delegate void OnLastCellShow();
    }
}
