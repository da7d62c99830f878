/*
 * Shows one mission's detail popup: title, description, reward icon and name, progress bar, a
 * countdown for time-limited types, state marks, a claim button, and a button that opens a card or
 * costume reward popup. OpenDialog clears the flags, sizes the background by status and fills each
 * part in turn. It sets up the countdown inside the callback handed to the base OpenDialog. A
 * claim calls the supplied callback with success and failure continuations, and success re-reads
 * the mission and runs UpdateMissionData. The countdown coroutine reads DataManager.GameTime once
 * per frame and moves the timer between the Day and Time positions. It is stopped before every
 * restart and when the dialog closes.
 */
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Debug;
using Valdezo.Dialog;

namespace Valdezo.Scene.Mission
{
	//絆ミッション詳細ポップアップ
	public class MissionDetailPopup : BaseDialog
	{
		/// <summary>
		/// 残り時間部品の座標を移動する時の状態クラス名
		/// </summary>
		public enum EndCountDownState
		{
			Default,
			Day,
			Time,
			End,
		}

		[SerializeField]
		private UISprite backGround_;

		// 【クローズ】
		[SerializeField]
		private Utility.ButtonObject closeButton_;

		// 【受け取る】
		[SerializeField]
		private Utility.ButtonObject receiptButton_;

		// 【内枠部品】
		[SerializeField]
		private UISprite innerBaseBlack_;
		[SerializeField]
		private UISprite innerBasePink_;
		[SerializeField]
		private UILabel innerLabel_;
		[SerializeField]
		private Valdezo.Common.UITextureCacher itemIcon_;
		[SerializeField]
		private UILabel missionTitle_;
		[SerializeField]
		private UILabel missionRewardTitle_;

		// 【状態マーク】
		[SerializeField]
		private UISprite stateNotClearedIcon_;
		[SerializeField]
		private UISprite stateClearedBlueIcon_;

		[SerializeField]
		private UIButton giftDetailButton_;

		[SerializeField,Header ("進捗部品")]
		private GameObject progressParent_;
		[SerializeField]
		private UILabel progressCounter_;
		[SerializeField]
		private UISprite progressBar_;

		[SerializeField,Header ("残り時間部品")]
		private GameObject timerParent_;
		[SerializeField]
		private UILabel timerCaption_;
		[SerializeField]
		private UILabel timerCount_;

		/// <summary>
		/// 報酬受け取りボタンを押した後の処理
		/// </summary>
		private System.Action<System.Collections.Generic.List<int>, System.Action, System.Action> receiptButtonExecApiAction_;

		/// <summary>
		/// ポップアップに表示しているミッションID
		/// </summary>
		private int currentMissionId_;

		/// <summary>
		/// ポップアップに表示しているミッションデータ
		/// </summary>
		private PlayerMissionInfo currentPlayerMissionInfo_;

		/// <summary>
		/// 別処理中で、データの更新を行っているフラグ
		/// </summary>
		private bool isDataUpdate_;

		/// <summary>
		/// 報酬受け取り済みフラグ
		/// </summary>
		private bool isReceipt_;

		/// <summary>
		/// 残り時間更新コルーチン
		/// </summary>
		private System.Collections.IEnumerator execCountDownTimerCoroutine_;

		/// <summary>
		/// 残り時間部品の現在の表示状態
		/// </summary>
		private EndCountDownState currentEndCountDownState_;

		/// <summary>
		/// 現在開いているページの情報
		/// 報酬詳細ポップアップクラスを開く際の分岐に使う
		/// </summary>
		private RewardDetailPopupType rewardDetailPopupType_;

		/// <summary>
		/// データ更新中または報酬受け取り済みかを取得する
		/// 設定時は両方のフラグに同じ値を設定する
		/// </summary>
		private bool isAllPermit_
		{
			// True when either a claim request is pending or claiming is blocked; the setter
			// writes the same value to both flags.
			get
			{
				if(isDataUpdate_ || isReceipt_)
				{
					return true;
				}
				return false;
			}

			set
			{
				isDataUpdate_ = value;
				isReceipt_ = value;
			}
		}

