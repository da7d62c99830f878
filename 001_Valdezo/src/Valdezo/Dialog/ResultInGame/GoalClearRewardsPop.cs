/*
 * Shows the first-clear reward list after a stage result. On awake the scroll view is lifted out
 * of the dialog, moved far away and deactivated. Once the dialog has opened, cells are built from
 * the stage-close response and the scroll view goes back under its saved parent at its saved
 * position. GoalRewardStatus carries each reward's five integers to the scroll view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    public class GoalClearRewardsPop : BaseDialog
    {
        public ScrollViewGoalClearRewards scrollView_;
        public GameObject scrollViewObject_;
        public UIButton okButton_;
        public UIButton closeButton_;

        private Transform baseTransForm_;
        private Vector3 basePosition_;

        public static string popupPath_ = "Prefab/Dialog/Dialogs/ResultInGame/GoalClearRewardsPop";

        /// <summary>
        /// 閉じるときに呼ばれるデリゲート
        /// </summary>
        public Action backButtonAction_;

        /// <summary>
        /// 起動時
        /// </summary>
        protected override void OnAwake()
        {
            // スクロールビューの回避
            baseTransForm_ = scrollViewObject_.transform.parent;
            // Unity keeps world transforms when the parent changes, so the local position saved
            // here is the one CreateScrollViewCell restores later.
            basePosition_ = scrollViewObject_.transform.localPosition;
            scrollViewObject_.transform.parent = transform.parent;
            // Translate moves along the object's own axes by default, so this shifts it 10000
            // units along its local y.
            scrollViewObject_.transform.Translate(0.0f, 10000.0f, 0.0f);
            scrollView_.CachedGameObject_.SetActive(false);
            
        }

        public void OpenDialog(Action complete)
        {
            // The caller's callback runs before the scroll view is reactivated and filled.
            OpenDialog(() =>
                {
                    if (complete != null)
                    {
                        complete();
                    }
                    scrollView_.CachedGameObject_.SetActive(true);
                    /// 報酬セルの生成
                    CreateScrollViewCell();
                },
                null,
                false);
        }

        /// <summary>
        /// 報酬セルの生成
        /// </summary>
        private void CreateScrollViewCell()
        {
            List<GoalRewardStatus> rewardList_ = new List<GoalRewardStatus>();
            DataManager.ResponseStageClose.StageRewardInfo.StageFirstRewardList.ForEach(reward =>
                {
                    rewardList_.Add(new GoalRewardStatus(reward.Target, reward.Rank, reward.Type, reward.ItemId, reward.Count));
                });
            // スクロールビュー生成
            if (rewardList_.Count > 0)
            {
                // An empty reward list skips cell creation, but the scroll view is still restored
                // below.
                scrollView_.PanelActivate(rewardList_, 0);
            }

            // スクロールビューの復元
            scrollViewObject_.transform.parent = baseTransForm_;
            scrollViewObject_.transform.localPosition = basePosition_;
            // Reparenting recomputes the local scale against the new parent, so it is forced back
            // to one.
            scrollViewObject_.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// ハードウェアバック処理
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            // This must be assigned before the back key is handled, because it is invoked without
            // a null check.
            backButtonAction_();
        }
    }

    public class GoalRewardStatus
    {
        public GoalRewardStatus(int target, int rank, int type, int itemId, int count)
        {
            Type_ = type;
            ItemId_ = itemId;
            Target_ = target;
            Rank_ = rank;
            Count_ = count;
        }

        public int Type_ { get; set; }
        public int ItemId_ { get; set; }
        public int Target_ { get; set; }
        public int Rank_ { get; set; }
        public int Count_ { get; set; }
    }
}
