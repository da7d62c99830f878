/*
 * Shows the points screen after a stage of a ghost event. It records this challenge's score and
 * combo points in the event's held-points list, shows the points of earlier stages, and then
 * counts the current stage's points and the running total up to their final values.
 * OnActivateStart builds the view, and OnActivateComplete starts the count-up coroutine, the
 * avatar script and the optional timer. A tap first skips the count-up, and a later tap moves to
 * the next display. The isAnimationFinished and isCurrentDepthRaised flags and the two tweens are
 * shared by the coroutine, the skip path and deactivation.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.EventScript;
using Valdezo.Scene.Common;
using Valdezo.Utility;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.EventGhostResultScene
{
    public class EventGhostHoldPointDisplay : DisplayBase
    {
        /// <summary>
        /// Views for one stage slot; the slot for the current challenge is stages[ChallengeId - 1].
        /// </summary>
        [Serializable]
        private class StageView
        {
			#pragma warning disable 0169,0618,0649
            [SerializeField] public Animator scaleAnimator;
            [SerializeField] public UITextureCacher texture;
            [SerializeField] public UILabel pointLabel;
			#pragma warning restore 0169,0618,0649
        }

        protected override GameManager.Displays Displays_
        {
            get
            {
                return GameManager.Displays.EventGhostHoldPoint;
            }
        }

		#pragma warning disable 0169,0618,0649
        [SerializeField] private UILabel totalPointLabel;
        [SerializeField] private List<StageView> stages;
        [SerializeField] private MusicInfoBottomParts musicInfoBottomParts;
        [SerializeField] private AnimationClip eventGhostHoldPointAcLoop;
		#pragma warning restore 0169,0618,0649

        /// <summary>
        /// Starting value read by the current-stage tween's getter; the tween's setter writes only
        /// the label, so this stays 0 and each count starts from 0.
        /// </summary>
        private int currentStagePoint;
        /// <summary>
        /// Starts as the sum of earlier stages' points and is then advanced by the total tween
        /// through TweenedTotalPoint.
        /// </summary>
        private int totalPoint;
        private int scriptType_;

        private Tweener currentScoreTween;
        private Tweener totalScoreTween;

        /// <summary>
        /// Number of stage slots handled, so stages must hold at least three entries.
        /// </summary>
        private const int SELECT_STAGE_COUNT = 3;
        /// <summary>
        /// Added once to the current slot's label and texture depth; isCurrentDepthRaised keeps the
        /// count-up and the skip from adding it twice.
        /// </summary>
        private int currentPointViewDepthPlus = 10;
        private bool isCurrentDepthRaised;
        private Coroutine startAnimationCoroutine;
        /// <summary>
        /// Set when both count-ups end or on skip, and read by OnTouchDisplay to choose between
        /// skipping and leaving.
        /// </summary>
        private bool isAnimationFinished;
        private int TweenedTotalPoint
        {
            get
            {
                return this.totalPoint;
            }

            set
            {                
                // Each tween step calls this setter, so the count-up sound is played only while
                // fewer than 15 sounds are playing, which keeps the steps from piling up.
                if(MainSoundManager.Instance_.PlaySeCount() < 15)
                    MainSoundManager.Instance_.PlaySE(SeConst.CountUp);

                this.totalPoint = value;
                this.totalPointLabel.text = value.ToString();
            }
        }
        /// <summary>
        /// Runs on activation. The list index must match ChallengeId - 1, so the list is cleared on
        /// challenge 1 and gets exactly one Add per challenge. With ChallengeId 3, entries 0 and 1
        /// come from earlier stages and entry 2 is added here; the loop labels only stages[0] and
        /// stages[1], because the current slot is filled by the count-up.
        /// </summary>
        private void InitView()
        {
            SetBackGround();
            int challengeId = ((EventGhostInfo)DataManager.PlayerData.EventInfo).ChallengeId;
            EventGhostInfo eventInfo = (EventGhostInfo)DataManager.PlayerData.EventInfo;
            if(challengeId == 1)
            {
                //最初のチャレンジ時はクリアしたポイントのリストを初期化する    
                eventInfo.HoldPoints.Clear();
            }
            int scorePoint = DataManager.ResponseStageClose.EventScorePoint + DataManager.ResponseStageClose.EventComboPoint;
            //クリアしたポイントのリストの更新
            eventInfo.HoldPoints.Add(scorePoint);
            //クリアしたポイントのリストのステージの表示
            for (int i = 0; i < challengeId - 1; i++)
            {
                StageView stageView = this.stages[i];
                stageView.pointLabel.text = ((EventGhostInfo)DataManager.PlayerData.EventInfo).HoldPoints[i].ToString();
            }
            // All three textures are loaded by event id and 1-based stage number, whatever the
            // current challenge.
            for(int j = 0; j < SELECT_STAGE_COUNT; j++)
            {
                stages[j].texture.LoadTexture(DataManager.PlayerData.EventInfo.EventId.ToString(), (j + 1).ToString());
            }
            ResponseStageClose stageclose = DataManager.ResponseStageClose;
            SetUpMusicInfoBottomParts(stageclose.MusicId, stageclose.Difficulty);
        }

        private void SetUpMusicInfoBottomParts(int musicId, int difficulty)
        {
            EventGhostInfo ghostInfo = DataManager.PlayerData.EventInfo as EventGhostInfo;
            ResponseEventGhostGeteventmusic response = DataManager.ResponseEventGhostGeteventmusic;
            // The master row for the current challenge is indexed by ChallengeId - 1, and its
            // nullable bonus rate is passed on to the bottom parts.
            ValdezoEventChallengeMaster masterData = response.ValdezoEventChallengeMaster[ghostInfo.ChallengeId-1];
            int? scoreBonusRate = masterData.BonusRate;
            this.musicInfoBottomParts.gameObject.SetActive(true);
            this.musicInfoBottomParts.CreateDisplay(musicId, difficulty, MusicInfoBottomParts.Mode.GhostResultInGameMode, scoreBonusRate);
            // The total label starts at the earlier stages' sum, which is where the total tween
            // begins.
            this.totalPoint = GetBeforeTotalHoldPoint();
            this.totalPointLabel.text = totalPoint.ToString();
        }
        /// <summary>
        /// Raises the current slot's depth, starts its scale animation with value 1 and plays the
        /// clear sound. It then counts its label from 0 to this challenge's held points over 0.8
        /// seconds; completeAnimationAction runs when the tween ends.
        /// </summary>
        private void ShowCurrentStagePoint(Action completeAnimationAction)
        {
            this.currentStagePoint = 0;
            var challengeId = ((EventGhostInfo)DataManager.PlayerData.EventInfo).ChallengeId;
            for (int i = 0;i<SELECT_STAGE_COUNT;i++)
            {
                StageView stageView = this.stages[i];
                if (i == challengeId-1)
                {
                    stageView.pointLabel.depth += currentPointViewDepthPlus;
                    stageView.texture.depth += currentPointViewDepthPlus;
                    isCurrentDepthRaised = true;
                    stageView.scaleAnimator.SetInteger("isStart", 1);
                    MainSoundManager.Instance_.PlaySE(SeConst.RankClear);
                }
            }

            var label = this.stages[challengeId - 1].pointLabel;
            var holdScorePoint = ((EventGhostInfo)DataManager.PlayerData.EventInfo).HoldPoints[challengeId - 1];
            this.currentScoreTween
                = DOTween.To(() => currentStagePoint, (int val) => { label.text = val.ToString(); },
                                        holdScorePoint, 0.8f)
                                        .SetEase(Ease.Linear)
                                        .OnComplete(() => { completeAnimationAction(); });
        }

        /// <summary>
        /// Counts the total from its current value (the earlier stages' sum) to the server's
        /// EventTotalPoint over one second; every step goes through TweenedTotalPoint, which
        /// updates the label and sound.
        /// </summary>
        private void ShowTotalPoint(Action completeAnimationAction)
        {
            var totalScorePoint = DataManager.ResponseStageClose.EventTotalPoint;
            this.totalScoreTween
                = DOTween.To(() => this.TweenedTotalPoint, (int val) => { this.TweenedTotalPoint = val; },
                                        totalScorePoint, 1f)
                                        .SetEase(Ease.Linear)
                                        .OnComplete(() => { completeAnimationAction(); });
        }
        /// <summary>
        /// Sums the held points of every challenge before the current one. The loop runs to
        /// ChallengeId but skips the last index, so with ChallengeId 3 and points [100, 250, 300]
        /// the result is 100 + 250 = 350, and with ChallengeId 1 it is 0.
        /// </summary>
        private int GetBeforeTotalHoldPoint()
        {
            int result = 0;
            EventGhostInfo eventInfo = DataManager.PlayerData.EventInfo as EventGhostInfo;
            //クリアしたポイントの合計を計算する
            //現在のチャレンジは合計に加えない
            for (int i = 0; i < eventInfo.ChallengeId;i++)
            {
                if(i >= eventInfo.ChallengeId-1)
                {
                    continue;
                }
                result += eventInfo.HoldPoints[i];
            }
            return result;
        }

        public override IEnumerator OnActivateStart()
        {
            // Cleared before InitView so the depth can be raised once on this activation.
            isCurrentDepthRaised = false;
            InitView();
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // The coroutine handle is kept so SkipAnimation and OnDeactivateStart can stop it.
            startAnimationCoroutine = StartCoroutine(StartAnimation());
            SetAvatar();
            if (Valdezo.Scene.EventScene.EventUtility.IsTimerEnable())
            {
                // When the timer runs out, the same display is opened as on a tap after the
                // count-up.
                Scene.EventScene.EventUtility.ForeGroundTimer.StartTimer(this.gameObject, 
                () => { GameManager.Instance_.FadeTransitionDisplay(GetNextDisplay()); });
            }


            yield break;
        }

        /// <summary>
        /// Stops the timer, hides the bottom parts, and stops the coroutine and both tweens so no
        /// callback changes the labels after leaving.
        /// </summary>
        public override IEnumerator OnDeactivateStart()
        {
            this.Marquee_.setActivate(false);
            if (Valdezo.Scene.EventScene.EventUtility.IsTimerEnable())
            {
                Scene.EventScene.EventUtility.ForeGroundTimer.CloseTimer();
            }

            musicInfoBottomParts.gameObject.SetActive(false);

            if (startAnimationCoroutine != null)
            {
                this.StopCoroutine(startAnimationCoroutine);
            }
            if (currentScoreTween != null)
            {
                currentScoreTween.Kill();
            }
            if(totalScoreTween != null)
            {
                totalScoreTween.Kill();
            }
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// Sets every slot's animator to 2, waits one second, then runs both count-ups. Each
        /// tween's completion adds one to a shared counter, and the loop waits one frame at a time
        /// until the counter reaches 2 before marking the animation finished.
        /// </summary>
        private IEnumerator StartAnimation()
        {
            for (var i = 0; i < SELECT_STAGE_COUNT; i++)
            {
                this.stages[i].scaleAnimator.SetInteger("isStart", 2);
            }
            yield return new WaitForSeconds(1f);
            var countUpEndNum = 0;
            Action completeAnimationAction = () => { countUpEndNum += 1; };

            ShowCurrentStagePoint(completeAnimationAction);
            ShowTotalPoint(completeAnimationAction);

            while (countUpEndNum < 2)
            {
                yield return null;
            }

            isAnimationFinished = true;
        }

        private void OpenEventEndOverTimeDialog()
        {
            var dialog = Valdezo.Dialog.DialogsManager.CreateDialog<Scene.EventScene.EventEndOverTimeDialog>(Scene.EventScene.EventEndOverTimeDialog.PREFAB_PATH);
            dialog.OpenDialog(null, null, true);
        }

        /// <summary>
        /// True once ChallengeId reaches the number of challenge master rows, so there is no later
        /// challenge.
        /// </summary>
        private bool IsFinalStage()
        {
            var challengeId = ((EventGhostInfo)DataManager.PlayerData.EventInfo).ChallengeId;
            return (challengeId >= DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengeMaster.Count);
        }

        /// <summary>
        /// Marks the animation finished before anything else so the next tap leaves. It then stops
        /// the coroutine and tweens and writes the same end values the tweens would have reached.
        /// </summary>
        private void SkipAnimation()
        {
            isAnimationFinished = true;
            if (startAnimationCoroutine != null)
            {
                this.StopCoroutine(startAnimationCoroutine);
            }
            if (currentScoreTween != null)
            {
                currentScoreTween.Kill();
            }
            if (totalScoreTween != null)
            {
                totalScoreTween.Kill();
            }
            var challengeId = ((EventGhostInfo)DataManager.PlayerData.EventInfo).ChallengeId;
            var stageView = stages[challengeId-1];
            var state = stageView.scaleAnimator.GetCurrentAnimatorStateInfo(0);
            // The loop clip is jumped to only when the animator is not already in that clip, and
            // the depth is raised then only if the count-up has not raised it already.
            if(!state.IsName(eventGhostHoldPointAcLoop.name))
            {
                if (!isCurrentDepthRaised)
                {
                    stageView.pointLabel.depth += currentPointViewDepthPlus;
                    stageView.texture.depth += currentPointViewDepthPlus;
                    isCurrentDepthRaised = true;
                }
                stageView.scaleAnimator.Play(eventGhostHoldPointAcLoop.name);
            }
            var label = stageView.pointLabel;
            var holdScorePoint = ((EventGhostInfo)DataManager.PlayerData.EventInfo).HoldPoints[challengeId - 1];
            // The current slot shows its held points and the total shows the server value,
            // matching the tween targets.
            label.text = holdScorePoint.ToString();
            totalPointLabel.text = DataManager.ResponseStageClose.EventTotalPoint.ToString();
        }
        /// <summary>
        /// Plays the OK sound on every tap; a tap during the count-up skips it, and a later tap
        /// fades to the next display.
        /// </summary>
        public void OnTouchDisplay()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            if (!isAnimationFinished)
            {
                SkipAnimation();
            }
            else
            {
                GameManager.Instance_.FadeTransitionDisplay(GetNextDisplay());
            }
        }
        /// <summary>
        /// Goes to the challenge-end result when the play score is below the ghost's max score or
        /// this is the final stage, and otherwise to the game result. For example, a play score of
        /// 850000 against a ghost max of 900000 ends the challenge.
        /// </summary>
        private GameManager.Displays GetNextDisplay()
        {
            var responseStageClose = DataManager.ResponseStageClose;
            EventGhostInfo eventInfo = DataManager.PlayerData.EventInfo as EventGhostInfo;
            if(responseStageClose.PlayScore < eventInfo.GhostData.maxScore || IsFinalStage())
            {
                return GameManager.Displays.EventGhostChallengeResultEnd;
            }
            else
            {
                return GameManager.Displays.GameResult1;
            }
        }

        private void SetAvatar()
        {
            SetAvatarScript();
            SetMarquee();
        }

        private void SetMarquee()
        {
            // The marquee is given one empty string, and the layout values that follow are passed
            // through as they stand.
            string[] text = { string.Empty };
            this.Marquee_.setMarqueeText(
                text,
                new Vector4(0f, 798f, 490f, 106f),
                new Vector3(0.75f, 0.25f, 0.75f),
                64f,
                355f,
                Valdezo.Scene.CommonUI.Marquee.textType.Marquee,
                Valdezo.Scene.CommonUI.Marquee.textAline.Left,
                Valdezo.Scene.CommonUI.Marquee.actionType.Non,
                10, 0, 34);
            this.Marquee_.setActivate(true);
        }

        /// <summary>
        /// 演出スクリプトのセット
        /// </summary>
        private void SetAvatarScript()
        {
            // The avatar id is taken from the in-game result's player avatar, and its avatar event
            // script is started with the NotClear voice pattern.
            int avatarId = FindData.GetPlayerAvatarInfo(DataManager.InGameResultData.PlayerAvatarId_).AvatarInfo.AvatarId;
            Singleton<EventManager2>.Instance.StartScript(
                EventManager2.EventType.AvatarEvent, avatarId, (int)VoiceEventPattern.NotClear);
        }

        /// <summary>
        /// Uses the challenge master row that matches both the event music's difficulty and the
        /// player's challenge id, and turns its background file name into the background id with
        /// int.Parse, which throws on non-numeric text. With no matching row, id 0 is used, and
        /// blur is always switched on.
        /// </summary>
        private void SetBackGround()
        {
            int bgType = 0;
            var masterData = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengeMaster
                .Find((ValdezoEventChallengeMaster master) => (master.Difficulty == DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty)
                                        && (master.ChallengeId == DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengePlayer.ChallengeId));
            if(masterData != null)
            {
                bgType = int.Parse(masterData.BackGroundFileName);
            }

            this.Background_.SetById(bgType, false);
            this.Background_.ChangeBlur(true);
        }

        public void OnApplicationPause(bool pauseStatus)
        {
            // Pause and resume are handled only while this display is current.
            if (GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.EventGhostHoldPoint) return;

            if (pauseStatus)
            {
                //ゲーム時間を一時停止(アプリ停止)
                if (Valdezo.Scene.EventScene.EventUtility.IsTimerEnable())
                {
                    // While the app is paused the background timer is paused, and on resume it is
                    // restarted, in both cases only when the event timer is enabled.
                    Scene.EventScene.EventUtility.BackGroundTimer.OnPause();
                }
            }
            else
            {
                //ゲーム時間を再開(アプリ再開)
                if (Valdezo.Scene.EventScene.EventUtility.IsTimerEnable())
                {
                    Scene.EventScene.EventUtility.BackGroundTimer.OnRestart();
                }
            }
        }
    }
}
