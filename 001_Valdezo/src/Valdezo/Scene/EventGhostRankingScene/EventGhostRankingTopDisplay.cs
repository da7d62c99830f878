/*
 * Runs the event ranking top screen. It shows the player's event points and rank, three ranking
 * tabs (rival, top users, friends) that feed a shared scroll view, and the reward slots for the
 * player's current and next rank bands. OnAwake wires the scroll view's first-cell and last-cell
 * hooks, and each activation runs SetUp, which builds the rival list from the rival response
 * already held in DataManager without sending a request. Tab presses request fresh lists, and the
 * scroll hooks page more rival or top-user entries. cellList_, nowMinIndex_, nowMaxIndex_,
 * totalCount_ and isLoading_ track the loaded window between those requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.EventGhostRankingScene
{
    /// <summary>
    /// イベリキのトップ画面
    /// </summary>
    public class EventGhostRankingTopDisplay : DisplayBase
    {
        /// <summary>
        /// Records which tab is showing. SetPreviousRanking and SetNextRanking read it, so only the
        /// Rival and TopUser tabs page more entries from the server.
        /// </summary>
        private enum TabCurcor
        {
            Rival = 0,
            TopUser,
            Friend,
        }

        /// <summary>
        /// One reward slot on screen. SetPrizeCount turns on one of its four part groups, chosen by
        /// reward type, and prizeIcon_ shows the reward's texture.
        /// </summary>
        [Serializable]
        public class EventRankingRewardCell
        {
            /// <summary>
            /// parentObj_ is the root that ResetPrizeCell and SetPrizeCount toggle to hide or show
            /// the whole part.
            /// </summary>
            [Serializable]
            public class BasePartsObj
            {
                public GameObject parentObj_;
            }

            [Serializable]
            public class GirlIconObj : BasePartsObj
            {
                public UILabel prizeNum_;
                public UISprite flame_;
                /// <summary>
                /// image_ and flame_ are hidden for costume rewards, and ResetPrizeCell turns them
                /// back on.
                /// </summary>
                public UITexture image_;
            }

            [Serializable]
            public class LuckStoneObj : BasePartsObj
            {
                public UILabel prizeNum_;
            }

            [Serializable]
            public class MoneyObj : BasePartsObj
            {
                public UILabel prizeNum_;
            }

            [Serializable]
            public class ItemObj : BasePartsObj
            {
                public UILabel prizeNum_;
            }

            /// <summary>
            /// Loaded by LoadTexture with the reward type and reward id passed as strings.
            /// </summary>
            public UITextureCacher prizeIcon_;
            public GirlIconObj girlIcon_;
            public LuckStoneObj luckStone_;
            public MoneyObj money_;
            public ItemObj item_;
        }

        /// <summary>
        /// Page size for the rival, top-user and partial requests. GetPrevious and GetNext also
        /// page only when totalCount_ is at least this value.
        /// </summary>
        private const int RequestListNum = 100;
        /// <summary>
        /// Shared list handed to the scroll view. Every tab handler and paging callback clears it
        /// and refills it with the rows it shows.
        /// </summary>
        public List<ScrollViewEventRanking.Data> cellList_ = new List<ScrollViewEventRanking.Data>();
        /// <summary>
        /// Set when a partial page request is sent and cleared in RankingGetpartApiCallback. While
        /// set, the scroll hooks send no second request.
        /// </summary>
        private bool isLoading_ = false;

        /// <summary>
        /// Set from TotalCount by the rival, top-user and friend loads. Paging callbacks leave it
        /// unchanged.
        /// </summary>
        private int totalCount_ = 0; // 総件数
        /// <summary>
        /// nowMinIndex_ and nowMaxIndex_ hold server RankingIndex values, not positions in
        /// cellList_. GetPrevious and GetNext compute their next page from them.
        /// </summary>
        private int nowMinIndex_ = 0; // 取得済みの首位インデックス
        private int nowMaxIndex_ = 0; // 取得済みの末位インデックス

        [SerializeField] private ScrollViewEventRanking scrollViewEventRanking_ = null;
        [SerializeField] private UILabel eventPoint_ = null;
        [SerializeField] private UILabel nowRanking_ = null;
        [SerializeField] private UILabel nowPrize_ = null;
        [SerializeField] private UILabel nextPrize_ = null;

        [SerializeField] private UISprite rivalTab_ = null;
        /// <summary>
        /// Each tab has a sprite shown while it is selected and a button shown while it is not.
        /// Every tab handler sets each pair to opposite states.
        /// </summary>
        [SerializeField] private UIButton ribalButton_ = null;
        [SerializeField] private UISprite topUserTab_ = null;
        [SerializeField] private UIButton topUserButton_ = null;
        [SerializeField] private UISprite frendTab_ = null;
        [SerializeField] private UIButton frendButton_ = null;

        /// <summary>
        /// Shown with a localized message whenever the list is left empty for a known reason, and
        /// hidden when rows are shown.
        /// </summary>
        [SerializeField] private UILabel cautionLabel = null;

        /// <summary>
        /// The four current-reward slots, filled in order by SetPrizeIcon as matching reward rows
        /// are found.
        /// </summary>
        [SerializeField] private EventRankingRewardCell nowPrizeIcon1_ = null;
        [SerializeField] private EventRankingRewardCell nowPrizeIcon2_ = null;
        [SerializeField] private EventRankingRewardCell nowPrizeIcon3_ = null;
        [SerializeField] private EventRankingRewardCell nowPrizeIcon4_ = null;
        /// <summary>
        /// The four next-reward slots, filled in order by SetNextPrize.
        /// </summary>
        [SerializeField] private EventRankingRewardCell nextPrizeIcon1_ = null;
        [SerializeField] private EventRankingRewardCell nextPrizeIcon2_ = null;
        [SerializeField] private EventRankingRewardCell nextPrizeIcon3_ = null;
        [SerializeField] private EventRankingRewardCell nextPrizeIcon4_ = null;

        /// <summary>
        /// 現在のタブを識別する
        /// </summary>
        private TabCurcor tabCurcor_ = TabCurcor.Rival;

        /// <summary>
        /// 使用するカメラの指定
        /// </summary>
        /// <returns>使用するカメラのフラグ</returns>
        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.EventGhostRanking; } }

        /// <summary>
        /// 作成
        /// </summary>
        protected override void OnAwake()
        {
            // Hooks are set once here, so scrolling to either end of any list later shown calls
            // back into the paging logic.
            scrollViewEventRanking_.onFirstCellShow_ = SetPreviousRanking;
            scrollViewEventRanking_.onLastCellShow_ = SetNextRanking;
        }

        /// <summary>
        /// ディスプレイが消えるときの処理(始まり)
        /// </summary>
        /// <returns>WaitForEndOfFrame</returns>
        public override IEnumerator OnDeactivateStart()
        {
            // Nothing is torn down, so the list, indices and scroll hooks stay as they were until
            // the next activation rebuilds them.
            yield break;
        }

        /// <summary>
        /// ディスプレイが消えるときの処理(終わり)
        /// </summary>
        /// <returns>WaitForEndOfFrame</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// ディスプレイが表示されるときの処理(始まり)
        /// </summary>
        /// <returns>WaitForEndOfFrame</returns>
        public override IEnumerator OnActivateStart()
        {
            // SetUp reads only cached responses in DataManager, so the rival ranking, event top
            // and reward ranking data must already be loaded before this display activates.
            SetUp();
            yield break;
        }

        /// <summary>
        /// ディスプレイが表示されるときの処理(終わり)
        /// </summary>
        /// <returns>WaitForEndOfFrame</returns>
        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// 下準備
        /// </summary>
        private void SetUp()
        {
            // 背景をセットする
            SetBackGround(true);
            // 自分の成績をセットする
            SetMyPerformance();
            // タブを初期化する
            SetTab();
            // ライバルランキングの初期表示の作成。
            AddCell();
            // 現在の獲得賞品を設定する。
            SetNowPrize();
        }

        /// <summary>
        /// セルの作成
        /// </summary>
        private void AddCell()
        {
            // With zero event points no rival data is used: the caution message shows over an
            // empty list. OnPressRivalButton and OnPressFrendButton apply the same rule.
            if (DataManager.PlayerData.EventInfo.TotalEventPoint == 0)
            {
                cautionLabel.text = Localization.Get("EventRanking_NoPlayerScore");
                cautionLabel.gameObject.SetActive(true);
                cellList_.Clear();
                // An empty list is passed so the scroll view clears any rows from an earlier
                // visit.
                scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
            }
            else
            {
                cautionLabel.gameObject.SetActive(false);
                cellList_.Clear();

                // Reset here; CreateRivalRankingList sets both from the cached response.
                nowMinIndex_ = 0;
                nowMaxIndex_ = 0;

                // The returned value is the cell index the scroll view starts at, chosen so the
                // player's own row sits near the top.
                int myidex_ = CreateRivalRankingList(DataManager.ResponseEventGhostrankingGeteventrival);

                scrollViewEventRanking_.PanelActivate(cellList_, myidex_, false);
            }
        }

        /// <summary>
        /// ライバルランキングリストを作成する。
        /// </summary>
        private int CreateRivalRankingList(ResponseEventGhostrankingGeteventrival rivalData)
        {
            // Rebuilds cellList_ from a rival response in server order. It takes nowMinIndex_ from
            // the first entry's RankingIndex and derives nowMaxIndex_ from the list length, copies
            // TotalCount, and returns the scroll start index (0 when the player's row is not
            // found).
            int myidex_ = 0;

            // Loops RankingPlayerCount times while indexing RankingPlayerList, so the two counts
            // are expected to agree.
            for (int i = 0; i < rivalData.RankingPlayerCount; i++)
            {
                // 最初のプレイヤーを取得
                if (i == 0)
                {
                    // The first rival's RankingIndex is the window's first index; Rank can
                    // differ from it when players share a rank.
                    nowMinIndex_ = rivalData.RankingPlayerList[i].RankingIndex;
                }

                //2行目の位置を予約する
                if (rivalData.RankingPlayerList[i].PlayerCode == DataManager.PlayerData.InviteCode)
                {
                    // Aims to start the view two rows above the player. Player at i=5 gives 3. At
                    // i=2 the result is 0, so i=2 is kept, and the check after the loop then sets
                    // it to 0.
                    int testcount = i - 2;
                    myidex_ = testcount <= 0 ? i : testcount;
                }

                // Rows keep server order, so cell i holds the i-th rival entry.
                cellList_.Add(new ScrollViewEventRanking.Data(rivalData.RankingPlayerList[i]));
            }

            // 取得したデータが3件以下ならランキングの中段位置に表示する（4件目に自分の行が表示されるように調整する）
            if (myidex_ <= 2)
            {
                // Any start of 0 to 2 becomes 0, keeping the list at the top. A player at i=4
                // gives 2 here and so starts at 0, showing the player on the fifth row.
                myidex_ = 0;
            }

            //最終プレイヤーを取得
            nowMaxIndex_ = nowMinIndex_ + rivalData.RankingPlayerList.Count - 1;

            // Later paging decisions in GetPrevious and GetNext compare against this total.
            totalCount_ = rivalData.TotalCount;

            return myidex_;
        }

        /// <summary>
        /// 自分の成績をセットする
        /// </summary>
        private void SetMyPerformance()
        {
            // イベントポイントをセットする。
            eventPoint_.text = DataManager.PlayerData.EventInfo.TotalEventPoint + "pt";

            // 獲得ポイントが0点なら順位の箇所を[---位]にする
            if (DataManager.PlayerData.EventInfo.TotalEventPoint > 0)
            {
                // Finds the rival entry whose RankingIndex equals MyIndex and shows its Rank. If
                // none matches, nowRanking_ keeps whatever text it had.
                foreach (var ranking in DataManager.ResponseEventGhostrankingGeteventrival.RankingPlayerList)
                {
                    if (DataManager.ResponseEventGhostrankingGeteventrival.MyIndex == ranking.RankingIndex)
                    {
                        nowRanking_.text = ranking.Rank + "位";
                        break;
                    }
                }
            }
            else
            {
                // Zero points shows the placeholder rank rather than searching the rival list.
                nowRanking_.text = "---位";
            }
        }

        /// <summary>
        /// 獲得報酬ボタンが押された時の処理
        /// </summary>
        public void OnPressPrize()
        {
            // Collects reward ids from the event top response, downloads them, and only then moves
            // to the prize display.
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            List<int> dlList = new List<int>();
            // Only rewards whose RewardType is 1 are queued for download. The others move to the
            // prize display without a download.
            DataManager.ResponseEventGhostGeteventtop.ValdezoEventRewardAll.ForEach(reward => {
                if (reward.RewardType == 1)
                {
                    dlList.Add(reward.RewardId);
                }
            });

            // A fresh downloader component is added to this object on every press.
            GameObjectDownLoader dl = gameObject.AddComponent<GameObjectDownLoader>();
            dl.Initialize(dlList, true, true);
            dl.Execute(() => {
                // Runs from the download's completion callback, so the fade starts only after the
                // download finishes.
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostPrize, Color.black, false, null);
            }, DownloadShow.Full);
        }

        /// <summary>
        /// タブのセットアップ
        /// </summary>
        private void SetTab()
        {
            // Same tab states as OnPressRivalButton: the rival tab is selected and the other two
            // tabs show their buttons.
            rivalTab_.gameObject.SetActive(true);
            ribalButton_.gameObject.SetActive(false);
            topUserTab_.gameObject.SetActive(false);
            topUserButton_.gameObject.SetActive(true);
            frendTab_.gameObject.SetActive(false);
            frendButton_.gameObject.SetActive(true);
        }
        /// <summary>
        /// ライバルタブが押された時の処理
        /// </summary>
        public void OnPressRivalButton()
        {
            // Selects the rival tab and requests a fresh rival window of RequestListNum entries,
            // then rebuilds the list with the player's row near the top.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);

            tabCurcor_ = TabCurcor.Rival;
            rivalTab_.gameObject.SetActive(true);
            ribalButton_.gameObject.SetActive(false);
            topUserTab_.gameObject.SetActive(false);
            topUserButton_.gameObject.SetActive(true);
            frendTab_.gameObject.SetActive(false);
            frendButton_.gameObject.SetActive(true);

            // APIを叩くためのデータ作成
            RequestEventGhostrankingGeteventrival request = new RequestEventGhostrankingGeteventrival();
            // Asks for the same page size used by paging, so the first window matches later page
            // requests.
            request.Count = RequestListNum;
            request.EventId = DataManager.PlayerData.EventInfo.EventId;

            // 獲得ポイント0でAPIを叩いた場合エラーが発生するためこちらで制御する。
            if (DataManager.PlayerData.EventInfo.TotalEventPoint == 0)
            {
                // No request is sent in this branch. The list is only emptied, and the earlier
                // indices and totalCount_ are left as they were.
                cautionLabel.text = Localization.Get("EventRanking_NoPlayerScore");
                cautionLabel.gameObject.SetActive(true);
                cellList_.Clear();
                scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
            }
            else
            {
                cautionLabel.gameObject.SetActive(false);

                // APIを叩く
                ApiManager.Instance.EventGhostrankingGeteventrival(request, () =>
                {
                    // The callback reads the response from DataManager instead of a parameter, so
                    // the list is rebuilt from whatever the API stored there.
                    cellList_.Clear();

                    nowMinIndex_ = 0;
                    nowMaxIndex_ = 0;

                    var entity = DataManager.ResponseEventGhostrankingGeteventrival;
                    var num = entity.RankingPlayerCount;
                    totalCount_ = entity.TotalCount;
                    int myidex = 0;
                    for (var i = 0; i < num; i++)
                    {
                        //最初のプレイヤーを取得
                        if (i == 0)
                        {
                            // The first rival's RankingIndex is the window's first index.
                            nowMinIndex_ = entity.RankingPlayerList[i].RankingIndex;
                        }
                        //2行目の位置を予約する
                        if (entity.RankingPlayerList[i].PlayerCode == DataManager.PlayerData.InviteCode)
                        {
                            // Same start-row rule as CreateRivalRankingList. Player at i=6 gives
                            // 4, and player at i=3 gives 1, which the check below turns into 0.
                            if (i - 2 > 0)
                            {
                                myidex = i - 2;
                            }
                            else
                            {
                                myidex = i;
                            }
                        }
                        cellList_.Add(new ScrollViewEventRanking.Data(entity.RankingPlayerList[i]));
                    }

                    //最終プレイヤーを取得
                    nowMaxIndex_ = nowMinIndex_ + entity.RankingPlayerList.Count - 1;
                    // 取得したデータが3件以下ならランキングの中段位置に表示する（4件目に自分の行が表示されるように調整する）
                    if (myidex > 2)
                    {
                        scrollViewEventRanking_.PanelActivate(cellList_, myidex, false);
                    }
                    else
                    {
                        scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                    }
                });
            }
        }

        /// <summary>
        /// 上位プレイヤータブが押された時の処理
        /// </summary>
        public void OnPressTopUserButton()
        {
            // Selects the top-user tab and loads the first RequestListNum ranks from the top, with
            // no zero-point check.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);

            tabCurcor_ = TabCurcor.TopUser;
            rivalTab_.gameObject.SetActive(false);
            ribalButton_.gameObject.SetActive(true);
            topUserTab_.gameObject.SetActive(true);
            topUserButton_.gameObject.SetActive(false);
            frendTab_.gameObject.SetActive(false);
            frendButton_.gameObject.SetActive(true);

            // APIを叩くためのデータ作成
            RequestEventGhostrankingGeteventtop request = new RequestEventGhostrankingGeteventtop();
            request.Count = RequestListNum;
            request.EventId = DataManager.PlayerData.EventInfo.EventId;

            // APIを叩く
            ApiManager.Instance.EventGhostrankingGeteventtop(request, () =>
            {
                cellList_.Clear();

                nowMinIndex_ = 0;
                // The top list starts at ranking index 0, so 100 entries give a window of 0 to 99
                // for GetNext to continue from.
                nowMaxIndex_ = nowMinIndex_ + DataManager.ResponseEventGhostrankingGeteventtop.RankingPlayerList.Count - 1;
                cautionLabel.gameObject.SetActive(false);

                var entity = DataManager.ResponseEventGhostrankingGeteventtop;
                var num = entity.RankingPlayerCount;
                totalCount_ = entity.TotalCount;
                // Rows are added in server order, from the best rank down.
                for (var i = 0; i < num; i++)
                {
                    cellList_.Add(new ScrollViewEventRanking.Data(entity.RankingPlayerList[i]));
                }

                // The top-user list always opens at its first row.
                scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
            });
        }
        /// <summary>
        /// フレンドタブが押された時の処理
        /// </summary>
        public void OnPressFrendButton()
        {
            // Selects the friend tab and loads the friend ranking. The request sets no Count, and
            // this tab never pages.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);

            tabCurcor_ = TabCurcor.Friend;
            rivalTab_.gameObject.SetActive(false);
            ribalButton_.gameObject.SetActive(true);
            topUserTab_.gameObject.SetActive(false);
            topUserButton_.gameObject.SetActive(true);
            frendTab_.gameObject.SetActive(true);
            frendButton_.gameObject.SetActive(false);

            // APIを叩くためのデータ作成
            RequestEventGhostrankingGeteventfriend request = new RequestEventGhostrankingGeteventfriend();
            request.EventId = DataManager.PlayerData.EventInfo.EventId;

            // APIを叩く
            ApiManager.Instance.EventGhostrankingGeteventfriend(request, () =>
            {
                // After the response, one of three cases applies: the player has zero points, the
                // player has no friends, or the friend ranking has too few entries. Each of these
                // shows a message over an empty list instead of rows.
                int num = DataManager.ResponseEventGhostrankingGeteventfriend.FriendInfoCount;
                // 獲得ポイントが0点
                if (DataManager.PlayerData.EventInfo.TotalEventPoint == 0)
                {
                    cautionLabel.text = Localization.Get("EventRanking_NoPlayerScore");
                    cautionLabel.gameObject.SetActive(true);
                    cellList_.Clear();
                    scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                }
                // フレンドが誰もいない
                else if(num == 0)
                {
                    // フレンドはいませんのメッセージ出せ
                    cautionLabel.text = Localization.Get("EventRanking_NoFriend");
                    cautionLabel.gameObject.SetActive(true);
                    cellList_.Clear();
                    scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                }
                else
                {
                    cellList_.Clear();
                    var entity = DataManager.ResponseEventGhostrankingGeteventfriend;
                    var day = entity.RankingPlayerCount;
                    totalCount_ = entity.TotalCount;
                    // フレンドがいても獲得点数が０点人しかいない場合
                    if (day <= 1)
                    {
                        // A ranking of one entry or none shows the no-friend-score message rather
                        // than a list.
                        cautionLabel.text = Localization.Get("EventRanking_NoFriendScore");
                        cautionLabel.gameObject.SetActive(true);
                        cellList_.Clear();
                        scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                    }
                    else
                    {
                        // Sets nowMinIndex_ to count-1 and nowMaxIndex_ to 2*count-2, so 5 entries
                        // give 4 and 8. The Friend case in the scroll hooks never pages, so these
                        // values drive no request.
                        nowMinIndex_ = DataManager.ResponseEventGhostrankingGeteventfriend.RankingPlayerList.Count-1;
                        nowMaxIndex_ = nowMinIndex_ + DataManager.ResponseEventGhostrankingGeteventfriend.RankingPlayerList.Count-1;
                        cautionLabel.gameObject.SetActive(false);
                        for(var i=0;i<day; i++)
                        {
                            cellList_.Add(new ScrollViewEventRanking.Data(entity.RankingPlayerList[i]));
                        }

                        // The friend list always opens at its first row.
                        scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                    }
                }
            });
        }

        /// <summary>
        /// 現在の獲得賞品を設定する
        /// </summary>
        private void SetNowPrize()
        {
            // Clears all eight slots first, so slots from an earlier activation don't keep stale
            // parts when fewer rewards match now.
            foreach (var cell in new[] { nowPrizeIcon1_, nowPrizeIcon2_, nowPrizeIcon3_, nowPrizeIcon4_, nextPrizeIcon1_, nextPrizeIcon2_, nextPrizeIcon3_, nextPrizeIcon4_ })
            {
                ResetPrizeCell(cell);
            }
            // myRanking_ stays 0 when the player's entry is not found, and then only a band whose
            // RankHigh is 0 or less could match it.
            int myRanking_ = 0;
            int rangeFirst = 0;
            int rangeLast = 0;
            if (DataManager.PlayerData.EventInfo.TotalEventPoint > 0)
            {
                //ランキングの一覧から自分のランキングを取得する。
                foreach (var ranking in DataManager.ResponseEventGhostrankingGeteventrival.RankingPlayerList)
                {
                    if (DataManager.ResponseEventGhostrankingGeteventrival.MyIndex == ranking.RankingIndex)
                    {
                        myRanking_ = ranking.Rank;
                        break;
                    }
                }

                // Counts rewards placed in the current slots. Each matching reward row takes the
                // next slot, and SetPrizeIcon only logs after four.
                int rewardCount = 0;
                // The dashed text stays when no band matches, and the icon parts stay hidden.
                nowPrize_.text = "--------------------------";
                // 自分の順位を含む範囲の報酬を表示する。
                foreach (var rewardInfo in DataManager.ResponseEventGhostrankingGetrewardrankingall.ValdezoEventRewardRanking)
                {
                    // A row matches when it belongs to this event and RankHigh <= rank <=
                    // RankLower. Rank 15 matches a 11～20 row. Several rows of the same band each
                    // add one reward.
                    if (rewardInfo.EventId == DataManager.PlayerData.EventInfo.EventId && rewardInfo.RankHigh <= myRanking_ && myRanking_ <= rewardInfo.RankLower)
                    {
                        rangeFirst = rewardInfo.RankHigh;
                        SetPrizeIcon(rewardCount, rewardInfo.RewardCount, rewardInfo.RewardId, rewardInfo.RewardType);
                        rewardCount++;
                        // The band label is rewritten by each matching row, so it shows the last
                        // matching row's range.
                        nowPrize_.text = rewardInfo.RankHigh + "～" + rewardInfo.RankLower+"位";
                    }
                }

                // 現在の範囲より上位の範囲の開始順位を取得する。
                foreach (var rewardInfo in DataManager.ResponseEventGhostrankingGetrewardrankingall.ValdezoEventRewardRanking)
                {
                    // Keeps the RankHigh of the last row, in list order, whose band starts above
                    // the player's band. With bands 1, 2-3, 4-10 and 11-20 listed ascending and
                    // rangeFirst 11, rangeLast ends at 4. With rangeFirst 0, only a row with a
                    // negative RankHigh could match.
                    if (rewardInfo.EventId == DataManager.PlayerData.EventInfo.EventId && rewardInfo.RankHigh < rangeFirst)
                    {
                        rangeLast = rewardInfo.RankHigh;
                    }
                }

                //次の賞品を見せる
                int nextRewardCount = 0;
                // Ends as the RankLower of the last row for this event in list order, which is the
                // lowest band when rows are listed ascending.
                int prizeLast = 0;
                nextPrize_.text = "--------------------------";
                foreach (var rewardInfo in DataManager.ResponseEventGhostrankingGetrewardrankingall.ValdezoEventRewardRanking)
                {
                    if (rewardInfo.EventId == DataManager.PlayerData.EventInfo.EventId)
                    {
                        prizeLast = rewardInfo.RankLower;
                    }
                }

                //次の報酬を取得
                foreach (var rewardInfo in DataManager.ResponseEventGhostrankingGetrewardrankingall.ValdezoEventRewardRanking)
                {
                    // A player outside every band (rewardCount 0) is shown the band whose
                    // RankLower equals prizeLast. Otherwise the next band is the one whose
                    // RankHigh equals rangeLast. For a player in the top band, rangeLast stays 0,
                    // so only a row with RankHigh 0 would match and the dashes stay.
                    if (rewardInfo.EventId == DataManager.PlayerData.EventInfo.EventId)
                    {
                        //rewardCountが0ということはランク外。
                        if(rewardCount == 0)
                        {
                            if (rewardInfo.RankLower == prizeLast)
                            {
                                SetNextPrize(nextRewardCount, rewardInfo.RewardCount, rewardInfo.RewardId, rewardInfo.RewardType);
                                nextRewardCount++;
                                nextPrize_.text = rewardInfo.RankHigh + "～" + rewardInfo.RankLower + "位のごほうび";
                            }
                        }
                        else if(rewardInfo.RankHigh == rangeLast)
                        {
                            //次の報酬を設定する。
                            SetNextPrize(nextRewardCount, rewardInfo.RewardCount, rewardInfo.RewardId, rewardInfo.RewardType);
                            nextRewardCount++;
                            nextPrize_.text = rewardInfo.RankHigh + "～" + rewardInfo.RankLower  + "位のごほうび";
                        }
                    }
                }
            }
            else
            {
                // Zero points shows placeholders for both prize texts, and all slots stay cleared.
                nowPrize_.text = "--------------------------";
                nextPrize_.text = "--------------------------";
            }
        }
        /// <summary>
        /// 次の報酬を出す
        /// </summary>
        /// <param name="count">設定位置</param>
        /// <param name="rewardCount">報酬数</param>
        /// <param name="rewardId">報酬ID</param>
        /// <param name="rewardType">報酬の種類</param>
        private void SetNextPrize(int count, int rewardCount, int rewardId, int rewardType)
        {
            // Slot positions 0 to 3 map to nextPrizeIcon1_ to nextPrizeIcon4_. Each loads the
            // texture and then sets the count part. Any other position is only logged and that
            // reward is not shown.
            if (count == 0)
            {
                nextPrizeIcon1_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon1_, rewardId, rewardType, rewardCount);
                return;
            }
            if (count == 1)
            {
                nextPrizeIcon2_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon2_, rewardId, rewardType, rewardCount);
                return;
            }
            if (count == 2)
            {
                nextPrizeIcon3_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon3_, rewardId, rewardType, rewardCount);
                return;
            }
            if (count == 3)
            {
                nextPrizeIcon4_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon4_, rewardId, rewardType, rewardCount);
                return;
            }
            else
            {
                Log.Debug("報酬の種類が多いよ");
            }
        }

        /// <summary>
        /// 現在の獲得報酬を出す
        /// </summary>
        /// <param name="count">設定位置</param>
        private void SetPrizeIcon(int count, int rewardCount, int rewardId, int rewardType)
        {
            // Mirrors SetNextPrize for the current-reward slots, with positions 0 to 3 mapped to
            // nowPrizeIcon1_ to nowPrizeIcon4_.
            if (count == 0)
            {
                nowPrizeIcon1_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon1_, rewardId, rewardType, rewardCount);
                return;
            }
            if (count == 1)
            {
                nowPrizeIcon2_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon2_, rewardId, rewardType, rewardCount);
                return;
            }
            if (count == 2)
            {
                nowPrizeIcon3_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon3_, rewardId, rewardType, rewardCount);
                return;
            }
            if (count == 3)
            {
                nowPrizeIcon4_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon4_, rewardId, rewardType, rewardCount);
                return;
            }
            else
            {
                Log.Debug("報酬の種類が多いよ");
            }
        }

        /// <summary>
        /// 報酬の数値を出す
        /// </summary>
        /// <param name="rewardCell">報酬の出す箇所</param>
        /// <param name="rewardType">種類</param>
        /// <param name="rewardCount">数</param>
        private void SetPrizeCount(EventRankingRewardCell rewardCell, int rewardId, int rewardType, int rewardCount)
        {
            // Each reward type turns on one part of the cell with its count. All parts are turned
            // off first, so a slot reused with another type shows only its own part.
            ResetPrizeCell(rewardCell);
            // Converts the int reward type from the reward rows to GiftItemType so the switch can
            // pick a part.
            GiftItemType _giftType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(rewardType);
            MasterCard masterCard;
            switch (_giftType)
            {
                // A card reward tints the frame from the card master's Category attribute. The
                // master card found for rewardId is used without a check.
                case GiftItemType.Card:
                    {
                        rewardCell.girlIcon_.parentObj_.SetActive(true);
                        masterCard = FindData.GetMasterCard(rewardId);
                        SetCardFrame(rewardCell, ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterCard.Category));
                        rewardCell.girlIcon_.prizeNum_.text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                        break;
                    }
                case GiftItemType.Costume:
                    {
                        // A costume uses the girl icon part with its image and frame hidden, so
                        // only the count shows.
                        rewardCell.girlIcon_.parentObj_.SetActive(true);
                        rewardCell.girlIcon_.image_.cachedGameObject.SetActive(false);
                        rewardCell.girlIcon_.flame_.cachedGameObject.SetActive(false);
                        rewardCell.girlIcon_.prizeNum_.text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                        break;
                    }
                // These four reward types share the luckStone_ part and its localized count
                // format.
                case GiftItemType.AvatarMaterial:
                case GiftItemType.CostumeOverLimitMaterial:
                case GiftItemType.LuckStone:
                case GiftItemType.LoveCrystal:
                    {
                        rewardCell.luckStone_.parentObj_.SetActive(true);
                        rewardCell.luckStone_.prizeNum_.text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                        break;
                    }
                case GiftItemType.Gal:
                case GiftItemType.GachaPt:
                    {
                        rewardCell.money_.parentObj_.SetActive(true);
                        // These two types show the bare number, without the localized count
                        // format.
                        rewardCell.money_.prizeNum_.text = rewardCount.ToString();
                        break;
                    }
                case GiftItemType.Item:
                    {
                        // Item rewards use their own item_ part with the localized count format.
                        rewardCell.item_.parentObj_.SetActive(true);
                        rewardCell.item_.prizeNum_.text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                        break;
                    }
                default:
                    {
                        // An unknown type only logs, and leaves the cell's parts turned off.
                        Log.WithStack("giftType is out of range");
                        break;
                    }
            }
        }

        /// <summary>
        /// 報酬セルの表示を初期状態に戻す
        /// </summary>
        /// <param name="rewardCell">報酬の出す箇所</param>
        private void ResetPrizeCell(EventRankingRewardCell rewardCell)
        {
            // Hides all four parts and turns the costume-hidden image and frame back on, so a
            // reused slot starts blank.
            rewardCell.girlIcon_.parentObj_.SetActive(false);
            rewardCell.girlIcon_.image_.cachedGameObject.SetActive(true);
            rewardCell.girlIcon_.flame_.cachedGameObject.SetActive(true);
            rewardCell.luckStone_.parentObj_.SetActive(false);
            rewardCell.money_.parentObj_.SetActive(false);
            rewardCell.item_.parentObj_.SetActive(false);
        }

        /// <summary>
        /// ライバルランキングタブで現在の順位に読み込まれている順位が１以下の場合リクエストする
        /// </summary>
        private void SetPreviousRanking()
        {
            // Rival and TopUser request an earlier page unless one is already in flight. The
            // friend list ignores the hook.
            switch (tabCurcor_)
            {
                case TabCurcor.Rival:
                case TabCurcor.TopUser:
                    {
                        if (!isLoading_)
                        {
                            GetPrevious();
                        }
                        break;
                    }
                case TabCurcor.Friend:
                    {
                        break;
                    }
                default:
                    {
                        Log.WithStack("tabCurcor_ is out of range");
                        break;
                    }
            }
        }
        /// <summary>
        /// ライバルランキングで表示されている末位が取得した最大数以上の場合リクエストする
        /// </summary>
        private void SetNextRanking()
        {
            // Rival and TopUser request a later page unless one is already in flight. The friend
            // list ignores the hook.
            switch (tabCurcor_)
            {
                case TabCurcor.Rival:
                case TabCurcor.TopUser:
                    {
                        if (!isLoading_)
                        {
                            GetNext();
                        }
                        break;
                    }
                case TabCurcor.Friend:
                    {
                        break;
                    }
                default:
                    {
                        Log.WithStack("tabCurcor_ is out of range");
                        break;
                    }
            }
        }

        /// <summary>
        /// 取得済みの前に達したのでサーバに情報を要求する。
        /// </summary>
        private void GetPrevious()
        {
            // Pages only when the total is at least RequestListNum and the window does not start
            // at index 0. A window starting at 40 asks from 40-100 = -60, which is clamped to 0,
            // so indices 0 to 99 are requested.
            if (totalCount_ >= RequestListNum && nowMinIndex_ > 0)
            {
                // 取得始点インデックスに取得件数を引く
                int previousMinIndex = nowMinIndex_ - RequestListNum;

                // 開始位置が0以下
                if (previousMinIndex < 0)
                {
                    previousMinIndex = 0;
                }

                // Set before the request so repeated first-cell hooks send nothing until the
                // callback clears it.
                isLoading_ = true;

                // Emptied now, so the callback refills the list with only the new page instead of
                // adding to the old rows.
                cellList_.Clear();

                // シーンの開始時には取得済みのデータは存在しないため、IndexStartとCountが必要になる。
                var request = new RequestEventGhostrankingGeteventpart();
                request.EventId = DataManager.PlayerData.EventInfo.EventId;
                request.IndexStart = previousMinIndex;
                request.Count = RequestListNum;
                // ApiManagerから呼ぶ
                ApiManager.Instance.EventGhostrankingGeteventpart(request, RankingGetpartApiCallbackPrevious);
            }
        }

        /// <summary>
        /// 取得済みの後に達したのでサーバに情報を要求する。
        /// </summary>
        private void GetNext()
        {
            // Pages only when the total is at least RequestListNum and the window does not reach
            // the last index. Total 250 with nowMaxIndex_ 99 asks from 100. The server gets Count
            // 100 even when fewer entries remain.
            if (totalCount_ >= RequestListNum && nowMaxIndex_ < totalCount_ - 1)
            {
                // 取得済の最終の要素インデックスを取得始点にする
                int newnowMinIndex = nowMaxIndex_+1;

                if (nowMaxIndex_ + RequestListNum >= totalCount_)
                {
                    newnowMinIndex = nowMaxIndex_ + 1;
                }

                // Set before the request so repeated last-cell hooks send nothing until the
                // callback clears it.
                isLoading_ = true;

                cellList_.Clear();

                // シーンの開始時には取得済みのデータは存在しないため、IndexStartとCountが必要になる。
                var request = new RequestEventGhostrankingGeteventpart();
                request.EventId = DataManager.PlayerData.EventInfo.EventId;
                request.IndexStart = newnowMinIndex;
                request.Count = RequestListNum;
                // ApiManagerから呼ぶ
                ApiManager.Instance.EventGhostrankingGeteventpart(request, RankingGetpartApiCallbackNext);
            }
        }

        /// <summary>
        /// 前のランキング情報取得後に呼ばれるコールバック
        /// </summary>
        private void RankingGetpartApiCallbackPrevious()
        {
            // Passes true so each added row is reported to the scroll view as a previous-page
            // update.
            RankingGetpartApiCallback(true);
        }

        /// <summary>
        /// 次のランキング情報取得後に呼ばれるコールバック
        /// </summary>
        private void RankingGetpartApiCallbackNext()
        {
            // Passes false so each added row is reported to the scroll view as a next-page update.
            RankingGetpartApiCallback(false);
        }

        /// <summary>
        /// 共通のランキング情報取得後に呼ばれるコールバック
        /// </summary>
        /// <param name="isPrevious">前のランキングの取得かどうか</param>
        private void RankingGetpartApiCallback(bool isPrevious)
        {
            // Rebuilds the window from this page alone. The first entry sets both bounds, and
            // later entries widen them, so a page of indices 100 to 199 leaves nowMinIndex_ 100
            // and nowMaxIndex_ 199.
            bool nowSet = false;
            foreach (var rankingobjToAdd in DataManager.ResponseEventGhostrankingGeteventpart.RankingPlayerList)
            {
                if (!nowSet)
                {
                    nowSet = true;
                    nowMinIndex_ = nowMaxIndex_ = rankingobjToAdd.RankingIndex;
                }

                if (nowMaxIndex_ < rankingobjToAdd.RankingIndex)
                {
                    nowMaxIndex_ = rankingobjToAdd.RankingIndex;
                }

                if (nowMinIndex_ > rankingobjToAdd.RankingIndex)
                {
                    nowMinIndex_ = rankingobjToAdd.RankingIndex;
                }

                cellList_.Add(new ScrollViewEventRanking.Data(rankingobjToAdd));

                if (isPrevious)
                {
                    // The scroll view is updated after each added row. A previous page passes the
                    // newest cell index with true, and a next page passes -1 with false.
                    scrollViewEventRanking_.PanelUpdate(cellList_.Count - 1, true);
                }
                else
                {
                    scrollViewEventRanking_.PanelUpdate(-1, false);
                }
            }

            // Cleared even for an empty page, in which case the indices keep their earlier values
            // and cellList_ stays empty.
            isLoading_ = false;
        }

        /// <summary>
        /// 背景をセットする
        /// </summary>
        /// <param name="isBlur">ぼかすかどうか</param>
        private void SetBackGround(bool isBlur)
        {
            // The background id comes from the current EventId, and the blur flag is applied after
            // the background is set.
            EventUtility eventUtil = new EventUtility();
            int id = eventUtil.GetTopBackGroundIdFromEventId(DataManager.PlayerData.EventInfo.EventId);
            Background_.SetById(id);
            Background_.ChangeBlur(isBlur);
        }

        /// <summary>
        /// カードのフレームセット
        /// </summary>
        /// <param name="rewardCell"></param>
        /// <param name="attribute"></param>
        private void SetCardFrame(EventRankingRewardCell rewardCell, ValdezoAttribute attribute)
        {
            // The frame takes the faint color for the card's attribute. Only card rewards call
            // this, from SetPrizeCount.
            rewardCell.girlIcon_.flame_.color = ValdezoColor.GetFaintColorByValdezoAttribute(attribute);
        }
    }
}
