/*
 * Scene entry component that picks the play mode from DataManager prepare data. Before the game
 * starts, it swaps components on this object and on named scene objects. Awake first applies the
 * low-effect swap, then the mode swap, then finds the resulting InGameManagerBase and calls
 * ExecAwake. Start, Update and OnDestroy forward to that manager's ExecStart coroutine, ExecUpdate
 * and Destructor, and each does nothing if no manager was found. Swaps use DestroyImmediate, so
 * the replacement is the only matching component when GetComponent runs in the same frame.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Data;
using Log = Valdezo.Debug.Log;
using PlayType = Valdezo.Utility.PlayType;
using InGameType = Valdezo.Utility.InGameType;
using Marathon = Valdezo.Scene.InGame.Event.Marathon;
using Ghost = Valdezo.Scene.InGame.Event.Ghost;

namespace Valdezo.Scene.InGame
{
	public class InGameDirector : MonoBehaviour
	{
		// ゲームごとのクラスを読んでいる
		private enum InGameMode
		{
			Normal,		// 通常
			Tutorial,	// チュートリアル
			TestPlay,	// テストプレー
			Marathon,	// マラソン (注　ソウルは含まれない)
			Ghost,		// ゴースト
			Soul,		// ソウル
			Debug,		// デバッグ
		}

		// インゲーム管理クラス
		private InGameManagerBase inGameManager_;

		#region MonoBehaviour functions
		private void Awake ()
		{
			// エフェクトモードを反映する
			int effectSize = DataManager.UserPreference.OptionEffectSize;
			// Only effect size 0 changes anything; any other value keeps the scene's default
			// components.
			switch (effectSize) {
			case 0:
				ExchangeEffectLevel1Component ();
				break;
			}

			// インゲームモードを反映する
			InGameMode inGameMode = GetInGameMode ();
			// Normal mode has no case, so the scene's own components are kept.
			switch (inGameMode) {
			case InGameMode.Ghost:
				ExchangeGhostComponent ();
				break;
			case InGameMode.Marathon:
				ExchangeMarathonComponent ();
				break;
			case InGameMode.TestPlay:
				ExchangeTestPlayComponent ();
				break;
			case InGameMode.Debug:
				ExchangeDebugPlayComponent ();
				break;
			case InGameMode.Tutorial:
				ExchangeTutorialComponent ();
				break;
			case InGameMode.Soul:
				ExchangeSoulComponent ();
				break;
			}
				
			// 初期直後実行処理
			inGameManager_ = GetComponent<InGameManagerBase> ();
			// The manager is looked up after the swaps, so it is the mode-specific one; if none
			// exists, an error is logged and every later forward is skipped.
			if (null == inGameManager_) {
				Log.Error ("Error");
				return;
			}
			inGameManager_.ExecAwake ();
		}

		/// <summary>
		/// Start this instance.
		/// </summary>
		private IEnumerator Start ()
		{
			// This uses Unity's overloaded null check, so a destroyed manager also counts as
			// missing.
			if (!inGameManager_) {
				yield break;
			}
			// Start is itself a coroutine and waits for ExecStart's whole sequence before it ends.
			yield return StartCoroutine (inGameManager_.ExecStart ());
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update ()
		{
			if (!inGameManager_) {
				return;
			}
			inGameManager_.ExecUpdate ();
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		private void OnDestroy ()
		{
			if (!inGameManager_) {
				return;
			}
			inGameManager_.Destructor ();
		}
		#endregion

		/// <summary>
		/// インゲームのモードが取得する.
		/// </summary>
		/// <returns>The in game mode.</returns>
		private InGameMode GetInGameMode()
		{
			// インゲームモードが入ってなかったとき
			InGamePrepareData prepareData = DataManager.InGamePrepareData;
			// The Tutorial play type wins over any InGameType, so a tutorial whose InGameType is
			// Ghost still runs as Tutorial.
			if(prepareData.PlayType_ == PlayType.Tutorial) {
				// チュートリアルの場合
				return InGameMode.Tutorial;
			}
			switch (prepareData.InGameType_) {
			case InGameType.Ghost:
				return InGameMode.Ghost;	// スコアゴースト
			case InGameType.Marathon:
				return InGameMode.Marathon;	// マラソンイベント
			case InGameType.TestPlay:
				return InGameMode.TestPlay; // テストプレイ
			case InGameType.Debug:
				return InGameMode.Debug;	// デバッグ
			case InGameType.Soul:
				return InGameMode.Soul;		// ソウルイベント
			// Any type not listed, Play included, falls back to Normal.
			default:
				return InGameMode.Normal; // 通常
			}
		}

		/// <summary>
		/// Exchanges effect level1 component.
		/// </summary>
		private void ExchangeEffectLevel1Component ()
		{
			// Each named object must be active in the scene, since GameObject.Find skips inactive
			// ones, and a missing one makes the following GetComponent call throw. Each pair
			// removes the standard component and adds its Fade counterpart.
			GameObject comboNumberObj = GameObject.Find ("combo_number");
			DestroyImmediate (comboNumberObj.GetComponent<ComboNumber> ());
			comboNumberObj.AddComponent<FadeComboNumber> ();

			GameObject addScoreObj = GameObject.Find ("AddScore");
			DestroyImmediate (addScoreObj.GetComponent<AddScore> ());
			addScoreObj.AddComponent<FadeAddScore> ();

			GameObject comboTargetObj = GameObject.Find ("combo_rank");
			DestroyImmediate (comboTargetObj.GetComponent<ComboRankTarget> ());
			comboTargetObj.AddComponent<FadeComboRankTarget> ();

			GameObject iPowerObj = GameObject.Find ("IPower");
			DestroyImmediate (iPowerObj.GetComponent<IPower> ());
			iPowerObj.AddComponent<FadeIPower> ();

			GameObject resultObj = GameObject.Find ("Result");
			DestroyImmediate (resultObj.GetComponent<Result> ());
			resultObj.gameObject.AddComponent<FadeResult> ();

			GameObject mirrorIconObj = GameObject.Find ("MirrorBallIcon");
			DestroyImmediate (mirrorIconObj.GetComponent<MirrorBallIcon> ());
			mirrorIconObj.AddComponent<FadeMirrorBallIcon> ();

			// All five rank objects share ScoreRankObject and each gets FadeScoreRankObject.
			GameObject scoreCObj = GameObject.Find ("RankC");
			DestroyImmediate (scoreCObj.GetComponent<ScoreRankObject> ());
			scoreCObj.AddComponent<FadeScoreRankObject> ();
			GameObject scoreBObj = GameObject.Find ("RankB");
			DestroyImmediate (scoreBObj.GetComponent<ScoreRankObject> ());
			scoreBObj.AddComponent<FadeScoreRankObject> ();
			GameObject scoreAObj = GameObject.Find ("RankA");
			DestroyImmediate (scoreAObj.GetComponent<ScoreRankObject> ());
			scoreAObj.AddComponent<FadeScoreRankObject> ();
			GameObject scoreSObj = GameObject.Find ("RankS");
			DestroyImmediate (scoreSObj.GetComponent<ScoreRankObject> ());
			scoreSObj.AddComponent<FadeScoreRankObject> ();
			GameObject scoreSsObj = GameObject.Find ("RankSS");
			DestroyImmediate (scoreSsObj.GetComponent<ScoreRankObject> ());
			scoreSsObj.AddComponent<FadeScoreRankObject> ();

			GameObject bonusObj = GameObject.Find ("Txt_MirrorBonus");
			DestroyImmediate (bonusObj.GetComponent<MirrorBonusText> ());
			bonusObj.AddComponent<FadeMirrorBonusText> ();
		}

		/// <summary>
		/// マラソンイベント用の部品を交換する
		/// </summary>
		private void ExchangeMarathonComponent ()
		{
			// Marathon swaps the manager, combo, mirror ball and end dialog; MarathonEventCombo
			// looks up MarathonEventManager on the manager object, so both swaps go together.
			ExchangeInGameManagerComponent<Marathon.MarathonEventManager> ();
			ExchangeComboComponent<Marathon.MarathonEventCombo> ();
			ExchangeMirrorBallComponent<Event.EventMirrorBallButton> ();
			ExchangeDialogCoroutineComponent<Marathon.MarathonDialogCoroutine>();

			// 再生しない
			DestroyImmediate (this.GetComponent<MusicPlayManager> ());

			// イベント用の再生をする
			gameObject.AddComponent<MusicEventManager> ();
		}

		/// <summary>
		/// ゴーストイベント用の部品を交換する
		/// </summary>
		private void ExchangeGhostComponent ()
		{
			// Ghost differs from Marathon by swapping the score component instead of the combo,
			// along with its own manager and dialog.
			ExchangeInGameManagerComponent<Ghost.GhostEventManager> ();
			ExchangeScoreComponent<Ghost.GhostScore> ();
			ExchangeMirrorBallComponent<Event.EventMirrorBallButton> ();
			ExchangeDialogCoroutineComponent<Ghost.GhostDialogCoroutine>();

			// 再生しない
			DestroyImmediate (this.GetComponent<MusicPlayManager> ());

			// イベント用の再生をする
			gameObject.AddComponent<MusicEventManager> ();
		}

		/// <summary>
		/// テストプレイ用の部品を交換する
		/// </summary>
		private void ExchangeTestPlayComponent ()
		{
			ExchangeInGameManagerComponent<InGameTestPlayManager> ();
			// DestroyImmediate runs before AddComponent, so only the test-play note manager
			// remains on this object.
			DestroyImmediate (this.GetComponent<NotePlayManager> ());
			gameObject.AddComponent<NoteTestPlayManager> ();

			// テストプレイ中は演出等は表示しない
			DestroyImmediate (GameObject.Find ("StageManager"));
			// Whole objects are removed here, not just components, so their children go with them.
			DestroyImmediate (GameObject.Find ("Animator"));
			DestroyImmediate (GameObject.Find ("Dialog"));
			DestroyImmediate (GameObject.Find ("DialogCoroutine"));

			// テストプレイ用の中断ボタンに再生成する
			GameObject pauseObj = GameObject.Find ("Pause");
			DestroyImmediate (pauseObj.GetComponent<PauseButton> ());
			TestCancelButton pauseButton = pauseObj.AddComponent<TestCancelButton> ();
			// The new button needs its button type and value set, because AddComponent gives a
			// fresh component with none of the removed PauseButton's settings.
			pauseButton.ResetButtonProperty (ButtonType.Pause, 0.15f);

			// ミラーボール再生成
			ExchangeMirrorBallComponent<MirrorBallTestPlayButton> ();
		}

		/// <summary>
		/// ソウル用の部品を交換する
		/// </summary>
		private void ExchangeSoulComponent ()
		{
			// Soul swaps only the manager; the combo, score, mirror ball, dialog and music player
			// stay as in normal play.
			ExchangeInGameManagerComponent<Marathon.SoulEventManager> ();
		}

		/// <summary>
		/// チュートリアル用の部品を交換する
		/// </summary>
		private void ExchangeTutorialComponent ()
		{
			// Tutorial swaps the manager and the mirror ball only.
			ExchangeInGameManagerComponent<InGameTutorialManager> ();
			ExchangeMirrorBallComponent<MirrorBallTutorialButton> ();
		}

		/// <summary>
		/// デバッグプレイ用の部品を交換する
		/// </summary>
		private void ExchangeDebugPlayComponent()
		{
			// メインクラスを変更する
			InGamePlayManager mainClass = GetComponent<InGamePlayManager> ();
			// Removes the InGamePlayManager rather than any InGameManagerBase, then adds
			// DebugInGameManager, which derives from InGamePlayManager.
			DestroyImmediate (mainClass);
			gameObject.AddComponent<DebugInGameManager> ();

			// 最後にもどるクラス
			ExchangeDialogCoroutineComponent<Valdezo.Scene.InGame.ForDebug.DebugDialogCoroutine> ();
		}

		/// <summary>
		/// インゲーム管理クラスを交換する
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		private void ExchangeInGameManagerComponent<T>() where T : InGameManagerBase
		{
			// Removes whichever InGameManagerBase is present, so T is the one Awake finds right
			// after.
			InGameManagerBase mainClass = GetComponent<InGameManagerBase> ();
			DestroyImmediate (mainClass);
			gameObject.AddComponent<T> ();
		}

		/// <summary>
		/// スコアのクラスを交換する
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		private void ExchangeScoreComponent<T>() where T : Score
		{
			// Each helper below follows the same pattern: find the named object, remove the
			// base-typed component, then add T.
			GameObject obj = GameObject.Find ("Score");
			DestroyImmediate (obj.GetComponent<Score> ());
			obj.AddComponent<T> ();
		}

		/// <summary>
		/// コンボのクラスを交換する
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		private void ExchangeComboComponent<T>() where T : Combo
		{
			GameObject obj = GameObject.Find ("Combo");
			DestroyImmediate (obj.GetComponent<Combo> ());
			obj.AddComponent<T> ();
		}

		/// <summary>
		/// ミラーボールのクラスを交換する
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		private void ExchangeMirrorBallComponent<T>() where T : MirrorBallButtonBase
		{
			GameObject obj = GameObject.Find ("MirrorBall");
			DestroyImmediate (obj.GetComponent<MirrorBallButtonBase>());
			// The fresh button has default settings, so its button type and value are set right
			// after it is added.
			T button = obj.AddComponent<T>();
			button.ResetButtonProperty (ButtonType.MirrorBall, 1.3f);
		}

		/// <summary>
		/// 終了時ダイアログのクラスを交換する
		/// </summary>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		private void ExchangeDialogCoroutineComponent<T>() where T : DialogCoroutine
		{
			// Only the component on DialogCoroutine is swapped; test play destroys that object
			// instead and makes no dialog swap.
			GameObject obj = GameObject.Find ("DialogCoroutine");
			DestroyImmediate (obj.GetComponent<DialogCoroutine> ());
			obj.AddComponent<T> ();
		}
	}
}
