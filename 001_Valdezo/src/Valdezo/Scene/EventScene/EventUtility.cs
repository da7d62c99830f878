/*
 * Shared helpers for the event screens. They check whether the server's open-event data exists and
 * whether the game time lies inside the event window. They decide when a soul event starting or
 * ending forces a refresh popup, pick the next reward tier, build prize preview lists for cards
 * and costumes, and time the result screen. The soul-event flow stores the current state in
 * DataManager.PlayerData.EventInfo.IsNowSoulEvent and compares it with the value stored before, so
 * the old value is read before the check overwrites it. ForeGroundTimer and BackGroundTimer keep
 * their state in static fields, so every caller shares a single state for each.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.CommonUI.PopUpDefinition;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;
using UniLinq;
using TutorialStateType = TutorialData.tutorialStatusType;
using UnityEngine;

namespace Valdezo.Scene.EventScene
{
	/****
	 이벤트 관련 공통 함수
	*/
	public class EventUtility
	{
		/// <summary>
		/// Values are compared with ValdezoEvent.Type from the server, so each number must keep its
		/// server meaning; None (0) is treated as no event.
		/// </summary>
		public enum EventType
		{
			/// <summary>
			/// A Type of 0 makes IsExitsOpenEventData report that there is no event data.
			/// </summary>
			None = 0,	//エラー値
			Marathon = 1,	//周回型マラソンイベント
			Ghost = 2,	//ゴーストTA
			Soul = 3,	//ソウルイベント
			// ↑ サーバ側と合わせる
		}

		/// <summary>
		/// ダブルプレイ倍率
		/// </summary>
		public enum DoublePlayMultiple
		{
			Normal	= 0,	//通常プレイの場合
			Double	= 1,	//ダブルプレイの場合
		}
		
		public enum GhostEventResult
		{
			Zero		= 0,	//エラー値
			Lose		= 1,	//ゴーストに負けたので終了したリザルト
			Complete	= 2,	//全ステージクリアのリザルト
			Dropout		= 3,	//ゴーストをバトり断念
		}

		/// <summary>
		/// ゴーストTAのステージ番号
		/// 起動時にどうなっていたか
		/// </summary>
		public enum GhostStageNumber
		{
			/// <summary>
			/// IsNextStagePlay compares ChallengeId with FinalStage, so a ghost run can go on only
			/// from stages 1 and 2.
			/// </summary>
			FirstStage	= 1,	//1ステージ目に移動
			SecondStage	= 2,	//2ステージ目に移動
			FinalStage	= 3		//3ステージ目に移動
		}

		/// <summary>
		/// Used by the StartTimer overload without a wait time and by RestartTimer with a
		/// GameObject, so those overloads always wait 20 seconds.
		/// </summary>
		public static readonly float ResultForegroundWaitingLimitSecond = 20;	//リザルト画面で待機出来る任意の最大秒数
		/// <summary>
		/// BackGroundTimer's static constructor uses this as its default limit until SetUp replaces
		/// it.
		/// </summary>
		public static readonly float ResultBackgroundWaitingLimitSecond = 360; //リザルト画面からバックグラウンドへ移ってから復帰の待機出来る任意の最大秒数
		
		/// <summary>
		/// OpenEventデータがnullなどで確認できるか（これがFalseだった場合、イベントはやってない or サーバエラーが考えられる）
		/// </summary>
		/// <param name="eventOpen">OpenEventデータ</param>
		/// <returns></returns>
		public static bool IsExitsOpenEventData(ResponseEventGetopenevent eventOpen)
		{
			// Each check guards the next. A null response or a null event stops evaluation before
			// Id and Type are read, and an Id or Type of 0 counts as no event.
			if (eventOpen == null || eventOpen.ValdezoEvent == null || eventOpen.ValdezoEvent.Id == 0 || eventOpen.ValdezoEvent.Type == 0)
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// OpenEventデータのイベント開始、終了日と現在日時を比較して、今イベント中かを確認
		/// </summary>
		/// <param name="eventOpen">OpenEventデータ</param>
		/// <returns>True = 今イベント中 & イベント、告知データ有</returns>
		public static bool IsNowEvent(ResponseEventGetopenevent eventOpen, EventType? eventType = null)
		{
			// Without usable open-event data the result is false before any type or date is looked
			// at.
			if (!IsExitsOpenEventData(eventOpen))
			{
				return false;
			}
			
			// イベントタイプの指定があればパターンマッチ
			if (eventType != null 
			    && eventOpen.ValdezoEvent.Type != (int)eventType.Value)
			{
				// When eventType is given, an event of another type is reported as not running
				// even if its dates match.
				return false;
			}

			// The game time from DataManager, not the device clock, is compared with the server's
			// start and end strings.
			var nowTime = DataManager.Instance.GetGameTime ();
			var startDatetimeText = eventOpen.ValdezoEvent.StartDate;
			var endDatetimeText = eventOpen.ValdezoEvent.EndDate;

			var startDatetime = TimeUtility.GetDateTimeFromString(startDatetimeText);
			var endDatetime = TimeUtility.GetDateTimeFromString(endDatetimeText);
			// The window includes the start and excludes the end, so an event whose EndDate equals
			// the game time is already over.
			if (startDatetime <= nowTime && nowTime < endDatetime)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// 初めてイベント告知画面を開く場合、True
		/// </summary>
		/// <returns></returns>
		public static bool IsFirstOpenEventPopup()
		{
			// True only when neither stored visit ID equals the current EventId; visiting either
			// the music select or the event top for this event makes it false.
			var userPref = DataManager.UserPreference;
			var nowEventId = DataManager.PlayerData.EventInfo.EventId;
			
			// まだ開いてない場合 か マラソンイベントのトップ画面へ行ったこと無い場合、初めてとみなす
			if (userPref.VisitMusicSelectEventId != nowEventId 
			    && userPref.VisitEventTopEventId != nowEventId)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// ぽこフェスイベント期間中で、ミュージックセレクトに初めて入った場合知らせるポップアップの表記制御に利用する
		/// </summary>
		/// <returns></returns>
		public static bool IsFirstSelectTaskMusicTab()
		{
			var userPref = DataManager.UserPreference;
			var nowEventId = DataManager.PlayerData.EventInfo.EventId;
			var playerLevel = DataManager.PlayerData.PlayerInfo.Level;
			var requireLevel = DataManager.ResponseEventGetopenevent.ValdezoEvent.LimitLevel;
			
			// The level check is strict: with LimitLevel 10, a level-10 player gets false and a
			// level-11 player gets true. Both stored visit IDs must also differ from the current
			// event.
			if (playerLevel > requireLevel
			    && userPref.VisitHomeToMusicSelectEventId != nowEventId 
			    && userPref.PlayToTaskMusicEventId != nowEventId)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// event_soul_need_masterのイベントIDからuniv_soul.sddの譜面ソールファイル名を取得
		/// </summary>
		/// <param name="eventId">今開催中のイベントID</param>
		/// <returns>譜面ソールファイル名</returns>
		public static string GetNoteSoulFileName(int eventId)
		{
			// Takes the first master row with this event ID; when no row matches, callers get the
			// empty string rather than null.
			var master = DataManager.MasterData.MasterEventSoulNeed.Find(x => x.Event_id == eventId);
			if (master == null)
			{
				return string.Empty;
			}

			return master.Note_soul_file_name;
		}
		
		//リザルト画面からの終了時ステージクローズ通信成功したときに呼び出す
		//success..ソウルイベント表示を更新する場合
		//notupdata..ソウルイベント表示を更新しない場合
		//どちらも、リザルト画面から遷移する先のSystemManagerの遷移処理
		/// <summary>
		/// EventSoulFlagによって処理を分岐して、List画面へ遷移
		/// </summary>
		/// <param name="stageClose">ステージクローズ通信</param>
		public static void UpdateSoulEventDataOnClose(ResponseStageClose stageClose, Action notUpdate, Action successUpdate)
		{
			// The server flag picks the path. None and Now go on without reloading, Open and Close
			// refetch the open event, and any other value is logged and then handled like None.
			switch ((EventSoulFlagType)stageClose.EventSoulFlag)
			{
				case EventSoulFlagType.None:
				case EventSoulFlagType.Now:
					notUpdate();
					break;
				case EventSoulFlagType.Open:
				case EventSoulFlagType.Close:
					// successUpdate runs only after the refetch completes and the player presses
					// the popup button; notUpdate is not called on this path.
					ApiManager.Instance.EventGetopenevent(() =>
					{
						OpenForceMusicSelectPopup(() =>
						{
							successUpdate.Invoke();
						});
					});
					break;
				default:
					Log.WithStack("Error: EventSoulFlag is out range. notUpdate() call. (flag : " + stageClose.EventSoulFlag + ")", true);
					notUpdate.Invoke();
					break;
			}
		}

		/// <summary>
		/// 起動時にオープンイベントを確認し、始まり or 終わり or 何もなく遷移できる
		/// </summary>
		/// <param name="notUpdateData">始まりでも終わりでもない場合の遷移</param>
		/// <param name="successUpdateData">始まりか終わり or 失敗関数を通過してから遷移</param>
		public static void UpdateSoulEventDataOnEntry(Action notUpdateData, Action successUpdateData)
		{
			// Before the tutorial reaches PlayEvent_3, the soul-event check is skipped and the
			// normal transition runs.
			if (DataManager.UserPreference.TutorialState < TutorialStateType.PlayEvent_3)
			{
				notUpdateData.Invoke();
				return;
			}

			// Read before CheckSoulEventDataOnEntry overwrites IsNowSoulEvent, so the old and new
			// states can be compared.
			var isOldSoulEventTime = DataManager.PlayerData.EventInfo.IsNowSoulEvent;
			// Cached open-event data is reused; the data is fetched from the server first only
			// when it is missing or empty.
			if (IsExitsOpenEventData(DataManager.ResponseEventGetopenevent))
			{
				CheckSoulEventDataOnEntry(isOldSoulEventTime, notUpdateData, successUpdateData);
			}
			else
			{
				ApiManager.Instance.EventGetopenevent(() =>
				{
					CheckSoulEventDataOnEntry(isOldSoulEventTime, notUpdateData, successUpdateData);
				});
			}
		}

		private static void CheckSoulEventDataOnEntry(bool isOldSoulEventTime, Action notUpdateData, Action successUpdateData)
		{
			var eventOpen = DataManager.ResponseEventGetopenevent;
			// Recomputes the soul state from the open-event data and stores it, so the next entry
			// compares against this value.
			var isNowSoulEvent = IsNowEvent(eventOpen, EventType.Soul);
			DataManager.PlayerData.EventInfo.IsNowSoulEvent = isNowSoulEvent;
					
			// 始まり or 終わり
			if (isOldSoulEventTime != isNowSoulEvent)
			{
				// A change in either direction, false to true or true to false, shows the popup,
				// and success runs after its button is pressed.
				OpenForceMusicSelectPopup(() =>
				{
					successUpdateData.Invoke();
				});
			}
			else
			{
				notUpdateData.Invoke();
			}
		}

		public static void OpenForceMusicSelectPopup(EventDelegate.Callback buttonCallBack)
		{
			// Shows a popup with one button. The button's EventDelegate wraps the given callback,
			// so the callback runs on press, not when the popup opens. The title gets two leading
			// spaces.
			CommonUIManager.Instance_.PopUp_.Activate(
				Valdezo.Scene.CommonUI.PopUpDefinition.PopUp.Size.Normal,
				"  " + Localization.Get("Soul_Event_UpdateDataPopup_Title"),
				Localization.Get("Soul_Event_UpdateDataPopup_Detail"),
				new List<ButtonData> { 
					new ButtonData(
						Valdezo.Scene.CommonUI.PopUpDefinition.ButtonData.Type.Pink,
						Localization.Get("Soul_Event_UpdateDataPopup_Ok"),
						new EventDelegate(buttonCallBack))
				},
				true,
				false
			);
		}
		
		/// <summary>
		/// EventType毎の貯めるポイント名を返す
		/// </summary>
		/// <param name="eventType"></param>
		/// <returns></returns>
		public static string GetEventPtName(EventType eventType)
		{
			var ptNameId = string.Empty;
			switch (eventType)
			{
				case EventType.Marathon:
					ptNameId = "Event_PtName_Marathon";
					break;
				case EventType.Ghost:
					ptNameId = "Event_PtName_Ghost";			
					break;
				case EventType.Soul :
					ptNameId = "Event_PtName_Soul";
					break;
				// Any type other than Marathon, Ghost or Soul, None included, is logged and leaves
				// ptNameId empty for the lookup below.
				default:
					Log.WithStack("eventType is out range. setup case!("+eventType+")", true);
					break;
			}

			return Localization.Get(ptNameId);

		}
		
		/// <summary>
		/// Top背景ファイル名を取得してID変換
		/// </summary>
		public int GetTopBackGroundIdFromEventId(int eventId)
		{
			// Stays 0 when the event master is missing. int.TryParse also yields 0 for a
			// non-numeric Top_file_name: "12" gives 12, while "bg12" gives 0 plus a log.
			var backgroundId = 0;
			
			var masterEvent = FindData.GetMasterEvent(eventId);
			if (masterEvent != null 
			    && !int.TryParse(masterEvent.Top_file_name, out backgroundId))
			{
				Log.WithStack("parse failed.", false);
			}
			return backgroundId;
		}

		/// <summary>
		/// 次獲得できる報酬が入ってるAltoEventRewardを取得
		/// </summary>
		public ValdezoEventReward GetNextValdezoEventReward()
		{
			// A null reward list returns null without a log.
			if (DataManager.PlayerData.EventInfo.ValdezoEventReward == null)
			{
				return null;
			}
			// Sorting by EventPoint ascending lets the loop stop at the first tier above the
			// total.
			var sortData = 
					from list in DataManager.PlayerData.EventInfo.ValdezoEventReward
					orderby list.EventPoint ascending
					select list;
			var valdezoEventRewardList = new List<ValdezoEventReward>(sortData.ToArray());
			var eventTotalPt = DataManager.PlayerData.EventInfo.TotalEventPoint;
			foreach (ValdezoEventReward list in valdezoEventRewardList)
			{
				// The comparison is strict. With tiers 100, 300 and 500 and a total of 300, the
				// 500 tier is returned; once the total reaches the top tier, null is returned
				// after a log.
				if (list != null && list.EventPoint > eventTotalPt)
				{
					return list;
				}
			}
			Log.WithStack("You have already corrected all reward of this event.", false);
			return null;
		}
		
		/// <summary>
		/// 次獲得できる報酬が入ってるAltoEventRewardAllを取得
		/// </summary>
		public ValdezoEventRewardAll GetNextValdezoEventRewardAll()
		{
			// Same null handling and ascending sort as GetNextValdezoEventReward, applied to the
			// ValdezoEventRewardAll list.
			if (DataManager.PlayerData.EventInfo.ValdezoEventRewardAll == null)
			{
				return null;
			}
			var sortData = 
					from list in DataManager.PlayerData.EventInfo.ValdezoEventRewardAll
					orderby list.EventPoint ascending
					select list;
			var valdezoEventReward = new List<ValdezoEventRewardAll>(sortData.ToArray());
			var eventTotalPt = DataManager.PlayerData.EventInfo.TotalEventPoint;
			foreach (ValdezoEventRewardAll list in valdezoEventReward)
			{
				// Same rule as GetNextValdezoEventReward: the first reward with points strictly above
				// the total.
				if (list != null && list.EventPoint > eventTotalPt)
				{
					return list;
				}
			}
			Log.WithStack("You have already corrected all reward of this event.", false);
			return null;
		}
		
		/// <summary>
		/// 報酬ポップアップ用にカードリストを生成
		/// 3獲得からの報酬で進化後のスプライトを表示するためリスト化してる
		/// </summary>
		public List<PlayerCardInfo> CreatePrizePanelCardDataById(int cardId)
		{
			var prizeCardInfoList = new List<PlayerCardInfo>();
			
			// The first entry is always the card itself. A second entry is added only for an
			// evolvable card whose third-stage card is found.
			var norCardInfo = FindData.CreatePlayerCardInfoByCardId(cardId, true, false, true);
			prizeCardInfoList.Add(norCardInfo);
					
			// An Evolve_permit of 0 returns the single-entry list.
			if (norCardInfo.MasterCard.Evolve_permit == 0)
			{
				return prizeCardInfoList;
			}
			
			//ここから進化スプライトロード
			var groupId = norCardInfo.MasterCard.Group_id;
			var lastEvolveCardId = 0;
			// Scans MasterCard in stored order and takes the first other card of the same group
			// with Evolve_level 3.
			foreach (MasterCard master in DataManager.MasterData.MasterCard)
			{
				// カード三段階目の進化ID取得
				if (master.Card_id != cardId && master.Group_id == groupId
				    && master.Evolve_level == 3)
				{
					lastEvolveCardId = master.Card_id;
					break;
				}
			}

			// マスターから探したけど無い場合、エラー
			if (lastEvolveCardId == 0)
			{
				// When no match is found, a log is written and the list keeps only the base card.
				Log.WithStack(" Not Found: LastEvolve Card.", true);
				return prizeCardInfoList;
			}
				
			var lastEvolveCardInfo = FindData.CreatePlayerCardInfoByCardId(lastEvolveCardId, true, true, true);
			prizeCardInfoList.Add(lastEvolveCardInfo);
			return prizeCardInfoList;
		}

		/// <summary>
		/// 報酬ポップアップ用にハーモニィ型リストを生成
		/// </summary>
		public List<PlayerCostumeInfo> CreatePrizePanelCostumeDataById(int costumeId)
		{
            List<PlayerCostumeInfo> prizeCostumeInfoList = new List<PlayerCostumeInfo>();

			var norCostumeInfo = FindData.CreatePlayerCostumeInfoByCostumeId(costumeId, false);
			// 進化 or 上限値解放アイテムで見せるパラメータが飛んでる場合があるため、Stageで持っていた値を入れ替える
			ReplaceParameterWithFirstMax(norCostumeInfo);
			prizeCostumeInfoList.Add(norCostumeInfo);
			
			// 上限値解放が無いのでスキップ
			if (norCostumeInfo.MasterCostume.Limit_max == 0
				|| norCostumeInfo.CostumeInfo.LimitLevel >= norCostumeInfo.MasterCostume.Limit_max)
			{
				// A Limit_max of 0, or a base costume whose LimitLevel already meets Limit_max,
				// gives a one-entry list. Otherwise a second entry, built with the flag set to
				// true, follows.
				return prizeCostumeInfoList;
			}
					
			var limitBreakCostumeInfo = FindData.CreatePlayerCostumeInfoByCostumeId(costumeId, true);
			prizeCostumeInfoList.Add(limitBreakCostumeInfo);
			
			return prizeCostumeInfoList;
		}

		/// <summary>
		/// 獲得報酬が進化 or 上限値解放アイテムで見せるパラメータが飛んでる場合
		/// 獲得時と中央で持っているAltoEventRewardSortのデータを合わせる
		/// </summary>
		private void ReplaceParameterWithFirstMax(PlayerCostumeInfo costumeInfo)
		{
            // A null costume or a null reward list is logged and nothing changes. Otherwise the
            // costume's values are edited in place.
            if (costumeInfo == null)
            {
                Log.WithStack("costumeInfo is null.", true);
                return;
            }

			var allRewardData = DataManager.PlayerData.EventInfo.ValdezoEventRewardSort;
			if (allRewardData == null)
			{
				Log.WithStack("ValdezoEventRewardSort is null.", false);
				return;
			}
			// コスチュームで指定されたIDがイベント獲得予定の報酬欄に探しに行く
			var matedValdezoEventRewardSort = allRewardData.Find(x => x.RewardType == 2 
			                                                              	 && x.RewardId == costumeInfo.CostumeInfo.CostumeId);
			if(matedValdezoEventRewardSort!=null)
			{
				// These overwrite the values in the object passed in, so the list entry the caller
				// adds next shows them.
				costumeInfo.CostumeInfo.Attack = matedValdezoEventRewardSort.FirstAttackMax;
				costumeInfo.CostumeInfo.StageLp = matedValdezoEventRewardSort.FirstStageLpMax;
			}
			else
			{
				Log.WithStack("matched costume data is not found...", false);
			}
		}

		/// <summary>
		/// ゴーストイベントのプレイか
		/// </summary>
		public static bool IsGhostEvent()
		{
			// Both must hold: the stage close response's PlayType must be 10 and the current event
			// type must be Ghost.
			return DataManager.ResponseStageClose.PlayType == 10
			       && DataManager.PlayerData.EventInfo.EventType == (int)EventType.Ghost;
		}

		/// <summary>
		/// ゴーストのスコアを超え、次のステージに進めるか
		/// </summary>
		public static bool IsNextStagePlay()
		{
			// The cast assumes EventInfo is an EventGhostInfo. IsTimerEnable checks IsGhostEvent
			// first, so through that path the cast is reached only for ghost events.
			var ghostInfo = (EventGhostInfo)DataManager.PlayerData.EventInfo;
			// A score equal to the ghost's maxScore counts as beating it. On the final stage
			// (ChallengeId 3) the result is false whatever the score.
			return DataManager.ResponseStageClose.PlayScore >= ghostInfo.GhostData.maxScore
			       && ghostInfo.ChallengeId != (int)GhostStageNumber.FinalStage;
		}

		/// <summary>
		/// リザルト画面の待機タイマーを使うか
		/// </summary>
		public static bool IsTimerEnable()
		{
			// The && short-circuits, so IsNextStagePlay and its cast run only after IsGhostEvent
			// is true.
			return IsGhostEvent() && IsNextStagePlay();
		}
		
		public class ForeGroundTimer
		{
			/// <summary>
			/// All four fields are static, so every caller shares one timer's state.
			/// </summary>
			static MonoBehaviour monoBehaviour;
            static Coroutine coroutine;
			static Action completeAction;
			static float waitTime;
		
			public static void StartTimer(GameObject gameobject, float waitTime_, Action completeAction_ = null)
			{
				waitTime = waitTime_;
				completeAction = completeAction_;

				// The coroutine runs on the object's first MonoBehaviour, so it stops if that
				// object is deactivated or destroyed.
				monoBehaviour = gameobject.GetComponent<MonoBehaviour>();
				gameobject = null;
				// StartTimer does not stop an earlier coroutine, so call RestartTimer or
				// CloseTimer first to replace a running timer.
				coroutine = monoBehaviour.StartCoroutine(ForegroundTimer());
			}

			/// <summary>
			/// ForegroundWaitingLimitSecond秒数を待機
			/// </summary>
			/// <param name="completeAction_">ForegroundWaitingLimitSecond分経過後の呼び出し関数</param>
			public static void StartTimer(GameObject gameobject, Action completeAction_ = null)
			{
				waitTime = ResultForegroundWaitingLimitSecond;
				completeAction = completeAction_;

				monoBehaviour = gameobject.GetComponent<MonoBehaviour>();
				gameobject = null;
				coroutine = monoBehaviour.StartCoroutine(ForegroundTimer());
			}

			//フォアグラウンドタイマーの再生成
			public static void RestartTimer(GameObject gameobject, Action completeAction_ = null)
			{
				// Stops the current coroutine, if any, then starts a new 20-second wait on the
				// given object. A custom waitTime set by the three-argument StartTimer is not
				// kept.
				if (monoBehaviour != null && coroutine != null)
				{
					monoBehaviour.StopCoroutine(coroutine);
				}

				StartTimer(gameobject, completeAction_);
			}

			//フォアグラウンドの待機処理
			static IEnumerator ForegroundTimer()
			{
				// waitTime is read when the coroutine starts, so later changes to it affect only
				// the next start.
				yield return new WaitForSeconds (waitTime);

				// 待機後時間経過で呼び出し
				if (completeAction != null)
				{
					completeAction();
				}

                // Clearing the fields after the callback means a later parameterless RestartTimer
                // does nothing.
                coroutine = null;
				monoBehaviour = null;
				completeAction = null;
			}

            /// <summary>
            /// 保持しているMonoBehaviourでタイマーを再生成する
            /// </summary>
            public static void RestartTimer()
            {
                // Reuses the stored object, wait time and callback. With no stored MonoBehaviour,
                // as after completion or CloseTimer, it returns without starting.
                if (monoBehaviour == null)
                {
                    return;
                }

                if (coroutine != null)
                {
                    monoBehaviour.StopCoroutine(coroutine);
                }

                coroutine = monoBehaviour.StartCoroutine(ForegroundTimer());
            }

			public static void CloseTimer()
			{
				if (monoBehaviour != null && coroutine != null)
				{
					monoBehaviour.StopCoroutine(coroutine);
				}
                // The callback is cleared too, so a closed timer never fires and cannot be
                // restarted without StartTimer.
                coroutine = null;
				monoBehaviour = null;
				completeAction = null;
			}
		}

		/// <summary>
		/// リザルト画面から「おわる」ボタンを押したあとに一定時間待機させてから、放置されてた場合トップに飛ばす
		/// </summary>
		public class BackGroundTimer
		{
			static DateTime latestDatetime;	//バックグラウンド移行前の日時
			static Action timeOverAction;	//時間オーバー（放置）したあとの処理
			static float timeOverLimitSecond;	//放置タイム
			
			static BackGroundTimer ()
            {
                // Used when SetUp is never called: after 360 seconds away, the app moves to the
                // event display.
                timeOverAction = () =>
                {
                    var transition = new TransitionUtility();
                    transition.TransitionDisplay("event");
                };
				
				timeOverLimitSecond = ResultBackgroundWaitingLimitSecond;
			}
			/// <summary>
			/// バックグラウンド放置イベント
			/// </summary>
			/// <param name="timeOverLimitSecond_">放置時間</param>
			/// <param name="timeOverAction_">放置以上した場合の関数</param>
			public static void SetUp(float timeOverLimitSecond_, Action timeOverAction_)
			{
				// Replaces the action and the limit for all later OnRestart calls; a null action
				// makes a time-over do nothing.
				timeOverAction = timeOverAction_;
				timeOverLimitSecond = timeOverLimitSecond_;
			}
			
			//バックグラウンドに遷移
			public static void OnPause()
			{
				// Must run before OnRestart. Otherwise latestDatetime holds DateTime's default
				// value and any resume counts as time-over.
				latestDatetime = DateTime.Now;
			}


			//放置時間経過後にバックグラウンドから復帰した際の判定とトップ処理
			public static void OnRestart()
			{
				// Elapsed local time below the limit restarts the count from now. With 360
				// seconds, a resume after 359 seconds keeps the screen and a resume after 360
				// seconds runs the action.
				if ((DateTime.Now - latestDatetime).TotalSeconds < timeOverLimitSecond)
				{
					latestDatetime = DateTime.Now;
				}
				else
				{
					if (timeOverAction != null)
					{
						timeOverAction();
					}
				}
			}
		}
	}
}
