/*
 * Binds Data items to RewardEventSoulRankingParts cells in a scroll view. Each Data pairs a
 * reward-ranking record with a flag that chooses between a reward cell and a rank cell. SortData
 * returns the list as given, so rows keep their supplied order. SetTheContents forwards each item
 * to the cell's Setup.
 */
using System.Collections.Generic;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo {
	namespace Scene {
		namespace EventScene.Soul {
            public class ScrollViewRewardEventSoulRanking : ScrollViewWrapper<RewardEventSoulRankingParts, ScrollViewRewardEventSoulRanking.Data>
            {
                public class Data
                {
                    public ValdezoEventRewardRanking rewardRanking_;
                    public bool rewardCell_;

                    /// <summary>
                    /// isRewardCell is passed through unchanged as the second argument of
                    /// RewardEventSoulRankingParts.Setup.
                    /// </summary>
                    public Data(ValdezoEventRewardRanking rewardRanking, bool isRewardCell)
                    {
                        rewardRanking_ = rewardRanking;
                        rewardCell_ = isRewardCell;
                    }
                }

                protected override List<Data> SortData(List<Data> dataOriginalCopyList)
                {
                    return dataOriginalCopyList;
                }

                protected override void SetTheContents(RewardEventSoulRankingParts cell, int index, Data data)
                {
                    cell.Setup(data.rewardRanking_, data.rewardCell_);
                }
            }
        }
    }
}