		/// <summary>
		///ポップアップを開く
		/// </summary>
		/// <param name="detail">ダイアログに表示するミッション情報</param>
		/// <param name="receiptButtonExecApiAction">"受け取る"ボタンを押した後に実行するAPI</param>
		public void OpenDialog(
			PlayerMissionInfo detail,
			System.Action<System.Collections.Generic.List<int>, System.Action, System.Action> receiptButtonExecApiAction)
		{
			//ボタン等の処理判定がデータ内容に依存するため、先に簡易データを作成する
			isAllPermit_ = false;
			// -9999 stands in for the id when no mission is passed, so a later claim or lookup
			// finds nothing.
			currentMissionId_ = (detail != null) ? detail.MissionInfo.MissionId : -9999;
			currentPlayerMissionInfo_ = detail;

			MissionStatusType status = ConvertMissionInfo.ConvertMissionStatusType(detail);
			switch(status)
			{
				// A received mission gets a 720-high background at y 340; every other status gets
				// 850 at y 420.
				case MissionStatusType.RewardReceived:
					backGround_.cachedTransform.localPosition = new Vector3(backGround_.cachedTransform.localPosition.x, 340f, backGround_.cachedTransform.localPosition.z);
					backGround_.height = 720;
					break;

				default:
					backGround_.cachedTransform.localPosition = new Vector3(backGround_.cachedTransform.localPosition.x, 420f, backGround_.cachedTransform.localPosition.z);
					backGround_.height = 850;
					break;
			}


			receiptButtonExecApiAction_ = receiptButtonExecApiAction;
			SetDetail(detail);
			UpdateStateMark(detail);
			SetCloseButton();
			SetRewardDetail(detail);

			// Must run before MovePositionEndCountDownObjct, which reads
			// progressParent_.activeSelf to pick the timer's x.
			SetUpMissionProgress(detail);
			
			// Returns without moving when the stored state is already Default, which it is on a
			// fresh instance.
			MovePositionEndCountDownObjct(EndCountDownState.Default);
			status = ConvertMissionInfo.ConvertMissionStatusType(detail);
			switch(status)
			{
				case MissionStatusType.RewardReceived:
					UpdateReceiptButton(null);
					break;

				default:
					UpdateReceiptButton(detail);
					break;
			}
			// null, the countdown lambda and true go to the base OpenDialog in the order complete,
			// beforeAnimation, isPlayOpenSe used by MissionCostumeDetailPopup.
			OpenDialog(
				null,
				() => {
					SetUpMissionEndTimeCountDown(detail);
				},
				true);
		}

		public override void CloseDialog(System.Action complete = null, System.Action beforeHide = null, bool isPlayCloseSe = false)
		{
			#region コルーチンの停止

			// The coroutine is stopped in the beforeHide callback so the timer label stops
			// changing while the popup hides.
			base.CloseDialog(
				complete,
				()=>{
					if(execCountDownTimerCoroutine_ != null)
					{
						StopCoroutine(execCountDownTimerCoroutine_);
					}
				},
				isPlayCloseSe);

			#endregion
		}

		/// <summary>
		/// 閉じるボタン設定
		/// </summary>
		private void SetCloseButton()
		{
			// The handler is added only when the list is empty, so reopening does not add it
			// twice, but it is also skipped if any other handler is already attached.
			if (closeButton_.Button_.onClick.Count > 0)
			{
				return;
			}
			closeButton_.Button_.onClick.Add(new EventDelegate(this, "CloseButtonDelegateMethod"));
		}

