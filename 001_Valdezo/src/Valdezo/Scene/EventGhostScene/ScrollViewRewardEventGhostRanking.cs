/*
 * Feeds ghost-event ranking reward entries into a scroll view. Each Data pairs a
 * ValdezoEventRewardRanking with a boolean flag. SortData keeps the list order unchanged.
 * SetTheContents hands both values straight to the row's RewardEventGhostRankingParts.Setup.
 */
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Common.UI.ScrollView;

namespace Valdezo.Scene.EventGhostScene
{
    /// <summary>
    /// イベントのスクロールビュー.
    /// </summary>
    public class ScrollViewRewardEventGhostRanking : ScrollViewWrapper<RewardEventGhostRankingParts, ScrollViewRewardEventGhostRanking.Data>
    {
        /// <summary>
        /// スクロールビューの初期化.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        ///  データの並び変え.
        /// </summary>
        protected override List<Data> SortData(
            List<Data> dataOriginalCopyList)
        {
            // Returns the list as given, so rows appear in the order the caller built them.
            return dataOriginalCopyList;
        }

        /// <summary>
        /// スクロールビューの中身のSetUp.
        /// </summary>
        /// <param name="cell">ScrollRowSimpleAssist1行分のパーツ.</param>
        /// <param name="index">インデックス.</param>
        /// <param name="data">データ.</param>
        protected override void SetTheContents(
            RewardEventGhostRankingParts cell,
            int index,
            Data data)
        {
            // The index is not used, so a row's content depends only on its Data object's two
            // fields.
            cell.Setup(data.rewardRanking_, data.rewardCell_);
        }

        /// <summary>
        /// スクロールビューのデータクラス.
        /// </summary>
        public class Data
        {
            /// <summary>
            /// リワードのデータ.
            /// </summary>
            public ValdezoEventRewardRanking rewardRanking_;

            /// <summary>
            /// Set from the constructor's isRewardCell argument and passed as the second argument
            /// of the row's Setup.
            /// </summary>
            public bool rewardCell_;

            /// <summary>
            /// コンストラクタ.
            /// </summary>
            public Data(ValdezoEventRewardRanking rewardRanking, bool isRewardCell)
            {
                this.rewardRanking_ = rewardRanking;
                this.rewardCell_ = isRewardCell;
            }
        }
    }
}
