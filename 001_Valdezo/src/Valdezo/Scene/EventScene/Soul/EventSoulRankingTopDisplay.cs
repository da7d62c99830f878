/*
 * Drives the event ranking screen, which shows the player's event points and rank, the reward
 * bracket they are in, the bracket above it, and a scrolling ranking list with rival, top-user and
 * friend tabs. On activation, SetUp builds everything from responses already stored in
 * DataManager: the rival ranking, the reward table and the event top data must be loaded before
 * this display opens. Tab buttons send new API requests and rebuild cellList_ in their callbacks,
 * then hand the list to ScrollViewEventRanking. When the scroll view reaches its first or last
 * cell on the rival or top tab, the next 100-entry page is requested. nowMinIndex_, nowMaxIndex_
 * and totalCount_ track the loaded window, and isLoading_ blocks overlapping page requests.
 */
using Valdezo.Utility;
using Valdezo.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Scene.EventScene.Soul
{
    public class EventSoulRankingTopDisplay : DisplayBase
    {
        /// <summary> リストの取得数 </summary>
        private const int RequestListNum = 100;

        /// <summary>
        /// Its first-cell and last-cell callbacks are wired to the paging handlers in OnAwake.
        /// </summary>
        [SerializeField]
        private ScrollViewEventRanking scrollViewEventRanking_; //エリア
        [SerializeField]
        private UILabel eventPoint_; //自分のスコア
        [SerializeField]
        private UILabel nowRanking_; //自分の現在の順位
        [SerializeField]
        private UILabel nowPrize_; //現在の報酬
        [SerializeField]
        private UILabel nextPrize_; //自分の次の順位の報酬
        [SerializeField]
        private UISprite rivalTab_;
        [SerializeField]
        private UIButton ribalButton_;
        [SerializeField]
        private UISprite topUserTab_;
        [SerializeField]
        private UIButton topUserButton_;
        [SerializeField]
        private UISprite frendTab_;
        [SerializeField]
        private UIButton frendButton_;
        [SerializeField]
        private UILabel cautionLabel; //注意書き
        [SerializeField]
        private EventRankingRewardCell nowPrizeIcon1_; //現在の報酬アイコン1つ目
        [SerializeField]
        private EventRankingRewardCell nowPrizeIcon2_; //現在の報酬アイコン2つ目
        [SerializeField]
        private EventRankingRewardCell nowPrizeIcon3_; //現在の報酬アイコン3つ目
        [SerializeField]
        private EventRankingRewardCell nowPrizeIcon4_; //現在の報酬アイコン4つ目
        [SerializeField]
        private EventRankingRewardCell nextPrizeIcon1_; //次の報酬アイコン1つ目
        [SerializeField]
        private EventRankingRewardCell nextPrizeIcon2_; //次の報酬アイコン2つ目
        [SerializeField]
        private EventRankingRewardCell nextPrizeIcon3_; //次の報酬アイコン3つ目
        [SerializeField]
        private EventRankingRewardCell nextPrizeIcon4_; //次の報酬アイコン4つ目

        /// <summary>
        /// Set before a paging request and cleared in RankingGetpartApiCallback (and by SetTab), so
        /// scroll-edge events are ignored while a page is in flight.
        /// </summary>
        private bool isLoading_ = false;
        /// <summary>
        /// Total entry count from the latest list response, and the upper bound GetNext checks
        /// against. Every tab's rebuild overwrites it, including the friend tab.
        /// </summary>
        private int totalCount_;
        /// <summary>
        /// Inclusive RankingIndex range of the entries in cellList_. For example, a window starting
        /// at 200 with 100 entries gives 200 to 299.
        /// </summary>
        private int nowMinIndex_ = 0;
        private int nowMaxIndex_ = 0;
        /// <summary>
        /// The one list handed to the scroll view. Each rebuild and each page fetch clears it, so
        /// it never holds more than one response's entries.
        /// </summary>
        public List<ScrollViewEventRanking.Data> cellList_ = new List<ScrollViewEventRanking.Data>();

        /// <summary>
        /// Set to Rival by SetTab on activation, and changed when a tab button is pressed.
        /// </summary>
        private TabCurcor tabCurcor_;
        /// <summary>
        /// Only Friend turns scroll-edge paging off; Rival and TopUser both page through the
        /// geteventpart API.
        /// </summary>
        private enum TabCurcor
        {
            Rival,
            TopUser,
            Friend
        }

        /// <summary>
        /// Tells GameManager which display this is.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.EventSoulRanking;
            }
        }

        /// <summary>
        /// The scroll view calls back when its first or last cell comes into view, and these become
        /// requests for the previous or next page.
        /// </summary>
        protected override void OnAwake()
        {
            //リストの取得関連
            scrollViewEventRanking_.onFirstCellShow_ = SetPreviousRanking;
            scrollViewEventRanking_.onLastCellShow_ = SetNextRanking;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// All setup runs synchronously before the first yield, so the screen is filled when
        /// activation continues.
        /// </summary>
        public override IEnumerator OnActivateStart()
        {
            SetUp();
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// SetTab must run before AddCell: it resets the cursor to Rival and clears isLoading_, so
        /// the cached rival list AddCell builds pages as a rival list. SetMyPerformance and
        /// SetNowPrize read the same cached rival response.
        /// </summary>
        private void SetUp()
        {
            //背景の設定
            SetBackGround(true);
            SetMyPerformance();
            //ランキングリストの設定
            SetTab();
            AddCell();
            SetNowPrize();
        }

        /// <summary>
        /// ランキングリストのセットアップ
        /// </summary>
        private void AddCell()
        {
            // A player with zero points gets the caution message and an empty list. The paging
            // indexes are left unchanged.
            if (DataManager.PlayerData.EventInfo.TotalEventPoint == 0)
            {
                //0ptだった場合
                cautionLabel.text = Localization.Get("EventRanking_NoPlayerScore");
                cautionLabel.gameObject.SetActive(true);
                cellList_.Clear();
                scrollViewEventRanking_.PanelActivate(cellList_);
            }
            else
            {
                cautionLabel.gameObject.SetActive(false);
                cellList_.Clear();
                //ランキングが空の場合の対応
                nowMinIndex_ = 0;
                nowMaxIndex_ = 0;
                // myPlayerPos is the cell index the scroll view is opened at, so the player's own
                // row is near the top.
                int myPlayerPos = CreateRivalRankingList(DataManager.ResponseEventSoulrankingGeteventrival);
                scrollViewEventRanking_.PanelActivate(cellList_, myPlayerPos);
            }
        }

        /// <summary>
        /// Fills cellList_ from the rival response and sets the window indexes and total count. It
        /// returns a scroll target two rows above the player's entry, so a couple of higher-ranked
        /// rivals are visible. If the player's code appears more than once, the last match wins.
        /// </summary>
        private int CreateRivalRankingList(ResponseEventSoulrankingGeteventrival rivalData)
        {

            int myPlayerPos = 0;
            for (int i = 0; i < rivalData.RankingPlayerCount; i++)
            {
                // The first entry's RankingIndex anchors the window.
                if (i == 0)
                {
                    // The first rival's RankingIndex is the window's first index; Rank can
                    // differ from it when players share a rank.
                    nowMinIndex_ = rivalData.RankingPlayerList[i].RankingIndex;
                }
                if (rivalData.RankingPlayerList[i].PlayerCode == DataManager.PlayerData.InviteCode)
                {
                    // The target is two rows above the player. Any result of 0 or less falls back
                    // to the player's own row, and the check after the loop zeroes that case
                    // anyway.
                    int highestRankingPos = i - 2;
                    myPlayerPos = highestRankingPos > 0 ? highestRankingPos : i;
                }
                cellList_.Add(new ScrollViewEventRanking.Data(rivalData.RankingPlayerList[i]));
            }
            // Targets of 2 or less scroll to the top. Traced: own row at i=10 gives 8; i=4 gives 2
            // and then 0; i=1 gives -1, then falls back to 1, then 0. The net effect is i-2 when i
            // is above 4, otherwise 0, and 0 when the player is not in the list.
            if (myPlayerPos <= 2)
            {
                myPlayerPos = 0;
            }
            // Assumes the entries have consecutive RankingIndex values from the first one. For
            // example, first index 40 with 100 entries gives a max of 139. An empty list leaves
            // the min at 0 and gives a max of -1.
            nowMaxIndex_ = nowMinIndex_ + rivalData.RankingPlayerList.Count - 1;
            totalCount_ = rivalData.TotalCount;

            return myPlayerPos;
        }

        /// <summary>
        /// 自分の現在の成績の設定
        /// </summary>
        private void SetMyPerformance()
        {
             // The points label is set even when the player has zero points.
             eventPoint_.text = DataManager.PlayerData.EventInfo.TotalEventPoint + "pt";

            //レスポンスリストから自分のユーザーを探す
            if (DataManager.PlayerData.EventInfo.TotalEventPoint > 0)
            {
                // The player's row is found by matching the response's MyIndex against each
                // entry's RankingIndex. If no row matches, the rank label keeps whatever text it
                // had before.
                foreach (RankingPlayerInfo player in DataManager.ResponseEventSoulrankingGeteventrival.RankingPlayerList)
                {
                    if (DataManager.ResponseEventSoulrankingGeteventrival.MyIndex == player.RankingIndex)
                    {
                        //見つかった場合はそいつの順位を表示する
                        nowRanking_.text = player.Rank + "位";
                        break;
                    }
                }
            }
            else
            {
                // Zero points means the player is unranked, so a placeholder is shown.
                nowRanking_.text = "---位";
            }
        }

        /// <summary>
        /// Button handler for the reward list. Every card reward from the event top response is
        /// downloaded first, and the fade to the prize display happens only in the downloader's
        /// completion callback.
        /// </summary>
        public void OnPressPrize()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            //必要なダウンロードを行います
            var dlList = new List<int>();

            DataManager.ResponseEventSoulGeteventtop.ValdezoEventRewardAll.ForEach(
                reward =>
                {
                    // Only card rewards are added to the download list; other reward types are
                    // skipped.
                    if (reward.RewardType == (int)Valdezo.Utility.GiftItemType.Card)
                    {
                        dlList.Add(reward.RewardId);
                    }
                }
            );

            // A new downloader component is added to this GameObject on every press.
            var downloader = gameObject.AddComponent<GameObjectDownLoader>();
            downloader.Initialize(dlList, true, true);
            downloader.Execute(
            () =>
            {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventSoulPrize, color: Color.black);
            },
            DownloadShow.Full);
        }

        /// <summary>
        /// Puts the tabs in their rival-selected state without any request. For each tab, the
        /// highlighted sprite and its button are opposite, so the selected tab shows its sprite and
        /// the other two show buttons.
        /// </summary>
        private void SetTab()
        {
            tabCurcor_ = TabCurcor.Rival;
            // Clears any leftover paging lock so edge events work again after reactivation.
            isLoading_ = false;
            rivalTab_.gameObject.SetActive(true);
            ribalButton_.gameObject.SetActive(false);
            topUserTab_.gameObject.SetActive(false);
            topUserButton_.gameObject.SetActive(true);
            frendTab_.gameObject.SetActive(false);
            frendButton_.gameObject.SetActive(true);
        }

        /// <summary>
        /// Selects the rival tab and reloads the rival list from the server. The row positioning
        /// matches CreateRivalRankingList, but here it runs on the fresh response inside the
        /// callback.
        /// </summary>
        public void OnPressRivalButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            tabCurcor_ = TabCurcor.Rival;
            rivalTab_.gameObject.SetActive(true);
            ribalButton_.gameObject.SetActive(false);
            topUserTab_.gameObject.SetActive(false);
            topUserButton_.gameObject.SetActive(true);
            frendTab_.gameObject.SetActive(false);
            frendButton_.gameObject.SetActive(true);
            //エリアの再生成
            var requestBody = new RequestEventSoulrankingGeteventrival();
            requestBody.Count = RequestListNum;
            requestBody.EventId = DataManager.PlayerData.EventInfo.EventId;
            // With zero points no request is sent; the caution message and an empty list are shown
            // right away.
            if (DataManager.PlayerData.EventInfo.TotalEventPoint == 0)
            {
                //0ptだった場合
                cautionLabel.text = Localization.Get("EventRanking_NoPlayerScore");
                cautionLabel.gameObject.SetActive(true);
                cellList_.Clear();
                scrollViewEventRanking_.PanelActivate(cellList_);
            }
            else
            {
                cautionLabel.gameObject.SetActive(false);
                Singleton<ApiManager>.Instance.EventSoulrankingGeteventrival(requestBody,
                () =>
                {
                    // Everything below runs only after the response has been stored in
                    // DataManager.
                    cellList_.Clear();
                    //ランキングが空の場合の対応
                    nowMinIndex_ = 0;
                    nowMaxIndex_ = 0;
                    int listCount = DataManager.ResponseEventSoulrankingGeteventrival.RankingPlayerCount;
                    totalCount_ = DataManager.ResponseEventSoulrankingGeteventrival.TotalCount;
                    int myPlayerPos = 0;
                    for (int i = 0; i < listCount; i++)
                    {
                        if (i == 0)
                        {
                            nowMinIndex_ = DataManager.ResponseEventSoulrankingGeteventrival.RankingPlayerList[i].RankingIndex;
                        }
                        if (DataManager.ResponseEventSoulrankingGeteventrival.RankingPlayerList[i].PlayerCode == DataManager.PlayerData.InviteCode)
                        {
                            // Same rule as CreateRivalRankingList: two rows above the player,
                            // falling back to the player's own row when that would be 0 or less.
                            int highestRankingPos = i - 2;
                            if (highestRankingPos > 0)
                            {
                                myPlayerPos = highestRankingPos;
                            }
                            else
                            {
                                myPlayerPos = i;
                            }
                        }
                        cellList_.Add(new ScrollViewEventRanking.Data(DataManager.ResponseEventSoulrankingGeteventrival.RankingPlayerList[i]));
                    }
                    nowMaxIndex_ = nowMinIndex_ + DataManager.ResponseEventSoulrankingGeteventrival.RankingPlayerList.Count - 1;
                    // Only targets above 2 are passed to the scroll view; otherwise it opens at
                    // the top. The result is the same as the zeroing step in
                    // CreateRivalRankingList.
                    if (myPlayerPos > 2)
                    {
                        scrollViewEventRanking_.PanelActivate(cellList_, myPlayerPos);
                    }
                    else
                    {
                        scrollViewEventRanking_.PanelActivate(cellList_);
                    }
                });
            }
        }

        /// <summary>
        /// Selects the top-user tab and loads the list from the first ranking index. This tab does
        /// not check the player's points and does not scroll to the player.
        /// </summary>
        public void OnPressTopUserButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            tabCurcor_ = TabCurcor.TopUser;
            rivalTab_.gameObject.SetActive(false);
            ribalButton_.gameObject.SetActive(true);
            topUserTab_.gameObject.SetActive(true);
            topUserButton_.gameObject.SetActive(false);
            frendTab_.gameObject.SetActive(false);
            frendButton_.gameObject.SetActive(true);
            //エリアの再生成
            var requestBody = new RequestEventSoulrankingGeteventtop();
            requestBody.Count = RequestListNum;
            requestBody.EventId = DataManager.PlayerData.EventInfo.EventId;
            Singleton<ApiManager>.Instance.EventSoulrankingGeteventtop(requestBody,
            () =>
            {
                cellList_.Clear();
                //ランキングが空の場合の対応
                nowMinIndex_ = 0;
                // The top list is assumed to start at index 0, so the max is the entry count minus
                // 1. For example, 100 entries give 0 to 99.
                nowMaxIndex_ = nowMinIndex_ + DataManager.ResponseEventSoulrankingGeteventtop.RankingPlayerList.Count - 1;
                cautionLabel.gameObject.SetActive(false);
                int listCount = DataManager.ResponseEventSoulrankingGeteventtop.RankingPlayerCount;
                totalCount_ = DataManager.ResponseEventSoulrankingGeteventtop.TotalCount;
                for (int i = 0; i < listCount; i++)
                {
                    cellList_.Add(new ScrollViewEventRanking.Data(DataManager.ResponseEventSoulrankingGeteventtop.RankingPlayerList[i]));
                }
                scrollViewEventRanking_.PanelActivate(cellList_);
            });
        }

        /// <summary>
        /// Selects the friend tab. The request has no Count, and the zero-point check happens only
        /// after the response arrives.
        /// </summary>
        public void OnPressFrendButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            tabCurcor_ = TabCurcor.Friend;
            rivalTab_.gameObject.SetActive(false);
            ribalButton_.gameObject.SetActive(true);
            topUserTab_.gameObject.SetActive(false);
            topUserButton_.gameObject.SetActive(true);
            frendTab_.gameObject.SetActive(true);
            frendButton_.gameObject.SetActive(false);
            var requestBody = new RequestEventSoulrankingGeteventfriend();
            requestBody.EventId = DataManager.PlayerData.EventInfo.EventId;
            Singleton<ApiManager>.Instance.EventSoulrankingGeteventfriend(requestBody,
            () =>
            {
                // The checks run in order: zero points first, then no friends, then too few scored
                // entries. Each of these shows its own caution text over an empty list.
                int friendCount = DataManager.ResponseEventSoulrankingGeteventfriend.FriendInfoCount;
                if (DataManager.PlayerData.EventInfo.TotalEventPoint == 0)
                {
                    //0ptだった場合
                    cautionLabel.text = Localization.Get("EventRanking_NoPlayerScore");
                    cautionLabel.gameObject.SetActive(true);
                    cellList_.Clear();
                    scrollViewEventRanking_.PanelActivate(cellList_);
                }
                else if (friendCount == 0)
                {
                    //友達が0だった場合
                    cautionLabel.text = Localization.Get("EventRanking_NoFriend");
                    cautionLabel.gameObject.SetActive(true);
                    cellList_.Clear();
                    scrollViewEventRanking_.PanelActivate(cellList_);
                }
                else
                {
                    cellList_.Clear();
                    int listCount = DataManager.ResponseEventSoulrankingGeteventfriend.RankingPlayerCount;
                    totalCount_ = DataManager.ResponseEventSoulrankingGeteventfriend.TotalCount;
                    // A response with one entry or none counts as friends having no score.
                    if (listCount <= 1)
                    {
                        //スコアを持っていなかった場合
                        cautionLabel.text = Localization.Get("EventRanking_NoFriendScore");
                        cautionLabel.gameObject.SetActive(true);
                        cellList_.Clear();
                        scrollViewEventRanking_.PanelActivate(cellList_);
                    }
                    else
                    {
                        // Edge paging does nothing on this tab, so these bounds are not read while
                        // it stays selected. Pressing the rival or top tab sets them again.
                        nowMinIndex_ = DataManager.ResponseEventSoulrankingGeteventfriend.RankingPlayerList.Count - 1;
                        nowMaxIndex_ = nowMinIndex_ + DataManager.ResponseEventSoulrankingGeteventfriend.RankingPlayerList.Count - 1;
                        cautionLabel.gameObject.SetActive(false);
                        for (int i = 0; i < listCount; i++)
                        {
                            cellList_.Add(new ScrollViewEventRanking.Data(DataManager.ResponseEventSoulrankingGeteventfriend.RankingPlayerList[i]));
                        }
                        scrollViewEventRanking_.PanelActivate(cellList_);
                    }
                }
            });

        }

        /// <summary>
        /// Fills the current and next reward areas. The player's rank comes from the cached rival
        /// response, and the reward rows come from the ranking reward table filtered to this event.
        /// All eight icon cells are reset first, so slots with no reward stay hidden.
        /// </summary>
        private void SetNowPrize()
        {
            foreach (var cell in new[] { nowPrizeIcon1_, nowPrizeIcon2_, nowPrizeIcon3_, nowPrizeIcon4_, nextPrizeIcon1_, nextPrizeIcon2_, nextPrizeIcon3_, nextPrizeIcon4_ })
            {
                ResetPrizeCell(cell);
            }
            // nowRank stays 0 when the player's row is not found, and then normally no bracket
            // matches it. nowLank holds the top rank of the current bracket, and nextLank the top
            // rank of the bracket chosen as next.
            int nowRank = 0;
            int nowLank = 0;
            int nextLank = 0;

            //レスポンスリストから自分のユーザーを探す
            if (DataManager.PlayerData.EventInfo.TotalEventPoint > 0)
            {
                // The player's rank is found by the same MyIndex lookup as in SetMyPerformance.
                foreach (RankingPlayerInfo player in DataManager.ResponseEventSoulrankingGeteventrival.RankingPlayerList)
                {
                    //MyIndexがnull入ったらfalseになります。
                    if (DataManager.ResponseEventSoulrankingGeteventrival.MyIndex == player.RankingIndex)
                    {
                        //見つかった場合はそいつの順位を表示する
                        nowRank = player.Rank;
                        break;
                    }
                }
            }

            int prizeCount = 0;
            if (DataManager.PlayerData.EventInfo.TotalEventPoint > 0)
            {
                nowPrize_.text = "--------------------------";
                //今の報酬ゾーンを集める
                foreach (ValdezoEventRewardRanking rankingReward in DataManager.ResponseEventSoulrankingGetrewardrankingall.ValdezoEventRewardRanking)
                {
                    if (rankingReward.EventId == DataManager.PlayerData.EventInfo.EventId)
                    {
                        // Every row whose bracket contains nowRank adds one icon, up to four, so a
                        // bracket with several reward rows shows several icons. The bracket label
                        // is taken from the last matching row.
                        if (rankingReward.RankHigh <= nowRank && nowRank <= rankingReward.RankLower)
                        {
                            nowLank = rankingReward.RankHigh;
                            SetPrizeIcon(prizeCount, rankingReward.RewardCount, rankingReward.RewardId, rankingReward.RewardType);
                            prizeCount++;
                            //報酬を表示
                            nowPrize_.text = rankingReward.RankHigh + "～" + rankingReward.RankLower + "位";
                        }
                    }

                }

                //次の報酬ゾーンを集める
                foreach (ValdezoEventRewardRanking rankingReward in DataManager.ResponseEventSoulrankingGetrewardrankingall.ValdezoEventRewardRanking)
                {
                    if (rankingReward.EventId == DataManager.PlayerData.EventInfo.EventId)
                    {
                        // Keeps the RankHigh of the last row in table order whose top is better
                        // than the current bracket, so the result depends on how rows are ordered.
                        // With brackets 1-1, 2-10 and 11-100 in ascending order and rank 25,
                        // nowLank is 11 and nextLank ends at 2.
                        if (rankingReward.RankHigh < nowLank)
                        {
                            nextLank = rankingReward.RankHigh;
                        }
                    }
                }

                //次の報酬ゾーンを集める
                int pCount = 0;
                int topLank = 0;
                nextPrize_.text = "--------------------------";
                foreach (ValdezoEventRewardRanking rankingReward in DataManager.ResponseEventSoulrankingGetrewardrankingall.ValdezoEventRewardRanking)
                {
                    if (rankingReward.EventId == DataManager.PlayerData.EventInfo.EventId)
                    {
                        // After this loop, topLank is the RankLower of this event's last row in
                        // table order.
                        topLank = rankingReward.RankLower;
                    }
                }
                foreach (ValdezoEventRewardRanking rankingReward in DataManager.ResponseEventSoulrankingGetrewardrankingall.ValdezoEventRewardRanking)
                {
                    if (rankingReward.EventId == DataManager.PlayerData.EventInfo.EventId)
                    {
                        //プレイヤーが1位で交換報酬しかなかった場合
                        if (prizeCount == 0)
                        {
                            if (rankingReward.RankLower == topLank)
                            {
                                SetNextPrize(pCount, rankingReward.RewardCount, rankingReward.RewardId, rankingReward.RewardType);
                                pCount++;
                                nextPrize_.text = rankingReward.RankHigh + "～" + rankingReward.RankLower + "位のごほうび";
                            }
                        }
                        else
                        {
                            // Otherwise it shows the rows starting at nextLank. In the top bracket
                            // no row has a smaller RankHigh, so nextLank stays 0, nothing matches,
                            // and the dashes remain.
                            if (rankingReward.RankHigh == nextLank)
                            {
                                SetNextPrize(pCount, rankingReward.RewardCount, rankingReward.RewardId, rankingReward.RewardType);
                                pCount++;
                                nextPrize_.text = rankingReward.RankHigh + "～" + rankingReward.RankLower + "位のごほうび";
                            }
                        }
                    }
                }
            }
            else
            {
                // Zero-point players get placeholders for both rewards and no icons.
                nowPrize_.text = "--------------------------";
                nextPrize_.text = "--------------------------";
            }
        }

        /// <summary>
        /// Maps next-reward slot 0 to 3 onto the four next icons. The texture is loaded by type and
        /// ID strings, and then the count view is set. Slots from 4 up are only logged and never
        /// shown.
        /// </summary>
        private void SetNextPrize(int count, int rewardCount, int rewardId, int rewardType)
        {
            if (count == 0)
            {
                nextPrizeIcon1_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon1_, rewardId, rewardType, rewardCount);
            }
            else if (count == 1)
            {
                nextPrizeIcon2_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon2_, rewardId, rewardType, rewardCount);
            }
            else if (count == 2)
            {
                nextPrizeIcon3_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon3_, rewardId, rewardType, rewardCount);
            }
            else if (count == 3)
            {
                nextPrizeIcon4_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon4_, rewardId, rewardType, rewardCount);
            }
            else
            {
                Debug.Log.Debug("報酬の種類が多いよ");
            }
        }

        /// <summary>
        /// Same slot mapping as SetNextPrize, but for the four current-reward icons.
        /// </summary>
        private void SetPrizeIcon(int count, int rewardCount, int rewardId, int rewardType)
        {
            if (count == 0)
            {
                nowPrizeIcon1_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon1_, rewardId, rewardType, rewardCount);
            }
            else if (count == 1)
            {
                nowPrizeIcon2_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon2_, rewardId, rewardType, rewardCount);
            }
            else if (count == 2)
            {
                nowPrizeIcon3_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon3_, rewardId, rewardType, rewardCount);
            }
            else if (count == 3)
            {
                nowPrizeIcon4_.prizeIcon_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon4_, rewardId, rewardType, rewardCount);
            }
            else
            {
                Debug.Log.Debug("報酬の種類が多いよ");
            }
        }

        /// <summary>
        /// Activates the sub-view that matches the reward type and writes its count. Sub-views for
        /// other types are turned off first.
        /// </summary>
        private void SetPrizeCount(EventRankingRewardCell rewardCell, int rewardId, int rewardType, int rewardCount)
        {
            // Resetting clears whatever another reward type left switched on. It does not touch
            // prizeIcon_, so the texture loaded just before stays.
            ResetPrizeCell(rewardCell);
            Valdezo.Utility.GiftItemType giftType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(rewardType);
            MasterCard card;

            switch (giftType)
            {
                case GiftItemType.Card:
                    // Card rewards look up the master card so the frame can be tinted by the
                    // card's attribute category.
                    rewardCell.girlIcon_.parentObj_.SetActive(true);
                    card = FindData.GetMasterCard(rewardId);
                    SetCardFrame(rewardCell, ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(card.Category));
                    rewardCell.girlIcon_.prizeNum_.text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                case GiftItemType.Costume:
                    // Costume rewards reuse the girl-icon view but hide its image and frame.
                    // ResetPrizeCell turns them back on.
                    rewardCell.girlIcon_.parentObj_.SetActive(true);
                    rewardCell.girlIcon_.image_.cachedGameObject.SetActive(false);
                    rewardCell.girlIcon_.flame_.cachedGameObject.SetActive(false);
                    rewardCell.girlIcon_.prizeNum_.text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                case GiftItemType.AvatarMaterial:
                case GiftItemType.CostumeOverLimitMaterial:
                case GiftItemType.LuckStone:
                case GiftItemType.LoveCrystal:
                    rewardCell.luckStone_.parentObj_.SetActive(true);
                    rewardCell.luckStone_.prizeNum_.text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                case GiftItemType.Gal:
                case GiftItemType.GachaPt:
                    // Currency-like rewards show the bare number, without the localized count
                    // format the other types use.
                    rewardCell.money_.parentObj_.SetActive(true);
                    rewardCell.money_.prizeNum_.text = rewardCount.ToString();
                    break;
                case GiftItemType.Item:
                    rewardCell.item_.parentObj_.SetActive(true);
                    rewardCell.item_.prizeNum_.text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                default:
                    // Unknown types are logged, and the cell stays with every sub-view off.
                    Debug.Log.WithStack("giftType is out of range", isError: true);
                    break;
            }
        }

        /// <summary>
        /// 報酬セルの表示を初期状態に戻す
        /// </summary>
        /// <param name="rewardCell">報酬の出す箇所</param>
        private void ResetPrizeCell(EventRankingRewardCell rewardCell)
        {
            // Only the parent objects are switched off. The girl icon's image and frame are turned
            // back on so a costume reward shown earlier does not leave them hidden for a later
            // card.
            rewardCell.girlIcon_.parentObj_.SetActive(false);
            rewardCell.girlIcon_.image_.cachedGameObject.SetActive(true);
            rewardCell.girlIcon_.flame_.cachedGameObject.SetActive(true);
            rewardCell.luckStone_.parentObj_.SetActive(false);
            rewardCell.money_.parentObj_.SetActive(false);
            rewardCell.item_.parentObj_.SetActive(false);
        }

        /// <summary>
        /// Handler for the scroll view reaching its first cell. Rival and TopUser page upward
        /// unless a page is already loading; Friend does nothing.
        /// </summary>
        private void SetPreviousRanking()
        {
            switch (tabCurcor_)
            {
                case TabCurcor.Rival:
                case TabCurcor.TopUser:
                    if (isLoading_) { return; }
                    GetPrevious();
                    break;
                case TabCurcor.Friend:
                    break;
                default:
                    Debug.Log.WithStack("tabCurcor_ is out of range", isError: true);
                    break;
            }
        }

        /// <summary>
        /// Handler for the scroll view reaching its last cell, with the same tab and loading rules
        /// as SetPreviousRanking.
        /// </summary>
        private void SetNextRanking()
        {
            switch (tabCurcor_)
            {
                case TabCurcor.Rival:
                case TabCurcor.TopUser:
                    if (isLoading_) { return; }
                    GetNext();
                    break;
                case TabCurcor.Friend:
                    break;
                default:
                    Debug.Log.WithStack("tabCurcor_ is out of range", isError: true);
                    break;
            }

        }

        /// <summary>
        /// ランキングリストを上部に追加取得
        /// </summary>
        private void GetPrevious()
        {
            // Lists under one page long are never paged, and a window already starting at index 0
            // has nothing above it.
            if (totalCount_ < RequestListNum) { return; }
            if (nowMinIndex_ <= 0) { return; }

            // Steps back one page and clamps at 0. For example, a min of 150 requests from 50; a
            // min of 60 requests from 0, which overlaps part of the current window.
            int getNowMinIndex = nowMinIndex_ - RequestListNum;
            if (getNowMinIndex < 0)
            {
                getNowMinIndex = 0;
            }

            // The lock is set and the list cleared before the request, so the new page replaces
            // the current cells rather than adding to them.
            isLoading_ = true;
            cellList_.Clear();

            RequestEventSoulrankingGeteventpart requestBody = new RequestEventSoulrankingGeteventpart();
            requestBody.EventId = DataManager.PlayerData.EventInfo.EventId;
            requestBody.IndexStart = getNowMinIndex;
            requestBody.Count = RequestListNum;

            Singleton<ApiManager>.Instance.EventSoulrankingGeteventpart(requestBody, RankingGetpartApiCallbackPrevious);
        }

        /// <summary>
        /// ランキングリストを下部に追加取得
        /// </summary>
        private void GetNext()
        {
            // Stops when the window already reaches the last index, totalCount_ - 1.
            if (totalCount_ < RequestListNum) { return; }
            if (nowMaxIndex_ >= totalCount_ - 1) { return; }

            // The request starts right after the current window. For example, a max of 199 with a
            // total of 250 requests 100 entries from 200, and the server returns whatever exists
            // past that.
            int getNowMinIndex = nowMaxIndex_ + 1;

            //通信をしたらリストをクリアする
            if (nowMaxIndex_ + RequestListNum >= totalCount_)
            {
                getNowMinIndex = nowMaxIndex_ + 1;
            }

            // As in GetPrevious, the lock is set and the visible list cleared until the callback
            // refills it.
            isLoading_ = true;
            cellList_.Clear();

            RequestEventSoulrankingGeteventpart requestBody = new RequestEventSoulrankingGeteventpart();
            requestBody.EventId = DataManager.PlayerData.EventInfo.EventId;
            requestBody.IndexStart = getNowMinIndex;
            requestBody.Count = RequestListNum;

            Singleton<ApiManager>.Instance.EventSoulrankingGeteventpart(requestBody, RankingGetpartApiCallbackNext);
        }

        /// <summary>
        /// 上部にリストを追加する
        /// </summary>
        private void RankingGetpartApiCallbackPrevious()
        {
            RankingGetpartApiCallback(isPrevious: true);
        }

        /// <summary>
        /// 下部にリストを追加する
        /// </summary>
        private void RankingGetpartApiCallbackNext()
        {
            RankingGetpartApiCallback(isPrevious: false);
        }

        /// <summary>
        /// ランキング情報を取得する
        /// </summary>
        private void RankingGetpartApiCallback(bool isPrevious)
        {
            bool notFirst = false;
            foreach (RankingPlayerInfo rankingPlayer in DataManager.ResponseEventSoulrankingGeteventpart.RankingPlayerList)
            {
                if (!notFirst)
                {
                    notFirst = true;
                    // The first entry starts both bounds, so the old window's indexes do not mix
                    // in.
                    nowMinIndex_ = nowMaxIndex_ = rankingPlayer.RankingIndex;
                }
                if (nowMaxIndex_ < rankingPlayer.RankingIndex)
                {
                    nowMaxIndex_ = rankingPlayer.RankingIndex;
                }
                if (nowMinIndex_ > rankingPlayer.RankingIndex)
                {
                    nowMinIndex_ = rankingPlayer.RankingIndex;
                }
                cellList_.Add(new ScrollViewEventRanking.Data(rankingPlayer));
                // The scroll view is updated after each added entry. Upward pages pass the last
                // cell index with end fitting, and downward pages pass -1 without it.
                if (isPrevious)
                {
                    scrollViewEventRanking_.PanelUpdate(cellList_.Count - 1, isEndFit: true);
                }
                else
                {
                    scrollViewEventRanking_.PanelUpdate(-1, isEndFit: false);
                }
            }
            // The lock is cleared even for an empty page. In that case the list stays empty and
            // the old bounds remain.
            isLoading_ = false;
        }

        /// <summary>
        /// ランキングの背景を設定する。
        /// </summary>
        private void SetBackGround(bool isBlur)
        {
            // The background ID comes from the event ID. Background_ is inherited from
            // DisplayBase, and the blur flag is passed straight through.
            var eventUtility = new EventUtility();
            int backGroundId = eventUtility.GetTopBackGroundIdFromEventId(DataManager.PlayerData.EventInfo.EventId);
            Background_.SetById(backGroundId);
            Background_.ChangeBlur(isBlur);
        }

        private void SetCardFrame(EventRankingRewardCell rewardCell, ValdezoAttribute attribute)
        {
            // Tints the card frame with the faint color for the card's attribute.
            rewardCell.girlIcon_.flame_.color = ValdezoColor.GetFaintColorByValdezoAttribute(attribute);
        }

        /// <summary>
        /// Serializable so each reward slot's parts can be assigned in the Inspector. prizeIcon_
        /// holds the reward texture, and SetPrizeCount leaves at most one of the four sub-views
        /// active.
        /// </summary>
        [Serializable]
        public class EventRankingRewardCell
        {
            public UITextureCacher prizeIcon_;
            public GirlIconObj girlIcon_;
            public LuckStoneObj luckStone_;
            public MoneyObj money_;
            public ItemObj item_;

            [Serializable]
            public class BasePartsObj
            {
                /// <summary>
                /// The root object that switches a whole sub-view on or off.
                /// </summary>
                public GameObject parentObj_;
            }

            [Serializable]
            public class GirlIconObj : BasePartsObj
            {
                public UILabel prizeNum_;
                /// <summary>
                /// Hidden together with image_ for costume rewards, and tinted by card attribute
                /// for card rewards.
                /// </summary>
                public UISprite flame_;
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
        }
    }
}
