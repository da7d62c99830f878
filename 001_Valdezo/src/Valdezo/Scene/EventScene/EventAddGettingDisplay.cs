/*
 * Runs the results screen shown after an event play. It reads the stage-close response and counts
 * each point figure up on screen, frame by frame, through a chain of coroutines, then offers the
 * reward popup and moves on to the result screen. OnActivateStart may first fetch the soul event's
 * reward table and wait for it. Init then resets the shared flags and counters, fills the fixed
 * labels and starts the chain. Each coroutine starts the next one when it reaches its target:
 * earned, score, combo, soul (soul stages only), total, then ranking or the popup. A touch during
 * counting jumps to the final values, and a later touch opens the popup or fades to GameResult2.
 */
using Valdezo.Common;
using UnityEngine;
using System.Collections;
using Valdezo.Data;
using Valdezo.EventScript;
using System;
using System.Collections.Generic;
using Valdezo.Dialog;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;

namespace Valdezo.Scene.EventScene
{
    /// <summary>
    /// マラソンイベント後　獲得状況画面
    /// </summary>
    public class EventAddGettingDisplay : DisplayBase
    {
        #region CONST
        /// <summary>
        /// Sprite names picked by SetDifficltySprite for difficulty values 1 to 4. The attribute
        /// names below are picked by SetAttributeIcon.
        /// </summary>
        private const string easyAtlasName_ = "sprite/Avatar_MensHeart_DifficultyIconE";
        private const string normalAtlasName_ = "sprite/Avatar_MensHeart_DifficultyIconN";
        private const string hardAtlasName_ = "sprite/Avatar_MensHeart_DifficultyIconH";
        private const string expertAtlasName_ = "sprite/Avatar_MensHeart_DifficultyIconEX";
        private const string attributeBlue_ = "AttributeIcon_Blue";
        private const string attributeYellow_ = "AttributeIcon_Yellow";
        private const string attributeOrange_ = "AttributeIcon_Orange";
        private const string attributePink_ = "AttributeIcon_Pink";
        private const string attributeGreen_ = "AttributeIcon_Green";

        #region public
        /// <summary>獲得報酬</summary>
        public UITextureCacher rewardTextureCacher_;
        /// <summary>ジャケット</summary>
        public UITextureCacher jacketTextureCacher_;
        /// <summary>バナー</summary>
        public UITextureCacher bannerTextureCacher_;
        #endregion

        #region buttun lock obj
        /// <summary>ポップアップが開かれたかどうか</summary>
        private bool isPopupOpened_ = false;

        /// <summary>現在カウント数がスキップできるかどうか</summary>
        private bool isCanSkip_ = false;

        /// <summary>獲得PTがカウント済みかどうか</summary>
        private bool isGettedPointCounted_ = false;

        /// <summary>スコアPTがカウント済みかどうか</summary>
        private bool isScorePointCounted_ = false;

        /// <summary>コンボPTがカウント済みかどうか</summary>
        private bool isComboPointCounted_ = false;

        /// <summary>ソウルPTがカウント済みかどうか</summary>
        private bool isSoulPointCounted_ = false;

        /// <summary>累計PTがカウント済みかどうか</summary>
        private bool isTotalPointCounted_ = false;

        /// <summary>すべてのカウントが終了しているかどうか</summary>
        private bool isCompleted_ = false;

        /// <summary>総合ランキングがカウント済みかどうか</summary>
        private bool isRankingTotal_ = false;
        #endregion

        #region ゲータッチPT
        /// <summary>獲得PT</summary>
        public UILabel gettedPointLabel_;

        /// <summary>スコアPT</summary>
        public UILabel scorePointLabel_;

        /// <summary>コンボPT</summary>
        public UILabel combpPointLabel_;

        /// <summary>累計PT</summary>
        public UILabel totalPointLabel_;

        /// <summary>属性アイコン</summary>
        public UISprite attributeIcon_;
        #endregion

        #region ゲ本人変数（ApiData参照から変更）
        /// <summary>獲得PT</summary>
        private int gettedPoint_ = 0;

        /// <summary>スコアPT</summary>
        private int scorePoint_ = 0;

        /// <summary>コンボPT</summary>
        private int comboPoint_ = 0;

        /// <summary>ソウルPT</summary>
        private int soulPoint_ = 0;

