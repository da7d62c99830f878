/*
 * Drives game over and continue. Initialize caches the manager's sub-managers and this object's
 * Animator and UIWidget; it must run before anything else. PlayGameOver stores an optional
 * coroutine and plays "gameover_1". ChangeStateToMotionFirstEnd then stops the Animator and stage
 * motion and runs OpenContinueDialog, which waits for that coroutine before opening the continue
 * dialog. PlayContinue plays "continue_1". Last1SecContinueAnimator refills iPower and resumes the
 * stage. EndContinueAnimator hides the children, restarts the music at the current sound position
 * and returns to PlayingSoundMotion.
 */
using Valdezo.Data;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Scene.InGame.Sound;
using Valdezo.Utility;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.InGame
{
	/// <summary>
	/// ゲームオーバーのアニメーションの制御クラス
	/// </summary>
	public class GameOverAnimController : MonoBehaviour
	{
		#region public

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="inGameManager">参照先のインゲームマネージャー</param>
		public void Initialize(InGameManagerBase inGameManager)
		{
			inGameManager_ = inGameManager;
			buttonManager_ = inGameManager.ButtonManager_;
			dialog_ = inGameManager.Dialog_;
			musicManager_ = inGameManager.MusicManager_;
			record_ = inGameManager.InGameRecord_;
			stageManager_ = inGameManager.StageManager_;
			uiManager_ = inGameManager.UIManager_;

			animator_ = GetComponent<Animator>();
			thisWidget_ = GetComponent<UIWidget>();
		}

		/// <summary>
		/// このオブジェクトのUIWidgetを返す
		/// </summary>
		/// <returns></returns>
		public UIWidget GetGameOverWidget()
		{
			return thisWidget_;
		}

		/// <summary>
		/// ゲームオーバのアニメーションを再生する
		/// </summary>
		public void PlayGameOver(IEnumerator callbackCoroutine = null)
		{
			// Replaces any earlier coroutine; null means the dialog opens with no delay.
			playGameOverCallBackCoroutine_ = callbackCoroutine;
			animator_.enabled = true;
			// Layer 0 and normalized time 0 restart the state from its beginning even if it has
			// played before.
			animator_.Play(GameOver, 0, 0);
		}

		/// <summary>
		/// ゲームオーバーアニメーションが終了したことをInGameManagerに伝えて、
		/// ゲームオーバーダイアログを表示する
		/// 遷移を通知するアニメーションイベントとして再生されるが、
		/// ステージパフォーマンスが動かなかった場合でも通知が飛んでくることを留意する
		/// </summary>
		public void ChangeStateToMotionFirstEnd()
		{
			// The Animator is stopped before the state change so the game-over animation does not
			// keep running while the dialog is up.
			animator_.enabled = false;
			inGameManager_.ChangeGameState(GameState.GameOverMotionFirstEnd);
			// Stage motion is stopped only when stage performance is active, because this method
			// can also run without it.
			if (inGameManager_.IsStagePerformance_)
			{
				stageManager_.StopMotion();
			}
			StartCoroutine(OpenContinueDialog());
		}

		/// <summary>
		/// ゲームオーバ演出中に何か処理したい場合は、PlayGameOverの引数で遅延実行させる
		/// 最後にコンティニューダイアログを開く。
		/// </summary>
		/// <returns></returns>
		private IEnumerator OpenContinueDialog()
		{
			if (playGameOverCallBackCoroutine_ != null)
			{
				// The dialog opens only after the stored coroutine has finished.
				yield return StartCoroutine(playGameOverCallBackCoroutine_);
			}
			// Cleared so that a later call here does not run the same, already finished enumerator
			// again.
			playGameOverCallBackCoroutine_ = null;
			dialog_.OpenDialog(DialogMode.Continue);
		}

		/// <summary>
		/// コンティニューのアニメーションを再生する
		/// </summary>
		public void PlayContinue()
		{
			inGameManager_.ChangeGameState(GameState.GameContinueAnimStart);
			animator_.enabled = true;
			animator_.Play(Continue, 0, 0);
			// The continue voice cue name comes from the PlayVoiceDirector instance.
			MainSoundManager.Instance_.PlayVoice(PlayVoiceDirector.Instatnce.continueVoiceName_.cue_name);
		}

		/// <summary>
		/// NewReadyGoの「Go」でコンティニューを解除する
		/// </summary>
		public void Last1SecContinueAnimator()
		{
			// iPower is refilled first, so the value handed to the UI recovery is the full amount.
			record_.FullRecoveryIPower();
			var iPower = record_.iPower_;
			uiManager_.IPower_.ExecRecovery(iPower);

			buttonManager_.ChangeGirlAndMirrorBallButtonView();

			if (inGameManager_.IsStagePerformance_)
			{
				// The stage resumes from the manager's current motion time.
				var soundMotionSec = inGameManager_.GetMotionSec();
				stageManager_.OnDecidedContinue(soundMotionSec);
			}

			PlayCountDown1Se();
		}

		/// <summary>
		/// Goのモーション終了時に自身を非アクティブにして、ゲームのプレイを再開する。
		/// </summary>
		public void EndContinueAnimator()
		{
			animator_.enabled = false;
			// Iterating a Transform visits only its direct children, and each of them is
			// deactivated.
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(false);
			}

			// The same millisecond position restarts the music and the sync, so music and motion
			// resume at one point.
			var milliSec = inGameManager_.GetSoundMilliSec();
			musicManager_.PlayMusic(milliSec, true);
			inGameManager_.SyncWithCRI(milliSec, isSyncMotion: true);
			MainSoundManager.Instance_.SetInGameVolume(0);
			// GameContinueAnimEnd is set before PlayingSoundMotion, in this order.
			inGameManager_.ChangeGameState(GameState.GameContinueAnimEnd);
			inGameManager_.ChangeGameState(GameState.PlayingSoundMotion);
		}

		public void PlaySeHp0GameOver()
		{
			MainSoundManager.Instance_.PlaySE(SeNameHp0GameOver1_);
		}

		/// <summary>
		/// ゲームオーバー時のSE再生（何も再生しない）
		/// </summary>
		public void PlaySeGameOver()
		{
			// PlaySeHp0GameOver()のタイミングにあわせて「se_042_stamina0」を再生しているため
			// 「se_049_countdown1」は再生しない
		}

		/// <summary>
		/// se_049_countdown1の再生
		/// </summary>
		public void PlayCountDown1Se()
		{
			MainSoundManager.Instance_.PlaySE(SeNameCountDown1_);
		}

		/// <summary>
		/// se_048_countdown2の再生
		/// </summary>
		public void PlayCountDown2Se()
		{
			MainSoundManager.Instance_.PlaySE(SeNameCountDown2_);
		}

		/// <summary>
		/// se_047_countdown3の再生
		/// </summary>
		public void PlayCountDown3Se()
		{
			MainSoundManager.Instance_.PlaySE(SeNameCountDown3_);
		}
		#endregion

		#region private

		/// <summary>
		/// アニメーション
		/// </summary>
		Animator animator_;
		/// <summary>
		/// ボタンの制御クラス
		/// </summary>
		ButtonManagerBase buttonManager_;
		/// <summary>
		/// インゲームに共通の処理をまとめたマネージャー
		/// </summary>
		InGameManagerBase inGameManager_;
		/// <summary>
		/// コンティニューのダイアログ
		/// </summary>
		InGameDialog dialog_;
		/// <summary>
		/// インゲーム記録保持クラス
		/// </summary>
		InGameRecord record_;
		/// <summary>
		/// UIの制御クラス
		/// </summary>
		InGamePlayDisplay uiManager_;
		/// <summary>
		/// 音楽再生クラス
		/// </summary>
		MusicManager musicManager_;
		/// <summary>
		/// ステージのオブジェクトの制御クラス
		/// </summary>
		StageManager stageManager_;
		/// <summary>
		/// このオブジェクトのUIWidget
		/// </summary>
		UIWidget thisWidget_;

		/// <summary>
		/// ゲームオーバーモーションを遅らせて再生するコールバックコルーチン
		/// </summary>
		IEnumerator playGameOverCallBackCoroutine_;

		/// <summary>
		/// カウントダウン3のSE
		/// </summary>
		private const string SeNameCountDown3_ = "se_047_countdown3";
		/// <summary>
		/// カウントダウン2のSE
		/// </summary>
		private const string SeNameCountDown2_ = "se_048_countdown2";
		/// <summary>
		/// カウントダウン1のSE
		/// </summary>
		private const string SeNameCountDown1_ = "se_049_countdown1";
		/// <summary>
		/// ゲームオーバー時のSE ※ボイス
		/// </summary>
		private const string SeNameHp0GameOver1_ = "se_042_stamina0";

		/// <summary>
		/// State names passed to Animator.Play on layer 0.
		/// </summary>
		private const string GameOver = "gameover_1";
		private const string Continue = "continue_1";
		#endregion
	}
}
