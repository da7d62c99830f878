/*
 * Handles the in-game pause button. A touch maps the current playing state to its paused
 * counterpart and pauses whatever that state needs: music, cut-ins, mirror-ball particles, the
 * fill-screen animator or the stage performance. It then opens the pause dialog and plays a
 * confirmation sound. In tutorial play the button is hidden at initialisation and ignores touches.
 * Once a fade tween has started, touches are ignored as well. The widget is fetched on first use
 * and supplies the cached GameObject and Transform.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using DG.Tweening;
using UnityEngine;
using Color = UnityEngine.Color;

namespace Valdezo.Scene.InGame {
	/// <summary>
	/// ポーズボタンのクラス
	/// </summary>
	[RequireComponent(typeof(UIWidget))]
	public class PauseButton : ButtonBase {

		#region プロパティー

		/// <summary>ポーズボタンのウィジェット</summary>
		public UIWidget CachedWidget_ {
			get {
				// Unity's overloaded bool test also refetches the widget if the cached one has
				// been destroyed.
				if(!widget_) {
					widget_ = GetComponent<UIWidget>();
				}
				return widget_;
			}
		}

		/// <summary>キャッシュしたGameObject</summary>
		public sealed override GameObject CachedGameObject_ { get { return CachedWidget_.cachedGameObject; } }

		/// <summary>キャッシュしたTransform</summary>
		public sealed override Transform CachedTransform_ { get { return CachedWidget_.cachedTransform; } }

		#endregion

		#region 定数(public)

		/// <summary>ラジアン 16:9</summary>
		public const float Radius16_9 = 0.15f;

		#endregion

		#region IManagerInitializableメソッド

		/// <summary>
		/// 初期化時の処理を実行する
		/// </summary>
		/// <param name="inGameManager">InGameManagerのインスタンス</param>
		protected override void OnInitialize(InGameManagerBase inGameManager) {
			// Outside tutorial play nothing is set up here.
			if(!IsTutorial()) {
				return;
			}

			// Both steps are needed: disabling the widget stops it being drawn, and isDisable
			// blocks touches.
			isDisable = true;
			CachedWidget_.enabled = false;
			return;
		}

		#endregion

		#region IButtonメソッド

		/// <summary>
		/// ボタンを押したときの処理を実行する
		/// </summary>
		/// <param name="touchPos">タッチ・クリック位置</param>
		public override void ExecTouchBegan(Vector2 touchPos) {
			if(isDisable) {
				return;
			}
			if(IsTutorial()) {
				return;
			}

			// For a state not listed here the game state is left unchanged, but the dialog and
			// sound below still run.
			switch(InGameManager_.GameStateCurrent_) {
				case GameState.PlayingNone:
					ExecTouchBeganPlayingNone();
					break;
				case GameState.PlayingSound:
					ExecTouchBeganPlayingSound();
					break;
				case GameState.PlayingMotion:
					ExecTouchBeganPlayingMotion();
					break;
				case GameState.PlayingSoundMotion:
					ExecTouchBeganPlayingSoundMotion();
					break;
			}

			InGameManager_.Dialog_.OpenDialog(DialogMode.Pause);
			MainSoundManager.Instance_.InGamePlaySE("se_001_ok");

			return;
		}

		/// <summary>
		/// ボタンを動かしているとき(押している間)の処理を実行する
		/// </summary>
		/// <param name="touchPos">タッチ・クリック位置</param>
		public override void ExecTouchMoved(Vector2 touchPos) { }

		/// <summary>
		/// ボタンを離したときの処理を実行する
		/// </summary>
		/// <param name="touchPos">タッチ・クリック位置</param>
		public override void ExecTouchEnded(Vector2 touchPos) { }

		#endregion

		#region メソッド(public)

		/// <summary>
		/// フェードするトゥイーナーを再生する
		/// </summary>
		/// <param name="alpha">透過度</param>
		public override Tweener PlayFadeTweener(float alpha) {
			// Touches are blocked as soon as the fade starts, whatever alpha it targets, and
			// nothing in this class clears the flag again. The tween runs for 0.5 seconds.
			isDisable = true;
			return DOTween.To(() => CachedWidget_.alpha,
							  x => CachedWidget_.alpha = x,
							  alpha,
							  0.5f);
		}

		#endregion

		#region メソッド(private)

		/// <summary>
		/// 押されたときにPlayingNone状態だったときの処理を実行する
		/// </summary>
		private void ExecTouchBeganPlayingNone() {
			InGameManager_.ChangeGameState(GameState.PauseNone);
		}

		/// <summary>
		/// 押されたときにPlayingMotion状態だったときの処理を実行する
		/// </summary>
		private void ExecTouchBeganPlayingMotion() {
			InGameManager_.ChangeGameState(GameState.PauseMotion);
			PauseMotion();
		}

		/// <summary>
		/// 押されたときにPlayingSound状態だったときの処理を実行する
		/// </summary>
		private void ExecTouchBeganPlayingSound() {
			InGameManager_.ChangeGameState(GameState.PauseSound);
			PauseSound();
		}

		/// <summary>
		/// 押されたときにPlayingSoundMotion状態だったときの処理を実行する
		/// </summary>
		private void ExecTouchBeganPlayingSoundMotion() {
			InGameManager_.ChangeGameState(GameState.PauseSoundMotion);
			PauseSound();
			PauseMotion();
		}

		/// <summary>
		/// 音を止める
		/// </summary>
		private void PauseSound() {
			// Pausing sound also pauses the cut-in direction and the mirror-ball button's
			// particles.
			MusicManager_.PauseMusic(true);
			DirectionManager_.ExecCutInPause();
			ButtonManager_.GetMirrorBallButton().ExecParticlePause(true);
		}

		/// <summary>
		/// カットインする画像・アニメーションを止める
		/// </summary>
		private void PauseMotion() {
			// An animator speed of 0 freezes it in place. The stage manager is stopped only when a
			// stage performance is active.
			InGameManager_.FillScreenAnimator_.speed = 0.0f;
			if(InGameManager_.IsStagePerformance_) {
				InGameManager_.StageManager_.Stop();
			}
		}

		/// <summary>
		/// チュートリアル中かどうかを返す
		/// </summary>
		private bool IsTutorial() {
			return DataManager.InGamePrepareData.PlayType_ == PlayType.Tutorial;
		}

		#endregion

		/// <summary>
		/// Set by tutorial initialisation or by a fade and never cleared in this class. While it is
		/// true, touches are ignored.
		/// </summary>
		private bool isDisable;
		/// <summary>ポーズボタンのウィジェット</summary>
		private UIWidget widget_;
	}
}