        /// <summary>累計PT</summary>
        private int totalPoint_ = 0;

        /// <summary>前回の累計PT</summary>
        private int lastTotalPoint_ = 0;

        /// <summary>獲得PT(変動値)</summary>
        private int gettedPointNow_ = 0;

        /// <summary>スコアPT(変動値)</summary>
        private int scorePointNow_ = 0;

        /// <summary>コンボPt(変動値)</summary>
        private int comboPointNow_ = 0;

        /// <summary>ソウルPt(変動値)</summary>
        private int soulPointNow_ = 0;

        /// <summary>累計PT(変動値)</summary>
        private int totalPointNow_ = 0;
        #endregion

        #region マラソン、プレゼント
        /// <summary>次報酬 Pt</summary>
        public UILabel textNextPointLabel_;

        /// <summary>次報酬 プレゼント名</summary>
        public UILabel textNextRewardLabel_;
        #endregion

        /// <summary>難易度設定時に表示 改行の為一時的</summary>
        public GameObject[] stars_;

        /// <summary>難易度スプライト</summary>
        public UISprite difficultySprite_;

        /// <summary>楽曲名表記</summary>
        public UILabel musicNameLabel_;

        #region ソウルイベント
        /// <summary>
        /// Groups the soul stage widgets into one serialized field for the inspector.
        /// SetUpSoulPointParts shows or hides parentObject_ as a whole.
        /// </summary>
        [Serializable]
        private struct SoulPointParts
        {
            /// <summary>親オブジェクト</summary>
            public GameObject parentObject_;
            /// <summary>ソウルアイコン</summary>
            public UITextureCacher soulIconTexture_;
            /// <summary>获得Soul数</summary>
            public UILabel addSoulPointLabel_;
            /// <summary>累计soulPt</summary>
            public UILabel totalSoulPointLabel_;
        }

        /// <summary>ソウルポイント表示パーツ</summary>
        [Header("ソウルイベント")]
        [SerializeField]
        private SoulPointParts soulPointParts_;
        #endregion

        #endregion

        /// <summary>
        /// Values match the integer Difficulty in the stage-close response, and SetDifficltySprite
        /// compares against them after casting to int.
        /// </summary>
        private enum DifficultyList
        {
            easy = 1,
            normal = 2,
            hard = 3,
            expart = 4,
        }

        #region private 变动值
        /// <summary>总排名</summary>
        private int totalRanking_ = 0;

        /// <summary>当前值</summary>
        private int totalRankingNow_ = 0;
        #endregion

        /// <summary>累计RK 领域</summary>
        [SerializeField]
        private GameObject RankingTotalObj_;
        /// <summary>更新的排名值</summary>
        [SerializeField]
        private UILabel ranking_total_;

        /// <summary>表示Title<マラソン></summary>
        [SerializeField, Header("タイトル画像")]
        private GameObject titleMarathon_;

        /// <summary>表示Title<ソウル></summary>
        [SerializeField]
        private GameObject titleSoul_;

        /// <summary>表示Title<ソウルPoint></summary>
        [SerializeField]
        private GameObject titleSoulPt_;