		/// <summary>
		/// ポップアップ上部のミッション情報を設定する
		/// </summary>
		/// <param name="master">マスターミッションデータ</param>
		private void SetDetail(PlayerMissionInfo master)
		{
			if(master == null)
			{
				missionTitle_.text = string.Empty;
				innerLabel_.text = string.Empty;
				missionRewardTitle_.text = string.Empty;
				itemIcon_.cachedGameObject.SetActive(false);
				return;
			}

			itemIcon_.cachedGameObject.SetActive(true);
			missionTitle_.text = master.MasterMission.Name;
			// ConvertSpecialTag rewrites special tags in the description before it is shown.
			innerLabel_.text = Avatar.Episode.MessageConverter.ConvertSpecialTag(master.MasterMission.Detail);

			int fileId = MissionUtility.GetImageFileIdFromMasterMission(master.MasterMission);
			// Uses the mission top screen's cache container, so icons loaded there and here share
			// one store.
			itemIcon_.ContainerKey_ = Valdezo.Scene.Mission.Top.MissionTopDisplay.TextureCacherKey;

			itemIcon_.LoadTexture(null, null, master.MasterMission.Type.ToString(), fileId.ToString(), "Case_MissionRewardIcon");
			// Reward name and count are joined with a space and broken once when longer than 13
			// characters.
			missionRewardTitle_.text = GetLineBreakText(13, MissionUtility.GetRewardItemNameFromMaster(master) + " " + MissionUtility.GetRewardItemNumFromMaster(master, true));
		}

		/// <summary>
		/// 指定された文字数で折り返し入れてテキストを取得する
		/// </summary>
		/// <returns>改行の入ったテキスト</returns>
		/// <param name="text">テキスト</param>
		/// <param name="maxNumOneLine">改行の入る文字数</param>
		private string GetLineBreakText(int maxNumOneLine, string text)
		{
			if(text.Length > maxNumOneLine)
			{
				// The break goes at the middle character, not at a word boundary, and only one
				// break is inserted, e.g. a 20-character text gets "\n" at index 10.
				text = text.Insert(text.Length / 2, "\n");
			}	
			return text;
		}

		/// <summary>
		/// 引数のミッション情報に紐づいた報酬詳細情報をセットし、画面上にも反映する
		/// </summary>
		/// <param name="data">ミッション情報</param>
		private void SetRewardDetail(PlayerMissionInfo data)
		{
			GiftItemType giftItemType = MissionUtility.GetGiftTypeFromMissionInfo(data);
			// Only Costume and Card gifts map to a popup type; anything else becomes Empty and
			// hides the detail button.
			rewardDetailPopupType_ = ConvertRewardDetailTypeFromGiftType(giftItemType);

			//報酬で遷移できない種類の場合
			if(RewardDetailPopupType.Empty == rewardDetailPopupType_)
			{
				giftDetailButton_.gameObject.SetActive(false);
			}
			else
			{
				giftDetailButton_.gameObject.SetActive(true);
				EventDelegate.Set(giftDetailButton_.onClick, OnPushRewardDetailButton);
			}
		}

		/// <summary>
		/// ミッション進行度テキストのセットアップ
		/// </summary>
		/// <param name="data">データ</param>
		private bool SetUpMissionProgress(PlayerMissionInfo data)
		{
			if(data == null)
			{
				progressParent_.SetActive(false);
				return false ;
			}
			MissionProgressInfo progressInfo = GetMissionProgressInfo(data.MissionInfo.MissionId);
			if(progressInfo == null)
			{
				progressParent_.SetActive(false);
				return false ;
			}
			int progress = progressInfo.Progress;
			int maxProgress = progressInfo.MaxProgress;
			// Progress is clamped to the maximum, e.g. 7 of 5 shows a full bar and "5/5" in
			// yellow.
			if(progress > maxProgress)
			{
				progress = maxProgress;
			}

			float progressBarValue = 0;
			// With a maximum of 0 the bar stays empty; progress is clamped to 0, so the text is
			// the yellow "0/0".
			if(progressInfo.MaxProgress > 0)
			{
				progressBarValue = (float)progress / (float)maxProgress;
			}
			string progressText = "{0}/{1}";
			if(progress >= maxProgress)
			{
				// The [ffff00]…[-] markup colours the current count yellow once the goal is
				// reached.
				progressText = "[ffff00]{0}[-]/{1}";
			}
			if(progressBarValue < 0)
			{
				progressBarValue = 0;
			}
			if(progressBarValue > 1)
			{
				progressBarValue = 1f;
			}
			// The bar's x scale is the fill ratio, kept within 0 to 1 by the checks above.
			progressBar_.transform.localScale = new Vector3(progressBarValue, 1f, 1f);
			progressCounter_.text = string.Format(progressText, progress, maxProgress);
			progressParent_.SetActive(true);
			return true;
		}

