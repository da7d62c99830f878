/*
 * Screen showing one music's score ranking on three tabs: rival, top users and friends. On
 * activation it opens the top-user tab from the ranking response DataManager already holds, fills
 * in the music color, name, vocal and jacket, and slides the scroll view in. Each tab press
 * disables all tab buttons, clears list_ and calls the matching ranking API. Its callback refills
 * list_, sets the caution and period labels, redraws the scroll view and re-enables the tabs. On
 * the rival and top-user tabs, dragging past either end of the list fetches the neighbouring
 * 50-entry page.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Valdezo.Debug;
using Valdezo.Common;
using Valdezo.Utility;
using Valdezo.Data;

using DG.Tweening;


namespace Valdezo.Scene.ResultInGameScene
{
    [DisallowMultipleComponent]
    public class TotalRankingEachMusicDisplay : DisplayBase
    {
        /// <summary>ランキングを取れる最大人数</summary>
        public static readonly int GET_RANKING_COUNT = 50;


        /// <summary>
        /// Current tab. The tab handlers return early when the pressed tab already matches, and
        /// SetPreviousRanking and SetNextRanking skip paging on Friend.
        /// </summary>
        private enum TabCurcor
        {
            Rival,
            TopUser,
            Friend,
        }

        /// <summary>
        /// Set when a page request is sent and cleared at the end of its callback. While it is set,
        /// further over-drags request nothing.
        /// </summary>
        bool isLoading_ = false;

        [SerializeField]
        private int musicId_;
        [SerializeField]
        private int resId_;              // 画像解像度
        /// <summary>
        /// Total entry count of the ranking last fetched. GetPrevious and GetNext use it to skip
        /// paging, and GetNext clamps page starts against it.
        /// </summary>
        private int totalCount_;         // 全体の項目数
        /// <summary>
        /// This field and nowMaxIndex_ hold the lowest and highest RankingIndex in the page now
        /// shown. Each filled response recomputes them, and they pick the start of the next page
        /// request.
        /// </summary>
        [SerializeField]
        private int nowMinIndex_;
        [SerializeField]
        private int nowMaxIndex_;
        [SerializeField]
        private UILabel cautionLabel_;
        
        public UITexture musicJackedTexture_;
        /// <summary>
        /// Handle returned by the last jacket load. The next GetMusicJacketTexture call uses it to
        /// stop that load first.
        /// </summary>
        public string loadQue_ = string.Empty;
        public string musicJacketTextureKey_;
        /// <summary>
        /// Prefix of the texture cache container. resId_ is appended to it, so each jacket resource
        /// gets its own container.
        /// </summary>
        readonly string musicJacketContainerName_ = "GetMusicJacketTexture_Ranking";

        private TabCurcor tabCurcor_;


        [SerializeField]
        private ScrollViewTotalRankingEachMusic scrollView_;

        [SerializeField]
        private GameObject scrollView_GameObject_;

        /// <summary>
        /// On activation the scroll view is placed at x 750 and then tweened to -750 over 0.4 s.
        /// </summary>
        readonly float scrollViewStartPos_ = 750f;
        readonly float scrollViewEndPos_ = -750f;
        readonly float scrollViewAnimTime_ = 0.4f;

        /// <summary>リスト</summary>
        private List<MusicRankingStatus> list_;


        [SerializeField]
        private UISprite rivalTabActive_;
        [SerializeField]
        private UISprite topUserTabActive_;
        [SerializeField]
        private UISprite friendTabActive_;

        [SerializeField]
        private UISprite rivalTabDeactive_;
        [SerializeField]
        private UISprite topUserTabDeactive_;
        [SerializeField]
        private UISprite friendTabDeactive_;

        [SerializeField]
        private UILabel totalingSpanLabel_;         //集計期間ラベル

        [SerializeField]
        private UIButton rivalTab_;

        [SerializeField]
        private UIButton topTab_;

        [SerializeField]
        private UIButton friendTab_;


        [SerializeField]
        private UISprite musicColorSprite_;         //楽曲属性カラー

        [SerializeField]
        private UILabel musicNameLabel_;

        [SerializeField]
        private UILabel vocalNameLabel_;


        //楽曲属性カラー名(アトラス)
        private static readonly string musicAttributeYellow_ = "SelectCenterGirl_AttributeYellow";
        private static readonly string musicAttributeGreen_ = "SelectCenterGirl_AttributeGreen";
        private static readonly string musicAttributeOrange_ = "SelectCenterGirl_AttributeOrange";
        private static readonly string musicAttributePink_ = "SelectCenterGirl_AttributePink";
        private static readonly string musicAttributeBlue_ = "SelectCenterGirl_AttributeBlue";


        /// <summary>NEWマーク</summary>
        [SerializeField]
        private UISprite newBadge_;

        // ==================
        // event listener
        // ==================
        /// <summary>ライバルランキングボタン押下</summary>
        public void OnRivalButton()
        {
            // Pressing the tab that is already shown does nothing, so the same request is never
            // sent twice in a row.
            if (tabCurcor_ == TabCurcor.Rival)
            {
                return;
            }

            list_.Clear();
            tabCurcor_ = TabCurcor.Rival;
            rivalTabActive_.gameObject.SetActive(true);
            rivalTabDeactive_.gameObject.SetActive(false);
            topUserTabActive_.gameObject.SetActive(false);
            topUserTabDeactive_.gameObject.SetActive(true);
            friendTabActive_.gameObject.SetActive(false);
            friendTabDeactive_.gameObject.SetActive(true);
            SetRanking_RivalList();
        }


        /// <summary>ライバルトップユーザーボタン押下</summary>
        public void OnTopUserButton()
        {
            if (tabCurcor_ == TabCurcor.TopUser)
            {
                return;
            }

            list_.Clear();
            tabCurcor_ = TabCurcor.TopUser;
            topUserTabActive_.gameObject.SetActive(true);
            topUserTabDeactive_.gameObject.SetActive(false);
            rivalTabActive_.gameObject.SetActive(false);
            rivalTabDeactive_.gameObject.SetActive(true);
            friendTabActive_.gameObject.SetActive(false);
            friendTabDeactive_.gameObject.SetActive(true);
            SetRanking_TopUserList();
        }


        /// <summary>フレンドトップユーザーボタン押下</summary>
        public void OnFriendButton()
        {
            if (tabCurcor_ == TabCurcor.Friend)
            {
                return;
            }

            // Unlike the other two tab handlers, this one does not clear list_ here;
            // SetRanking_FriendList clears it before its request.
            tabCurcor_ = TabCurcor.Friend;
            friendTabActive_.gameObject.SetActive(true);
            friendTabDeactive_.gameObject.SetActive(false);
            rivalTabActive_.gameObject.SetActive(false);
            rivalTabDeactive_.gameObject.SetActive(true);
            topUserTabActive_.gameObject.SetActive(false);
            topUserTabDeactive_.gameObject.SetActive(true);
            SetRanking_FriendList();
        }



        /// <summary>ホームボタン押下</summary>
        public void OnHomeButton()
        {
            //戻る
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
        }

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.TotalRankingEachMusic; }
        }

        protected override void OnAwake()
        {
            list_ = new List<MusicRankingStatus>();

            // The scroll view reports drags past its first or last cell through these delegates,
            // which page backward or forward.
            scrollView_.onFirstCellShow_ = new ScrollViewTotalRankingEachMusic.OnFirstCellShow(SetPreviousRanking);
            scrollView_.onLastCellShow_ = new ScrollViewTotalRankingEachMusic.OnLastCellShow(SetNextRanking);
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            //ウィジェットの深度を下げます
            scrollView_.CachedWidget_.depth = 1;
            yield break;
        }

        //============================================================
        //表示準備
        //============================================================
        public override IEnumerator OnActivateStart()
        {
            //ウィジェットの深度を上げます
            scrollView_.CachedWidget_.depth = 3;

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // Activation always opens on the top-user tab, because InitAPI reads the top-user
            // response already held in DataManager.
            tabCurcor_ = TabCurcor.TopUser;
            topUserTabActive_.gameObject.SetActive(true);
            topUserTabDeactive_.gameObject.SetActive(false);
            rivalTabActive_.gameObject.SetActive(false);
            rivalTabDeactive_.gameObject.SetActive(true);
            friendTabActive_.gameObject.SetActive(false);
            friendTabDeactive_.gameObject.SetActive(true);

            // InitAPI must run first: it sets musicId_, which SetMusicInformation and the jacket
            // lookup both read.
            InitAPI();
            SetMusicInformation();

            //スクロールビューを開始位置に合わせます
            scrollView_GameObject_.transform.localPosition = new Vector3(scrollViewStartPos_, scrollView_GameObject_.transform.localPosition.y, scrollView_GameObject_.transform.localPosition.z);

            yield return null;
            // data display
            MainSoundManager.Instance_.PlaySE(SeConst.Slide);
            scrollView_GameObject_.transform.DOLocalMoveX(scrollViewEndPos_, scrollViewAnimTime_);
        }

        /// <summary>
        /// Builds the first page from DataManager.ResponseRankingGettop without sending a request.
        /// It does not clear list_, so entries are added to whatever list_ already holds.
        /// </summary>
        private void InitAPI()
        {
            cautionLabel_.gameObject.SetActive(false);


            totalCount_ = DataManager.ResponseRankingGettop.TotalCount;
            // This musicId_ is used by every later ranking request and by the music information
            // lookups.
            musicId_ = DataManager.ResponseRankingGettop.MusicId;
            Valdezo.Debug.Log.DebugHR("MusicId:" + musicId_.ToString());


            totalingSpanLabel_.text = string.Format(Localization.Get("MusicRanking_Priod"), DataManager.ResponseRankingGettop.StartDate, DataManager.ResponseRankingGettop.CollectDate);
            // Dashes in the formatted period become slashes, so dash-separated dates show
            // slash-separated; every tab callback repeats this step.
            totalingSpanLabel_.text = totalingSpanLabel_.text.Replace("-", "/");

            // An empty StartDate means scores are still being tallied. The caution is shown, list_
            // stays unfilled and PanelActivate is skipped, but the tabs are re-enabled either way.
            if (DataManager.ResponseRankingGettop.StartDate == string.Empty)
            {
                cautionLabel_.text = "スコアデータを集計中です。";
                cautionLabel_.gameObject.SetActive(true);
            }
            else{
                cautionLabel_.gameObject.SetActive(false);

                // Tracks the lowest and highest RankingIndex in the response. For example, indexes
                // 3, 0 and 7 give nowMinIndex_ 0 and nowMaxIndex_ 7. An empty list leaves both
                // unchanged.
                for (int i = 0; i < DataManager.ResponseRankingGettop.RankingPlayerList.Count; i++)
                {
                    if (i == 0)
                    {
                        nowMaxIndex_ = nowMinIndex_ = DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex;
                    }
                    else
                    {
                        if (nowMaxIndex_ < DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex)
                        {
                            nowMaxIndex_ = DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex;
                        }
                        if (nowMinIndex_ > DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex)
                        {
                            nowMinIndex_ = DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex;
                        }
                    }
                    list_.Add(new MusicRankingStatus(DataManager.ResponseRankingGettop.RankingPlayerList[i]));
                }
                // Hands list_ to the scroll view starting at cell 0. The rival and top-user paths
                // later refill list_ in place and call PanelUpdate without passing it again.
                scrollView_.PanelActivate(list_, 0, false);
            }

            AllTabActive();
        }


        private void SetRanking_RivalList()
        {
            // Tabs stay disabled until the callback re-enables them, so no other tab can start a
            // request while this one is pending.
            AllTabDeactive();
            list_.Clear();
            RequestRankingGetrival apiParam = new RequestRankingGetrival();
            apiParam.MusicId = musicId_;
            apiParam.Count = GET_RANKING_COUNT;


            // The event id is sent only in SOULEVENT play mode; any other mode sends 0. Each
            // request below repeats this rule.
            int eventId = DataManager.PlayerData.EventInfo.EventId;
            if (Valdezo.Scene.MusicSelect.MusicSelectScene.musicPlayMode != Scene.MusicSelect.MusicSelectScene.PLAY_MODE.SOULEVENT)
            {
                eventId = 0;
            }
            apiParam.EventId = eventId;
            cautionLabel_.gameObject.SetActive(false);
            ApiManager.Instance.RankingGetrival(apiParam,
                delegate
                {
                    // target becomes the list position of the entry whose PlayerCode equals the
                    // player's InviteCode. It stays 0 when no entry matches or when a caution is
                    // shown.
                    int target = 0;
                    totalCount_ = DataManager.ResponseRankingGetrival.TotalCount;

                    // A MyIndex equal to TotalCount is treated as the player having no ranked
                    // score. This check runs before the tallying check, so its message wins when
                    // both hold.
                    if (DataManager.ResponseRankingGetrival.TotalCount == DataManager.ResponseRankingGetrival.MyIndex)
                    {
                        cautionLabel_.text = "ランキングにあなたのスコアがありません。";
                        cautionLabel_.gameObject.SetActive(true);
                    }
                    //StartDateが空なら集計中
                    else if (string.IsNullOrEmpty(DataManager.ResponseRankingGetrival.StartDate))
                    {
                        cautionLabel_.text = "スコアデータを集計中です。";
                        cautionLabel_.gameObject.SetActive(true);
                    }
                    else
                    {
                        cautionLabel_.gameObject.SetActive(false);

                        for (var i = 0; i < DataManager.ResponseRankingGetrival.RankingPlayerList.Count; i++)
                        {
                            if (i == 0)
                            {
                                nowMaxIndex_ = nowMinIndex_ = DataManager.ResponseRankingGetrival.RankingPlayerList[i].RankingIndex;
                            }
                            else
                            {
                                if (nowMaxIndex_ < DataManager.ResponseRankingGetrival.RankingPlayerList[i].RankingIndex)
                                {
                                    nowMaxIndex_ = DataManager.ResponseRankingGetrival.RankingPlayerList[i].RankingIndex;
                                }
                                if (nowMinIndex_ > DataManager.ResponseRankingGetrival.RankingPlayerList[i].RankingIndex)
                                {
                                    nowMinIndex_ = DataManager.ResponseRankingGetrival.RankingPlayerList[i].RankingIndex;
                                }
                            }

                            if (DataManager.ResponseRankingGetrival.RankingPlayerList[i].PlayerCode == DataManager.PlayerData.InviteCode)
                            {
                                target = i;
                            }

                            list_.Add(new MusicRankingStatus(DataManager.ResponseRankingGetrival.RankingPlayerList[i]));
                        }
                        totalingSpanLabel_.text = string.Format(Localization.Get("MusicRanking_Priod"), DataManager.ResponseRankingGetrival.StartDate, DataManager.ResponseRankingGetrival.CollectDate);
                        totalingSpanLabel_.text = totalingSpanLabel_.text.Replace("-", "/");
                    }
                    // Passes target to PanelUpdate. This runs after all three branches, followed
                    // by re-enabling the tabs.
                    scrollView_.PanelUpdate(target, false);
                    AllTabActive();
                }
            );
        }

        private void SetRanking_TopUserList()
        {
            AllTabDeactive();
            list_.Clear();
            RequestRankingGettop apiParam = new RequestRankingGettop();
            apiParam.MusicId = musicId_;
            apiParam.Count = GET_RANKING_COUNT;

            int eventId = DataManager.PlayerData.EventInfo.EventId;
            if (Valdezo.Scene.MusicSelect.MusicSelectScene.musicPlayMode != Scene.MusicSelect.MusicSelectScene.PLAY_MODE.SOULEVENT)
            {
                eventId = 0;
            }
            apiParam.EventId = eventId;
            cautionLabel_.gameObject.SetActive(false);
            ApiManager.Instance.RankingGettop(apiParam,
                delegate
                {
                    // Only the tallying caution applies on this tab; the player's own score is not
                    // checked.
                    totalCount_ = DataManager.ResponseRankingGettop.TotalCount;

                    //StartDateが空なら集計中
                    if (string.IsNullOrEmpty(DataManager.ResponseRankingGettop.StartDate))
                    {
                        cautionLabel_.text = "スコアデータを集計中です。";
                        cautionLabel_.gameObject.SetActive(true);
                    }
                    else
                    {
                        cautionLabel_.gameObject.SetActive(false);

                        for (var i = 0; i < DataManager.ResponseRankingGettop.RankingPlayerList.Count; i++)
                        {
                            if (i == 0)
                            {
                                nowMaxIndex_ = nowMinIndex_ = DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex;
                            }
                            else
                            {
                                if (nowMaxIndex_ < DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex)
                                {
                                    nowMaxIndex_ = DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex;
                                }
                                if (nowMinIndex_ > DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex)
                                {
                                    nowMinIndex_ = DataManager.ResponseRankingGettop.RankingPlayerList[i].RankingIndex;
                                }
                            }

                            list_.Add(new MusicRankingStatus(DataManager.ResponseRankingGettop.RankingPlayerList[i]));
                        }

                        totalingSpanLabel_.text = string.Format(Localization.Get("MusicRanking_Priod"), DataManager.ResponseRankingGettop.StartDate, DataManager.ResponseRankingGettop.CollectDate);
                        totalingSpanLabel_.text = totalingSpanLabel_.text.Replace("-", "/");
                    }
                    scrollView_.PanelUpdate(-2, false);
                    AllTabActive();
                });
        }

        /// <summary>
        /// Friend rankings are requested without a Count and are never paged, so every returned
        /// entry is shown at once.
        /// </summary>
        private void SetRanking_FriendList()
        {
            AllTabDeactive();
            list_.Clear();
            RequestRankingGetfriend apiParam = new RequestRankingGetfriend();

            apiParam.MusicId = musicId_;

            int eventId = DataManager.PlayerData.EventInfo.EventId;
            if (Valdezo.Scene.MusicSelect.MusicSelectScene.musicPlayMode != Scene.MusicSelect.MusicSelectScene.PLAY_MODE.SOULEVENT)
            {
                eventId = 0;
            }
            apiParam.EventId = eventId;

            cautionLabel_.gameObject.SetActive(false);
            ApiManager.Instance.RankingGetfriend(apiParam,
                delegate
                {
                    totalCount_ = DataManager.ResponseRankingGetfriend.TotalCount;

                    // Caution priority is: no friends, then tallying, then a null or empty player
                    // list. list_ is filled only when none of these apply.
                    if (DataManager.PlayerData.PlayerInfo.FriendCount <= 0)
                    {
                        cautionLabel_.text = "まだフレンドがいません。\n楽曲をプレイするとフレンド申請できるよ";
                        cautionLabel_.gameObject.SetActive(true);
                    }
                    //StartDateが空なら集計中
                    else if (string.IsNullOrEmpty(DataManager.ResponseRankingGetfriend.StartDate))
                    {
                        cautionLabel_.text = "スコアデータを集計中です。";
                        cautionLabel_.gameObject.SetActive(true);
                    }
                    else if (DataManager.ResponseRankingGetfriend.RankingPlayerList == null || DataManager.ResponseRankingGetfriend.RankingPlayerList.Count <= 0)
                    {
                        cautionLabel_.text = "ランキングにあなたのスコアがありません。";
                        cautionLabel_.gameObject.SetActive(true);
                    }
                    else
                    {
                        Log.DebugHR(DataManager.ResponseRankingGetfriend.TotalCount);
                        cautionLabel_.gameObject.SetActive(false);


                        DataManager.ResponseRankingGetfriend.RankingPlayerList.ForEach(player =>
                            {
                                list_.Add(new MusicRankingStatus(player));
                            }
                        );


                        totalingSpanLabel_.text = string.Format(Localization.Get("MusicRanking_Priod"), DataManager.ResponseRankingGetfriend.StartDate, DataManager.ResponseRankingGetfriend.CollectDate);
                        totalingSpanLabel_.text = totalingSpanLabel_.text.Replace("-", "/");
                    }


                    // Unlike the rival and top-user tabs, the friend list is handed over again
                    // through PanelActivate from cell 0, even when a caution left it empty.
                    scrollView_.PanelActivate(list_, 0, false);
                    AllTabActive();
                });
        }


        #region 楽曲情報表示


        /// <summary>楽曲情報表示</summary>
        private void SetMusicInformation()
        {
            //楽曲属性カラー取得
            foreach(var data in DataManager.MasterData.MasterMusic)
            {

                if(data.Music_id == musicId_)
                {
                    // Only the first master entry with this id is used. An attribute outside the
                    // five cases leaves the sprite name unchanged.
                    var count = Valdezo.Utility.ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(data.Category);

                    switch(count)
                    {
                        case ValdezoAttribute.Blue :
                            musicColorSprite_.spriteName = musicAttributeBlue_;
                            break;

                        case ValdezoAttribute.Green :
                            musicColorSprite_.spriteName = musicAttributeGreen_;
                            break;

                        case ValdezoAttribute.Orange :
                            musicColorSprite_.spriteName = musicAttributeOrange_;
                            break;

                        case ValdezoAttribute.Pink :
                            musicColorSprite_.spriteName = musicAttributePink_;
                            break;

                        case ValdezoAttribute.Yellow :
                            musicColorSprite_.spriteName = musicAttributeYellow_;
                            break;

                        default :
                            break;
                    }

                    break;
                }
            }

            foreach(var data2 in DataManager.MasterData.MasterMusicProfile)
            {

                // If no profile matches musicId_, the name and vocal labels keep their previous
                // text.
                if(data2.Music_id == musicId_)
                {
                    musicNameLabel_.text = data2.Name;
                    vocalNameLabel_.text = data2.Vocal;

                    break;
                }
            }

            SetMusicJacketTexture();
        }




        #endregion



        /// <summary>前のランキング取得</summary>
        private void GetPrevious()
        {
            // A ranking smaller than one page is already fully shown, so no request is made.
            if (totalCount_ < GET_RANKING_COUNT)
            {
                return;
            }

            if (nowMinIndex_ > 0)
            {
                // The request starts one page before the lowest index shown, clamped at 0.
                // nowMinIndex_ 120 requests 70–119, while 30 requests 0–49, which overlaps the
                // current page.
                var getMusicIndex = nowMinIndex_ - GET_RANKING_COUNT;
                if (getMusicIndex < 0)
                {
                    getMusicIndex = 0;
                }

                // list_ is cleared before the request and refilled only by
                // RankingGetpartApiCallback.
                isLoading_ = true;

                AllTabDeactive();
                list_.Clear();
                RequestRankingGetpart apiParam = new RequestRankingGetpart();
                apiParam.MusicId = musicId_;
                apiParam.IndexStart = getMusicIndex;

                int eventId = DataManager.PlayerData.EventInfo.EventId;
                if (Valdezo.Scene.MusicSelect.MusicSelectScene.musicPlayMode != Scene.MusicSelect.MusicSelectScene.PLAY_MODE.SOULEVENT)
                {
                    eventId = 0;
                }
                apiParam.EventId = eventId;

                apiParam.Count = GET_RANKING_COUNT;
                // The collect date always comes from the top-user response, whichever tab is
                // showing.
                apiParam.CollectDate = DataManager.ResponseRankingGettop.CollectDate;
                ApiManager.Instance.RankingGetpart(apiParam, RankingGetpartApiCallbackPrevious);
            }
        }

        /// <summary>次のランキング取得</summary>
        private void GetNext()
        {
            if (totalCount_ < GET_RANKING_COUNT)
            {
                return;
            }

            // A request is sent only when the shown page does not already end at the last index,
            // totalCount_ - 1.
            if (nowMaxIndex_ < totalCount_ - 1)
            {
                var getMusicIndex = nowMaxIndex_ + 1;
                // Near the end, the start is pulled back so a full page ends at the last entry.
                // With totalCount_ 130 and nowMaxIndex_ 99, 99 + 50 ≥ 130, so the request starts
                // at 80 and covers 80–129.
                if (nowMaxIndex_ + GET_RANKING_COUNT >= totalCount_)
                {
                    getMusicIndex = totalCount_ - GET_RANKING_COUNT;
                }

                isLoading_ = true;

                AllTabDeactive();
                list_.Clear();
                RequestRankingGetpart apiParam = new RequestRankingGetpart();
                apiParam.MusicId = musicId_;
                apiParam.IndexStart = getMusicIndex;
                apiParam.Count = GET_RANKING_COUNT;
                apiParam.CollectDate = DataManager.ResponseRankingGettop.CollectDate;

                int eventId = DataManager.PlayerData.EventInfo.EventId;
                if (Valdezo.Scene.MusicSelect.MusicSelectScene.musicPlayMode != Scene.MusicSelect.MusicSelectScene.PLAY_MODE.SOULEVENT)
                {
                    eventId = 0;
                }
                apiParam.EventId = eventId;

                ApiManager.Instance.RankingGetpart(apiParam, RankingGetpartApiCallbackNext);

            }
        }


        #region スクロールビューの前の位置比較


        /// <summary>前のランキング取得</summary>
        private void RankingGetpartApiCallbackPrevious()
        {
            RankingGetpartApiCallback(true);
        }

        /// <summary>次のランキング取得</summary>
        private void RankingGetpartApiCallbackNext()
        {
            RankingGetpartApiCallback(false);
        }

        /// <summary>
        /// Refills list_ from the page response and recomputes nowMinIndex_ and nowMaxIndex_,
        /// seeded from the first entry. It then shows an earlier page from its end or a later page
        /// from its start, so the view continues where the drag left off.
        /// </summary>
        private void RankingGetpartApiCallback(bool isPrevious)
        {
            var isFirsttime = false;

            foreach (var player in DataManager.ResponseRankingGetpart.RankingPlayerList)
            {
                if (isFirsttime == false)
                {
                    isFirsttime = true;

                    nowMinIndex_ = nowMaxIndex_ = player.RankingIndex;
                }

                if (nowMaxIndex_ < player.RankingIndex)
                {
                    nowMaxIndex_ = player.RankingIndex;
                }
                if (nowMinIndex_ > player.RankingIndex)
                {
                    nowMinIndex_ = player.RankingIndex;
                }

                list_.Add(new MusicRankingStatus(player));
            }

            AllTabActive();

            if(isPrevious)
            {
                StartCoroutine(HideUpdatePrevious());
            }
            else
            {
                StartCoroutine(HideUpdateNext());
            }

            // isLoading_ is cleared only once the page has been applied; until then
            // SetPreviousRanking and SetNextRanking request nothing.
            isLoading_ = false;
        }

        /// <summary>前のランキング取得～移動確認</summary>
        private void SetPreviousRanking()
        {
            // Paging runs only on the rival and top-user tabs, and only when no page request is
            // pending.
            switch (tabCurcor_)
            {
                case TabCurcor.Rival:
                case TabCurcor.TopUser:
                    if(!isLoading_)
                    {
                        GetPrevious();

                    }

                    break;

                case TabCurcor.Friend:
                    break;
            }
        }

        /// <summary>次のランキング取得～移動確認</summary>
        private void SetNextRanking()
        {
            switch (tabCurcor_)
            {
                case TabCurcor.Rival:
                case TabCurcor.TopUser:
                    if (!isLoading_)
                    {
                        GetNext();

                    }

                    break;

                case TabCurcor.Friend:
                    break;
            }
        }



        #endregion

        #region ボタンの活性

        private void AllTabDeactive()
        {
            // Each request path pairs this with AllTabActive in its callback.
            rivalTab_.isEnabled = topTab_.isEnabled = friendTab_.isEnabled = false;
        }

        private void AllTabActive()
        {
            rivalTab_.isEnabled = topTab_.isEnabled = friendTab_.isEnabled = true;
        }

        #endregion

        #region 楽曲ジャケット取得


        public void SetMusicJacketTexture()
        {
            GetMusicJacketTexture();
        }




        /// <summary>
        /// Looks up the jacket resource id for musicId_. If no master entry matches, resId_ keeps
        /// its previous value.
        /// </summary>
        private void GetMusicJacketTexture()
        {
            //-- 楽曲のジャケット取得
            foreach (MasterMusic data in DataManager.MasterData.MasterMusic)
            {
                if (musicId_ == data.Music_id)
                {

                    resId_ = data.Music_recouce_id;
                    break;
                }
            }

            // Stops the previous call's load, using the handle in loadQue_, before a new load is
            // queued.
            TextureCacher.Instance.GetContainer(musicJacketContainerName_ + resId_.ToString()).StopLoad(loadQue_);     // 読み込み停止

            // Zero-pads to three digits: resId_ 7 gives "007", while 1234 stays "1234".
            musicJacketTextureKey_ = string.Format("{0:000}", resId_);

            loadQue_ = TextureCacher.Instance.GetContainer(musicJacketContainerName_ + resId_.ToString()).LoadTexture(musicJackedTexture_,
                Format.MusicJacket, musicJacketTextureKey_, GetMusicJacketTextureCallBack);                      // 読み込み開始
        }

        private void GetMusicJacketTextureCallBack(string id)
        {
            // Once the texture has loaded, the cache container for this resource is cleared by its
            // key.
            TextureCacher.ClearByKey(musicJacketContainerName_ + resId_.ToString());
        }


        #endregion

        #region メソッド


        // ==================
        // method
        // ==================

        IEnumerator HideUpdatePrevious()
        {
            //---------------移動
            yield return StartCoroutine(scrollView_.PanelUpdateStartEnd());
            // The earlier page is drawn and scrolled to its last cell, so the user lands next to
            // the first cell they dragged past. The coroutine then waits one second before ending.
            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// Counterpart for a later page: the view starts at its first cell, following on from the
        /// last cell the user dragged past.
        /// </summary>
        IEnumerator HideUpdateNext()
        {
            //---------------移動
            yield return StartCoroutine(scrollView_.PanelUpdateStartBegin());
            yield return new WaitForSeconds(1);
        }

        IEnumerator CursorToPlayer(int index)
        {
            yield return null;
            yield return new WaitForEndOfFrame();
            if (index != -1)
            {
                scrollView_.FitGroupNo(index);
            }
        }





        #endregion



    }
}
