/*
 * Lists where a reward, given by type and id, can be obtained, filling a scroll view from the
 * event reward master and the ranking reward master. SetUp opens the dialog and builds the cells
 * only in the open-complete callback, and sets the subtitle right after starting the open. Event
 * rewards are added first and ranking rewards after them, each in master order.
 */
using System.Collections.Generic;

using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.EventScene;

using UnityEngine;

namespace Valdezo.Dialog.EventScene
{
    public class EventHowToGetPopup : BaseDialog
    {
        public const string PrefabPath = "Prefab/EventScene/RankingEvent_HowToGetPop";

        [SerializeField]
        UILabel subTitle_;

        [SerializeField]
        private ScrollViewHowToGet howToGetCell_;

        public void SetUp(int rewardTypeType, int rewardId, string subTitleText)
        {
            OpenDialog(() => CreateCell(rewardTypeType, rewardId));
            subTitle_.text = subTitleText;
        }

        /// <summary>
        /// The true argument is isPlayCloseSe, so the close sound plays.
        /// </summary>
        public void OnClickClose()
        {
            CloseDialog(null, null, true);
        }

        private void CreateCell(int rewardType, int rewardId)
        {
            var partslist = new List<ScrollViewHowToGet.Data>();
            RegisterEventRewardList(partslist, rewardType, rewardId);

            // Ranking rewards are skipped when AlterDisplay is 1.
            if (DataManager.PlayerData.EventInfo.AlterDisplay != 1)
            {
                RegisterRankingRewardList(partslist, rewardType, rewardId);
            }
            
            howToGetCell_.PanelActivate(partslist, 0);
        }

        /// <summary>
        /// イベントランキング報酬マスタリストを追加
        /// </summary>
        /// <param name="partslist"></param>
        private void RegisterEventRewardList(List<ScrollViewHowToGet.Data> partslist, int rewardType, int rewardId)
        {
            // A null list is logged with a stack trace and adds nothing, and null entries are
            // logged and skipped. Unlike the ranking list, these entries are not filtered by event
            // id.
            var eventRewardList = DataManager.PlayerData.EventInfo.ValdezoEventRewardAll;

            if (eventRewardList == null)
            {
                Log.WithStack("eventRewardList is null.");
                return;
            }
            foreach (ValdezoEventRewardAll child in eventRewardList)
            {
                if (child == null)
                {
                    Log.WithStack("child is null.");
                    continue;
                }

                if (child.RewardType != rewardType || child.RewardId != rewardId)
                { continue; }

                partslist.Add(new ScrollViewHowToGet.Data(child));
            }
        }

        /// <summary>
        /// イベントランキング報酬マスタリスト(ランキング)を追加
        /// </summary>
        /// <param name="partslist"></param>
        private void RegisterRankingRewardList(List<ScrollViewHowToGet.Data> partslist, int rewardType, int rewardId)
        {
            var eventRewardRankingList = DataManager.PlayerData.EventInfo.ValdezoEventRewardRanking;

            if (eventRewardRankingList == null)
            {
                Log.WithStack("eventRewardRankingList is null.");
                return;
            }
            foreach (ValdezoEventRewardRanking child in eventRewardRankingList)
            {
                if (child == null)
                {
                    Log.WithStack("child is null.");
                    continue;
                }

                // Ranking entries must belong to the current event id, as well as match the reward
                // type and id.
                if (child.EventId != DataManager.PlayerData.EventInfo.EventId || child.RewardType != rewardType || child.RewardId != rewardId)
                { continue; }

                partslist.Add(new ScrollViewHowToGet.Data(child));
            }
        }

    }
}