		/// <summary>
		/// ミッションカウントダウンの項目をセットアップする
		/// タイプ名で項目名称のUI表示を分岐させる
		/// </summary>
		/// <param name="data">表示するミッションデータ</param>
		private bool SetUpMissionEndTimeCountDown(PlayerMissionInfo data)
		{
			if(data == null)
			{
				timerParent_.SetActive(false);
				return false ;
			}

			//ミッションタイプで項目名を分岐する
			MissionType missionType = (MissionType)data.MasterMission.Mission_type;
			// Normal and TotalRecord hide the timer; LimitedTimeOnly, Daily and Weekly show it.
			// Any other value only logs and leaves timerParent_ as it was.
			switch(missionType)
			{
				case MissionType.Normal:
				case MissionType.TotalRecord:
					timerParent_.SetActive(false);
					return false ;

				case MissionType.LimitedTimeOnly:
				case MissionType.Daily:
				case MissionType.Weekly:
					timerParent_.SetActive(true);
					UpdateMissionEndCountDownParts(data);
					return true;

				default:
					Log.WithStack("missionType is out range. setup case!(" + missionType + ")", true);
					return false;
			}
		}

		/// <summary>
		/// ミッション終了情報のテキストパーツを更新する
		/// </summary>
		/// <param name="data">表示するミッションデータ</param>
		private void UpdateMissionEndCountDownParts(PlayerMissionInfo data)
		{
			//カウントダウン表示更新処理を止める
			if(execCountDownTimerCoroutine_ != null)
			{
				// Stops a running countdown so two coroutines never write the same label.
				StopCoroutine(execCountDownTimerCoroutine_);
			}

			//現在時刻
			int currentTime = Data.DataManager.GameTime;

			//残り時間
			int endLeavesTime = data.MissionInfo.LimitedEndTime - currentTime;	
			// Shows the ended caption when status is 3, or when time is up and status is not 2. A
			// status-2 mission past its end still runs the coroutine, which writes ":00:00:00"
			// once and stops.
			if((endLeavesTime <= 0 && data.MissionInfo.Status != 2) || 
				data.MissionInfo.Status == 3)
			{
				MovePositionEndCountDownObjct(EndCountDownState.End);
				timerCaption_.text =  Localization.Get("Mission_Popup_CountDown_End");
				timerCount_.gameObject.SetActive(false);
				return;
			}
			execCountDownTimerCoroutine_ = ICountDownTimer(data.MissionInfo.LimitedEndTime);
			StartCoroutine(execCountDownTimerCoroutine_);
			timerCaption_.text = Localization.Get("Mission_Popup_CountDown_Now");
			timerCount_.gameObject.SetActive(true);
		}

		/// <summary>
		/// 残り時間部品の座標を特定の位置に移動させる
		/// (24時間以上を基準に表示位置を移動させる)
		/// </summary>
		/// <param name="state">残り時間ステータス状態</param>
		private void MovePositionEndCountDownObjct(EndCountDownState state)
		{
			//同じ状態の場合は移動しない
			if( currentEndCountDownState_ == state )
			{
				return;
			}
			const float STAN_DEFALUT_X = -27.7f;
			const float STAN_DAY_X = -84.0f;
			const float STAN_TIME_X = -126.0f;
			const float STAN_END_X = -40f;
			currentEndCountDownState_ = state;
			float moveX = STAN_DEFALUT_X;
			// The x changes only while the progress part is hidden; with progress shown every
			// state uses -27.7.
			if(false == progressParent_.activeSelf)
			{
				switch(state)
				{
					case EndCountDownState.Day:
						moveX = STAN_DAY_X;
						break;
					case EndCountDownState.Time:
						moveX = STAN_TIME_X;
						break;
					case EndCountDownState.End:
						moveX = STAN_END_X;
						break;
					default:
						break;
				}
			}

			var localPos = timerParent_.transform.localPosition;
			localPos.x = moveX;
			timerParent_.transform.localPosition = localPos;
		}

