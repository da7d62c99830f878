/*
 * Shows how-to-get entries in a scroll view of HowToGetParts rows; each entry is either a point
 * reward or a ranking reward. A Data object holds whichever of the two its constructor received.
 * SetTheContents calls the HowToGetParts.SetUp overload that matches the non-null one.
 */
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// 入手方法のスクロールビュー.
    /// </summary>
    public class ScrollViewHowToGet : ScrollViewWrapper<HowToGetParts, ScrollViewHowToGet.Data>
    {
        /// <summary>
        /// データ.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// リワードデータ.
            /// </summary>
            private ValdezoEventRewardAll eventReward_;

            /// <summary>
            /// 順位のリワードデータ.
            /// </summary>
            private ValdezoEventRewardRanking eventRankingReward_;

            /// <summary>
            /// コンストラクタ.
            /// </summary>
            /// <param name="eventReward">リワードデータ.</param>
            public Data(ValdezoEventRewardAll eventReward)
            {
                // The ranking field stays null, and SetTheContents relies on that to choose the
                // overload.
                this.eventReward_ = eventReward;
            }

            /// <summary>
            /// コンストラクタ.
            /// </summary>
            /// <param name="eventRankingReward">ランキングリワードデータ.</param>
            public Data(ValdezoEventRewardRanking eventRankingReward)
            {
                // The point reward field stays null, so SetTheContents skips its branch.
                this.eventRankingReward_ = eventRankingReward;
            }
            
            /// <summary>
            /// リワード.
            /// </summary>
            public ValdezoEventRewardAll EventReward_
            {
                get { return this.eventReward_; }
            }

            /// <summary>
            /// ランキングリワード.
            /// </summary>
            public ValdezoEventRewardRanking EventRankingReward_
            {
                get { return this.eventRankingReward_; }
            }
        }
        
        /// <summary>
        ///  データの並び変え.
        /// </summary>
        protected override List<Data> SortData(
            List<Data> dataOriginalCopyList)
        {
            // Input order is kept.
            return dataOriginalCopyList;
        }

        /// <summary>
        /// スクロールビューの中身のSetUp.
        /// </summary>
        /// <param name="cell">ScrollRowSimpleAssist1行分のパーツ.</param>
        /// <param name="index">インデックス.</param>
        /// <param name="data">データ.</param>
        protected override void SetTheContents(
            HowToGetParts cell,
            int index,
            Data data)
        {
            // The point reward is checked first. If both are null, the cell is left unchanged.
            if (data.EventReward_ != null)
            {
                cell.SetUp(data.EventReward_);
            }
            else if (data.EventRankingReward_ != null)
            {
                cell.SetUp(data.EventRankingReward_);
            }
        }
    }
}
