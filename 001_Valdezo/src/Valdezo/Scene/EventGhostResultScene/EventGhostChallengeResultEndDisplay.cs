/*
 * Shows the end-of-challenge result for a ghost event play: the title, the point and ranking
 * count-ups, the reward progress panel and the avatar script, all read from
 * DataManager.ResponseEventGhostResult. OnActivateStart runs Init to fill labels and build a
 * paused reward-panel tween. OnActivateComplete then starts StartAnimation, which leads into
 * GettedPointCountUp and then RankingPointCountUp. The one exception is when the point-add flag is
 * 0, where only a dialog opens. A touch either skips the count-ups to their final values or, once
 * both are done, moves to a reward popup or straight to the next display.
 */
using UnityEngine;
using Valdezo.EventScript;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Valdezo.Scene.Common;
using Valdezo.Dialog;
using Valdezo.Scene.CommonUI;
using Valdezo.Common;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo.Scene.EventGhostResultScene
{
    public class EventGhostChallengeResultEndDisplay : DisplayBase
    {
        /// <summary>
        /// The same trigger name is fired on every animator this display drives: the title, both
        /// crackers and the bonus rate.
        /// </summary>
        private static readonly string animationTriggerName_ = "New Trigger";

        [SerializeField]
        private UIPanel base_panel;

        [SerializeField]
        private GameObject titleDropout_;

        [SerializeField]
        private GameObject titleLose_;

        [SerializeField]
        private GameObject titleFinalClear_;

        [SerializeField]
        private Animator titleFinalClearAnimator_;

        [SerializeField]
        private Animator titleFinalClearCrackerRight_;

        [SerializeField]
        private Animator titleFinalClearCrackerLeft_;

        [SerializeField]
        private UILabel rankingLabel_;

        [SerializeField]
        private UILabel gettedPointLabel_;

        [SerializeField]
        private UILabel totalPointLabel_;

        [SerializeField]
        private GameObject bonusRate_;

        [SerializeField]
        private UILabel bonusRateLabel_;

        [SerializeField]
        private Animator bonusRateAnimator;

        [SerializeField]
        private Transform rewardPanelTransform_;

        [SerializeField]
        private UITextureCacher rewardTextureCacher_;

        [SerializeField]
        private UILabel textNextPointLabel_;

        [SerializeField]
        private UILabel textNextRewardLabel_;

        [SerializeField]
        private MusicInfoBottomParts musicInfoBottomParts;

        /// <summary>
        /// Target duration in seconds of the total-point count-up, whatever the frame rate.
        /// </summary>
        private float pointCountUpAndDownSecond_ = 3f;

        /// <summary>
        /// Target duration in seconds of the ranking count-up.
        /// </summary>
        private float rankingCountUpSecond_ = 2f;

        /// <summary>
        /// Set by Init from the result value (4, 5 or 6) and passed to the avatar script in
        /// SetAvatarScript; it stays 0 for any other result.
        /// </summary>
        private int scriptType_;

        private int gettedPoint_;

        private int totalPoint_;

        private int rankingPoint_;

        /// <summary>
        /// Value currently shown in totalPointLabel_; the count-up moves it toward totalPoint_.
        /// </summary>
        private int totalPointNow_;

        /// <summary>
        /// Value currently shown in rankingLabel_; it starts at 0 and climbs to rankingPoint_.
        /// </summary>
        private int rankingPointNow_;

        private Coroutine gettedPointCountUpCoroutine_;

        private Coroutine rankingCountUpCoroutine_;

        private Sequence rewardPanelAnimSequence_;

        /// <summary>
        /// Index of the first reward in ValdezoEventPointRewardList not yet reached.
        /// CheckNextReward advances it, and the reward-panel tween's OnComplete reads it to choose
        /// what to show next.
        /// </summary>
        private int checkRewardIndexCount;

        private Coroutine startAnimationCoroutine;

        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.EventGhostChallengeResultEnd;
            }
        }

        public override IEnumerator OnActivateStart()
        {
            Init();
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
			// With the flag at 0, no animation or avatar script starts; closing the dialog goes
			// straight to JumpNextPage.
			if (DataManager.ResponseEventGhostResult.ValdezoEventPointAddFlag == 0)
            {
                OpenEventEndOverTimeDialog();
            }
            else
            {
                startAnimationCoroutine = StartCoroutine(StartAnimation());
                SetAvatar();
            }
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            // Every running coroutine and the tween are stopped here, so none of them can keep
            // writing labels or start the next count-up after the display has been left.
            Marquee_.setActivate(false);
            ((Component)musicInfoBottomParts).gameObject.SetActive(false);
            if ((object)startAnimationCoroutine != null)
            {
                StopCoroutine(startAnimationCoroutine);
            }
            if ((object)gettedPointCountUpCoroutine_ != null)
            {
                StopCoroutine(gettedPointCountUpCoroutine_);
            }
            if ((object)rankingCountUpCoroutine_ != null)
            {
                StopCoroutine(rankingCountUpCoroutine_);
            }
            if ((object)rewardPanelAnimSequence_ != null)
            {
                ((Tween)rewardPanelAnimSequence_).Kill(false);
            }
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        private IEnumerator StartAnimation()
        {
			bonusRate_.SetActive(false);
			// Only result 2 plays the final-clear title animation, with the crackers fired 0.5 s
			// later.
			if (DataManager.ResponseEventGhostResult.ValdezoEventResult == 2)
			{
				titleFinalClearAnimator_.SetTrigger(animationTriggerName_);
				yield return new WaitForSeconds(0.5f);
				titleFinalClearCrackerRight_.SetTrigger(animationTriggerName_);
				titleFinalClearCrackerLeft_.SetTrigger(animationTriggerName_);
			}

			yield return new  WaitForSeconds(0.3f);

			int bonusRate = DataManager.ResponseEventGhostResult.ValdezoEventBonusRate;
			// A bonus of zero or less leaves the bonus badge hidden.
			if (0 < bonusRate) {
				bonusRateLabel_.text        = "+" + bonusRate.ToString() + "%";
				bonusRate_.SetActive(true);
				bonusRateAnimator.SetTrigger( animationTriggerName_ );
			}

			yield return new  WaitForSeconds(0.5f);

			// If both counts already match their targets, no count-up starts, and the next touch
			// goes directly to AnimationEndNext.
			if (!isCountUpFinish())
			{
				gettedPointCountUpCoroutine_ = StartCoroutine(GettedPointCountUp());
			}
        }

        private void OpenEventEndOverTimeDialog()
        {
            EventEndOverTimeDialog dialog = DialogsManager.CreateDialog<EventEndOverTimeDialog>(EventEndOverTimeDialog.PREFAB_PATH);
            // Closing this dialog is the only route to the next display on this path.
            dialog.SetCloseComplete(JumpNextPage);
            dialog.OpenDialog(null, null, true);
        }

        private void Init()
        {
            SetBackGround();

            ResponseEventGhostResult response = DataManager.ResponseEventGhostResult;

            int musicId = response.ValdezoEventPlayMusic.MusicId;
            int difficulty = response.ValdezoEventPlayMusic.Difficulty;
            int? bonusRate = response.ValdezoEventBonusRate;
            ((Component)musicInfoBottomParts).gameObject.SetActive(true);
            musicInfoBottomParts.CreateDisplay(musicId, difficulty, MusicInfoBottomParts.Mode.ResultInGameMode, bonusRate);

            gettedPoint_ = DataManager.ResponseEventGhostResult.ValdezoEventGetPoint;
            totalPoint_ = DataManager.ResponseEventGhostResult.ValdezoEvent.EventTotalPoint;
            rankingPoint_ = DataManager.ResponseEventGhostResult.ValdezoEventRanking;
            // The count-up starts from the total before this play. For example, a total of 5000
            // with 800 gained starts the label at 4200 and counts up to 5000.
            totalPointNow_ = totalPoint_ - gettedPoint_;
            rankingPointNow_ = 0;
            totalPointLabel_.text = totalPointNow_.ToString();
            gettedPointLabel_.text = gettedPoint_.ToString();
            rankingLabel_.text = 0.ToString();

            // Result 1, 2 or 3 selects one title. Any other value leaves the three titles as they
            // are and scriptType_ at 0.
            if (DataManager.ResponseEventGhostResult.ValdezoEventResult == 1)
            {
                titleLose_.SetActive(true);
                titleDropout_.SetActive(false);
                titleFinalClear_.SetActive(false);
                scriptType_ = 4;
            }
            else if (DataManager.ResponseEventGhostResult.ValdezoEventResult == 2)
            {
                titleLose_.SetActive(false);
                titleDropout_.SetActive(false);
                titleFinalClear_.SetActive(true);
                scriptType_ = 5;
            }
            else if (DataManager.ResponseEventGhostResult.ValdezoEventResult == 3)
            {
                titleLose_.SetActive(false);
                titleDropout_.SetActive(true);
                titleFinalClear_.SetActive(false);
                scriptType_ = 6;
            }

            // The first unreached reward is shown as Next, measured from the pre-play total. With
            // no rewards earned, the panel instead shows the next reward above the final total.
            if (DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList.Count > 0)
            {
                SetNextRewardShow(RewardViewType.Next, 0, false);
            }
            else
            {
                SetNextGameRewardShow();
            }

            // The panel pops through scales 1.2, 0.8, 1.05 and 1 over 0.6 s, then holds for 0.5 s.
            // The sequence is built paused and only plays when SetNextRewardShow is called with
            // animation.
            rewardPanelAnimSequence_ = DOTween.Sequence();
            rewardPanelAnimSequence_.Append(rewardPanelTransform_.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f)).Append(rewardPanelTransform_.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.2f)).Append(rewardPanelTransform_.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.1f)).Append(rewardPanelTransform_.DOScale(new Vector3(1, 1, 1), 0.1f)).AppendInterval(0.5f).OnComplete(delegate
            {
                // Rewinding to the start leaves the sequence paused, ready for the next reward
                // hit.
                rewardPanelAnimSequence_.Goto(0f, false);
                // If rewards remain unreached, the next one is shown as a goal. After the last
                // one, the panel switches to the next reward in the full event list.
                if (checkRewardIndexCount != DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList.Count)
                {
                    SetNextRewardShow(RewardViewType.Next, checkRewardIndexCount, false);
                }
                else
                {
                    SetNextGameRewardShow();
                }
            })
                .Pause<Sequence>();
        }

        private IEnumerator RankingPointCountUp()
        {
            while (rankingPointNow_ != rankingPoint_)
            {
                // Count-up sound effects are only added while fewer than 15 sound effects are
                // playing.
                if (MainSoundManager.Instance_.PlaySeCount() < 15)
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.CountUp);
                }
                float fps = 1f / Time.deltaTime;
                // The step is sized so the count takes about rankingCountUpSecond_ at any frame
                // rate. For example, with rankingPoint_ 3000 at 60 fps over 2 s, the step is
                // 3000/120 = 25 per frame.
                float upNum = (float)rankingPoint_ / (fps * rankingCountUpSecond_);
                // Small totals still advance at least 1 per frame, so the loop always ends.
                int range = (upNum >= 1f) ? Mathf.RoundToInt(upNum) : 1;
                rankingPointNow_ += range;
                // The clamp keeps an oversized last step from passing the target, which would
                // otherwise stop the while condition from ever matching.
                if (rankingPointNow_ >= rankingPoint_)
                {
                    rankingPointNow_ = rankingPoint_;
                }
                rankingLabel_.text = rankingPointNow_.ToString();
                yield return null;
            }
            // Runs only when the loop ends naturally. A skip sets the same final values itself.
            ShowRankingCountUpAfterView();
        }

        private IEnumerator GettedPointCountUp()
        {
            while (totalPointNow_ != totalPoint_)
            {
                if (MainSoundManager.Instance_.PlaySeCount() < 15)
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.CountUp);
                }
                float fps = 1f / Time.deltaTime;
                // The step is based on the points gained, not the total. For example, 900 gained
                // at 60 fps over 3 s gives 900/180 = 5 per frame.
                float upNum = (float)gettedPoint_ / (fps * pointCountUpAndDownSecond_);
                int range = (upNum >= 1f) ? Mathf.RoundToInt(upNum) : 1;
                totalPointNow_ += range;
                if (totalPointNow_ >= totalPoint_)
                {
                    totalPointNow_ = totalPoint_;
                }
                // At most one reward is reported per frame. Each hit redraws the panel as Get and
                // replays the pop animation.
                int? check = CheckNextReward(totalPointNow_);
                if (check.HasValue)
                {
                    SetNextRewardShow(RewardViewType.Get, check.Value, true);
                }
                totalPointLabel_.text = totalPointNow_.ToString();
                yield return null;
            }
            ShowCountUpAfterView();
            // The ranking count-up starts only after the point count-up ends, so the two run one
            // after the other.
            rankingCountUpCoroutine_ = StartCoroutine(RankingPointCountUp());
        }

        private void ShowCountUpAfterView()
        {
            totalPointLabel_.text = totalPoint_.ToString();
            totalPointNow_ = totalPoint_;
        }

        private void ShowRankingCountUpAfterView()
        {
            rankingLabel_.text = rankingPoint_.ToString();
            rankingPointNow_ = rankingPoint_;
        }

        /// <summary>
        /// Stops both count-ups, snaps both labels to their final values and rewinds the panel
        /// tween. The panel then shows the reward above the final total, whatever was last
        /// displayed.
        /// </summary>
        private void SkipGettedPointCountUp()
        {
            if ((object)gettedPointCountUpCoroutine_ != null)
            {
                StopCoroutine(gettedPointCountUpCoroutine_);
            }
            if ((object)rankingCountUpCoroutine_ != null)
            {
                StopCoroutine(rankingCountUpCoroutine_);
            }
            ShowCountUpAfterView();
            ShowRankingCountUpAfterView();
            if (rewardPanelAnimSequence_.IsPlaying())
            {
                rewardPanelAnimSequence_.Goto(0f);
            }
            SetNextGameRewardShow();
        }

        private void OpenRewardPopup()
        {
            EventAddAchievementPopup dialog = DialogsManager.CreateDialog<EventAddAchievementPopup>(EventAddAchievementPopup.PREFAB_PATH);
            // SetUp is called from the open callback and hands the popup JumpNextPage as the
            // action that runs when it finishes.
            dialog.OpenDialog(delegate
            {
                dialog.SetUp(JumpNextPage);
            }, null, true);
        }

        private void JumpNextPage()
        {
			// Result 3 goes to the "event" display. Every other result fades to black into
			// GameResult1.
			if (DataManager.ResponseEventGhostResult.ValdezoEventResult == 3)
            {
                TransitionUtility transition = new TransitionUtility();
                transition.TransitionDisplay("event");
            }
            else
            {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GameResult1, Color.black);
            }
        }

        private void AnimationEndNext()
        {
			// When rewards were earned this play, they are shown in the popup before moving on.
			// Otherwise the OK sound plays and the display moves on at once.
			if (DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList.Count > 0)
			{
				OpenRewardPopup();
			}
			else
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				JumpNextPage();
			}
		}

        /// <summary>
        /// Scans from checkRewardIndexCount for the first reward whose RewardPoint is at or below
        /// the given value, returns its index and moves the counter past it. For example, with
        /// points [1000, 3000], a value of 1200 returns 0 and a later 3100 returns 1; after that it
        /// returns null.
        /// </summary>
        private int? CheckNextReward(int nowCountPoint)
        {
			if (DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList != null)
            {
                for (int i = checkRewardIndexCount; i < DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList.Count; i++)
                {
					if (DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList[i].RewardPoint <= nowCountPoint)
                    {
                        checkRewardIndexCount = i + 1;
                        return i;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A Next view shows the distance to this reward, measured from the previous reward's
        /// point, or from the pre-play total for index 0. With [1000, 3000], index 1 shows 3000 -
        /// 1000 = 2000 to go. A Get view formats the reward's own point instead.
        /// </summary>
        private void SetNextRewardShow(RewardViewType viewType, int rewardIndex, bool useAnimation)
        {
			if (DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList.Count == 0)
            {
                return;
            }
			ValdezoEventPointRewardList valdezoEventPointRewardList = DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList[rewardIndex];
            int showtNowPoint;
            if (viewType == RewardViewType.Next)
            {
                if (rewardIndex == 0)
                {
					showtNowPoint = totalPoint_ - gettedPoint_;
                }
                else
                {
					showtNowPoint = DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList[rewardIndex - 1].RewardPoint;
                }
            }
            else
            {
                showtNowPoint = valdezoEventPointRewardList.RewardPoint;
            }
            SetRewardLabel(viewType, valdezoEventPointRewardList.RewardId, valdezoEventPointRewardList.RewardType, valdezoEventPointRewardList.RewardPoint, showtNowPoint, valdezoEventPointRewardList.RewardCount);
            if (useAnimation)
            {
                // A hit that arrives mid-animation restarts the pop from the beginning instead of
                // being missed.
                if (rewardPanelAnimSequence_.IsPlaying())
                {
                    rewardPanelAnimSequence_.Restart(true);
                }
                else
                {
                    rewardPanelAnimSequence_.Play();
                }
            }
        }

        private void SetNextGameRewardShow()
        {
			// Picks the first entry in list order whose EventPoint is above the final total and
			// shows how many points remain. If none qualifies, the labels are left as they were.
			if (DataManager.ResponseEventGhostGeteventtop.ValdezoEventRewardAll != null)
            {
				foreach (ValdezoEventRewardAll item in DataManager.ResponseEventGhostGeteventtop.ValdezoEventRewardAll)
                {
					if (item.EventPoint > totalPoint_)
                    {
                        SetRewardLabel(RewardViewType.Next, item.RewardId, item.RewardType, item.EventPoint, totalPoint_, item.RewardCount);
                        break;
                    }
                }
            }
        }

        private void SetRewardLabel(RewardViewType viewType, int rewardId, int rewardType, int rewardPoint, int nowRewardPoint, int rewardCount)
        {
            if (viewType == RewardViewType.Get)
            {
                // Get uses the reward's point; Next uses the points still needed.
                textNextPointLabel_.text = string.Format(Localization.Get("Event_NextRewardPoint"), rewardPoint);
            }
            else if (viewType == RewardViewType.Next)
            {
                textNextPointLabel_.text = string.Format(Localization.Get("Event_NextPointGoal"), rewardPoint - nowRewardPoint);
            }
            // Type 20 is named from MasterEventStory by story id. If no story matches, the reward
            // label keeps its previous text.
            if (rewardType == 20)
            {
				MasterEventStory rewardStory = DataManager.MasterData.MasterEventStory.Find(story => story.Event_story_id == rewardId);
				if (rewardStory != null)
				{
					textNextRewardLabel_.text = string.Format(Localization.Get("Event_GetStoryPoint"), rewardStory.Event_story_number);
				}
            }
            else
            {
                string rewardName = string.Empty;
                GiftItemType giftItemType = GiftItemTypeConverter.ConvertGiftItemTypeFromInt(rewardType);
				// These four gift types are named per item through FindData. Every other type uses
				// the generic name of its type.
				if (giftItemType == GiftItemType.Card || giftItemType == GiftItemType.Costume || giftItemType == GiftItemType.LoveCrystal || giftItemType == GiftItemType.Item)
				{
					rewardName = FindData.GetRewardName(rewardType, rewardId);
				}
				else{
					rewardName = GiftItemTypeConverter.ConvertNameFromGiftItemType(giftItemType);
				}
                textNextRewardLabel_.text = rewardName + "×" + rewardCount + GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(GiftItemTypeConverter.ConvertGiftItemTypeFromInt(rewardType)) + "  ゲット";
            }
            // The texture is keyed by the type number and an id, and story rewards always load id
            // 0 through ConvertLoadTextureRewardId.
            int textureId = ConvertLoadTextureRewardId(rewardType, rewardId);
            rewardTextureCacher_.LoadTexture(rewardType.ToString(), textureId.ToString(), null, null);
        }

        private int ConvertLoadTextureRewardId(int rewardType, int rewardId)
        {
            switch ((GiftItemType)rewardType)
            {
			case GiftItemType.Story:
				return 0;
            }
            return rewardId;
        }

        private void SetAvatar()
        {
            SetAvatarScript();
            SetMarquee();
        }

        private void SetAvatarScript()
        {
			// The avatar id in the play data is resolved to the dress id that the avatar event
			// script expects, together with scriptType_.
			int playerAvatarId = DataManager.ResponseEventGhostResult.ValdezoEventPlayMusic.PlayerAvatarId;
            int dressId = FindData.GetPlayerAvatarInfo(playerAvatarId.ToString()).AvatarInfo.AvatarId;
            Singleton<EventManager2>.Instance.StartScript(EventManager2.EventType.AvatarEvent, dressId, scriptType_);
        }

        private void SetMarquee()
        {
            Marquee_.setMarqueeText(new string[1] { string.Empty }, new Vector4(0f, 798f, 490f, 106f), new Vector3(0.75f, 0.25f, 0.75f), 64f, 355f, Marquee.textType.Marquee, Marquee.textAline.Left, Marquee.actionType.Non, 10, 0, 34);
            Marquee_.setActivate(true);
        }

        private void SetBackGround()
        {
            int BackGroundControlID = 0;
			// If the file name is not a number, TryParse leaves 0, so background 0 is used.
			int.TryParse(DataManager.ResponseEventGhostResult.ValdezoEventPlayMusic.BackGroundFileName, out BackGroundControlID);
			Background_.SetById(BackGroundControlID, false);
			Background_.ChangeBlur(true);
        }

        private bool isCountUpFinish()
        {
            // Both counts must be at their targets. The touch handler uses this to choose between
            // skipping and moving on.
            return totalPointNow_ == totalPoint_ && rankingPointNow_ == rankingPoint_;
        }

		public void OnTouchDisplay()
        {
            // The first touch during the count-up only skips it. A touch after it ends moves to
            // the popup or the next display.
            if (isCountUpFinish())
            {
                AnimationEndNext();
            }
            else
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                SkipGettedPointCountUp();
            }
        }

        /// <summary>
        /// Get means the reward was just reached; Next means it is the goal still ahead.
        /// </summary>
        private enum RewardViewType
        {
            Get = 0,
            Next = 1
        }
    }
}
