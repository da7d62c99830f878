/*
 * Base for event play managers. InitData loads the event's master rows (event, stage, score list
 * and combo list) after the base data, for subclasses and components such as the marathon combo to
 * read. OnOPDirecter replaces the opening. It builds an optional event logo and hides the play UI
 * while unused assets unload. It then fades the curtain, plays three start sequences in turn while
 * showing and hiding the logo and UI, and finally enables the buttons.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Valdezo.Data;
using Valdezo.Utility;
using GameManager = Valdezo.Scene.GameManager;

namespace Valdezo.Scene.InGame.Event
{
	// イベントに関する機能を追加する抽象クラス
	public abstract class InGameEventManager : InGamePlayManager
	{
		/// <summary>
		/// ロゴのプレハブパス
		/// </summary>
		protected const string LogoPath = "Prefab/InGame/EventLogo";

		/// <summary>
		/// ロゴ制御オブジェクト
		/// </summary>
		protected EventLogo eventLogo_;

		/// <summary>
		/// マスターデータ
		/// </summary>
		public MasterEvent MasterEvent_ {get; private set;}
		/// <summary>
		/// Both lists start as new empty lists passed by ref to FindData, which adds matching rows,
		/// so an event without score or combo rows leaves them empty.
		/// </summary>
		public List<MasterEventScore> MasterEventScore_ {get; private set;}
		public List<MasterEventCombo> MasterEventCombo_ {get; private set;}
		public MasterEventStage MasterEventStage_ {get; private set;}

		/// <summary>
		/// Initializes the data.
		/// </summary>
		protected override void InitData ()
		{
			base.InitData ();

			int eventId = DataManager.InGamePrepareData.EventId_;
			// With AlterDisplay 1, the id is reduced modulo 10000 before any lookup, so 12345
			// becomes 2345; every master lookup below uses the reduced id.
			if (DataManager.PlayerData.EventInfo.AlterDisplay == 1) {
				// 変身演出で使うイベントID
				eventId %= 10000;
			}

			// マスターデータの取得
			MasterEvent_ = FindData.GetMasterEvent (eventId);
			MasterEventStage_ = FindData.GetMasterEventStage (DataManager.InGamePrepareData.MusicId_, eventId, DataManager.InGamePrepareData.Difficulty_);
			var scoreList = new List<MasterEventScore> ();
			FindData.AddMasterEventScore (eventId, ref scoreList);
			MasterEventScore_ = scoreList;
			var comboList = new List<MasterEventCombo> ();
			FindData.AddMasterEventCombo (eventId, ref comboList);
			MasterEventCombo_ = comboList;
		}

		/// <summary>
		/// Ons the OP directer.
		/// </summary>
		protected override IEnumerator OnOPDirecter()
		{
			// イベントロゴを非表示にしておく
			// 演出開始時にシーンが遷移したときに残ってしまうため
			yield return StartCoroutine (CreateEventLogo ());
			// Everything is hidden before the unload and the curtain fade, so no play UI shows
			// before the opening plays.
			ButtonManager_.UpdateGirlButtonAlpha (0f);
			ButtonManager_.ChangeSkillButtonSpriteEnabled (false);
			NoteManager_.ExecHide ();
			UIManager_.ChangeUIAlpha (0f);
			if (null != eventLogo_) {
				eventLogo_.SetAlpha(0f);
			}
			Spinner_.Deactive ();
			// This is a full GC followed by an unused-asset unload, and the loop waits for the
			// async operation to finish before the curtain is touched.
			GC.Collect ();
			AsyncOperation sync = Resources.UnloadUnusedAssets ();
			while (!sync.isDone) {
				yield return null;
			}

			// カーテンオープン
			yield return DOTween.To (() => curtain_.alpha, x => curtain_.alpha = x, 0f, 1f).WaitForCompletion ();
			curtain_.cachedGameObject.SetActive (false);
			if (null != eventLogo_) {
				eventLogo_.SetAlpha (1f);
			}

			// スタート演出
			ChangeGameState (GameState.OPFirstAnimStart);
			if (IsStagePerformance_) {
				// ステージ演出を開始する
				StageManager_.PlayStagePreviewMotion (null);
			}
			bool IsEndSequence1 = false;
			// Each sequence reports completion through its callback, and the flag loop suspends
			// one frame at a time, so sequences 1, 2 and 3 run strictly in order.
			gameStartMainAnim_.PlaySequence1 (() => {
				IsEndSequence1 = true;
			});
			while (!IsEndSequence1) {
				yield return null;
			}

			bool IsEndSequence2 = false;
			gameStartMainAnim_.PlaySequence2(() => {
				IsEndSequence2 = true;
			});
			while (!IsEndSequence2) {
				yield return null;
			}
			// ステージ演出を終了する
			if (IsStagePerformance_) {
				StageManager_.StopPreview ();
			}

			// Notes and UI come back between sequences 2 and 3, and the logo is hidden and its
			// reference dropped, so sequence 3 plays over the visible play field.
			NoteManager_.ExecShow ();
			UIManager_.ChangeUIAlpha (1);
			ButtonManager_.ChangeSkillButtonSpriteEnabled (true);

			if (null != eventLogo_) {
				eventLogo_.SetAlpha (0f);
				eventLogo_ = null;
			}

			bool IsEndSequece3 = false;
			gameStartMainAnim_.PlaySequence3 (() => {
				IsEndSequece3 = true;
			});
			while (!IsEndSequece3) {
				yield return null;
			}
			// The start animation object is destroyed only after sequence 3 finishes;
			// CreateEventLogo reads its transform, so the logo must be created before this point.
			Destroy (gameStartMainAnim_.gameObject);

			// ゲーム開始
			ButtonManager_.ChangeGirlAndMirrorBallButtonView (true);
			ButtonManager_.GetMirrorBallButton ().ChangePos (false);
		}

		/// <summary>
		/// イベントロゴを生成する
		/// </summary>
		/// <returns>The event logo.</returns>
		private IEnumerator CreateEventLogo()
		{
			// マスターデータの取得
			if (null == MasterEvent_) {
				// Without the master row no logo is made and eventLogo_ stays null, which is why
				// OnOPDirecter checks it before each use.
				Valdezo.Debug.Log.Error ("MasterEventにデータが登録されていません。");
				yield break;
			}

			// イベント情報
			ResponseEventGetopenevent eventGetOpenEvent = DataManager.ResponseEventGetopenevent;
			// Missing open-event data or a null event also skips the logo, without logging.
			if (!EventScene.EventUtility.IsExitsOpenEventData (eventGetOpenEvent)) {
				// イベントデータがなかった時とは異なる
				yield break;
			}
			ValdezoEvent currentEvent = eventGetOpenEvent.ValdezoEvent;
			if (null == currentEvent) {
				yield break;
			}

			// 生成する
			GameObject go = Instantiate (Resources.Load (LogoPath), 
				Vector3.zero, 
				Quaternion.identity) as GameObject;
			eventLogo_ = go.GetComponent<EventLogo> ();

			// 初期化処理
			Transform parent = gameStartMainAnim_.transform;

			// 演出にかぶらない程度の位置にする
			Vector2 screenSize = GetNGUIScreenSize ();
			// x sits 10 units in from the left edge, so a width of 1920 gives -950, while y is
			// fixed at 250; the scale is width over 1920, so a width of 1280 gives about 0.667.
			Vector2 position = new Vector2 (screenSize.x * -0.5f + 10f, 250);

			// イベントロゴの大きさを絵の大きさに合わせるため倍率の計算をする
			float scale = GetNGUIScreenSize().x / 1920f;
			// The logo receives the master event id as text and the event's start and end dates
			// formatted as a duration string.
			string eventId = MasterEvent_.Id.ToString ();

			// 開催期間表示用の文字列を作る
			string message = TimeUtility.CreateEventDurationStr (
				currentEvent.StartDate, 
				currentEvent.EndDate);

			// Waits for the logo's own initialization, so OnOPDirecter continues only once the
			// logo is ready.
			yield return StartCoroutine (eventLogo_.Initialize (parent, position, scale, eventId, message));
		}
	}
}
