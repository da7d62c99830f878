/*
 * Scroll list of goal-clear rewards that keeps its data in the given order and fills each reused
 * RewardPopupParts cell from one GoalRewardStatus.
 */
using Valdezo.Scene.Common.UI.ScrollView;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    public class ScrollViewGoalClearRewards : ScrollViewWrapper<RewardPopupParts, GoalRewardStatus>
    {
        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override List<GoalRewardStatus> SortData(List<GoalRewardStatus> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(RewardPopupParts cell, int index, GoalRewardStatus data)
        {
            // SetData must run before SetUp, because SetUp reads the type_ and itemId_ that
            // SetData copies in.
            cell.GoalRewardStatus_ = DataSortList_[index];
            cell.SetData();
            cell.SetUp();
            cell.TouchPosOnCell_ = Vector3.zero;
            cell.CachedGameObject_.SetActive(true);
        }
    }
}