		//ミッションが終了するまでの時間を更新し続ける
		private System.Collections.IEnumerator ICountDownTimer(int endTime)
		{
			// Starting at 0 makes the loop run at least once. At exactly 0 seconds left it keeps
			// looping, and it ends after the first frame in which the time left is negative.
			int timeLeftSec = 0;

			while(timeLeftSec >= 0 )
			{
				
				int nowTime = Data.DataManager.GameTime;
				int diffSec = endTime - nowTime;
				timeLeftSec = diffSec;

				int hour = 0;
				int minute = 0;
				int secound = 0;
				int day = 0;
				if(timeLeftSec > 0)
				{
					// hour is the total hours, not hours within a day. 3725 s gives ":01:02:05".
					// 90061 s gives day 1 and hour 25, so the Day branch shows ":1日".
					day = timeLeftSec / 60 / 60 / 24;
					hour = timeLeftSec / 60 / 60;
					minute = (timeLeftSec / 60) % 60;
					secound = timeLeftSec % 60;
				}

				string timeStr = string.Empty;
				if(hour < 24)
				{
					MovePositionEndCountDownObjct(EndCountDownState.Time);
					timeStr = string.Format(":{0:00}:{1:00}:{2:00}",hour,minute,secound);
				}
				else
				{
					MovePositionEndCountDownObjct(EndCountDownState.Day);
					timeStr = string.Format(":{0}日",day);
				}

				timerCount_.text = timeStr;
				// Yielding null repeats the update once per frame.
				yield return null;
			}
		}

		/// <summary>
		/// 報酬項目詳細ボタンを押した時の処理
		/// 詳細に必要なデータを作成して、報酬詳細タイプを分岐する
		/// </summary>
		private void OnPushRewardDetailButton()
		{
			switch(rewardDetailPopupType_)
			{
				case RewardDetailPopupType.Card:
					// This popup closes first, and the reward popup is created in the completion
					// callback. It receives the same mission and claim callback, so the reward can
					// also be claimed there.
					CloseDialog(
						()=>{
							DialogsManager.CreateDialog<MissionCardDetailPopup>("Prefab/MissionScene/Popup/MissionRewardDetailPopup_Girl").OpenDialog(
								currentPlayerMissionInfo_,
								receiptButtonExecApiAction_);
						});
					// Empty does nothing; its button is hidden by SetRewardDetail.
					break;

				case RewardDetailPopupType.Costume:
					CloseDialog(
						()=>{
							DialogsManager.CreateDialog<MissionCostumeDetailPopup>(MissionCostumeDetailPopup.PREFAB_PATH).OpenDialog(
								currentPlayerMissionInfo_,
								receiptButtonExecApiAction_);
						});
					break;
			}
		}

		/// <summary>
		/// 状態マークの更新
		/// </summary>
		private void UpdateStateMark(PlayerMissionInfo detail)
		{
			bool isShowNotClearedMark = false;
			bool isShowClearedMark = false;
			// Display shows the not-cleared mark, Clear and RewardReceived show the cleared mark,
			// and any other status hides both.
			var status = ConvertMissionInfo.ConvertMissionStatusType(detail);
			switch(status)
			{
				case MissionStatusType.Display:
					isShowNotClearedMark = true;
					break;

				case MissionStatusType.Clear:
				case MissionStatusType.RewardReceived:
					isShowClearedMark = true;
					break;
			}
			stateNotClearedIcon_.cachedGameObject.SetActive(isShowNotClearedMark);
			stateClearedBlueIcon_.cachedGameObject.SetActive(isShowClearedMark);
		}

