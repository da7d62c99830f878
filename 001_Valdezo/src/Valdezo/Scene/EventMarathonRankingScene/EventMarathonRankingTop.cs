/*
 * Drives an event ranking screen with three tabs (rival, top users, friends), the player's own
 * score and rank, and panels for the current and next ranking rewards. On activation, SetUp builds
 * everything from responses already stored in DataManager: the rival ranking, the reward ranking
 * table and the master event list. The tab handlers request fresh rankings from ApiManager,
 * rebuild cellList_ in their callbacks and pass it to the scroll view. The scroll view's
 * first-cell and last-cell hooks, wired in OnAwake, page 100 entries before or after the loaded
 * window, which nowMinIndex_, nowMaxIndex_ and totalCount_ track. isLoading_ keeps a second page
 * request from starting while one is pending.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.EventMarathonRankingScene
{
    /// <summary>
    /// Screen class for GameManager.Displays.EventMarathonRanking; the DisplayBase activation
    /// coroutines call into SetUp.
    /// </summary>
    public class EventMarathonRankingTop : DisplayBase
    {
        /// <summary>
        /// List view that renders cellList_ through PanelActivate and PanelUpdate, and reports when
        /// its first or last cell becomes visible.
        /// </summary>
        [SerializeField] private ScrollViewEventRanking scrollViewEventRanking_;

        /// <summary>
        /// Cell data currently in the list. Every tab switch and every page fetch clears it before
        /// refilling it, so it only ever holds one server response.
        /// </summary>
        public List<ScrollViewEventRanking.Data> cellList_ = new List<ScrollViewEventRanking.Data>();

        /// <summary>
        /// True from the moment GetPrevious or GetNext sends a page request until
        /// RankingGetpartApiCallback has added all returned rows; the scroll hooks ignore edge
        /// events while it is set.
        /// </summary>
        private bool isLoading_;

        [SerializeField]
        private UILabel eventPoint_;

        [SerializeField]
        private UILabel nowRanking_;

        [SerializeField]
        private UILabel nowPrize_;

        [SerializeField]
        private UILabel nextPrize_;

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
        private UILabel cautionLabel;

        /// <summary>
        /// Up to four icons for the player's current reward band, filled by slot index 0 to 3 in
        /// SetPrizeIcon.
        /// </summary>
        [SerializeField]
        private UITextureCacher nowPrizeIcon1_;
        [SerializeField]
        private UITextureCacher nowPrizeIcon2_;
        [SerializeField]
        private UITextureCacher nowPrizeIcon3_;
        [SerializeField]
        private UITextureCacher nowPrizeIcon4_;
        /// <summary>
        /// Up to four icons for the next better reward band, filled by slot index 0 to 3 in
        /// SetNextPrize.
        /// </summary>
        [SerializeField]
        private UITextureCacher nextPrizeIcon1_;
        [SerializeField]
        private UITextureCacher nextPrizeIcon2_;
        [SerializeField]
        private UITextureCacher nextPrizeIcon3_;
        [SerializeField]
        private UITextureCacher nextPrizeIcon4_;

        /// <summary>
        /// Active tab; SetPreviousRanking and SetNextRanking read it to allow paging only for Rival
        /// and TopUser.
        /// </summary>
        private enum TabCurcor {
            Rival,
            TopUser,
            Friend,
        }

        /// <summary>
        /// Total number of ranked entries on the server, taken from the last full ranking response.
        /// Paging is attempted only when this is at least 100.
        /// </summary>
        private int totalCount_ = 0;
        /// <summary>
        /// Lowest and highest RankingIndex of the rows in cellList_. GetPrevious and GetNext use
        /// them to choose where the next page starts.
        /// </summary>
        private int nowMinIndex_ = 0;
        private int nowMaxIndex_ = 0;

        /// <summary>
        /// Starts on Rival to match the tab state SetTab shows on activation.
        /// </summary>
        private TabCurcor tabCurcor_ = TabCurcor.Rival;

        /// <summary>
        /// Tells GameManager which display this screen is.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.EventMarathonRanking;
            }
        }

        protected override void OnAwake()
        {
            // Paging hooks: reaching the top of the list loads earlier ranks and reaching the
            // bottom loads later ranks. Both are no-ops on the Friend tab.
            scrollViewEventRanking_.onFirstCellShow_ = SetPreviousRanking;
            scrollViewEventRanking_.onLastCellShow_ = SetNextRanking;
        }

        /// <summary>非表示になる時に実行する処理</summary>
        public override IEnumerator OnDeactivateStart()
        {
            yield break; // 非表示にする時に時間のかかる処理は無し
        }

        /// <summary>非表示になった後に実行する処理</summary>
        public override IEnumerator OnDeactivateComplete()
        {
            yield break; // 非表示にした後に時間のかかる処理は無し
        }

        /// <summary>表示された時に実行する処理</summary>
        public override IEnumerator OnActivateStart()
        {
            // Runs the whole setup synchronously before the first yield, so the screen is filled
            // when activation begins.
            SetUp();
            yield break; // 表示した時に時間のかかる処理は無し
        }

        /// <summary>表示された時に実行する処理</summary>
        public override IEnumerator OnActivateComplete()
        {
            yield break; // 表示した時に時間のかかる処理は無し
        }

        /// <summary>セットアップ処理</summary>
        private void SetUp()
        {
            // SetMyPerformance, AddCell and SetNowPrize all read the stored rival ranking
            // response, so this screen needs that response to be loaded before it is shown.
            SetBackGround(true);

            SetMyPerformance();

            SetTab();

            AddCell();

            SetNowPrize();
        }

        /// <summary>リストにセルを追加</summary>
        private void AddCell()
        {
            // プレイヤー情報の取得
            if (DataManager.PlayerData.EventInfo.TotalEventPoint == 0)
            {
                // A player with zero event points gets a caution message and an empty list instead
                // of a ranking.
                cautionLabel.text = Localization.Get("EventRanking_NoPlayerScore");
                cautionLabel.gameObject.SetActive(true);
                cellList_.Clear();
                scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
            }
            else
            {
                cautionLabel.gameObject.SetActive(false);

                cellList_.Clear();
                nowMinIndex_ = 0;
                nowMaxIndex_ = 0;
                // The loop runs over RankingPlayerCount, but nowMaxIndex_ below is computed from
                // RankingPlayerList.Count.
                int count = DataManager.ResponseEventrankingGeteventrival.RankingPlayerCount;
                totalCount_ = DataManager.ResponseEventrankingGeteventrival.TotalCount;
                int priorPosition = 0;
                for (int i = 0; i < count; i++) {
                    // 先頭セルのインデックスを保持
                    if (i == 0) {
                        // The first rival's RankingIndex is the window's first index; Rank can
                        // differ from it when players share a rank.
                        nowMinIndex_ = DataManager.ResponseEventrankingGeteventrival.RankingPlayerList[i].RankingIndex;
                    }
                    // Marks the player's own row by InviteCode and starts the view two rows above
                    // it when possible. For example, a player at i=10 gives priorPosition 8; at
                    // i=2 the test 0>0 fails, so priorPosition is 2.
                    if (DataManager.ResponseEventrankingGeteventrival.RankingPlayerList[i].PlayerCode == DataManager.PlayerData.InviteCode) {
                        if (i - 2 > 0) {
                            priorPosition = i - 2;
                        }
                        else {
                            priorPosition = i;
                        }
                    }
                    cellList_.Add(new ScrollViewEventRanking.Data(DataManager.ResponseEventrankingGeteventrival.RankingPlayerList[i]));
                }
                // 既に追加されているセルの、最後のインデックスを求める
                nowMaxIndex_ = nowMinIndex_ + DataManager.ResponseEventrankingGeteventrival.RankingPlayerList.Count - 1;

                // Small offsets fall back to the top. With priorPosition 8 the list opens at row
                // 8; with priorPosition 2 (a player at i=2 or i=4) it opens at row 0.
                if (priorPosition > 2) {
                    scrollViewEventRanking_.PanelActivate(cellList_, priorPosition, false);
                }
                else {
                    scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                }
            }
        }

        /// <summary>自分の成績をセットする</summary>
        private void SetMyPerformance()
        {
            // スコアの表示
            eventPoint_.text = DataManager.PlayerData.EventInfo.TotalEventPoint + "pt";
            // The rank label shows Rank, which tied players can share, from the row whose
            // RankingIndex equals MyIndex. If no row matches, the label keeps its previous text.
            if (DataManager.PlayerData.EventInfo.TotalEventPoint > 0) {
                foreach (RankingPlayerInfo data in DataManager.ResponseEventrankingGeteventrival.RankingPlayerList) {
                    if (DataManager.ResponseEventrankingGeteventrival.MyIndex == data.RankingIndex) {
                        nowRanking_.text = data.Rank + "位";
                        break;
                    }
                }
            }
            else {
                // Players without points show a placeholder rank.
                nowRanking_.text = "---位";
            }
        }

        /// <summary>
        /// Queues every Card-type reward id from the event top response for download, then fades to
        /// the EventPrize display when the download finishes. Rewards of other types are not
        /// queued.
        /// </summary>
        public void OnPressPrize() {
            // 効果音再生
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // リワード報酬のリストを作成
            List<int> dlList = new List<int>();
            // リワード一覧のリストを回す
            DataManager.ResponseEventGeteventtop.ValdezoEventRewardAll.ForEach((reward) => {
                if (reward.RewardType == (int)GiftItemType.Card) {
                    // ダウンロードリストに追加
                    dlList.Add(reward.RewardId);
                }
            });
            // リソースダウンローダー起動
            var command = gameObject.AddComponent<GameObjectDownLoader>();
            // ダウンロードリストを保存
            command.Initialize(dlList, true, true);
            // ダウンロード開始
            command.Execute(() => {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventPrize, Color.black, false, null);
            }, DownloadShow.Full);
        }


        /// <summary>
        /// Only the active tab shows its highlighted sprite; the other two show their buttons. This
        /// is the same Rival layout that OnPressRivalButton sets.
        /// </summary>
        private void SetTab() {
            rivalTab_.gameObject.SetActive(true);
            ribalButton_.gameObject.SetActive(false);
            topUserTab_.gameObject.SetActive(false);
            topUserButton_.gameObject.SetActive(true);
            frendTab_.gameObject.SetActive(false);
            frendButton_.gameObject.SetActive(true);
        }

        /// <summary>
        /// Reloads up to 100 rival entries around the player and rebuilds the list the same way
        /// AddCell does.
        /// </summary>
        public void OnPressRivalButton() {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            tabCurcor_ = TabCurcor.Rival;

            rivalTab_.gameObject.SetActive(true);
            ribalButton_.gameObject.SetActive(false);
            topUserTab_.gameObject.SetActive(false);
            topUserButton_.gameObject.SetActive(true);
            frendTab_.gameObject.SetActive(false);
            frendButton_.gameObject.SetActive(true);


            RequestEventrankingGeteventrival request = new RequestEventrankingGeteventrival();
            request.Count = 100;
            request.EventId = DataManager.PlayerData.EventInfo.EventId;

            // With zero points no request is sent; the caution message and empty list are shown at
            // once.
            if (DataManager.PlayerData.EventInfo.TotalEventPoint == 0) {
                cautionLabel.text = Localization.Get("EventRanking_NoPlayerScore");
                cautionLabel.gameObject.SetActive(true);
                cellList_.Clear();
                scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
            }
            else {
                cautionLabel.gameObject.SetActive(false);
                // The callback reads the newly stored rival response and sets the window and
                // scroll position like AddCell. For example, the player at i=10 opens the list at
                // row 8.
                Singleton<ApiManager>.Instance.EventrankingGeteventrival(request, () => {
                    // 先頭位置を初期化
                    cellList_.Clear();
                    nowMinIndex_ = 0;
                    nowMaxIndex_ = 0;
                    int count = DataManager.ResponseEventrankingGeteventrival.RankingPlayerCount;
                    totalCount_ = DataManager.ResponseEventrankingGeteventrival.TotalCount;
                    int priorPosition = 0;
                    for (int i = 0; i < count; i++) {
                        // 先頭セルのインデックスを保持
                        if (i == 0) {
                            nowMinIndex_ = DataManager.ResponseEventrankingGeteventrival.RankingPlayerList[i].RankingIndex;
                        }
                        if (DataManager.ResponseEventrankingGeteventrival.RankingPlayerList[i].PlayerCode == DataManager.PlayerData.InviteCode) {
                            if (i - 2 > 0) {
                                priorPosition = i - 2;
                            }
                            else {
                                priorPosition = i;
                            }
                        }
                        cellList_.Add(new ScrollViewEventRanking.Data(DataManager.ResponseEventrankingGeteventrival.RankingPlayerList[i]));
                    }

                    // 既に追加されているセルの、最後のインデックスを求める
                    nowMaxIndex_ = nowMinIndex_ + DataManager.ResponseEventrankingGeteventrival.RankingPlayerList.Count - 1;

                    if (priorPosition > 2) {
                        scrollViewEventRanking_.PanelActivate(cellList_, priorPosition, false);
                    }
                    else {
                        scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                    }
                });
            }
        }

        /// <summary>
        /// Loads up to 100 top-ranked entries. No zero-point check is made here, so players without
        /// points can still see this tab.
        /// </summary>
        public void OnPressTopUserButton() {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            tabCurcor_ = TabCurcor.TopUser;

            rivalTab_.gameObject.SetActive(false);
            ribalButton_.gameObject.SetActive(true);
            topUserTab_.gameObject.SetActive(true);
            topUserButton_.gameObject.SetActive(false);
            frendTab_.gameObject.SetActive(false);
            frendButton_.gameObject.SetActive(true);

            RequestEventrankingGeteventtop request = new RequestEventrankingGeteventtop();
            request.Count = 100;
            request.EventId = DataManager.PlayerData.EventInfo.EventId;

            Singleton<ApiManager>.Instance.EventrankingGeteventtop(request, () => {
                // 先頭位置を初期化
                cellList_.Clear();
                nowMinIndex_ = 0;
                // The top list starts at index 0. With 100 rows the window is 0 to 99, so GetNext
                // would request from index 100.
                nowMaxIndex_ = nowMinIndex_ + DataManager.ResponseEventrankingGeteventtop.RankingPlayerList.Count - 1;

                cautionLabel.gameObject.SetActive(false);

                        int count = DataManager.ResponseEventrankingGeteventtop.RankingPlayerCount;
                totalCount_ = DataManager.ResponseEventrankingGeteventtop.TotalCount;
                for (int i = 0; i < count; i++) {
                    cellList_.Add(new ScrollViewEventRanking.Data(DataManager.ResponseEventrankingGeteventtop.RankingPlayerList[i]));
                }
                scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
            });
        }

        /// <summary>
        /// Loads the friend ranking. No Count is set, and the result is never paged.
        /// </summary>
        public void OnPressFrendButton() {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection);
            tabCurcor_ = TabCurcor.Friend;

            rivalTab_.gameObject.SetActive(false);
            ribalButton_.gameObject.SetActive(true);
            topUserTab_.gameObject.SetActive(false);
            topUserButton_.gameObject.SetActive(true);
            frendTab_.gameObject.SetActive(true);
            frendButton_.gameObject.SetActive(false);

            RequestEventrankingGeteventfriend request = new RequestEventrankingGeteventfriend();
            request.EventId = DataManager.PlayerData.EventInfo.EventId;

            
            Singleton<ApiManager>.Instance.EventrankingGeteventfriend(request, () => {
                int friendCount = DataManager.ResponseEventrankingGeteventfriend.FriendInfoCount;
                // Zero points takes precedence over having no friends, so a player with neither
                // sees the no-score message.
                if (DataManager.PlayerData.EventInfo.TotalEventPoint == 0) {
                    cautionLabel.text = Localization.Get("EventRanking_NoPlayerScore");
                    cautionLabel.gameObject.SetActive(true);
                    cellList_.Clear();
                    scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                }
                else if (friendCount == 0) {
                    cautionLabel.text = Localization.Get("EventRanking_NoFriend");
                    cautionLabel.gameObject.SetActive(true);
                    cellList_.Clear();
                    scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                }
                else {
                    // 先頭位置を初期化
                    cellList_.Clear();

                    int count = DataManager.ResponseEventrankingGeteventfriend.RankingPlayerCount;
                    totalCount_ = DataManager.ResponseEventrankingGeteventfriend.TotalCount;
                    // A response with one row or fewer is treated as having no friend scores and
                    // shows its own caution message.
                    if (count <= 1) {
                        cautionLabel.text = Localization.Get("EventRanking_NoFriendScore");
                        cautionLabel.gameObject.SetActive(true);
                        cellList_.Clear();
                        scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                    }
                    else {
                        // 先頭のインデックスを保持
                        nowMinIndex_ = DataManager.ResponseEventrankingGeteventfriend.RankingPlayerList.Count - 1;
                        // 既に追加されているセルの、最後のインデックスを求める
                        nowMaxIndex_ = nowMinIndex_ + DataManager.ResponseEventrankingGeteventfriend.RankingPlayerList.Count - 1;

                        cautionLabel.gameObject.SetActive(false);

                        for (int i = 0; i < count; i++) {
                            cellList_.Add(new ScrollViewEventRanking.Data(DataManager.ResponseEventrankingGeteventfriend.RankingPlayerList[i]));
                        }
                        scrollViewEventRanking_.PanelActivate(cellList_, 0, false);
                    }
                }
            });
        }

        /// <summary>
        /// Fills the current and next reward panels from the reward ranking table, using the
        /// player's rank found in the rival response. Only rows whose EventId matches the current
        /// event are considered.
        /// </summary>
        private void SetNowPrize() {
            int rank = 0;
            int highRank = 0;
            int nextHighRank = 0;
            if (DataManager.PlayerData.EventInfo.TotalEventPoint > 0) {
                // 自分の順位を求める
                foreach (RankingPlayerInfo data in DataManager.ResponseEventrankingGeteventrival.RankingPlayerList) {
                    if (DataManager.ResponseEventrankingGeteventrival.MyIndex == data.RankingIndex) {
                        rank = data.Rank;
                        break;
                    }
                }

                // 現在の報酬を求める
                int count = 0;
                // The placeholder stays if no reward band contains the player's rank.
                nowPrize_.text = "--------------------------";
                foreach (ValdezoEventRewardRanking data in DataManager.ResponseEventrankingGetrewardrankingall.ValdezoEventRewardRanking) {
                    if (data.EventId == DataManager.PlayerData.EventInfo.EventId) {
                        // Every row whose band contains the rank adds one icon. Example: bands
                        // 1–1, 2–10 and 11–100 with rank 5 select band 2–10, set highRank to 2,
                        // and fill one icon per matching reward row.
                        if (data.RankHigh <= rank && rank <= data.RankLower) {
                            highRank = data.RankHigh;
                            SetPrizeIcon(count, data.RewardCount, data.RewardId, data.RewardType);
                            count++;
                            nowPrize_.text = data.RankHigh + "～" + data.RankLower + "位";
                        }
                    }
                }

                //次の報酬の最大値を求める
                foreach (ValdezoEventRewardRanking data in DataManager.ResponseEventrankingGetrewardrankingall.ValdezoEventRewardRanking) {
                    if (data.EventId == DataManager.PlayerData.EventInfo.EventId) {
                        if (data.RankHigh < highRank) {
                            nextHighRank = data.RankHigh;
                        }
                    }
                }

                // 次の報酬を求める
                int nextCount = 0;
                // nextMaxRank is the RankLower of the last matching row in list order; in the
                // example it is 100.
                int nextMaxRank = 0;
                nextPrize_.text = "--------------------------";
                foreach (ValdezoEventRewardRanking data in DataManager.ResponseEventrankingGetrewardrankingall.ValdezoEventRewardRanking) {
                    if (data.EventId == DataManager.PlayerData.EventInfo.EventId) {
                        nextMaxRank = data.RankLower;
                    }
                }
                foreach (ValdezoEventRewardRanking data in DataManager.ResponseEventrankingGetrewardrankingall.ValdezoEventRewardRanking) {
                    if (data.EventId == DataManager.PlayerData.EventInfo.EventId) {
                        // count is 0 when the player's rank fell in no band, including a rank of 0
                        // when the player's row was not found. In that case the next prize shows
                        // the band ending at nextMaxRank. Example: rank 150 shows the rewards of
                        // band 11–100.
                        if (count == 0) {
                            if (data.RankLower == nextMaxRank) {
                                SetNextPrize(nextCount, data.RewardCount, data.RewardId, data.RewardType);
                                nextCount++;
                                nextPrize_.text = data.RankHigh + "～" + data.RankLower + "位のごほうび";
                            }
                        }
                        else if (data.RankHigh == nextHighRank) {
                            SetNextPrize(nextCount, data.RewardCount, data.RewardId, data.RewardType);
                            nextCount++;
                            nextPrize_.text = data.RankHigh + "～" + data.RankLower + "位のごほうび";
                        }
                    }
                }

            }
            else {
                nowPrize_.text = "--------------------------";
                nextPrize_.text = "--------------------------";
            }
        }

        /// <summary>
        /// Maps slot 0 to 3 to the four next-prize icons and fills the count label. A fifth or
        /// later reward only writes a debug log and is not shown.
        /// </summary>
        private void SetNextPrize(int count, int rewardCount, int rewardId, int rewardType) {
            if (count == 0) {
                nextPrizeIcon1_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon1_, rewardId, rewardType, rewardCount);
            }
            else if (count == 1) {
                nextPrizeIcon2_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon2_, rewardId, rewardType, rewardCount);
            }
            else if (count == 2) {
                nextPrizeIcon3_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon3_, rewardId, rewardType, rewardCount);
            }
            else if (count == 3) {
                nextPrizeIcon4_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nextPrizeIcon4_, rewardId, rewardType, rewardCount);
            }
            else {
                Log.Debug("報酬の種類が多いよ");
            }
        }

        /// <summary>
        /// Same slot mapping for the current-prize icons. Rewards beyond four are logged and
        /// dropped.
        /// </summary>
        private void SetPrizeIcon(int count, int rewardCount, int rewardId, int rewardType) {
            if (count == 0) {
                nowPrizeIcon1_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon1_, rewardId, rewardType, rewardCount);
            }
            else if (count == 1) {
                nowPrizeIcon2_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon2_, rewardId, rewardType, rewardCount);
            }
            else if (count == 2) {
                nowPrizeIcon3_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon3_, rewardId, rewardType, rewardCount);
            }
            else if (count == 3) {
                nowPrizeIcon4_.LoadTexture(rewardType.ToString(), rewardId.ToString());
                SetPrizeCount(nowPrizeIcon4_, rewardId, rewardType, rewardCount);
            }
            else {
                Log.Debug("報酬の種類が多いよ");
            }
        }

        /// <summary>
        /// Loads nothing itself; it activates the child object for the reward type under the icon
        /// and writes the count label. Gal and GachaPt show the bare number, while the other
        /// handled types use the localized format. Unhandled types change nothing.
        /// </summary>
        private void SetPrizeCount(UITextureCacher icon_, int rewardId, int rewardType, int rewardCount) {
            Transform trans = null;

            var prizeType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(rewardType);
            switch (prizeType) {
                // Cards also tint the frame from the master card's Category through SetCardFrame.
                case GiftItemType.Card:
                    trans = icon_.transform.Find("GirlIcon");
                    trans.gameObject.SetActive(true);
                    // マスター参照の取得
                    MasterCard masterCard = FindData.GetMasterCard(rewardId);
                    // 札の枠を変更
                    SetCardFrame(icon_, ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(masterCard.Category));
                    trans.Find("PrizeNum").GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                case GiftItemType.Costume:
                    trans = icon_.transform.Find("GirlIcon");
                    trans.gameObject.SetActive(true);
                    // Costumes reuse the GirlIcon child but hide its Image and Flame parts,
                    // leaving only the count label.
                    trans.Find("Image").gameObject.SetActive(false);
                    trans.Find("Flame").gameObject.SetActive(false);
                    trans.Find("PrizeNum").GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                case GiftItemType.LuckStone:
                    trans = icon_.transform.Find("LuckStone");
                    trans.gameObject.SetActive(true);
                    trans.Find("PrizeNum").GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                case GiftItemType.Gal:
                    trans = icon_.transform.Find("Money");
                    trans.gameObject.SetActive(true);
                    trans.Find("PrizeNum").GetComponent<UILabel>().text = rewardCount.ToString();
                    break;
                case GiftItemType.AvatarMaterial:
                    trans = icon_.transform.Find("LuckStone");
                    trans.gameObject.SetActive(true);
                    trans.Find("PrizeNum").GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                case GiftItemType.CostumeOverLimitMaterial:
                    trans = icon_.transform.Find("LuckStone");
                    trans.gameObject.SetActive(true);
                    trans.Find("PrizeNum").GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                case GiftItemType.GachaPt:
                    trans = icon_.transform.Find("Money");
                    trans.gameObject.SetActive(true);
                    trans.Find("PrizeNum").GetComponent<UILabel>().text = rewardCount.ToString();
                    break;
                case GiftItemType.Item:
                    trans = icon_.transform.Find("Item");
                    trans.gameObject.SetActive(true);
                    trans.Find("PrizeNum").GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                case GiftItemType.LoveCrystal:
                    trans = icon_.transform.Find("LuckStone");
                    trans.gameObject.SetActive(true);
                    trans.Find("PrizeNum").GetComponent<UILabel>().text = string.Format(Localization.Get("EventRanking_RewardCount"), rewardCount.ToString());
                    break;
                default:
                    break;
            }
        }


        /// <summary>上方向にスクロールしたら、前に表示すべき列をリストに追加する</summary>
        private void SetPreviousRanking()
        {
            // The top-edge hook loads earlier ranks only on the Rival and TopUser tabs, and only
            // when no page request is pending.
            switch (tabCurcor_) {
                case TabCurcor.Rival:
                case TabCurcor.TopUser:
                    if (!isLoading_) {
                        GetPrevious();
                    }
                    break;
                case TabCurcor.Friend:
                    break;
                default:
                    break;
            }
        }

        /// <summary>下方向にスクロールしたら、後ろに表示すべき行をリストに追加する</summary>
        private void SetNextRanking()
        {
            // The bottom-edge hook loads later ranks only on the Rival and TopUser tabs, and only
            // when no page request is pending.
            switch (tabCurcor_) {
                case TabCurcor.Rival:
                case TabCurcor.TopUser:
                    if (!isLoading_) {
                        GetNext();
                    }
                    break;
                case TabCurcor.Friend:
                    break;
                default:
                    break;
            }
        }

        /// <summary>RankingGetpartApiを呼ぶ(前方方向)</summary>
        private void GetPrevious()
        {
            // 上位のインデックスを保持しているか
            if (totalCount_ >= 100 && nowMinIndex_ > 0) {
                // Example: nowMinIndex_ 250 requests from 150; nowMinIndex_ 40 gives -60, which is
                // clamped to 0.
                int index = nowMinIndex_ - 100;
                if (index < 0) {
                    index = 0;
                }

                this.isLoading_ = true;
                // The list is emptied before the request, and the callback refills it with the
                // returned page.
                cellList_.Clear();

                // リクエスト作成
                RequestEventrankingGeteventpart data = new RequestEventrankingGeteventpart();
                data.EventId = DataManager.PlayerData.EventInfo.EventId;
                data.IndexStart = index;
                data.Count = 100;

                // リクエストを送る
                Singleton<ApiManager>.Instance.EventrankingGeteventpart(data, RankingGetpartApiCallbackPrevious);
            }
        }

        /// <summary>RankingGetpartApiを呼ぶ(後方方向)</summary>
        private void GetNext()
        {
            // 下位のインデックスを保持しているか
            if (totalCount_ >= 100 && nowMaxIndex_ < totalCount_ - 1) {
                int index = nowMaxIndex_ + 1;

                this.isLoading_ = true;
                cellList_.Clear();

                // リクエスト作成
                RequestEventrankingGeteventpart data = new RequestEventrankingGeteventpart();
                data.EventId = DataManager.PlayerData.EventInfo.EventId;
                data.IndexStart = index;
                data.Count = 100;

                // リクエストを送る
                Singleton<ApiManager>.Instance.EventrankingGeteventpart(data, RankingGetpartApiCallbackNext);
            }
        }


        /// <summary>RankingGetpartApiのコールバック関数(前方方向)</summary>
        private void RankingGetpartApiCallbackPrevious()
        {
            // Adapter for ApiManager's parameterless callback that fixes the direction to
            // backward.
            RankingGetpartApiCallback(true);
        }
        /// <summary>RankingGetpartApiのコールバック関数(後方方向)</summary>
        private void RankingGetpartApiCallbackNext()
        {
            // Adapter that fixes the direction to forward.
            RankingGetpartApiCallback(false);
        }


        /// <summary>RankingGetpartApiのコールバック関数</summary>
        private void RankingGetpartApiCallback(bool isPrevious)
        {
            // Recomputes the window from the page itself. The first row seeds both bounds, and
            // later rows widen them by RankingIndex. Each row is added to cellList_ and pushed to
            // the scroll view one at a time.
            bool is1stElement = false;

            foreach (RankingPlayerInfo data in DataManager.ResponseEventrankingGeteventpart.RankingPlayerList) {
                if (!is1stElement)
                {
                    is1stElement = true;
                    nowMinIndex_ = nowMaxIndex_ = data.RankingIndex;
                }

                if (nowMaxIndex_ < data.RankingIndex)
                {
                    nowMaxIndex_ = data.RankingIndex;
                }
                if (nowMinIndex_ > data.RankingIndex)
                {
                    nowMinIndex_ = data.RankingIndex;
                }

                cellList_.Add(new ScrollViewEventRanking.Data(data));
                if (isPrevious) {
                    // Backward pages pass the newest cell's index and true; forward pages pass -1
                    // and false.
                    scrollViewEventRanking_.PanelUpdate((cellList_.Count - 1), true);
                }
                else {
                    scrollViewEventRanking_.PanelUpdate(-1, false);
                }
            }
            // Cleared only after every row is added, so edge events fired during the updates
            // cannot start another request.
            isLoading_ = false;
        }

        /// <summary>背景セット</summary>
        private void SetBackGround(bool isBlur)
        {

            // Looks up the current event in the master list and parses its Top_file_name as a
            // numeric background id. A debug line is logged for every other event. If no event
            // matches, id 0 is used, and int.Parse throws if the name is not an integer.
            int backGroundIndex = 0;
            for (int i = 0; i < DataManager.MasterData.MasterEvent.Count; i++) {
                if (DataManager.PlayerData.EventInfo.EventId == DataManager.MasterData.MasterEvent[i].Id) {
                    backGroundIndex = int.Parse(DataManager.MasterData.MasterEvent[i].Top_file_name);
                }
                else {
                    Log.Debug("Bg not found!!");
                }
            }
            
            Background_.SetById(backGroundIndex);
            Background_.ChangeBlur(isBlur);
        }

        /// <summary>札の枠を変更する</summary>
        private void SetCardFrame(UITextureCacher icon_, ValdezoAttribute attribute)
        {
            // Tints the card's Flame sprite with the faint color for the card's attribute.
            var image = icon_.transform.Find("GirlIcon").Find("Flame").GetComponent<UISprite>();
            image.color = ValdezoColor.GetFaintColorByValdezoAttribute(attribute);
        }
    }
}