        /// <summary>
        /// Identifies this display to the base class as the EventAddGetting screen.
        /// </summary>
        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.EventAddGetting; } }

        public override IEnumerator OnDeactivateStart()
        {
            // The marquee is switched off on leaving. OnActivateStart and SetMarquee switch it
            // back on.
            Marquee_.setActivate(false);
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            Debug.Log.Debug("山本イベント終了フラグ"
                + DataManager.ResponseStageClose.EventPointAddFlag);

            // Flag 0 shows the event-ended alert, but setup below still continues, so the counts
            // play out behind that dialog.
            if (DataManager.ResponseStageClose.EventPointAddFlag == 0)
            {
                OpenEventEndOverTimeDialog();
            }

            // isApi is polled each frame below and cleared by the API callback. The fetch happens
            // only for a soul event whose reward table is not yet loaded, because
            // SetNextRewardInfo reads that table inside Init.
            bool isApi = false;
            var openEvent = DataManager.ResponseEventGetopenevent;

            if (EventUtility.IsExitsOpenEventData(openEvent))
            {
                if (openEvent.ValdezoEvent.Type == (int)EventUtility.EventType.Soul
                    && DataManager.PlayerData.EventInfo.ValdezoEventRewardAll == null)
                {
                    isApi = true;
                    Singleton<ApiManager>.Instance.EventSoulGeteventtop(() =>
                    {
                        isApi = false;
                    });
                }
            }

            // Yields one frame per check, so Init runs only after the reward table request has
            // called back.
            while (isApi) { yield return null; }

            // Init must follow the wait because it reads the fetched data and starts the counting
            // chain.
            Init();

            string[] marqueeStrings = new string[] { string.Empty };

            // Starts the marquee with a single empty string. SetMarquee repeats the same setup
            // after activation, with a last argument of 1 instead of 10.
            Marquee_.setMarqueeText(marqueeStrings, new Vector4(0.0f, 798.0f, 490.0f, 106.0f), new Vector3(0.75f, 0.25f, 0.75f), 64.0f, 355.0f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non, 10);
            Marquee_.setActivate(true);

            //イベント設定により取得状況/総合ランキング表示を変更する
            if (DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking == 0
                || DataManager.PlayerData.EventInfo.AlterDisplay == 1)
            {
                // Hides the ranking area when DisplayRanking is 0 or AlterDisplay is 1.
                // TotalPointCountUp reads the same settings to choose what follows the total
                // count.
                RankingTotalObj_.SetActive(false);
            }
        }

        public override IEnumerator OnActivateComplete()
        {
            // The avatar script and marquee start only once activation completes, by which time
            // Init has already started the counters.
            SetAvatar();

            yield break;
        }

        /// <summary>
        /// イベントが終了してるアラートを表示
        /// </summary>
        private void OpenEventEndOverTimeDialog()
        {
            // Opened with no callbacks, so nothing here waits for it to close.
            var dialog = DialogsManager.CreateDialog<EventEndOverTimeDialog>(EventEndOverTimeDialog.PREFAB_PATH);
            dialog.OpenDialog(null, null, true);
        }

        private void Init()
        {
            // The background is set first, with blur on. SetBackGround explains how the image is
            // chosen.
            SetBackGround(true);

            SetUpTitleObject();

            // Resets every flag so a reactivated screen counts from zero. isCanSkip_ starts true,
            // so the first touch skips the animation.
            isCanSkip_ = true;
            isGettedPointCounted_ = false;
            isScorePointCounted_ = false;
            isComboPointCounted_ = false;
            isSoulPointCounted_ = false;
            isTotalPointCounted_ = false;
            isRankingTotal_ = false;
            isPopupOpened_ = false;

            gettedPointNow_ = 0;
            scorePointNow_ = 0;
            comboPointNow_ = 0;
            soulPointNow_ = 0;
            totalPointNow_ = 0;
            totalRankingNow_ = 0;

            // Earned points are score plus combo. Soul points are counted separately and are not
            // part of this sum.
            gettedPoint_ = DataManager.ResponseStageClose.EventScorePoint +
                           DataManager.ResponseStageClose.EventComboPoint;
            scorePoint_ = DataManager.ResponseStageClose.EventScorePoint;
            comboPoint_ = DataManager.ResponseStageClose.EventComboPoint;
            // soulPoint_ is the soul total, not this play's gain. The gain is shown separately as
            // (+n) by SetUpSoulPointParts.
            soulPoint_ = DataManager.ResponseStageClose.EventSoulDataList.TotalSoulPoint;
            totalPoint_ = DataManager.ResponseStageClose.EventTotalPoint;
            totalRanking_ = DataManager.ResponseStageClose.EventRanking;

            // The previous total is the new total minus this play's earned points. For example, a
            // total of 12000 with score 800 and combo 200 gives 1000 earned and a start of 11000,
            // shown as 000011000.
            lastTotalPoint_ = totalPoint_ - gettedPoint_;

            totalPointNow_ = lastTotalPoint_;

            // The total label shows the previous total until its own count begins, because the
            // earned, score and combo counts run first.
            totalPointLabel_.text = lastTotalPoint_.ToString().PadLeft(9, '0');

            SetNextRewardInfo();

            SetDifficltySprite();

            SetUpSoulPointParts();

            // Only the first coroutine is started here. Each one starts the next when it finishes.
            StartCoroutine(GettedPointCountUp());
        }

        /// <summary>
        /// カウントアップ
        /// </summary>
        /// <returns><c>true</c> 何かしらの条件でカウントが終了した場合<c>false</c> 終了していない場合</returns>
        /// <param name="target">目標</param>
        /// <param name="current">現在値</param>
        private bool Countup(int target, ref int current)
        {
            // The tick sound plays only while PlaySeCount reports fewer than 15, which caps how
            // many count sounds overlap.
            if (MainSoundManager.Instance_.PlaySeCount() < 15)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.CountUp);
            }

            // The step is random between 1 and target/25, both inclusive, because the integer
            // Random.Range excludes its upper bound. A target of 1000 gives steps of 1 to 40, and
            // a target below 25 gives steps of exactly 1. The step scales with the target, not
            // with the remaining gap. A count from 11000 to 12000 therefore moves by up to 480 per
            // frame and finishes in a few frames.
            current += UnityEngine.Random.Range(1, target / 25 + 1);

            // Overshoot is clamped so the label never passes the target. A target of 0 ends on the
            // first call.
            if (current >= target)
            {
                current = target;
                return true;
            }

            return false;
        }

        /// <summary>
        /// 獲得PTのカウントアップ
        /// </summary>
        /// <returns></returns>
        private IEnumerator GettedPointCountUp()
        {
            // The loop also ends when CountUpSkip sets the flag from outside. In that case the
            // next coroutine in the chain is never started.
            while (!isGettedPointCounted_)
            {
                Countup(gettedPoint_, ref gettedPointNow_);

                // Labels are zero-padded to nine digits, so 1234 shows as 000001234.
                gettedPointLabel_.text = gettedPointNow_.ToString().PadLeft(9, '0');

                if (gettedPoint_ <= gettedPointNow_)
                {
                    isGettedPointCounted_ = true;
                    gettedPointLabel_.text = gettedPoint_.ToString().PadLeft(9, '0');

                    // StartCoroutine runs the score count up to its first yield immediately, so it
                    // takes its first step on this same frame while this loop exits on its next
                    // check.
                    StartCoroutine(ScorePointCountUp());
                }
                yield return null;
            }
        }

        /// <summary>
        /// スコアPTのカウントアップ
        /// </summary>
        /// <returns></returns>
        private IEnumerator ScorePointCountUp()
        {
            while (!isScorePointCounted_)
            {
                Countup(scorePoint_, ref scorePointNow_);

                scorePointLabel_.text = scorePointNow_.ToString().PadLeft(9, '0');

                if (scorePoint_ <= scorePointNow_)
                {
                    isScorePointCounted_ = true;
                    scorePointLabel_.text = scorePoint_.ToString().PadLeft(9, '0');

                    StartCoroutine(ComboPointCountUp());
                }
                yield return null;
            }
        }

        /// <summary>
        /// コンボPTのカウントアップ
        /// </summary>
        /// <returns></returns>
        private IEnumerator ComboPointCountUp()
        {
            while (!isComboPointCounted_)
            {
                Countup(comboPoint_, ref comboPointNow_);

                combpPointLabel_.text = comboPointNow_.ToString().PadLeft(9, '0');

                if (comboPoint_ <= comboPointNow_)
                {
                    isComboPointCounted_ = true;
                    combpPointLabel_.text = comboPoint_.ToString().PadLeft(9, '0');

                    // Only the three soul stage play types count soul points. Every other play
                    // type, SoulTask included, goes straight to the total.
                    if (IsShowSoulPoint((PlayType)DataManager.ResponseStageClose.PlayType))
                    {
                        StartCoroutine(SoulPointCountUp());
                    }
                    else
                    {
                        StartCoroutine(TotalPointCountUp());
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// ソウルポイントのカウントアップ
        /// </summary>
        /// <returns></returns>
        private IEnumerator SoulPointCountUp()
        {
            while (!isSoulPointCounted_)
            {
                Countup(soulPoint_, ref soulPointNow_);

                // Soul labels use six digits instead of nine.
                soulPointParts_.totalSoulPointLabel_.text = soulPointNow_.ToString().PadLeft(6, '0');

                if (soulPoint_ <= soulPointNow_)
                {
                    isSoulPointCounted_ = true;
                    soulPointParts_.totalSoulPointLabel_.text = soulPoint_.ToString().PadLeft(6, '0');
                    // The (+n) gain label, hidden during setup, appears only once the soul count
                    // ends.
                    soulPointParts_.addSoulPointLabel_.cachedGameObject.SetActive(true);

                    StartCoroutine(TotalPointCountUp());
                }

                yield return null;
            }
        }

        /// <summary>
        /// 累計PTのカウントアップ
        /// </summary>
        /// <returns></returns>
        private IEnumerator TotalPointCountUp()
        {
            while (!isTotalPointCounted_)
            {
                // totalPointNow_ starts at the previous total set in Init, so this count runs from
                // the old total to the new one.
                Countup(totalPoint_, ref totalPointNow_);

                totalPointLabel_.text = totalPointNow_.ToString().PadLeft(9, '0');

                if (totalPoint_ <= totalPointNow_)
                {
                    isTotalPointCounted_ = true;
                    totalPointLabel_.text = totalPoint_.ToString().PadLeft(9, '0');
                    // Counting is over once the total is reached, so later touches go to
                    // AnimationEndNext instead of skipping.
                    isCanSkip_ = false;

                    int displayRanking = DataManager.ResponseEventGetopenevent.ValdezoEvent.DisplayRanking;
                    // DisplayRanking 1 always counts the rank next, even when AlterDisplay is 1.
                    // Otherwise DisplayRanking 0 or AlterDisplay 1 opens the popup. Any other
                    // combination does neither and leaves the next step to a touch.
                    if (displayRanking == 1)
                    {
                        StartCoroutine(RankingTotal());
                    }
                    else if (displayRanking == 0 || DataManager.PlayerData.EventInfo.AlterDisplay == 1)
                    {
                        OpenPopup();
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// 総合ランキングのカウントアップ
        /// </summary>
        /// <returns></returns>
        private IEnumerator RankingTotal()
        {
            while (!isRankingTotal_)
            {
                // The rank counts up from 0 under the same step rule, so a large rank takes about
                // as many frames as a small one. For example, rank 5000 steps by 1 to 200.
                Countup(totalRanking_, ref totalRankingNow_);

                ranking_total_.text = totalRankingNow_.ToString();

                if (totalRanking_ <= totalRankingNow_)
                {
                    isRankingTotal_ = true;
                    // The 位 suffix is added only to the final value. Intermediate frames show the
                    // bare number.
                    ranking_total_.text = totalRanking_.ToString() + "位";
                    isCanSkip_ = false;

                    OpenPopup();
                }
                yield return null;
            }
        }

        /// <summary>
        /// カウントアップをスキップ
        /// </summary>
        private void CountUpSkip()
        {
            Debug.Log.DebugHR("スキップします");

            // Setting these flags makes whichever count loop is running exit on its next check
            // without starting the next coroutine. The chain stops there, and the popup waits for
            // the next touch through AnimationEndNext.
            isGettedPointCounted_ =
            isScorePointCounted_ =
            isComboPointCounted_ =
            isSoulPointCounted_ =
            isTotalPointCounted_ = true;

            // Every label jumps to its final value, including the soul and ranking labels even
            // when their areas are hidden.
            gettedPointLabel_.text = gettedPoint_.ToString().PadLeft(9, '0');
            scorePointLabel_.text = scorePoint_.ToString().PadLeft(9, '0');
            combpPointLabel_.text = comboPoint_.ToString().PadLeft(9, '0');
            soulPointParts_.totalSoulPointLabel_.text = soulPoint_.ToString().PadLeft(6, '0');
            soulPointParts_.addSoulPointLabel_.cachedGameObject.SetActive(true);
            totalPointLabel_.text = totalPoint_.ToString().PadLeft(9, '0');
            ranking_total_.text = totalRanking_.ToString() + "位";
        }

        /// <summary>
        /// ポップアップが開けるかどうか
        /// </summary>
        /// <returns></returns>
        private bool IsCanOpenPopup()
        {
            // The popup is offered only when the stage-close response carries at least one reward
            // entry.
            if (DataManager.ResponseStageClose.EventPointRewardList.Count > 0)
            {
                //ポップアップで選べる報酬があるとき
                return true;
            }
            return false;
        }

        /// <summary>
        /// ポップを開く
        /// </summary>
        private bool OpenPopup()
        {
            // isPopupOpened_ keeps the popup from opening twice, whether this is reached from the
            // counting chain or from a touch.
            if (IsCanOpenPopup() && !isPopupOpened_)
            {
                isPopupOpened_ = true;

                MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);

                var dialog = DialogsManager.CreateDialog<EventAddAchievementPopup>(EventAddAchievementPopup.PREFAB_PATH);

                // SetUp runs inside the open callback and gets no close callback, so closing the
                // popup leaves this screen waiting for another touch.
                dialog.OpenDialog(() =>
                  {
                      dialog.SetUp();
                  });

                Debug.Log.DebugHR("ポップアップを開きます");
                return true;
            }
            else
            {
                Debug.Log.DebugHR("ポップアップが開けない状態です");
            }

            return false;
        }

        /// <summary>
        /// 結果画面に進む
        /// </summary>
        private void AnimationEndNext()
        {
            // A touch after counting first tries the popup. The screen fades to GameResult2 only
            // when the popup cannot open, either because there are no rewards or because it was
            // already shown.
            if (OpenPopup())
            {
                Debug.Log.DebugHR("ポップアップを開きます");
            }
            else
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);

                //ボタン押下時をはじいて遷移
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GameResult2, Color.black);

                Debug.Log.DebugHR("イベントトップに移動します");
            }
        }

        /// <summary>
        /// 次の報酬の情報を表示
        /// </summary>
        private void SetNextRewardInfo()
        {
            // When the reward table is null, none of this method runs: the next-reward labels,
            // jacket, banner, music name, stars and attribute icon all stay as they were.
            List<ValdezoEventRewardAll> list = DataManager.PlayerData.EventInfo.ValdezoEventRewardAll;

            if (list != null)
            {
                // 楽曲インフォ
                var master = DataManager.MasterData.MasterMusic.Find(id => id.Music_id == DataManager.ResponseStageClose.MusicId);
                // master and profile are looked up by the played music id. The code below requires
                // both of them to exist, as well as a stage for that music and difficulty.
                var profile = DataManager.MasterData.MasterMusicProfile.Find(id => id.Music_id == DataManager.ResponseStageClose.MusicId);

                // Takes the first entry, in table order, whose required points exceed the new
                // total, then breaks. If no entry does, the next-reward labels and reward texture
                // stay unset.
                foreach (ValdezoEventRewardAll obj in list)
                {
                    if (obj.EventPoint > totalPoint_)
                    {
                        int id = 0;

                        // Shows the points still needed. For example, an entry at 5000 with a
                        // total of 4500 shows 500.
                        textNextPointLabel_.text = string.Format(Localization.Get("MarathonNextPoint"), (obj.EventPoint - totalPoint_).ToString());
                        string getItem = GiftItemTypeConverter.ConvertNameFromGiftItemType(GiftItemTypeConverter.ConvertGiftItemTypeFromInt(obj.RewardType));
                        // Card, Costume, LoveCrystal and Item rewards get their specific name from
                        // FindData. Other types keep the generic type name.
                        if (GiftItemTypeConverter.ConvertGiftItemTypeFromInt(obj.RewardType) == GiftItemType.Card ||
                           GiftItemTypeConverter.ConvertGiftItemTypeFromInt(obj.RewardType) == GiftItemType.Costume ||
                           GiftItemTypeConverter.ConvertGiftItemTypeFromInt(obj.RewardType) == GiftItemType.LoveCrystal ||
                           GiftItemTypeConverter.ConvertGiftItemTypeFromInt(obj.RewardType) == GiftItemType.Item)
                        {
                            getItem = FindData.GetRewardName(obj.RewardType, obj.RewardId);
                        }

                        // Story rewards show the story number instead of a name and count, and
                        // they leave id at 0, so the texture below loads with id 0. If the story
                        // is not found, the label is left unchanged.
                        if (obj.RewardType == (int)GiftItemType.Story)
                        {
                            MasterEventStory rewardStory = DataManager.MasterData.MasterEventStory.Find(story => story.Event_story_id == obj.RewardId);
                            if (rewardStory != null)
                            {
                                textNextRewardLabel_.text = string.Format(Localization.Get("MarathonLimitedStory"), rewardStory.Event_story_number);
                            }
                        }
                        else
                        {
                            textNextRewardLabel_.text = string.Format(Localization.Get("MarathonGetItems"), getItem, (obj.RewardCount.ToString() + GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(GiftItemTypeConverter.ConvertGiftItemTypeFromInt(obj.RewardType))));
                            id = obj.RewardId;
                        }

                        rewardTextureCacher_.LoadTexture(obj.RewardType.ToString(), id.ToString());

                        break;
                    }
                }

                ResponseStageClose api = DataManager.ResponseStageClose;

                int musicId = api.MusicId;
                int difficulty = api.Difficulty;

                MasterStage masterStage = FindData.GetMasterStage(musicId, difficulty);

                // Jacket and banner both use the music resource id padded to three digits, so 7
                // becomes 007.
                jacketTextureCacher_.LoadTexture(string.Format("{0:000}", master.Music_recouce_id));

                bannerTextureCacher_.LoadTexture(string.Format("{0:000}", master.Music_recouce_id));

                musicNameLabel_.text = profile.Name;

                SetStar(masterStage.Difficulty_level);
                SetAttributeIcon(master.Category);
            }
        }

        /// <summary>
        /// 難易度を星で示す
        /// </summary>
        /// <param name="difficulty_level"></param>
        private void SetStar(int difficulty_level)
        {
            // The level is clamped to 0–10, then star i is shown only when i is below the level,
            // so level 3 shows stars 0 to 2. A level above stars_.Length shows every star.
            difficulty_level = Mathf.Clamp(difficulty_level, 0, 10);

            for (int i = 0; i < stars_.Length; i++)
            {
                stars_[i].SetActive(i < difficulty_level);
            }
        }

        /// <summary>
        /// 難易度のスプライト設定
        /// </summary>
        private void SetDifficltySprite()
        {
            // An unknown difficulty only logs and keeps the current sprite name.
            switch (DataManager.ResponseStageClose.Difficulty)
            {
                case (int)DifficultyList.easy:
                    difficultySprite_.spriteName = easyAtlasName_;
                    break;
                case (int)DifficultyList.normal:
                    difficultySprite_.spriteName = normalAtlasName_;
                    break;
                case (int)DifficultyList.hard:
                    difficultySprite_.spriteName = hardAtlasName_;
                    break;
                case (int)DifficultyList.expart:
                    difficultySprite_.spriteName = expertAtlasName_;
                    break;
                default:
                    Debug.Log.DebugHR("難易度の値が不正");
                    break;
            }
        }

        /// <summary>
        /// Avatarの設定
        /// </summary>
        private void SetAvatar()
        {
            SetAvatarScript();

            SetMarquee();
        }

        /// <summary>
        /// 流れる文字の設定
        /// </summary>
        private void SetMarquee()
        {
            string[] marqueeStrings = new string[] { string.Empty };

            Marquee_.setMarqueeText(marqueeStrings, new Vector4(0.0f, 798.0f, 490.0f, 106.0f), new Vector3(0.75f, 0.25f, 0.75f), 64.0f, 355.0f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non, 1);
            Marquee_.setActivate(true);
        }

        /// <summary>
        /// AvatorのScript設定
        /// </summary>
        private void SetAvatarScript()
        {
            int avatarId = 0;
            // The same fixed motion id is passed whichever avatar is chosen below.
            int motionId = 9;

            //イベント中はイベントアバターを反映
            if (DataManager.PlayerData.EventInfo.PlayerAvatarId != 0)
            {
                avatarId = DataManager.PlayerData.EventInfo.PlayerAvatarId;
            }
            else
            {
                avatarId = DataManager.PlayerData.AvatarId;
            }

            Singleton<EventManager2>.Instance.StartScript(EventManager2.EventType.AvatarEvent, avatarId, motionId);
        }

        /// <summary>
        /// 画面タッチ時処理
        /// </summary>
        public void OnTouchDisplay()
        {
            // The first touch during counting skips and clears isCanSkip_, so every later touch
            // moves on through AnimationEndNext.
            if (isCanSkip_)
            {
                isCanSkip_ = false;
                CountUpSkip();
            }
            else
            {
                AnimationEndNext();
            }
        }

        /// <summary>
        /// 楽曲の属性を設定
        /// </summary>
        private void SetAttributeIcon(int attribute)
        {
            // An attribute outside the five handled values leaves the icon unchanged.
            switch (ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(attribute))
            {
                case ValdezoAttribute.Blue:
                    attributeIcon_.spriteName = attributeBlue_;
                    break;
                case ValdezoAttribute.Green:
                    attributeIcon_.spriteName = attributeGreen_;
                    break;
                case ValdezoAttribute.Orange:
                    attributeIcon_.spriteName = attributeOrange_;
                    break;
                case ValdezoAttribute.Pink:
                    attributeIcon_.spriteName = attributePink_;
                    break;
                case ValdezoAttribute.Yellow:
                    attributeIcon_.spriteName = attributeYellow_;
                    break;
            }
        }

        /// <summary>
        /// 背景設定
        /// </summary>
        private void SetBackGround(bool isBlur)
        {
            int bgNum = 0;

            // Scans every master event, and the last one whose id matches AlterEventId sets bgNum.
            // Each non-matching entry logs, and with no match bgNum stays 0. Top_file_name must
            // hold an integer, since int.Parse throws otherwise.
            for (int i = 0; i < DataManager.MasterData.MasterEvent.Count; i++)
            {
                if (DataManager.PlayerData.EventInfo.AlterEventId == DataManager.MasterData.MasterEvent[i].Id)
                {
                    bgNum = int.Parse(DataManager.MasterData.MasterEvent[i].Top_file_name);
                }
                else
                {
                    Debug.Log.Debug("Bg not found!!");
                }
            }

            Background_.SetById(bgNum);

            Background_.ChangeBlur(isBlur);
        }

        /// <summary>
        /// 表示するタイトルオブジェクトの設定
        /// </summary>
        private void SetUpTitleObject()
        {
            // All three titles are hidden first, so exactly one ends up visible, or none for an
            // unknown play type.
            titleMarathon_.SetActive(false);
            titleSoulPt_.SetActive(false);
            titleSoul_.SetActive(false);

            PlayType playType = (PlayType)DataManager.ResponseStageClose.PlayType;

            switch (playType)
            {
                case PlayType.Event:                            // マラソン
                    titleMarathon_.SetActive(true);
                    break;
                case PlayType.SoulNormal:                       // ノーマルソウルステージ
                case PlayType.SoulDaily:                        // デイリーソウルステージ
                case PlayType.SoulSpecial:                      // 自由ポイント取得ソウルステージ
                    titleSoulPt_.SetActive(true);
                    break;
                // SoulTask gets the plain soul title, and IsShowSoulPoint excludes it, so no soul
                // points are shown or counted for it.
                case PlayType.SoulTask:                         // ソウル除外ソウルステージ
                    titleSoul_.SetActive(true);
                    break;
                default:
                    Debug.Log.WithStack("playType is out range. setup case!(playType: " + playType + ")", true);
                    break;
            }
        }

        /// <summary>
        /// ソウルポイント表示パーツのセットアップ
        /// </summary>
        private void SetUpSoulPointParts()
        {
            var api = DataManager.ResponseStageClose;
            string fileName = EventUtility.GetNoteSoulFileName(DataManager.PlayerData.EventInfo.AlterEventId);

            // Returns before loading anything when soul points are not shown, hiding the whole
            // group.
            if (!IsShowSoulPoint((PlayType)api.PlayType))
            {
                soulPointParts_.parentObject_.SetActive(false);
                return;
            }

            // ノートソウルのアイコン（リソースタイプ = NoteSoulList = 28）
            soulPointParts_.soulIconTexture_.LoadTexture(((int)GiftItemType.NoteSoul).ToString(), fileName);
            // 今回の獲得ソウルポイント
            soulPointParts_.addSoulPointLabel_.text = string.Format("(+{0})", api.EventSoulDataList.AddSoulPoint);
            // アニメーション終了時に表示する
            soulPointParts_.addSoulPointLabel_.cachedGameObject.SetActive(false);

            // The group is shown only after its parts are filled.
            soulPointParts_.parentObject_.SetActive(true);
        }

        /// <summary>
        /// ソウルポイントを表示するかどうか
        /// </summary>
        /// <returns><c>true</c>, if soul point was shown, <c>false</c> otherwise.</returns>
        /// <param name="playType">Play type.</param>
        private bool IsShowSoulPoint(PlayType playType)
        {
            // This one check decides both whether SetUpSoulPointParts shows the soul widgets and
            // whether ComboPointCountUp hands over to SoulPointCountUp.
            switch (playType)
            {
                case PlayType.SoulNormal:                       // ノーマルソウルステージ
                case PlayType.SoulDaily:                        // デイリーソウルステージ
                case PlayType.SoulSpecial:                      // 自由ポイント取得ソウルステージ
                    return true;
                default:
                    return false;
            }
        }
    }
}
