/*
 * Shows the rewards earned in an event play as a scrolling list, with a title chosen by the
 * player's current event type. SetUp runs after the dialog is created. It stores the close
 * callback and reads the reward list: the stage-close response for Marathon and Soul, the
 * ghost-result response for Ghost. It wraps each entry for the scroll view and then sets the
 * title. A touch closes the dialog and then runs the stored callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.EventScript;

namespace Valdezo.Scene.EventScene {
	/// <summary>
	/// マラソン　獲得状況ポップアップ
	/// </summary>
	[DisallowMultipleComponent]
	public class EventAddAchievementPopup : BaseDialog {

		/// <summary>
		/// Resource path passed to DialogsManager.CreateDialog to create this popup, as
		/// EventAddGettingDisplay.OpenPopup does.
		/// </summary>
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/GF_Event/EventAddAchievementPopup";

		/// <summary>スクロールビュー</summary>
		[SerializeField]
		private ScrollViewEventAddGetting scrollView_;

		/// <summary> タイトルラベル</summary>
		[SerializeField]
		private UILabel titleLabel_;

		/// <summary>閉じるアクション</summary>
		private System.Action closeComplete_;

		/// <summary>
		/// closeComplete may be null, since OnPressDisplayTouch checks it before calling. The list
		/// is built before the title is set. An unknown event type only logs in both steps and
		/// leaves the title text and the scroll view untouched.
		/// </summary>
		public void SetUp(System.Action closeComplete = null) {
			closeComplete_ = closeComplete;

			CreateRewardList();

			EventUtility.EventType eventType = (EventUtility.EventType)DataManager.PlayerData.EventInfo.EventType;

			switch (eventType) {
				case EventUtility.EventType.Marathon:
					titleLabel_.text = string.Format(Localization.Get("Event_RewardPopup_Title"));
					break;
				case EventUtility.EventType.Ghost:
					titleLabel_.text = string.Format(Localization.Get("Ghost_Event_RewardPopup_Title"));
					break;
				case EventUtility.EventType.Soul:
					titleLabel_.text = string.Format(Localization.Get("Soul_Event_RewardPopup_Title"));
					break;
				default:
					Debug.Log.WithStack("EventType is out range. setup case!(type:" + eventType + ")", true);
					break;
			}

		}

		/// <summary>
		/// スクロールビュー作成
		/// </summary>
		private void CreateRewardList() {
			List<AddGettingPartsStatus> list = null;
			EventUtility.EventType eventType = (EventUtility.EventType)DataManager.PlayerData.EventInfo.EventType;

			// Marathon and Soul share the stage-close reward list, while Ghost reads its own
			// result response. Any other type leaves list null.
			switch (eventType) {
				case EventUtility.EventType.Marathon:
				case EventUtility.EventType.Soul:
					var rewardApi = DataManager.ResponseStageClose.EventPointRewardList;
					list = ConvertAddGettingPartsStatusList(rewardApi);

					break;
				case EventUtility.EventType.Ghost:
					var rewardGhostApi = DataManager.ResponseEventGhostResult.ValdezoEventPointRewardList;
					list = ConvertAddGettingPartsStatusList(rewardGhostApi);

					break;
				default:
					Debug.Log.WithStack("EventType is out range. setup case!(type:" + eventType + ")", true);
					break;
			}

			// A null or empty list returns before PanelActivate, so the scroll view is not filled
			// with zero rows.
			if (list == null || list.Count <= 0) {
				return;
			}

			scrollView_.PanelActivate(list, 0);
		}

		/// <summary>
		/// 画面タッチ時処理
		/// </summary>
		public void OnPressDisplayTouch() {
			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
			// The callback runs inside the close completion, so the caller regains control only
			// once the dialog has closed.
			CloseDialog(() => {
				if (closeComplete_ != null) {
					closeComplete_();
				}
			}, null, false);
		}

		/// <summary>
		/// スクロールビューにセットするパーツ作成
		/// </summary>
		/// <returns>The gettingparts list status.</returns>
		/// <param name="apiList">Api list.</param>
		private List<AddGettingPartsStatus> ConvertAddGettingPartsStatusList<T>(List<T> apiList)
			where T : EventRewardBase {

			// A fresh list is returned even for null or empty input, so callers only need the
			// Count check. Entries keep the API order, one status per reward.
			List<AddGettingPartsStatus> gettingPartsList = new List<AddGettingPartsStatus>();

			if (apiList == null || apiList.Count <= 0) {
				return gettingPartsList;
			} else {
				// ステータス作成
				apiList.ForEach((reward) => {
					gettingPartsList.Add(new AddGettingPartsStatus(reward));
				});
				return gettingPartsList;
			}

		}
	}

}
