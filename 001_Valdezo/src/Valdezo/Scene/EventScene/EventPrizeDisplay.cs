/*
 * Runs the event prize screen. On activation it picks the event background, looks up the event
 * master record and connects both the normal and the ranking tab selector to ChangeTab. When the
 * open-event response has DisplayRanking set to 1, activation waits for the ranking reward
 * request, then builds the ranking list and loads its reward girl image. ChangeTab switches
 * between the girl-and-costume slide panel and the reward list. SetTab chooses which of the two
 * tab windows is visible. masterEvent_ is set on activation and cleared when deactivation
 * completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Utility;
using Valdezo.Common;
using UnityEngine;
namespace Valdezo.Scene.EventScene
{
    public class EventPrizeDisplay : DisplayBase
    {
        [SerializeField]
        EventRewardTabSelector tabSelector_;

        [SerializeField]
        EventPrizeSlidePanel slidePanel_;

        [SerializeField]
        EventPrizeRewardView rewardView_;
        /// <summary>
        /// Event master record for AlterEventId. OnActivateStart sets it, OnDeactivateComplete
        /// clears it, and ChangeTab passes it to the reward list.
        /// </summary>
        private MasterEvent masterEvent_;

        // ランキングパターン
        [SerializeField]
        EventRewardTabSelector ranking_tabSelector_;

        [SerializeField]
        UnityEngine.GameObject prizeTabWindow_;
        [SerializeField]
        UnityEngine.GameObject ranking_prizeTabWindow_;

        [SerializeField]
        ScrollViewRewardEventRanking rewardEventRanking_;
        /// <summary>
        /// Rows handed to the ranking scroll view. Each CreateCell call clears the list and
        /// rebuilds it.
        /// </summary>
        private List<ScrollViewRewardEventRanking.Data> partsList_ = new List<ScrollViewRewardEventRanking.Data>();

        [SerializeField]
        UITextureCacher rankingRewardGirl;

        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.EventPrize;
            }
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // With masterEvent_ cleared, a tab change that arrives after deactivation takes the
            // MyPageTop fade in ChangeTab.
            this.masterEvent_ = null;
            yield break;
        }
		/// <summary>
		/// When DisplayRanking is 1, this waits for the ranking reward request, whose response
		/// OnActivateComplete then reads from DataManager.
		/// </summary>
		public override IEnumerator  OnActivateStart()
        {
            SetBackGround(true);
            this.masterEvent_ = FindData.GetMasterEvent(DataManager.PlayerData.EventInfo.AlterEventId);

            this.tabSelector_.TabChangedAction_
                = new Action<EventRewardTabSelector.EventRewardTab>(this.ChangeTab);

            // ランキング選任
            this.ranking_tabSelector_.TabChangedAction_ = new Action<EventRewardTabSelector.EventRewardTab>(this.ChangeTab);
            this.ranking_tabSelector_.SetRankingTab();

            // ランキングを表示するなら
            if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
            {
                {
                    bool isApiComplete = false;
                    RequestEventrankingGetrewardrankingall param = new RequestEventrankingGetrewardrankingall();
                    param.EventId = DataManager.PlayerData.EventInfo.EventId;
                    param.NextPoint = 1;
                    // The callback only sets the flag. The loop below yields one frame at a time
                    // until the flag is set, so the coroutine does not end before the response
                    // arrives.
                    Singleton<ApiManager>.Instance.EventrankingGetrewardrankingall(param, () => isApiComplete = true);
                    while (!isApiComplete)
                    {
                        yield return null;
                    }
                }
            }
        }
        public override IEnumerator OnActivateComplete()
        {
            // ランキングを表示するなら
            if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
            {
                this.CreateCell();
                this.rankingRewardGirl.LoadTexture(DataManager.ResponseEventrankingGetrewardrankingall.ValdezoEvent.RewardGirlId.ToString(), null, null);
             }

            this.tabSelector_.SetSelectGirlAndCostume();
            this.ranking_tabSelector_.SetSelectGirlAndCostume();

            SetTab(DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking);
            
            yield break;
        }

        /// <summary>
        /// Shows the normal window for 0 and the ranking window for 1. AlterDisplay equal to 1
        /// forces 0, and any other value leaves both windows as they are.
        /// </summary>
        private void SetTab(int isRanking)
        {
            // AlterDisplayが1の時は通常にする
            if (DataManager.PlayerData.EventInfo.AlterDisplay == 1)
            {
                isRanking = 0;
            }

            if (isRanking == 0)
            {
                this.prizeTabWindow_.SetActive(true);
                this.ranking_prizeTabWindow_.SetActive(false);
            }
            else if (isRanking == 1)
            {
                this.prizeTabWindow_.SetActive(false);
                this.ranking_prizeTabWindow_.SetActive(true);
            }
        }

        private void OnBackButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventTop, Color.black);
        }

        private void ChangeTab(EventRewardTabSelector.EventRewardTab changedTab)
        {

            Log.DebugFJ("EventRewardTabChanged tabNo = " + (int)changedTab);

            // A missing master record starts a fade to MyPageTop, and the tab switch below still
            // runs.
            if (this.masterEvent_ == null) {
				GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.MyPageTop, Color.black);
			}


            // Each tab sets up one panel and deactivates the other. Tab values other than these
            // two change nothing.
            if (changedTab == EventRewardTabSelector.EventRewardTab.GirlAndCostume) {
				this.slidePanel_.SetUp (DataManager.PlayerData.EventInfo.ValdezoEventRewardSort);
				this.rewardView_.Deactivate ();
			} else if (changedTab == EventRewardTabSelector.EventRewardTab.RewardView) {
				this.slidePanel_.Deactivate ();
                this.rewardView_.SetUp (this.masterEvent_, DataManager.PlayerData.EventInfo.ValdezoEventRewardAll);
            }
		}

        // ranking_cellを作成する
        private void CreateCell()
        {
            // Holds the RankLower of the last header added, and a change in it inserts a header
            // row before the entry. With RankLower 1, 1, 11 the list becomes header 1, item, item,
            // header 11, item. A first entry with RankLower 0 gets no header.
            int firstPrizeMin = 0;  // 下限点
            this.partsList_.Clear();
            foreach(ValdezoEventRewardRanking rankingReward in DataManager.ResponseEventrankingGetrewardrankingall.ValdezoEventRewardRanking)
            {
                // Only entries whose EventId equals AlterEventId are listed.
                if (rankingReward.EventId == DataManager.PlayerData.EventInfo.AlterEventId)
                {
                    if (firstPrizeMin != rankingReward.RankLower)
                    {
                        firstPrizeMin = rankingReward.RankLower;
                        this.partsList_.Add(new ScrollViewRewardEventRanking.Data(rankingReward, false));
                    }
                    this.partsList_.Add(new ScrollViewRewardEventRanking.Data(rankingReward, true));
                }
            }

            this.rewardEventRanking_.PanelActivate(this.partsList_, 0);
        }

        // 通常か豪華遊びに来るクラスかわかるようにしておく
        private void SetBackGround(bool isBlur) {
            int backGroundNo = 0;
            // Every MasterEvent entry is visited. The last one whose Id equals EventId sets the
            // background number, and each non-matching entry writes a log line. With no match the
            // number stays 0.
            for (int i = 0; i < DataManager.MasterData.MasterEvent.Count; i++)
            {
                if (DataManager.PlayerData.EventInfo.EventId == DataManager.MasterData.MasterEvent[i].Id)
                {
                    // int.Parse throws if Top_file_name is not a whole number.
                    backGroundNo = int.Parse(DataManager.MasterData.MasterEvent[i].Top_file_name);
                } else {
                    Debug.Log.Debug("Bg not found!!");
                }
            }
            this.Background_.SetById(backGroundNo, false);
            this.Background_.ChangeBlur(isBlur);
        }
    }
}
