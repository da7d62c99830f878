/*
 * Feeds ranking reward rows to a scroll view. Each Data row pairs a ranking entry with a flag,
 * rows keep the order they were passed in, and each cell is set up from its row's two fields.
 */
using System.Collections.Generic;

namespace Valdezo.Scene.EventScene
{
    public class ScrollViewRewardEventRanking : Valdezo.Scene.Common.UI.ScrollView.ScrollViewWrapper<RewardEventRankingParts, ScrollViewRewardEventRanking.Data>
    {
        public ScrollViewRewardEventRanking()
        {

        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// Returns the list unchanged, so cells appear in exactly the order the caller built the
        /// rows.
        /// </summary>
        protected override List<Data> SortData(List<Data> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(RewardEventRankingParts cell, int index, Data data)
        {
            cell.Setup(data.rewardRanking_, data.rewardCell_);
        }

        /// <summary>パーツに渡すデータ型</summary>
        public class Data
        {
            public ValdezoEventRewardRanking rewardRanking_;
            /// <summary>
            /// Passed as the second argument to the cell's Setup.
            /// </summary>
            public bool rewardCell_;

            public Data(ValdezoEventRewardRanking rewardRanking, bool isRewardCell)
            {
                this.rewardRanking_ = rewardRanking;
                this.rewardCell_ = isRewardCell;
            }
        }
    }
}
