/*
 * Runs the game-clear sequence. Initialize caches the manager and record and scales the object to
 * the NGUI screen width; it must come first. Play switches to GameClearAnimStart, waits waitSec_,
 * then starts the Animator state and the clear sound. StartClearMotion steps through the
 * clear-motion states, optionally runs the stage clear motion, and then ClearCoroutine ends the
 * game and fades to the result display picked from the stage data. The other public methods play
 * fixed sound cues.
 */
using Valdezo.NGUIExtendTools;
using System;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.InGame
{
	/// <summary>
	/// ゲームクリアのアニメーションの制御クラス
	/// </summary>
	public class ClearAnimController : MonoBehaviour
	{
		#region public

		/// <summary>
		/// Animator
		/// </summary>
		private Animator Animator_
		{
			get
			{
				// The Animator is looked up once on first use and cached.
				if (animator_ == null)
				{
					animator_ = GetComponent<Animator>();
				}
				return animator_;
			}
		}
		/// <summary>
		/// アニメーションが再生状態かどうか
		/// </summary>
		public bool IsPlayAnimation_
		{
			get
			{
				// Reports only the enabled flag, so it stays true after the state ends until
				// AnimatorDeactivate is called.
				return Animator_.enabled;
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="inGameManager">参照先のインゲームマネージャー</param>
		public void Initialize(InGameManagerBase inGameManager)
		{
			inGameManager_ = inGameManager;
			inGameRecord_ = inGameManager.InGameRecord_;
			AdjustObjectScaleByScreenSize();
		}

		/// <summary>
		/// 画面の縦横比に応じて大きさを調整する
		/// </summary>
		private void AdjustObjectScaleByScreenSize()
		{
			var nguiScreenSize = inGameManager_.GetNGUIScreenSize();

			// For example, an NGUI width twice the default manual width gives a scale of 2; an
			// equal width gives 1.
			var baseScale = nguiScreenSize.x / ManualHeightUtility.ValdezoDefaultManualWidth;
			transform.localScale = new Vector3(baseScale, baseScale, 1f);

			var invBaseScale = 1f / baseScale;
			// The inverse of baseScale (0.5 when it is 2), so multiplying it by this object's
			// scale gives 1.
			whiteOutSprite_.transform.localScale = new Vector3(invBaseScale, invBaseScale, 1f);
		}

		/// <summary>
		/// 再生
		/// </summary>
		/// <param name="key">再生するステートの名前</param>
		/// <param name="layer">再生するレイヤー番号</param>
		/// <param name="normalizedTime">再生ステートの開始時間</param>
		public IEnumerator Play(string key, int layer, float normalizedTime)
		{
			inGameManager_.ChangeGameState(GameState.GameClearAnimStart);

			// The Animator is enabled only after this delay, so the state change comes before the
			// animation is visible.
			yield return new WaitForSeconds(waitSec_);

			Animator_.enabled = true;
			Animator_.Play(key, layer, normalizedTime);

			MainSoundManager.Instance_.PlaySE(SeNameClear_);
		}

		/// <summary>
		/// Animator を機能させなくする。
		/// </summary>
		public void AnimatorDeactivate()
		{
			Animator_.enabled = false;
		}

        /// <summary>
        /// クリアログ等を見終わって移行できる状態にする
        /// </summary>
        public void StartClearMotion()
        {
            // Both states are set in this order before the clear motion begins.
            inGameManager_.ChangeGameState(GameState.GameClearAnimEnd);
            inGameManager_.ChangeGameState(GameState.ClearMotionStart);

            // コールバックのラッピングは無効時にも実行する。
            Action destinationCallback = () =>
            {
                inGameManager_.ChangeGameState(GameState.ClearMotionEnd);
                StartCoroutine(ClearCoroutine());
            };

            // With stage performance the callback goes to the stage manager; otherwise it runs at
            // once. Either way ClearMotionEnd is set and ClearCoroutine starts once the callback
            // runs.
            if (inGameManager_.IsStagePerformance_)
            {
                // Excellent means no judgments below Great were counted, that is, a count of zero
                // or less.
                bool isExcellent = (inGameRecord_.GreatUnderCount_ <= 0);
                inGameManager_.StageManager_.PlayGameClearMotion(isExcellent, destinationCallback);
            }
            else
            {
                destinationCallback();
            }
        }

        /// <summary>
        /// ゲームクリア処理のコルーチン
        /// </summary>
        /// <returns></returns>
        private IEnumerator ClearCoroutine()
        {
            // Stops a second end-of-game pass if the state has already reached Finish.
            if (inGameManager_.GameStateCurrent_ == GameState.Finish)
			{
                Debug.Log.Error("既にゲームが終了している。");
				yield break;
			}

			// The game-end coroutine must finish before the stage-close response is read below.
			yield return StartCoroutine(inGameManager_.OnGameEnd(StageResult.GameClear));

			var inGameType = Data.DataManager.InGamePrepareData.InGameType_;
			// A high score counts only when UpdateHighScore equals exactly 1.
			var isHighScore = Data.DataManager.ResponseStageClose.UpdateHighScore == 1;
			var display = InGameUtility.GetTargetDisplay(inGameType, StageResult.GameClear, isHighScore);
			GameManager.Instance_.FadeTransitionDisplay(display, Color.black);
		}

		/// <summary>
		/// se_051_clearの再生
		/// </summary>
		public void PlaySeClear()
		{
			MainSoundManager.Instance_.PlaySE(SeNameClear_);
		}

		/// <summary>
		/// se_052_clearwaveの再生
		/// </summary>
		public void PlaySeClearwave()
		{
			MainSoundManager.Instance_.PlaySE(SeNameClearStrWave_);
		}

		/// <summary>
		/// se_053_fullcomboclearの再生
		/// </summary>
		public void PlaySeFullClear()
		{
			MainSoundManager.Instance_.InGamePlaySE(SeNameFullComboClear_);
		}

		/// <summary>
		/// se_054_fullcomboclearwaveの再生
		/// </summary>
		public void PlaySeFullClearwave()
		{
			MainSoundManager.Instance_.InGamePlaySE(SeNameFullComboClearWave_);
		}

		#endregion

		#region private

		/// <summary>
		/// アニメーション
		/// </summary>
		private Animator animator_;

		/// <summary>
		/// インゲームに共通の処理をまとめたマネージャー
		/// </summary>
		private InGameManagerBase inGameManager_;
		/// <summary>
		/// インゲーム記録保持クラス
		/// </summary>
		private InGameRecord inGameRecord_;

		/// <summary>
		/// クリア時に鳴るSE
		/// </summary>
		private const string SeNameClear_ = "se_051_clear";
		/// <summary>
		/// クリア時に鳴るSE
		/// </summary>
		private const string SeNameClearStrWave_ = "se_052_clearwave";
		/// <summary>
		/// FullCombo時に鳴るSE
		/// </summary>
		private const string SeNameFullComboClear_ = "se_053_fullcomboclear";
		/// <summary>
		/// FullCombo時に鳴るSE
		/// </summary>
		private const string SeNameFullComboClearWave_ = "se_054_fullcomboclearwave";

		/// <summary>
		/// 前後エフェクト用のアニメーションに対応する画像
		/// </summary>
		[Header("このアニメーションに対応するWhiteOutオブジェクトの参照")]
		[SerializeField]
		private UISprite whiteOutSprite_;

		/// <summary>
		/// アニメーション再生まで待機する秒数
		/// </summary>
		[Header("アニメーション再生まで待機する秒数")]
		[SerializeField]
		private float waitSec_ = 0.25f;

        #endregion
    }
}
