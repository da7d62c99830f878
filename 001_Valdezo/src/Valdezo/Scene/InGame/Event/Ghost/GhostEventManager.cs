/*
 * Runs the ghost event in game. InitData turns the player's ghost record into a list of play data.
 * On each playing frame, OnExecUpdate replays every entry whose time has been reached, sums their
 * scores into one GhostScore_ addition and queues balloon events. On game over it plays the
 * game-over animation while sending the ghost game-over request. At game end it sends the ghost
 * result only when IsSendEventGhostResult allows, then waits for both the transfer and the
 * response.
 */
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Network;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.InGame.Event.Ghost
{
	/// <summary>
	/// ゴーストイベントのインゲーム管理クラス
	/// </summary>
	public class GhostEventManager : InGameEventManager
	{
		#region プロパティ

		/// <summary>ゴーストの情報</summary>
		public GhostData GhostData_ { get; private set; }

		/// <summary>ゴーストスコア</summary>
		public GhostScore GhostScore_ { get; private set; }

		#endregion


		/// <summary>次に再生するゴーストの演奏データのインデックス</summary>
		private int ghostIndex_;

		/// <summary>1フレーム内に加算されるゴーストのスコア</summary>
		private int addScoreOneFrame_;

		/// <summary>ゴーストの演奏データリスト</summary>
		private List<GhostPlayData> ghostPlayDataList_;


		/// <summary>
		/// ゲーム終了時のAPIを呼び出す
		/// </summary>
		/// <param name="stageResult">ステージ結果</param>
		/// <returns>コルーチン</returns>
		protected override IEnumerator CallGameEndAPI(StageResult stageResult)
		{
			if(IsSendEventGhostResult(stageResult) == false)
			{
				yield break;
			}

			// ゴースト結果を送信する
			RequestEventGhostResult request = new RequestEventGhostResult();
			request.EventId = MasterEvent_.Id;
			// Cleared first so that the wait below only ends on the response to this request.
			DataManager.ResponseEventGhostResult = null;
			Singleton<ApiManager>.Instance.EventGhostResult(request, null);

			// 通信完了まで待つ
			while(Singleton<ValdezoHttpClientManager>.Instance.IsDone == false)
			{
				yield return null;
			}

			// レスポンス取得まで待つ
			while(DataManager.ResponseEventGhostResult == null)
			{
				yield return null;
			}

			CommonUIManager.Instance_.PopUp_.Deactivate();
		}

		/// <summary>
		/// ゲームオーバー時の処理
		/// </summary>
		protected override void OnGameOver()
		{
			ExecGameOverCommonLogic();

			// ゴーストのゲームオーバー通知を行いながらゲームオーバー演出を再生する
			IEnumerator gameOverRequest = GhostInGameUtility.SendEventGhostGameOverRequest(MasterEvent_.Id);
			gameOverAnim_.PlayGameOver(gameOverRequest);
		}

		/// <summary>
		/// Awake開始時の処理
		/// </summary>
		protected override void OnAwakeStart()
		{
			// Found before base.OnAwakeStart runs, so GhostScore_ is already set during the base
			// awake steps.
			GhostScore_ = InGameUtility.FindChild<GhostScore>("Score", transform);
			base.OnAwakeStart();
		}

		/// <summary>
		/// データの初期化
		/// </summary>
		protected override void InitData()
		{
			// A direct cast: event info of another type throws here rather than reaching the null
			// check.
			EventGhostInfo eventGhostInfo = (EventGhostInfo)DataManager.PlayerData.EventInfo;
			if(eventGhostInfo == null || eventGhostInfo.GhostData == null)
			{
				Log.Error("ghostDataが取得できませんでした");
				// Returning here also skips base.InitData and leaves the play data list unset.
				return;
			}

			GhostData_ = eventGhostInfo.GhostData;
			ghostPlayDataList_ = GhostInGameUtility.ConvertToGhostPlayData(GhostData_);
			base.InitData();
		}

		/// <summary>
		/// 毎フレームの更新処理
		/// </summary>
		/// <param name="deltaTime">時間間隔</param>
		protected override void OnExecUpdate(float deltaTime)
		{
			if(IsGameStateCurrentPlay() == false)
			{
				return;
			}

			// Reset each frame so that only the entries reached in this frame are summed into a
			// single AddGhostScore call.
			addScoreOneFrame_ = 0;

			// 再生時刻に達したゴーストの演奏データを処理する
			PlayGhostDataRecursive();

			if(addScoreOneFrame_ > 0)
			{
				GhostScore_.AddGhostScore(addScoreOneFrame_);
			}
		}

		/// <summary>
		/// ゴースト結果を送信するか
		/// </summary>
		/// <param name="stageResult">ステージ結果</param>
		/// <returns>送信するならtrue</returns>
		private bool IsSendEventGhostResult(StageResult stageResult)
		{
			if(stageResult == StageResult.None)
			{
				Log.Error("error");
				return false;
			}

			if(stageResult != StageResult.GameClear)
			{
				return true;
			}

			// ゴーストのスコアに届いていない
			if(GhostData_.maxScore > InGameRecord_.score_)
			{
				return true;
			}

			EventGhostInfo eventGhostInfo = (EventGhostInfo)DataManager.PlayerData.EventInfo;
			if(eventGhostInfo.ChallengeId == 3)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// スコアゲージのイベントキューに登録するイベントか
		/// </summary>
		/// <param name="eventType">イベントタイプ</param>
		/// <returns>登録するならtrue</returns>
		private bool IsEnqueueToEventQueue(GhostPlayData.EventType eventType)
		{
			return eventType == GhostPlayData.EventType.ReachCombo
				|| eventType == GhostPlayData.EventType.RunSkill
				|| eventType == GhostPlayData.EventType.RunBlow;
		}

		/// <summary>
		/// 再生時刻に達したゴーストの演奏データを順に処理する
		/// </summary>
		private void PlayGhostDataRecursive()
		{
			if(ghostIndex_ >= ghostPlayDataList_.Count)
			{
				return;
			}

			// Entries are consumed in list order, and processing stops at the first entry whose
			// second_ is later than the current sound time.
			if(GetSoundSec() < ghostPlayDataList_[ghostIndex_].second_)
			{
				return;
			}

			GhostPlayData data = ghostPlayDataList_[ghostIndex_];
			if(data.eventType_ == GhostPlayData.EventType.None)
			{
				// A None entry is skipped but ends this frame's pass, so the entry after it waits
				// for the next frame.
				ghostIndex_++;
				return;
			}

			addScoreOneFrame_ += data.addScore_;

			if(IsEnqueueToEventQueue(data.eventType_))
			{
				GhostScore_.EnqueueEvent(data);
			}

			ghostIndex_++;
			// Recurses to consume further reached entries in the same frame. For example, at sound
			// time 10.0 with entries at 9.5 (+100), 9.8 (ReachCombo, +50) and 10.2, it adds 150,
			// queues the combo event and stops at 10.2.
			PlayGhostDataRecursive();
		}
	}
}
