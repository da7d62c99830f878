/*
 * Shows the ghost event's prize screen, which has a normal reward window and a ranking reward
 * window, only one of them visible at a time. OnActivateStart sets the blurred background, loads
 * the event master, wires both tab selectors to ChangeTab and, when the open-event response has
 * DisplayRanking equal to 1, waits for the ranking-reward API response. OnActivateComplete then
 * builds the ranking list from that response, loads the reward girl texture and picks the window
 * through SetTab using the same DisplayRanking value. ChangeTab switches between the
 * girl-and-costume panel and the reward list.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Scene.Common;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.EventGhostScene
{
    public class EventGhostPrizeDisplay : DisplayBase
    {
        #region SerializeField
        /// <summary>
        /// ガールズ＆コスチューム、報酬一覧ふたつのタブが入っている
        /// </summary>
        [SerializeField]
        private EventRewardTabSelector tabSelector_ = null;

        [SerializeField]
        private EventPrizeSlidePanel slidePanel_ = null;

        [SerializeField]
        private EventPrizeRewardView rewardView_ = null;
        #endregion

        #region フィールド
        /// <summary>
        /// 現在のイベント情報
        /// </summary>
        private MasterEvent masterEvent_;

        /// <summary>
        /// ランキングのタブ
        /// </summary>
        [SerializeField]
        private EventRewardTabSelector ranking_tabSelector_ = null;

        /// <summary>
        /// 報酬のタブ
        /// </summary>
        [SerializeField]
        private GameObject prizeTabWindow_ = null;

        /// <summary>
        /// ランキング用報酬のタブ表示
        /// </summary>
        [SerializeField]
        private GameObject ranking_prizeTabWindow_ = null;

        /// <summary>
        /// スクロールビュー
        /// </summary>
        [SerializeField]
        private ScrollViewRewardEventGhostRanking rewardEventRanking_ = null;

        [SerializeField]
        private UITextureCacher rankingRewardGirl = null;

        /// <summary>
        /// CreateCell clears and rebuilds this list on each call before handing it to
        /// rewardEventRanking_.
        /// </summary>
        private List<ScrollViewRewardEventGhostRanking.Data> partsList_ = new List<ScrollViewRewardEventGhostRanking.Data>();
        #endregion

        #region Properties
        /// <summary>
        /// ディスプレイID
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.EventGhostPrize;
            }
        }
        #endregion

        #region コルーチン
        /// <summary>
        /// 無効化開始
        /// </summary>
        /// <returns></returns>
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        /// <summary>
        /// 無効化完了
        /// </summary>
        /// <returns></returns>
        public override IEnumerator OnDeactivateComplete()
        {
            // 念のためイベント情報をクリアしておく
            masterEvent_ = null;

            // masterEvent_ is loaded again in OnActivateStart.
            yield break;
        }

        /// <summary>
        /// 有効化開始
        /// </summary>
        /// <returns></returns>
        public override IEnumerator OnActivateStart()
        {
            // 背景の変更
            this.SetBackGround(true);

            // マスタイベント情報の取得
            masterEvent_ = FindData.GetMasterEvent(DataManager.PlayerData.EventInfo.EventId);

            // 報酬表示クリック時用イベント登録
            tabSelector_.TabChangedAction_ = this.ChangeTab;

            // ランキング報酬表示クリック時用イベント登録
            ranking_tabSelector_.TabChangedAction_ = this.ChangeTab;
            ranking_tabSelector_.SetRankingTab();

            // ランキング報酬過去分API
            if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
            {
                bool isApiComplete = false;
                var param = new RequestEventGhostrankingGetrewardrankingall();
                param.EventId = DataManager.PlayerData.EventInfo.EventId;
                param.NextPoint = 1; // この処理では使用しないため適当な値を代入
                // The callback only sets the flag. The loop below yields once per frame until it
                // does, so activation does not finish before the response arrives.
                Singleton<ApiManager>.Instance.EventGhostrankingGetrewardrankingall(param, () => isApiComplete = true);

                while (!isApiComplete)
                {
                    yield return null;
                }
            }

            yield break;
        }

        /// <summary>
        /// 有効化完了
        /// </summary>
        /// <returns></returns>
        public override IEnumerator OnActivateComplete()
        {
            // Cells and the reward girl texture are built only when DisplayRanking is 1, the same
            // condition under which OnActivateStart fetched the ranking response.
            if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 1)
            {
                this.CreateCell();

                rankingRewardGirl.LoadTexture
                    (DataManager.ResponseEventGhostrankingGetrewardrankingall.ValdezoEvent.RewardGirlId.ToString());
            }

            // ガールズ＆コスチュームの背景変更
            tabSelector_.SetSelectGirlAndCostume();
            ranking_tabSelector_.SetSelectGirlAndCostume();

            // タブを切り替える
            this.SetTab(DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking);

            yield break;
        }


        /// <summary>
        /// タブを変える
        /// </summary>
        private void SetTab(int isRanking)
        {
            // 0 shows the normal prize window and 1 the ranking prize window. Any other value only
            // logs and leaves both windows as they were.
            switch (isRanking)
            {
                case 0:
                    prizeTabWindow_.SetActive(true);
                    ranking_prizeTabWindow_.SetActive(false);
                    break;

                case 1:
                    prizeTabWindow_.SetActive(false);
                    ranking_prizeTabWindow_.SetActive(true);
                    break;

                default:
                    Valdezo.Debug.Log.WithStack("value of isRanking is out of range");
                    break;
            }
        }

        #endregion

        #region コールバック
        /// <summary>
        /// 戻るボタンが押された時の処理
        /// </summary>
        private void OnBackButton()
        {
            // Fades back to the event top display.
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventTop, Color.black);
        }

        /// <summary>
        /// 報酬表示の変更時に呼ばれて、実際の表示を切り替える
        /// </summary>
        /// <param name="changedTab"></param>
        private void ChangeTab(EventRewardTabSelector.EventRewardTab changedTab)
        {

            // イベント情報の存在チェック
            if (this.masterEvent_ == null)
            {
                // マイページへ飛ばしておく
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
            }

            // GirlAndCostume sets up the slide panel and hides the reward view. RewardView does
            // the reverse, passing the event master loaded in OnActivateStart.
            switch (changedTab)
            {
                case EventRewardTabSelector.EventRewardTab.GirlAndCostume:
                    slidePanel_.SetUp(DataManager.PlayerData.EventInfo.ValdezoEventRewardSort);
                    rewardView_.Deactivate();
                    break;
                case EventRewardTabSelector.EventRewardTab.RewardView:
                    slidePanel_.Deactivate();
                    rewardView_.SetUp(this.masterEvent_, DataManager.PlayerData.EventInfo.ValdezoEventRewardAll);
                    break;
                default:
                    Valdezo.Debug.Log.WithStack("its Enum type does not support.");
                    break;
            }
        }

        /// <summary>
        /// セルの出力
        /// </summary>
        private void CreateCell()
        {
            // Keeps only rows for the current event. Whenever RankLower changes from the previous
            // kept row, an extra Data built with false is added before that row's own Data built
            // with true. For RankLower values 1, 1, 3 the list becomes false(1), true(1), true(1),
            // false(3), true(3). Because rank starts at 0, the first kept row gets the extra entry
            // unless its RankLower is 0.
            int rank = 0;
            partsList_.Clear();

            foreach (var param in DataManager.ResponseEventGhostrankingGetrewardrankingall.ValdezoEventRewardRanking)
            {
                if (param.EventId == DataManager.PlayerData.EventInfo.EventId)
                {
                    if (rank != param.RankLower)
                    {
                        rank = param.RankLower;
                        partsList_.Add(new ScrollViewRewardEventGhostRanking.Data(param, false));
                    }
                    partsList_.Add(new ScrollViewRewardEventGhostRanking.Data(param, true));
                }
            }

            rewardEventRanking_.PanelActivate(partsList_);
        }
        #endregion

        /// <summary>
        /// Picks the background by event ID through EventUtility and applies it with blur on or off
        /// according to isBlur.
        /// </summary>
        private void SetBackGround(bool isBlur)
        {
            EventUtility eventUtility = new EventUtility();

            int backGroundId = eventUtility.GetTopBackGroundIdFromEventId(DataManager.PlayerData.EventInfo.EventId);

            this.Background_.SetById(backGroundId, false);

            this.Background_.ChangeBlur(isBlur);
        }
    }
}