		/// <summary>
		/// 報酬受け取りボタンの更新
		/// </summary>
		/// <param name="detail">ミッション報酬情報</param>
		private void UpdateReceiptButton(PlayerMissionInfo detail)
		{
			// Clear enables the button; Display and RewardReceived show it disabled and set
			// isReceipt_; other statuses or null hide it without resetting isReceipt_.
			if(detail != null)
			switch(ConvertMissionInfo.ConvertMissionStatusType(detail))
			{
				case MissionStatusType.Clear:
					Utility.Utility.ActiveObject(receiptButton_.Sprite_.cachedGameObject);
					isReceipt_ = false;
					receiptButton_.Button_.isEnabled = true;
					break;
				
				//未達成または報酬受け取り済みなら受け取りボタンを操作禁止
				case MissionStatusType.Display:
				case MissionStatusType.RewardReceived:
					Utility.Utility.ActiveObject(receiptButton_.Sprite_.cachedGameObject);
					isReceipt_ = true;
					receiptButton_.Button_.isEnabled = false;
					break;

				default:
					Utility.Utility.DeactiveObject(receiptButton_.Sprite_.cachedGameObject);
					break;
			}
			else
			{
				Utility.Utility.DeactiveObject(receiptButton_.Sprite_.cachedGameObject);
			}

			Utility.Utility.AddEventDelegateOnce(receiptButton_.Button_.onClick, new EventDelegate(this, "RewardButtonDelegateMethod"));
		}

		/// <summary>
		/// 残り時間パーツ 更新/報酬受け取りボタン 更新/ステータスマーク 更新
		/// </summary>
		/// <param name="missionInfo">更新するミッション情報</param>
		private void UpdateMissionData(PlayerMissionInfo missionInfo)
		{
			// After a claim this re-runs the timer, marks and button; a null mission hides the
			// timer, both marks and the button.
			SetUpMissionEndTimeCountDown(missionInfo);
			UpdateStateMark(missionInfo);
			UpdateReceiptButton(missionInfo);
		}

		/// <summary>
		/// 報酬受取りボタンを押した時の処理
		/// </summary>
		private void RewardButtonDelegateMethod()
		{
			if(isDataUpdate_ || isReceipt_)
			{
				return;
			}

			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			if(receiptButtonExecApiAction_ == null)
			{
				return;
			}

			// Set before calling so repeat taps during the request return early; both
			// continuations clear it.
			isDataUpdate_ = true;

			//報酬受け取りAPIを実行して、成功したら持っているミッションデータを更新する
			receiptButtonExecApiAction_(
				new System.Collections.Generic.List<int>(){currentMissionId_},
				() => {
					isDataUpdate_ = false;
					UpdateMissionData(FindData.GetPlayerMissionInfo(currentMissionId_));
				},
				() => {
					isDataUpdate_ = false;
				});
		}

		/// <summary>
		/// 閉じるボタンを押した時の処理
		/// </summary>
		private void CloseButtonDelegateMethod()
		{
			// Closing is ignored while a claim request is pending.
			if(isDataUpdate_)
			{
				return;
			}
			isAllPermit_ = false;
			CloseDialog(null, null, true);
		}

		/// <summary>
		/// プレゼントタイプから報酬情報タイプに変換する
		/// </summary>
		/// <returns>The reward detail type from gift type.</returns>
		/// <param name="giftType">プレゼントのアイテム種類</param>
		private RewardDetailPopupType ConvertRewardDetailTypeFromGiftType(GiftItemType giftType)
		{
			switch(giftType)
			{
				case GiftItemType.Costume:
					return RewardDetailPopupType.Costume;

				case GiftItemType.Card:
					return RewardDetailPopupType.Card;

				default:
					return RewardDetailPopupType.Empty;
			}
		}

		/// <summary>
		/// ミッションIDでミッション進行度情報を取得する
		/// </summary>
		/// <param name="missionId">A mission identifier.</param>
		/// <returns>The mission progress info.</returns>
		private MissionProgressInfo GetMissionProgressInfo(int missionId)
		{
			// Linear search that skips null entries and returns the first entry with a matching
			// MissionId, or null.
			System.Collections.Generic.List<MissionProgressInfo> missionInfoList = MissionUtility.GetMissionProgressList();

			if(missionInfoList == null)
			{
				return null;
			}

			for( int index = 0; index < missionInfoList.Count; index++ )
			{
				if(missionInfoList[index] == null)
				{
					continue;
				}
				if(missionInfoList[index].MissionId == missionId)
				{
					//該当IDが見つかった場合
					return missionInfoList[index];
				}
			}

			return null;
		}

	}	// class MissionDetailPopup
}	// namespace Mission 
