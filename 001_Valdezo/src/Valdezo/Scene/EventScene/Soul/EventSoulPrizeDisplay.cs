/*
 * Runs the event prize screen, which shows either a normal prize window or a ranking prize window.
 * OnActivateStart looks up the master event for AlterEventId and sets the blurred background. It
 * also points both tab selectors at ChangeTab and, when the open event has DisplayRanking set to
 * 1, requests the ranking rewards and waits for the reply. OnActivateComplete then builds scroll
 * rows from that reply, loads the reward character texture and picks the visible window.
 * OnActivateComplete relies on the request started in OnActivateStart having finished. ChangeTab
 * swaps between the slide panel and the reward view, or leaves the screen if no master event was
 * found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using Valdezo.Common;
using Valdezo.Scene.EventScene;

namespace Valdezo.Scene.EventScene.Soul
{
    public class EventSoulPrizeDisplay : DisplayBase
    {
        [SerializeField] private EventRewardTabSelector tabSelector_;
        [SerializeField] private EventPrizeSlidePanel slidePanel_;
        [SerializeField] private EventPrizeRewardView rewardView_;
        /// <summary>
        /// Set on activation and cleared once deactivation completes. ChangeTab treats null as a
        /// reason to fade to MyPageTop.
        /// </summary>
        private MasterEvent masterEvent_;

        [SerializeField] private EventRewardTabSelector ranking_tabSelector_;

        [SerializeField] private GameObject prizeTabWindow_;
        [SerializeField] private GameObject ranking_prizeTabWindow_;


        [SerializeField] private ScrollViewRewardEventSoulRanking rewardEventRanking_;  // 報酬一覧　スクロールビュー
        [SerializeField] private UITextureCacher rankingRewardGirl;  // 報酬キャラ

        /// <summary>
        /// Kept between activations. CreateCell clears it before refilling.
        /// </summary>
        private List<ScrollViewRewardEventSoulRanking.Data> partsList_ = new List<ScrollViewRewardEventSoulRanking.Data>();

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.EventSoulPrize; }
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            masterEvent_ = null;
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            SetBackGround(true);
            this.masterEvent_ = FindData.GetMasterEvent(DataManager.PlayerData.EventInfo.AlterEventId);

            // Both selectors share one handler, so a tab change in either window updates the same
            // slide panel and reward view.
            this.tabSelector_.TabChangedAction_ = ChangeTab;
            ranking_tabSelector_.TabChangedAction_ = ChangeTab;
            ranking_tabSelector_.SetRankingTab();

            // ランキング情報取得
            if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
            {
                // Flipped by the API callback. The loop below yields one frame at a time until
                // then, so activation does not move on before the request completes.
                bool isApiComplete = false;
                RequestEventSoulrankingGetrewardrankingall param = new RequestEventSoulrankingGetrewardrankingall();
                param.EventId = DataManager.PlayerData.EventInfo.EventId;
                param.NextPoint = 1;
                Singleton<ApiManager>.Instance.EventSoulrankingGetrewardrankingall(param, () => { isApiComplete = true; });
                while (!isApiComplete)
                {
                    yield return null;
                }
            }
        }

        public override IEnumerator OnActivateComplete()
        {
            // ランキング情報所得
            if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
            {
                // Reads the response requested in OnActivateStart, under the same DisplayRanking
                // condition.
                CreateCell();

                // ランキング報酬キャライラスト表示
                rankingRewardGirl.LoadTexture(DataManager.ResponseEventSoulrankingGetrewardrankingall.ValdezoEvent.RewardGirlId.ToString());
            }

            tabSelector_.SetSelectGirlAndCostume();
            ranking_tabSelector_.SetSelectGirlAndCostume();

            // DisplayRanking is passed as the tab mode: 0 selects the normal prize window and 1
            // selects the ranking window.
            SetTab(DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking);
            yield break;
        }

        /// <summary>
        /// AlterDisplay equal to 1 forces mode 0. For example, DisplayRanking 1 with AlterDisplay 1
        /// shows only the normal prize window. Any other mode logs an error and leaves both windows
        /// unchanged.
        /// </summary>
        void SetTab(int isRanking)
        {
            // ランキングの有無
            if (DataManager.PlayerData.EventInfo.AlterDisplay == 1)
            {
                isRanking = 0;
            }

            switch (isRanking)
            {
                // 通常報酬一覧
                case 0:
                    prizeTabWindow_.SetActive(true);
                    ranking_prizeTabWindow_.SetActive(false);
                    break;
                // ランキング報酬一覧
                case 1:
                    prizeTabWindow_.SetActive(false);
                    ranking_prizeTabWindow_.SetActive(true);
                    break;
                default:
                    Log.WithStack("value of isRanking is out of range", true);
                    break;
            }
        }

        void OnBackButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventTop, Color.black);
        }

        void ChangeTab(EventRewardTabSelector.EventRewardTab changedTab)
        {

            // Without a master event, this starts a fade back to MyPageTop and skips the tab
            // switch below.
            if (masterEvent_ == null)
            {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
                return;
            }

            // GirlAndCostume sets up the slide panel from the sorted reward list and hides the
            // reward view. RewardView does the reverse, using the master event and the full reward
            // list.
            switch (changedTab)
            {
                case EventRewardTabSelector.EventRewardTab.GirlAndCostume:
                    this.slidePanel_.SetUp(DataManager.PlayerData.EventInfo.ValdezoEventRewardSort);
                    this.rewardView_.Deactivate();
                    break;
                case EventRewardTabSelector.EventRewardTab.RewardView:
                    this.slidePanel_.Deactivate();
                    this.rewardView_.SetUp(this.masterEvent_, DataManager.PlayerData.EventInfo.ValdezoEventRewardAll);
                    break;
                default:
                    Log.WithStack("its Enum type does not support.", true);
                    break;
            }
        }

        /// <summary>
        /// Builds rows only from ranking rewards whose EventId matches AlterEventId. Whenever
        /// RankLower differs from the last matching entry, a row flagged false is added before that
        /// entry's row flagged true. For example, RankLower values 1, 1, 10 give false, true, true,
        /// false, true. Because tmpRankLower starts at 0, a first entry with RankLower 0 gets no
        /// false row.
        /// </summary>
        void CreateCell()
        {
            int tmpRankLower = 0;
            partsList_.Clear();
            foreach (ValdezoEventRewardRanking ranking in DataManager.ResponseEventSoulrankingGetrewardrankingall.ValdezoEventRewardRanking)
            {
                if (ranking.EventId == DataManager.PlayerData.EventInfo.AlterEventId)
                {
                    if (tmpRankLower != ranking.RankLower)
                    {
                        tmpRankLower = ranking.RankLower;
                        partsList_.Add(new ScrollViewRewardEventSoulRanking.Data(ranking, false));
                    }

                    partsList_.Add(new ScrollViewRewardEventSoulRanking.Data(ranking, true));
                }
            }

            rewardEventRanking_.PanelActivate(partsList_);
        }
        
        /// <summary>
        /// The background id comes from AlterEventId. OnActivateStart always passes true here, so
        /// the background is blurred.
        /// </summary>
        private void SetBackGround(bool isBlur)
        {
            EventUtility utility = new EventUtility();
            int backgroundId = utility.GetTopBackGroundIdFromEventId(DataManager.PlayerData.EventInfo.AlterEventId);
            Background_.SetById(backgroundId);
            Background_.ChangeBlur(isBlur);
        }
    }
}
