/*
 * Shows the result of a match between the player and a ghost opponent. On activation it fills both
 * stat panels from the stage-close response, the in-game result and the event's ghost data. It
 * then loads the player's avatar, and only after that the ghost's. Once both are placed, a
 * coroutine counts the two scores up side by side, reveals ranks, announces the winner and starts
 * a win or defeat script. isAvatarLoadComplete gates touches and the timer-driven exit, and
 * isAnimationFinished decides whether a touch skips the sequence or fades to the hold-point
 * display. Deactivation stops the coroutines, tweens, result sound and timer, and releases the
 * rival avatar slot.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.EventScene;
using Valdezo.Scene.InGame;
using Valdezo.Utility;
using Valdezo.AvatarRenderTexture;
using Valdezo.EventScript;
using Valdezo.Scene.Common;

namespace  Valdezo.Scene.EventGhostResultScene
{
	/// <summary>
	/// バトルゴースト結果Display
	/// </summary>
	public class EventGhostChallengeResultDisplay : DisplayBase
	{
		[SerializeField]
		PlayerInfoView playerViews;
		[SerializeField]
		PlayerInfoView enemyViews;
		[SerializeField]
		MusicInfoBottomParts musicInfoBottomParts;
		/// <summary>
		/// Its "isResult" bool is switched on by SetBackGround once activation completes.
		/// </summary>
		[SerializeField]
		Animator matchingAnime;

		private const int DefaultCostumeId = 0;
		/// <summary>
		/// Added to the ghost's avatar id when it equals the player's, so the two loads use
		/// different ids: both 5 gives the ghost 1005.
		/// </summary>
		private const int UniquAvatarKey = 1000; // 自分とゴーストのアバターが重複した場合用
		/// <summary>
		/// Slot indexes passed to ScriptExecute.SetRewriteAvatarId; only RivalAvatarIndex is
		/// released on OnDeactivateComplete.
		/// </summary>
		private const int PlayerAvatarIndex = 0;
		private const int RivalAvatarIndex = 1;
		/// <summary>
		/// Trigger fired on the win, lose, clacker and rank-icon animators.
		/// </summary>
		private static readonly string AnimationTrigger = "New Trigger";
		/// <summary>
		/// Integer parameter on each score animator: 1 and 2 start the player and enemy count-up
		/// states, and 3 and 4 move the scores afterwards.
		/// </summary>
		private static readonly string AnimationIntegerKey = "IsNext";
		/// <summary>
		/// Indexed by the server ScoreRank minus one, so ranks 1 to 4 select C, B, A and S; an SS
		/// result uses the separate rankSSIcon object instead.
		/// </summary>
		private static readonly string[] RANK_ICON_SPRITE_NAME = new string[] {
			"sprite/PlayResult_ClearRank_C",
			"sprite/PlayResult_ClearRank_B",
			"sprite/PlayResult_ClearRank_A",
			"sprite/PlayResult_ClearRank_S"
		};

		// アニメーション後までスキップできないようフラグでくくる
		private bool isAnimationFinished = false;
		/// <summary>
		/// Kept so SkipAnimation and OnDeactivateStart can kill a count-up still in progress.
		/// </summary>
		private DG.Tweening.Tweener playerScoreTween;
		private DG.Tweening.Tweener enemyScoreTween;
		/// <summary>
		/// Current value shown by the player's count-up; ShowPlayerScore resets it to 0 before each
		/// tween.
		/// </summary>
		public int playerCurrentScore = 0;
		public int enemyCurrentScore = 0;

		protected override GameManager.Displays Displays_
		{
			get
			{
				return GameManager.Displays.EventGhostChallengeResult;
			}
		}

		/// <summary>
		/// Getter and setter are the tween's accessors, so the setter runs on every tween update.
		/// </summary>
		private int TweenedPlayerScore
		{
			get
			{
				return playerCurrentScore;
			}
			set
			{
				// Plays the count-up sound only while PlaySeCount is under 15, capping how many
				// copies overlap during a fast count.
				if (MainSoundManager.Instance_.PlaySeCount() < 15)
				{
					MainSoundManager.Instance_.PlaySE (SeConst.CountUp);
				}
				playerCurrentScore = value;
				playerViews.scoreLabel.text = playerCurrentScore.ToString();
			}
		}

		/// <summary>
		/// Same pattern as TweenedPlayerScore, driving the enemy label.
		/// </summary>
		private int TweenedEnemyScore
		{
			get
			{
				return enemyCurrentScore;
			}
			set
			{
				if (MainSoundManager.Instance_.PlaySeCount() < 15)
				{
					MainSoundManager.Instance_.PlaySE (SeConst.CountUp);
				}
				enemyCurrentScore = value;
				enemyViews.scoreLabel.text = enemyCurrentScore.ToString();
			}
		}
		/// <summary>
		/// Assigned inside SetAvatar's load callbacks; playerAvatar after the first load,
		/// rivalAvatar after the second.
		/// </summary>
		private Transform playerAvatar;
		private Transform rivalAvatar;
		private int scriptAvatarId;
		private int scriptId;
		/// <summary>
		/// Passed with scriptId to EventManager2.StartScript when the result script begins.
		/// </summary>
		private int scriptType = (int)ScriptType.EventGhostResult;
		private Coroutine startAnimationCoroutine;
		private Coroutine waitCompleteTransition;
		/// <summary>
		/// Set true only after both avatars are loaded and placed; until then touches are ignored
		/// and the timed exit waits.
		/// </summary>
		private bool isAvatarLoadComplete = false;

		/// <summary>
		/// Fills every label before the display becomes visible, so no stale values show during the
		/// transition.
		/// </summary>
		public override IEnumerator OnActivateStart()
		{
			InitView();
			yield break;
		}

		public override IEnumerator OnActivateComplete()
		{
			SetBackGround();
			// The timer callback starts a coroutine instead of fading directly, so a timeout still
			// waits for the avatars to finish loading.
			if (EventUtility.IsTimerEnable()) {
				EventUtility.ForeGroundTimer.StartTimer (gameObject, () => {
					waitCompleteTransition = StartCoroutine(WaitCompleteTransition());
				});
			}
			SetAvatar(() => {
				PlayAvatarAnimation();
			});
			yield break;
		}

		/// <summary>
		/// Polls once per frame until both avatars are placed, then fades to the hold-point
		/// display.
		/// </summary>
		private IEnumerator WaitCompleteTransition()
		{
			while (!isAvatarLoadComplete)
			{
				yield return null;
			}
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostHoldPoint, Color.black, true, null);
		}

		/// <summary>
		/// Teardown runs whether or not the sequence finished, so each step checks what was
		/// started.
		/// </summary>
		public override IEnumerator OnDeactivateStart()
		{
			Marquee_.setActivate(false);
			// Halts the chained avatar loads if the display is left before they finish.
			if (!isAvatarLoadComplete)
			{
				EventManager2.Instance.StopCoroutineShowAvatars();
			}
			if (waitCompleteTransition != null)
			{
				StopCoroutine(waitCompleteTransition);
			}
			if (EventUtility.IsTimerEnable()) {
				EventUtility.ForeGroundTimer.CloseTimer ();
			}
			musicInfoBottomParts.gameObject.SetActive(false);
			// Recomputes the outcome with the same comparison as StartAnimation and SkipAnimation,
			// so the result sound they played is the one stopped.
			string judgeSe = string.Empty;
			if (DataManager.ResponseStageClose.PlayScore >= ((EventGhostInfo)DataManager.PlayerData.EventInfo).GhostData.maxScore){
				judgeSe = SeConst.Cheer;
			}else{
				judgeSe = SeConst.TapFall;
			}
			MainSoundManager.Instance_.StopSE(judgeSe);
			if (startAnimationCoroutine != null)
			{
				StopCoroutine(startAnimationCoroutine);
			}
			if (playerScoreTween != null)
			{
				// Kill with complete set to false stops the tween where it is, without jumping to
				// the end value or firing OnComplete.
				DG.Tweening.TweenExtensions.Kill(playerScoreTween, false);
			}
			if (enemyScoreTween != null)
			{
				DG.Tweening.TweenExtensions.Kill(enemyScoreTween, false);
			}
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			// Only the rival slot is released here; SetAvatar clears every slot at its start.
			AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(RivalAvatarIndex);
			yield break;
		}

		// コンポーネントにパラメーターを入れる
		private void InitView()
		{
			// Picks the master entry matching the player's current ChallengeId; Enumerable.First
			// throws when no entry matches.
			var eventChallengeMaster = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengeMaster
				.First(d => d.ChallengeId == DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengePlayer.ChallengeId);

			if (eventChallengeMaster == null)
			{
				Log.Error("eventChallengeMaster is null.");
			}

			var stageClose = DataManager.ResponseStageClose;

			InitPlayerView(eventChallengeMaster, stageClose);
			InitEnemyView(eventChallengeMaster);

			SetUpMusicInfoBottomParts(stageClose.MusicId, stageClose.Difficulty);
		}

		/// <summary>
		/// Shows the bottom music panel in ghost-result mode with the challenge's optional bonus
		/// rate.
		/// </summary>
		private void SetUpMusicInfoBottomParts(int musicId, int difficulty) {
			ResponseEventGhostGeteventmusic res = DataManager.ResponseEventGhostGeteventmusic;
			EventGhostInfo eventGhostInfo = DataManager.PlayerData.EventInfo as EventGhostInfo;
			// Looks up by list position rather than by id, so ChallengeId 3 reads element 2; this
			// requires the list to be ordered by id starting at 1.
			ValdezoEventChallengeMaster eventChallengeMaster = res.ValdezoEventChallengeMaster[eventGhostInfo.ChallengeId - 1];
			int? bonusRate = eventChallengeMaster.BonusRate;
			musicInfoBottomParts.gameObject.SetActive(true);
			musicInfoBottomParts.CreateDisplay(musicId, difficulty, MusicInfoBottomParts.Mode.GhostResultInGameMode, bonusRate);	
		}

		private void SetBackGround()
		{
			matchingAnime.SetBool("isResult",true);
		}

		/// <summary>
		/// 衣装IDを取得する
		/// </summary>
		private int GetPlayerCostumeId(string costumeId)
		{
			var playerCostume = Utility.FindData.GetPlayerCostumeInfo(costumeId);
			if (playerCostume == null)
			{
				return GetAvatarCostumeId(null);
			}
			return playerCostume.CostumeInfo.CostumeId;
		}

		/// <summary>
		/// 衣装IDを取得する
		/// </summary>
		private int GetAvatarCostumeId(CostumeInfo costume)
		{
			if (costume == null)
			{
				return DefaultCostumeId;
			}
			return costume.CostumeId;
		}

		/// <summary>
		/// 衣装IDを取得する
		/// </summary>
		private int SetPlayerCostumeId(string costumeId)
		{
			if (string.IsNullOrEmpty(costumeId))
			{
				return DefaultCostumeId;
			}
			return Utility.FindData.GetPlayerCostumeInfo(costumeId).CostumeInfo.CostumeId;
		}

		/// <summary>
		/// アバターデータをセットする
		/// </summary>
		private void SetAvatar(System.Action complete)
		{
			var playerData = DataManager.InGameResultData.PlayerDeckInfo_;
			var rivalGhostInfo = (EventGhostInfo)DataManager.PlayerData.EventInfo;

			// アバターの描画先を全てリセット
			AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject(-1);

			CommonUIManager.Instance_.Spinner_.gameObject.SetActive(true);

			// 操作側プレイヤー情報取得
			var myAvatarId = Utility.FindData.GetPlayerAvatarInfo(DataManager.InGameResultData.PlayerAvatarId_).AvatarInfo.AvatarId;
			var headCostumeId = SetPlayerCostumeId(playerData.HeadPlayerCostumeId);
			var bodyCostumeId = SetPlayerCostumeId(playerData.BodyPlayerCostumeId);
			var footCostumeId = SetPlayerCostumeId(playerData.FootPlayerCostumeId);

			// 操作側アバターセット
			ScriptExecute.SetRewriteAvatarId(PlayerAvatarIndex, myAvatarId);
			EventManager2.Instance.StartCoroutineShowAvatars(myAvatarId, headCostumeId, bodyCostumeId, footCostumeId, false, () => {
				// ゴーストアバターセット
				CommonUIManager.Instance_.Spinner_.gameObject.SetActive(true);
				var ghostAvatarId = rivalGhostInfo.GhostData.avatarMasterId;
				var headGhostCostumeId = GetAvatarCostumeId(rivalGhostInfo.GhostData.headCostumeInfo);
				var bodyGhostCostumeId = GetAvatarCostumeId(rivalGhostInfo.GhostData.bodyCostumeInfo);
				var footGhostCostumeId = GetAvatarCostumeId(rivalGhostInfo.GhostData.footCostumeInfo);
				// 自分とゴーストが同じ場合は差分を作る
				if (myAvatarId == ghostAvatarId) {
					ghostAvatarId += UniquAvatarKey;
				}
				// Found by child name; the player's avatar is pushed to x = -100 while the ghost
				// loads, and both get their final positions once the ghost is ready.
				playerAvatar = AvatarRenderTextureManager.Instance.avatarParentManager_.transform.Find("avatarParent0");
				Vector3 avatarPos = playerAvatar.transform.localPosition;
				avatarPos.x = -100;
				playerAvatar.transform.localPosition = avatarPos;
				ScriptExecute.SetRewriteAvatarId(RivalAvatarIndex, ghostAvatarId);

				EventManager2.Instance.StartCoroutineShowAvatars(ghostAvatarId, headGhostCostumeId, bodyGhostCostumeId, footGhostCostumeId, false, () => {
					rivalAvatar = AvatarRenderTextureManager.Instance.avatarParentManager_.transform.Find("avatarParent1");

					// Final layout: player at x 0.8 and rival at x -0.8, both at y 0.2, keeping
					// each avatar's z.
					Vector3 playerAvatarPos = playerAvatar.transform.localPosition;
					playerAvatarPos.x = 0.8f;
					playerAvatarPos.y = 0.2f;
					Vector3 rivalAvatarPos = rivalAvatar.transform.localPosition;
					rivalAvatarPos.x = -0.8f;
					rivalAvatarPos.y = 0.2f;
					playerAvatar.transform.localPosition = playerAvatarPos;
					rivalAvatar.transform.localPosition = rivalAvatarPos;

					// アバターをカメラの方に向ける
					SetRotate (playerAvatar);
					SetRotate (rivalAvatar);
					isAvatarLoadComplete = true;
					CommonUIManager.Instance_.Spinner_.gameObject.SetActive(false);
					complete ();
				});
			});
		}

		/// <summary>
		/// アバター描画後イベント
		/// 演出開始
		/// </summary>
		private void PlayAvatarAnimation()
		{
			// The coroutine handle is stored so OnDeactivateStart can stop the sequence.
			startAnimationCoroutine = StartCoroutine(StartAnimation());
		}

		/// <summary>
		/// Turns the avatar about Y to face the render-texture camera. It converts the camera
		/// position into the avatar's local space and takes atan2(x, z) as the yaw: a point at
		/// local (1, 0, 1) gives a 45 degree turn.
		/// </summary>
		private void SetRotate (Transform avatar) {
			Vector3 targetPosition = AvatarRenderTextureManager.Instance.avatarCameraManger_.RenderTexCameraTransform_.localPosition;
			Vector3 targetDistance = avatar.InverseTransformPoint (targetPosition);
			float angleToTarget = Mathf.Atan2 (targetDistance.x, targetDistance.z) * Mathf.Rad2Deg;
			avatar.Rotate (0, angleToTarget, 0);
		}

		/// <summary>
		/// Chooses the success or defeat script by outcome and starts it through EventManager2 with
		/// this display's script type.
		/// </summary>
		private void StartJudgeScript(bool isPlayerWin)
		{
			if (isPlayerWin)
			{
				scriptId = (int)ScriptId.EventGhostResultSsucess;
			}
			else
			{
				scriptId = (int)ScriptId.EventGhostResultDefeat;
			}

			EventManager2.Instance.StartScript(EventManager2.EventType.EventMenu, scriptAvatarId, scriptId, scriptType, 
				null, GameManager.Displays.None);
		}

		/// <summary>
		/// プレイヤー情報をセットする
		/// ここはBattleGhostRankPopup.InitSprite()を参考にしている
		/// </summary>
		private void InitPlayerView(ValdezoEventChallengeMaster eventChallengeMaster, ResponseStageClose stageClose)
		{
			playerViews.winGo.SetActive(false);
			playerViews.loseGo.SetActive(false);
			playerViews.clackerLeftAnim.gameObject.SetActive(false);
			playerViews.clackerRightAnim.gameObject.SetActive(false);

			// プレイヤー情報
			playerViews.playerNameLabel.text = DataManager.PlayerData.NickName.ToString();
			playerViews.playerLevelLabel.text = string.Format("Lv:{0}", DataManager.PlayerData.PlayerInfo.Level.ToString());

			// 判定数
			var result = DataManager.InGameResultData;
			playerViews.perfectNumLabel.text = result.ResultPerfect_.ToString();
			playerViews.greatNumLabel.text = result.ResultGreat_.ToString();
			playerViews.goodNumLabel.text = result.ResultGood_.ToString();
			playerViews.badNumLabel.text = result.ResultBad_.ToString();
			playerViews.missNumLabel.text = result.ResultMiss_.ToString();
			// ランク
			if((int)GetFormatedRank(stageClose.ScoreRank) >= 0 && (int)GetFormatedRank(stageClose.ScoreRank) < 4)
			{
				playerViews.rankS_A_B_CIconSprite.spriteName = RANK_ICON_SPRITE_NAME[stageClose.ScoreRank - 1];
			}
			playerViews.rankS_A_B_CIconSprite.gameObject.SetActive(false);
			playerViews.rankSSIcon.SetActive(false);
			// ハイスコア
			playerViews.newRecordAnim.gameObject.SetActive(false);
			// スコア
			playerViews.scoreLabel.text = "0";
			// コンボ
			playerViews.comboLabel.text = stageClose.PlayCombo.ToString();
			// ミラーボーナス
			playerViews.mirrorBonusLabel.text = ConvertRateString(stageClose.PlayMirrorRate);
			// フルコンボ
			var playResult = DataManager.InGameResultData;
			// Full combo needs no miss, bad or good, and at least one great or perfect, so a
			// result with every count at zero does not qualify.
			var isFullCombo = playResult.ResultMiss_ == 0 && playResult.ResultBad_ == 0 && playResult.ResultGood_ == 0 && (playResult.ResultGreat_ + playResult.ResultPerfect_) > 0;
			playerViews.fullComboGo.SetActive(isFullCombo);
			// フルミラーバス
			bool isFullMirror = stageClose.PlayMirrorRate >= 10000;
			playerViews.fullMirrorBonusGo.SetActive(isFullMirror);
		}

		/// <summary>
		/// ゴーストユーザー情報をセットする
		/// </summary>
		private void InitEnemyView(ValdezoEventChallengeMaster eventChallengeMaster)
		{
			// 相手 -------------------
			enemyViews.winGo.SetActive(false);
			enemyViews.loseGo.SetActive(false);
			enemyViews.clackerLeftAnim.gameObject.SetActive(false);
			enemyViews.clackerRightAnim.gameObject.SetActive(false);
			var ghostData = ((EventGhostInfo)DataManager.PlayerData.EventInfo).GhostData;
			enemyViews.playerNameLabel.text = ghostData.userNickName;
			enemyViews.playerLvLabel.text = string.Format("Lv:{0}", ghostData.userLevel.ToString());
			// 判定数
			enemyViews.perfectNumLabel.text = ghostData.perfectCount_.ToString();
			enemyViews.greatNumLabel.text = ghostData.greatCount_.ToString();
			enemyViews.goodNumLabel.text = ghostData.goodCount_.ToString();
			enemyViews.badNumLabel.text = ghostData.badCount_.ToString();
			enemyViews.missNumLabel.text = ghostData.missCount_.ToString();
			// ランク
			if((int)GetFormatedRank(DataManager.ResponseEventGhostMatching.ScoreRank) >= 0 && (int)GetFormatedRank(DataManager.ResponseEventGhostMatching.ScoreRank) < 4)
			{
				enemyViews.rankS_A_B_CIconSprite.spriteName = RANK_ICON_SPRITE_NAME[DataManager.ResponseEventGhostMatching.ScoreRank - 1];
			}
			enemyViews.rankS_A_B_CIconSprite.gameObject.SetActive(false);
			enemyViews.rankSSIcon.SetActive(false);
			// ハイスコア
			enemyViews.newRecordAnim.gameObject.SetActive(false);
			// スコア
			enemyViews.scoreLabel.text = ghostData.maxScore.ToString();
			// コンボ
			enemyViews.comboLabel.text = ghostData.maxCombo.ToString();
			// ミラーボーナス
			enemyViews.mirrorBonusLabel.text = ConvertRateString(ghostData.mirrorBonusRate_);
			// フルコンボ
			var isFullCombo =  ghostData.missCount_ == 0 && ghostData.badCount_ == 0 && ghostData.goodCount_ == 0 &&  (ghostData.greatCount_ + ghostData.perfectCount_) > 0;
			enemyViews.fullComboGo.SetActive(isFullCombo);
			// フルミラーバース
			bool isFullMirror = ghostData.mirrorBonusRate_ >= 10000;
			enemyViews.fullMirrorBonusGo.SetActive(isFullMirror);
		}

		/// <summary>
		/// Divides the raw rate by 100 and prints up to two decimals without trailing zeros: 9876
		/// gives "98.76", 1250 gives "12.5", 10000 gives "100".
		/// </summary>
		private string ConvertRateString(int original)
		{
			return string.Format ("{0:0.##}", original / 100f);
		}

		/// <summary>
		/// 一通りアニメーションを再生
		/// </summary>
		private IEnumerator StartAnimation()
		{
			var count = 0;
			System.Action onCountComplete = () => {
				count++;
			};

			var playerScore = DataManager.ResponseStageClose.PlayScore;
			var enemyScore = ((EventGhostInfo)DataManager.PlayerData.EventInfo).GhostData.maxScore;
			// スコアのアニメーション時間を計算
			var playerAnimationTime = GetScoreAnimationTime(playerScore, enemyScore);
			var enemyAnimationTime = GetScoreAnimationTime(enemyScore, playerScore);

			// スコア同時アニメーション 
			ShowPlayerScore(playerScore, playerAnimationTime, onCountComplete);
			ShowEnemyScore(enemyScore, enemyAnimationTime, onCountComplete);

			// アニメーション終了待ち
			while (count < 2)
			{
				yield return null;
			}

			yield return new WaitForSeconds(0.4f);

			// スコア移動
			playerViews.scoreAnim.SetInteger(AnimationIntegerKey, 3);
			enemyViews.scoreAnim.SetInteger(AnimationIntegerKey, 4);

			yield return new WaitForSeconds(0.1f);
			// Uses greater-or-equal, so a tie is a player win.
			var isPlayerWin = DataManager.ResponseStageClose.PlayScore >= ((EventGhostInfo)DataManager.PlayerData.EventInfo).GhostData.maxScore;
			// 勝ち負け告知
			ShowWinAndLoseSprite(isPlayerWin);

			// 終了スクリプト再生
			StartJudgeScript(isPlayerWin);

			yield return new WaitForSeconds(0.3f);

			ShowClacker(isPlayerWin);

			// ここからスキップ可能
			isAnimationFinished = true;
		}

		/// <summary>
		/// カチンコ表示
		/// </summary>
		private void ShowClacker(bool isPlayerWin)
		{
			// Only the winner's panel gets the clackers; winGo is already active from
			// ShowWinAndLoseSprite.
			var winnerInfoView = isPlayerWin ? playerViews : enemyViews;
			winnerInfoView.winGo.SetActive(true);
			winnerInfoView.clackerLeftAnim.gameObject.SetActive(true);
			winnerInfoView.clackerLeftAnim.SetTrigger(AnimationTrigger);
			winnerInfoView.clackerRightAnim.gameObject.SetActive(true);
			winnerInfoView.clackerRightAnim.SetTrigger(AnimationTrigger);
		}

		/// <summary>
		/// 勝ち負け発表アニメーション
		/// </summary>
		private void ShowWinAndLoseSprite(bool isPlayerWin)
		{
			// Each side shows its win or lose word and plays the cheer or fall sound, which
			// OnDeactivateStart later stops.
			if (isPlayerWin)
			{
				playerViews.winGo.SetActive(true);
				playerViews.winWordAnim.SetTrigger(AnimationTrigger);
				enemyViews.loseGo.SetActive(true);
				enemyViews.loseWordAnim.SetTrigger(AnimationTrigger);
				MainSoundManager.Instance_.PlaySE(SeConst.Cheer);
			}
			else
			{
				enemyViews.winGo.SetActive(true);
				enemyViews.winWordAnim.SetTrigger(AnimationTrigger);
				playerViews.loseGo.SetActive(true);
				playerViews.loseWordAnim.SetTrigger(AnimationTrigger);
				MainSoundManager.Instance_.PlaySE(SeConst.TapFall);
			}
		}

		/// <summary>
		/// スコアアニメーション
		/// </summary>
		private void ShowPlayerScore(int endVal, float animationTime, System.Action callback)
		{
			// Starts the player's count-up animator state, then tweens linearly from 0 to the
			// final score.
			playerViews.scoreAnim.SetInteger(AnimationIntegerKey, 1);
			playerCurrentScore = 0;
			playerScoreTween = DG.Tweening.DOTween.To(()=> TweenedPlayerScore, (val)=> TweenedPlayerScore = val, endVal, animationTime)
				.SetEase(Ease.Linear)
				.OnComplete(() => {
					// The counter is bumped before the rank icon appears, so StartAnimation's wait
					// ends once both tweens have finished. An SS rank shows its own icon; ranks C
					// to S show the sprite chosen in InitPlayerView.
					callback();
					// ランク表示
					if(GetFormatedRank(DataManager.ResponseStageClose.ScoreRank) == ScoreRank.SS)
					{
						playerViews.rankSSIcon.gameObject.SetActive(true);
						playerViews.rankS_A_B_CIconSprite.gameObject.SetActive(false);
						playerViews.rankIconAnim.SetTrigger(AnimationTrigger);
					}
					else if((int)GetFormatedRank(DataManager.ResponseStageClose.ScoreRank) >= 0 && (int)GetFormatedRank(DataManager.ResponseStageClose.ScoreRank) < 4)
					{
						playerViews.rankSSIcon.gameObject.SetActive(false);
						playerViews.rankS_A_B_CIconSprite.gameObject.SetActive(true);
						playerViews.rankIconAnim.SetTrigger(AnimationTrigger);
					}
				});
		}

		/// <summary>
		/// スコアアニメーション
		/// </summary>
		private void ShowEnemyScore(int endVal, float animationTime, System.Action callback)
		{
			// Mirrors ShowPlayerScore for the ghost, reading the rank from the matching response.
			enemyViews.scoreAnim.SetInteger(AnimationIntegerKey, 2);
			enemyScoreTween = DG.Tweening.DOTween.To(()=> TweenedEnemyScore, (val)=> TweenedEnemyScore = val, endVal, animationTime)
				.SetEase(Ease.Linear)
				.OnComplete(() => {
					callback();
					// ランク表示
					if(GetFormatedRank(DataManager.ResponseEventGhostMatching.ScoreRank) == ScoreRank.SS)
					{
						enemyViews.rankSSIcon.gameObject.SetActive(true);
						enemyViews.rankS_A_B_CIconSprite.gameObject.SetActive(false);
						enemyViews.rankIconAnim.SetTrigger(AnimationTrigger);
					}
					else if((int)GetFormatedRank(DataManager.ResponseEventGhostMatching.ScoreRank) >= 0 && (int)GetFormatedRank(DataManager.ResponseEventGhostMatching.ScoreRank) < 4)
					{
						enemyViews.rankSSIcon.gameObject.SetActive(false);
						enemyViews.rankS_A_B_CIconSprite.gameObject.SetActive(true);
						enemyViews.rankIconAnim.SetTrigger(AnimationTrigger);
					}
				});
		}

		/// <summary>
		/// スコアアニメーション時間を計算。最大3秒
		/// </summary>
		private float GetScoreAnimationTime(float myScore, float anotherScore)
		{
			// Example: player 500000 against ghost 1000000 gives the player 0.5 × 3 = 1.5 seconds
			// and the ghost 3 seconds. Equal scores give both 3 seconds.
			var maxMoveValueTime = 3f;
			if (myScore >= anotherScore) {
				return maxMoveValueTime;
			} else {
				var scorePer = myScore / anotherScore;
				return scorePer * maxMoveValueTime;
			}
		}

		/// <summary>
		/// アニメーションスキップ
		/// 処理は一通り上の処理まで実行を維持する
		/// </summary>
		private void SkipAnimation()
		{
			// Set first, so the next touch fades out instead of skipping again.
			isAnimationFinished = true;

			var isPlayerWin = DataManager.ResponseStageClose.PlayScore >= ((EventGhostInfo)DataManager.PlayerData.EventInfo).GhostData.maxScore;

			// Shows the win and lose objects and clackers in their end state without firing
			// triggers, and plays the result sound.
			if (isPlayerWin)
			{
				playerViews.winGo.SetActive(true);
				playerViews.clackerLeftAnim.gameObject.SetActive(true);
				playerViews.clackerRightAnim.gameObject.SetActive(true);
				enemyViews.loseGo.SetActive(true);
				MainSoundManager.Instance_.PlaySE(SeConst.Cheer);
			}
			else
			{
				enemyViews.winGo.SetActive(true);
				enemyViews.clackerLeftAnim.gameObject.SetActive(true);
				enemyViews.clackerRightAnim.gameObject.SetActive(true);
				playerViews.loseGo.SetActive(true);
				MainSoundManager.Instance_.PlaySE(SeConst.TapFall);
			}

			// Because the kill skips OnComplete, a skip during the count-up leaves StartAnimation
			// waiting on its counter. Its later steps do not run, and this method shows their end
			// state instead.
			if (playerScoreTween != null)
			{
				DG.Tweening.TweenExtensions.Kill(playerScoreTween, false);
			}
			if (enemyScoreTween != null)
			{
				DG.Tweening.TweenExtensions.Kill(enemyScoreTween, false);
			}
			// スコアにランクを加算するアニメーション再生中対応
			if(GetFormatedRank(DataManager.ResponseStageClose.ScoreRank) == ScoreRank.SS)
			{
				playerViews.rankSSIcon.gameObject.SetActive(true);
				playerViews.rankS_A_B_CIconSprite.gameObject.SetActive(false);
			}
			else if((int)GetFormatedRank(DataManager.ResponseStageClose.ScoreRank) >= 0 && (int)GetFormatedRank(DataManager.ResponseStageClose.ScoreRank) < 4)
			{
				playerViews.rankSSIcon.gameObject.SetActive(false);
				playerViews.rankS_A_B_CIconSprite.gameObject.SetActive(true);
			}
			
			if(GetFormatedRank(DataManager.ResponseEventGhostMatching.ScoreRank) == ScoreRank.SS)
			{
				enemyViews.rankSSIcon.gameObject.SetActive(true);
				enemyViews.rankS_A_B_CIconSprite.gameObject.SetActive(false);
			}
			else if((int)GetFormatedRank(DataManager.ResponseEventGhostMatching.ScoreRank) >= 0 && (int)GetFormatedRank(DataManager.ResponseEventGhostMatching.ScoreRank) < 4)
			{
				enemyViews.rankSSIcon.gameObject.SetActive(false);
				enemyViews.rankS_A_B_CIconSprite.gameObject.SetActive(true);
			}

			// Writes the final scores directly, since the killed tweens stop wherever they were.
			playerViews.scoreLabel.text = DataManager.ResponseStageClose.PlayScore.ToString();
			enemyViews.scoreLabel.text = ((EventGhostInfo)DataManager.PlayerData.EventInfo).GhostData.maxScore.ToString();
			// Jumps each score animator straight to its final looping state, bypassing the IsNext
			// steps.
			playerViews.scoreAnim.Play("EventGhost_ScoreMove_ReductionLoop_Player");
			enemyViews.scoreAnim.Play("EventGhost_ScoreMove_ReductionLoop_Rival");
		}

		/// <summary>
		/// Does nothing until both avatars are placed. After that, a touch skips the sequence while
		/// it is still running and fades to the hold-point display once it has finished.
		/// </summary>
		public void OnTouchDisplay()
		{
			if (isAvatarLoadComplete) {
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				if (isAnimationFinished) {
					GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostHoldPoint, Color.black, false, null);
				} else {
					SkipAnimation();
				}
			}
		}
		/// <summary>
		/// ランクをScoreRank列挙子で定義である値に変えて返す
		/// </summary>
		public ScoreRank GetFormatedRank(int originRank)
		{
			int preRankValue = originRank - 1;
			if(System.Enum.IsDefined(typeof(ScoreRank), preRankValue) == true )
			{
				return (ScoreRank)preRankValue;
			}
			return ScoreRank.None;
		}

		/// <summary>
		/// Unity calls this on pause and resume; it only acts while this display is current,
		/// pausing or restarting the background event timer.
		/// </summary>
		public void OnApplicationPause(bool pauseStatus)
		{
			if (GameManager.Instance_.CurrentDisplay_ != GameManager.Displays.EventGhostChallengeResult)
			{
				return;
			}

			if (pauseStatus)
			{
				if (EventUtility.IsTimerEnable()) 
				{
					EventUtility.BackGroundTimer.OnPause();
				}
			}
			else
			{
				if (EventUtility.IsTimerEnable()) 
				{
					EventUtility.BackGroundTimer.OnRestart();
				}
			}
		}

		/// <summary>
		/// One instance per side, filled in the Inspector, holding that side's labels, animators
		/// and result objects.
		/// </summary>
		[System.Serializable]
		class PlayerInfoView
		{
			[SerializeField]
			public UILabel playerNameLabel;
			[SerializeField]
			public UILabel playerLevelLabel;
			[SerializeField]
			public UILabel perfectNumLabel;
			[SerializeField]
			public UILabel greatNumLabel;
			[SerializeField]
			public UILabel goodNumLabel;
			[SerializeField]
			public UILabel badNumLabel;
			[SerializeField]
			public UILabel missNumLabel;
			[SerializeField]
			public UILabel scoreLabel;
			[SerializeField]
			public Animator newRecordAnim;
			[SerializeField]
			public Animator scoreAnim;
			[SerializeField]
			public UILabel comboLabel;
			[SerializeField]
			public UILabel mirrorBonusLabel;
			[SerializeField]
			public Animator rankIconAnim;
			[SerializeField]
			public GameObject rankSSIcon;
			[SerializeField]
			public UISprite rankS_A_B_CIconSprite;
			[SerializeField]
			public UILabel playerLvLabel;
			[SerializeField]
			public GameObject fullComboGo;
			[SerializeField]
			public GameObject fullMirrorBonusGo;
			[SerializeField]
			public GameObject winGo;
			[SerializeField]
			public Animator winWordAnim;
			[SerializeField]
			public Animator clackerLeftAnim;
			[SerializeField]
			public Animator clackerRightAnim;
			[SerializeField]
			public GameObject loseGo;
			[SerializeField]
			public Animator loseWordAnim;
		}
	}
}
