/*
 * Mission list screen with three tabs. Activation waits for the mission progress API, sorts the
 * player's missions into one list per tab, and sets up the tab switch, the character speech, the
 * badges and the labels. The scroll view is built only when activation completes. Tab changes,
 * item taps and the claim-all button are ignored while a reward request is running or a panel is
 * being built. A successful claim records the missions that were on screen as seen, rebuilds the
 * per-tab lists, and refreshes the view, badges and notifications. On deactivation the current
 * tab's missions are recorded as seen, both panels are deactivated and this screen's cached
 * textures are cleared.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Mission.ScrollView;
using Valdezo.Parts.ButtonSwitch;
using Valdezo.Dialog;
using Valdezo.Dialog.Mission;
using Valdezo.Scene.Mission;
using Valdezo.Scene.Mission.Parts;



namespace Valdezo.Scene.Mission.Top {

	public class MissionTopDisplay : DisplayBase {

		/// <summary>
		/// Groups this screen's textures in TextureCacher so OnDeactivateComplete can clear all of
		/// them at once.
		/// </summary>
		public static readonly string TextureCacherKey = "MissionTopDisplay";
		public static readonly MissionTabMode InitialMissionMode = MissionTabMode.Normal;



		public MissionTabMode CurrentTabMode_{
			get{
				return currentTabMode_;
			}
		}

		protected override GameManager.Displays Displays_ {
			get {
				return GameManager.Displays.MissionTop;
			}
		}



		[SerializeField] private Valdezo.Parts.ButtonSwitch.ButtonSwitch	modeSwitch_							= null;
		[SerializeField] private ScrollViewMissionList					scrollViewMissionListSmall_			= null;
		[SerializeField] private ScrollViewMissionList					scrollViewMissionListBig_			= null;
		[SerializeField] private MissionDetailPopup						missionDetailPopup_					= null;
		[SerializeField] private Utility.ButtonObject					getItemAllButton_;
		[SerializeField] private UISprite								buttonEffect_						= null;
		[SerializeField] private UILabel								noMissionLabel_						= null;
		[SerializeField] private TotalRecodeObject						totalRecode_						= default(TotalRecodeObject);
		[SerializeField] private MissionNoticeBadge						noticeBadgeNormal_					= null;
		[SerializeField] private MissionNoticeBadge						noticeBadgeHighScore_				= null;
		[SerializeField] private UISprite								newTotalRewardTabBadge_				= null;



		/// <summary>
		/// Holds one list per MissionTabMode value. RegisterMissionDataDic clears these lists and
		/// fills them again, so a list that GetMissionDataListForMode returned earlier still sees
		/// the new contents.
		/// </summary>
		private Dictionary<MissionTabMode, List<PlayerMissionInfo>>		sortMissionDic_;
		private MissionTabMode											currentTabMode_;
		/// <summary>
		/// Set when a reward request is sent and cleared by OnApiSuccessComplete; while set,
		/// further requests and user input are ignored.
		/// </summary>
		private bool													isApiConnecting_;
		/// <summary>
		/// True while a panel is being built and sorted; cleared in the sort-complete callback.
		/// </summary>
		private bool													isPanelCreating_;



		protected override void OnAwake(){
			scrollViewMissionListSmall_.Initialize(OnTapMissionItem, this);
			scrollViewMissionListBig_.Initialize(OnTapMissionItem, this);

			EventDelegate.Set(getItemAllButton_.Button_.onClick, OnPushGetItemButton);
		}

		public override IEnumerator OnActivateStart() {
			bool isApiComplete = false;
			// Yields once per frame until the progress API callback fires, so InitFieldData works
			// on the fetched data.
			ApiManager.Instance.MissionProgressList(() => isApiComplete = true);
			while(!isApiComplete) yield return null;

			InitFieldData();
		}
		
		public override IEnumerator OnActivateComplete() {
			UpdateMissionScrollView();
			UpdateOtherFieldData();
			UpdateNoticeBadge();
			yield break;
		}

		public override IEnumerator OnDeactivateStart() {
			yield break;
		}

		/// <summary>
		/// Seen missions are recorded before the panels are deactivated, using the tab that was
		/// open when the screen was left.
		/// </summary>
		public override IEnumerator OnDeactivateComplete() {
			//既読情報の登録
			RegisterBrowsHistoryMission(GetMissionDataListForMode(currentTabMode_));
			scrollViewMissionListSmall_.PanelDeactivate();
			scrollViewMissionListBig_.PanelDeactivate();
			TextureCacher.ClearByKey(TextureCacherKey);
			yield break;
		}



		/// <summary>
		/// When the special-music flag equals 1, it is reset to 0, the download alert opens, and
		/// the transition is refused. The next attempt goes through because the flag is now
		/// cleared.
		/// </summary>
		public override bool CheckBeforeTransition(GameManager.Displays Display){

			if(DataManager.PlayerData.NeedReLoginForSpecialMusic == 1){
				DataManager.PlayerData.NeedReLoginForSpecialMusic = 0;
				OpenMissionMusicDownloadAlertDialog();
				return false;
			}

			return true;
		}

		private void InitFieldData(){
			InitMissionDataDic();
			InitModeSelectTab();
			InitCharacterSpeech();
			// Counts above 99 are shown as the overflow state of the badges.
			InitNoticeBadge(99);
			// These three calls pass no arguments, so the empty label is blank and the claim-all
			// button and total score label stay hidden until the first sort finishes.
			SetUpNotMissionLabel();
			SetUpGetAllItemButton();
			SetUpTotalRecodeLabel();
		}

		private void InitMissionDataDic(){
			sortMissionDic_ = new Dictionary<MissionTabMode, List<PlayerMissionInfo>>();

			// Every enum value gets a list, so indexing by a tab mode later never misses a key.
			foreach(MissionTabMode key in Enum.GetValues(typeof(MissionTabMode))){
				sortMissionDic_.Add(key, new List<PlayerMissionInfo>());
			}
			RegisterMissionDataDic(MissionUtility.GetPlayerMissionList());
		}

		private void InitModeSelectTab(){
			currentTabMode_ = InitialMissionMode;
			modeSwitch_.SetUp((int)InitialMissionMode, OnChangeModeSelectTab);
		}

		private void InitNoticeBadge(int maxCount){
			noticeBadgeNormal_.InitData(maxCount);
			noticeBadgeHighScore_.InitData(maxCount);
		}

		private void InitCharacterSpeech(){
			List<PlayerMissionInfo> playerMissionList = MissionUtility.GetPlayerMissionList();
			// When no mission is left in Display status, the first message and voice are chosen;
			// otherwise the second pair is used.
			int noClearNum = playerMissionList.Where(s => MissionStatusTypeConverter.ConvertMissionStatusTypeFromInt(s.MissionInfo.Status) == MissionStatusType.Display).Count();
			string msg = string.Empty;
			string voiceId = string.Empty;

			if(noClearNum <= 0){
				msg = "まぁ、凄い。\n頑張ったのね～";
				voiceId = "vp_9";
			} else{
				msg = "最後まで頑張ってね♪";
				voiceId = "vp_8";
			}

			CommonUIManager.Instance_.Marquee_.setMarqueeText(
				new string[]{msg},
				new Vector4(65,718,498,106),
				new Vector3(0.75f,0.25f,0.75f),
				0,
				552,
				Marquee.textType.Text,
				Marquee.textAline.Center,
				Marquee.actionType.Non,
				1,
				10,
				34
			);
			CommonUIManager.Instance_.Marquee_.setActivate(true);

			MainSoundManager.Instance_.PlayVoice(voiceId);
		}

		/// <summary>
		/// Does nothing while a request is running or when the id list is null or empty. The
		/// caller's success callback runs after OnApiSuccessComplete, so a popup that fetches its
		/// mission again sees the updated data.
		/// </summary>
		private void ExecAPIMissionRequest(List<int> missionIdList, Action success = null, Action faild = null){
			if(isApiConnecting_) return;
			if(missionIdList == null || missionIdList.Count <= 0) return;
			isApiConnecting_ = true;

			var request					= new RequestMissionRewardList();
			request.MissionIdList		= missionIdList.ToArray();

			ApiManager.Instance.MissionRewardList(request, () => {
				OnApiSuccessComplete();
				success.ExecuteAction();
			});
		}

		private void OnApiSuccessComplete(){
			isApiConnecting_ = false;
			// Seen missions are recorded from the current list before that list is cleared and
			// filled again.
			RegisterBrowsHistoryMission(GetMissionDataListForMode(currentTabMode_));
			RegisterMissionDataDic(MissionUtility.GetPlayerMissionList());
			UpdateMissionScrollView();
			UpdateOtherFieldData();
			UpdateNoticeBadge();
			CommonUIManager.Instance_.CommonNotification_.SendNotification(Localization.Get("Common_Notification_GetGift"), Notifier.NotifyIconType.Gift);
			CommonUIManager.Instance_.Menu_.SetMenuBadge(false);
		}

		private void OnApiFaildComplete(){
			isApiConnecting_ = false;
		}

		/// <summary>
		/// The label gets text only when a count of zero is passed. Normal and TotalRecode use the
		/// same text, AllGotItem stays blank, and no count clears the label.
		/// </summary>
		private void SetUpNotMissionLabel(int? sortedListCount = null){
			string text = string.Empty;

			if(sortedListCount.HasValue && sortedListCount.Value <= 0){
				switch(currentTabMode_){
					case MissionTabMode.Normal:{
						text = Localization.Get("Mission_InEfforts_None");
						break;
					}
					case MissionTabMode.TotalRecode:{
						text = Localization.Get("Mission_InEfforts_None");
						break;
					}
				}
			}
			noMissionLabel_.text = text;
		}

		/// <summary>
		/// No count hides and disables the button, and AllGotItem always hides it. For Normal or
		/// TotalRecode, a non-empty list shows the button, but the button and its effect are
		/// enabled only when isPossibleGet is true. Example: Normal with 3 items and nothing
		/// cleared shows a disabled button with no effect.
		/// </summary>
		private void SetUpGetAllItemButton(int? sortedListCount = null, bool isPossibleGet = false){
			bool isActive = false;
			bool isPossibleGetItem = false;

			if(sortedListCount.HasValue){
				switch(currentTabMode_){
					case MissionTabMode.Normal:{
						if(!sortedListCount.HasValue || sortedListCount.Value > 0){
							isActive = true;
							isPossibleGetItem = isPossibleGet;
						} else{
							isActive = false;
						}
						break;
					}
					case MissionTabMode.TotalRecode:{
						if(!sortedListCount.HasValue || sortedListCount.Value > 0){
							isActive = true;
							isPossibleGetItem = isPossibleGet;
						} else{
							isActive = false;
						}
						break;
					}
					case MissionTabMode.AllGotItem:{
						isActive = false;
						break;
					}
				}
			}
			getItemAllButton_.Sprite_.cachedGameObject.SetActive(isActive);
			getItemAllButton_.Button_.isEnabled = isPossibleGetItem;
			buttonEffect_.cachedGameObject.SetActive(isPossibleGetItem);
		}

		/// <summary>
		/// The total score label is shown only on the TotalRecode tab. Its text is refreshed on
		/// every call.
		/// </summary>
		private void SetUpTotalRecodeLabel(MissionTabMode? mode = null){
			bool isActive = false;
			if(mode.HasValue){
				switch(mode.Value){
					case MissionTabMode.TotalRecode:{
						isActive = true;
						break;
					}
					default:{
						isActive = false;
						break;
					}
				}
			}
			totalRecode_.ParentObj_.SetActive(isActive);
			totalRecode_.TotalRecodeLabel_.text = string.Empty + DataManager.PlayerData.TotalMusciScore;
		}

		private void UpdateMissionScrollView(){
			isPanelCreating_ = true;
			// Input stays blocked until the panel's sort callback clears isPanelCreating_.
			PanelActivateFromMissionMode(currentTabMode_, GetMissionDataListForMode(currentTabMode_), (List<PlayerMissionInfo> sortedList) => {
				OnSortCompleteScrollView(sortedList);
				isPanelCreating_ = false;
			});
		}

		private void UpdateMissionTabSelect(){
			modeSwitch_.Change((int)currentTabMode_);
		}

		private void UpdateOtherFieldData(){
			SetUpTotalRecodeLabel(currentTabMode_);
		}

		/// <summary>
		/// The Normal badge counts status-2 missions. The high-score badge is replaced by a "new"
		/// marker until the TotalRecode tab has been selected once; after that it shows its own
		/// count.
		/// </summary>
		private void UpdateNoticeBadge(){
			noticeBadgeNormal_.ActivateBadge(GetClearItemNum(GetMissionDataListForMode(MissionTabMode.Normal)));
			if(!DataManager.UserPreference.IsSelectedMissionTotalRecodeTab_){
				newTotalRewardTabBadge_.cachedGameObject.SetActive(true);
				noticeBadgeHighScore_.DeactivateBadge();
			} else{
				newTotalRewardTabBadge_.cachedGameObject.SetActive(false);
				noticeBadgeHighScore_.ActivateBadge(GetClearItemNum(GetMissionDataListForMode(MissionTabMode.TotalRecode)));
			}
		}

		private void OnSortCompleteScrollView(List<PlayerMissionInfo> sortedList){
			SetUpNotMissionLabel(sortedList.Count);
			// The empty label and button visibility use the count of the sorted list. Whether
			// anything can be claimed is checked on this tab's unsorted list.
			SetUpGetAllItemButton(sortedList.Count, IsHaveClearItems(GetMissionDataListForMode(currentTabMode_)));
		}



		#region == Event ==



		private void OnChangeModeSelectTab(Valdezo.Parts.ButtonSwitch.ButtonSwitch current){
			if(isApiConnecting_ || isPanelCreating_) return;
			if(current == null) return;

			MainSoundManager.Instance_.PlaySE(SeConst.Selection);

			// The first time the TotalRecode tab is chosen, this is saved to user preferences so
			// the "new" marker is gone from then on.
			if(!DataManager.UserPreference.IsSelectedMissionTotalRecodeTab_){
				int? changeIndex = current.CurrentIndexNo_;

				if(changeIndex == (int)MissionTabMode.TotalRecode){
					DataManager.UserPreference.IsSelectedMissionTotalRecodeTab_ = true;
					UserPreferenceUtility.Save(DataManager.UserPreference);
					UpdateNoticeBadge();
				}
			}

			// The tab being left is recorded as seen before the lists are rebuilt. currentTabMode_
			// is changed before the scroll view is rebuilt so the new tab's list is shown.
			RegisterBrowsHistoryMission(GetMissionDataListForMode(currentTabMode_));
			RegisterMissionDataDic(MissionUtility.GetPlayerMissionList());
			currentTabMode_ = (MissionTabMode)current.CurrentIndexNo_.Value;
			UpdateMissionScrollView();
			UpdateMissionTabSelect();
			UpdateOtherFieldData();
		}

		private void OnTapMissionItem(MissionListParts parts){
			if(isApiConnecting_ || isPanelCreating_) return;
			if(parts == null || parts.PlayerMissionInfo_ == null) return;

			// The popup's claim button sends its request through ExecAPIMissionRequest, so it
			// shares the connecting guard and the refresh that follows a claim.
			missionDetailPopup_.OpenDialog(parts.PlayerMissionInfo_, ExecAPIMissionRequest);
		}

		private void OnPushGetItemButton() {
			if(isApiConnecting_ || isPanelCreating_) return;
			
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);

			// Sends one request containing the ids of every Clear mission on the current tab.
			if(IsHaveClearItems(GetMissionDataListForMode(currentTabMode_))) {
				ExecAPIMissionRequest(GetListHaveClearItems(GetMissionDataListForMode(currentTabMode_)));
			}
		}

		
		#endregion == Event ==




		#region == Utility ==

		/// <summary>
		/// Null entries and missions that IsNewMission rejects are skipped; the rest are added to
		/// the seen history in one call.
		/// </summary>
		private void RegisterBrowsHistoryMission(List<PlayerMissionInfo> list){
			if(list == null) return;
			List<PlayerMissionInfo> history = new List<PlayerMissionInfo>();

			for(int i = 0; i < list.Count; i++){
				PlayerMissionInfo data = list[i];
				if(data == null) continue;		
				if(!MissionUtility.IsNewMission(data)) continue;

				history.Add(data);
			}

			MissionUtility.AddMissionHistory(history);
		}

		private bool IsHaveClearItems(List<PlayerMissionInfo> currentList){
			if(currentList != null){
				foreach(var data in currentList){
					if(data.ConvertMissionStatusType() == MissionStatusType.Clear){
						return true;
					}
				}
			}
			return false;
		}

		private List<int> GetListHaveClearItems(List<PlayerMissionInfo> currentList){
			List<int> missionIdList = new List<int>();

			if(currentList != null){
				foreach(var data in currentList){
					if(data.ConvertMissionStatusType() == MissionStatusType.Clear){
						missionIdList.Add(data.MissionInfo.MissionId);
					}
				}
			}
			return missionIdList;
		}

		/// <summary>
		/// Missions outside their open time or without a tab mode are dropped. A null input or an
		/// uninitialised dictionary logs with a stack trace and changes nothing.
		/// </summary>
		private void RegisterMissionDataDic(List<PlayerMissionInfo> originalList){
			if(originalList == null){
				Debug.Log.WithStack("originalList is null.",true);
				return;
			}
			if(sortMissionDic_ == null){
				Debug.Log.WithStack("sortMissionDic_ is null.",true);
				return;
			}

			foreach(var item in sortMissionDic_){
				item.Value.Clear();
			}

			for(int i = 0; i < originalList.Count; i++){
				PlayerMissionInfo data = originalList[i];
				if(!MissionUtility.IsMissionOpenTime(data)) continue;

				MissionTabMode? tabMode = MissionUtility.GetTabModeFromMissionType(data);
				if(!tabMode.HasValue) continue;

				sortMissionDic_[tabMode.Value].Add(data);
			}
		}

		/// <summary>
		/// An unknown mode gets a new empty list that is not stored, so adding to it does not
		/// change the dictionary.
		/// </summary>
		private List<PlayerMissionInfo> GetMissionDataListForMode(MissionTabMode mode){
			if(sortMissionDic_ == null || !sortMissionDic_.ContainsKey(mode)) return new List<PlayerMissionInfo>();
			return sortMissionDic_[mode];
		}

		private int GetClearItemNum(List<PlayerMissionInfo> datalist){
			if(datalist == null) return 0;

			// Counts missions whose raw status value is 2; a null list counts as 0.
			return datalist.FindAll(x => x.MissionInfo.Status == 2).Count;
		}


		/// <summary>
		/// Normal and TotalRecode use the small panel and AllGotItem uses the big one; a mode not
		/// listed falls back to the small panel. The unused panel is deactivated before the other
		/// one is activated.
		/// </summary>
		private void PanelActivateFromMissionMode(MissionTabMode mode, List<PlayerMissionInfo> dataList, Action<List<PlayerMissionInfo>> dataSortCompleteAction){
			var activePanel		= scrollViewMissionListSmall_;
			var noActivePanel	= scrollViewMissionListBig_;

			switch(mode){
				case MissionTabMode.Normal:{
					//通常トライアルは小さい方のパネルを使用。
					activePanel		= scrollViewMissionListSmall_;
					noActivePanel	= scrollViewMissionListBig_;
					break;
				}
				case MissionTabMode.TotalRecode:{
					//トータルスコアは小さい方のパネルを使用。
					activePanel		= scrollViewMissionListSmall_;
					noActivePanel	= scrollViewMissionListBig_;
					break;
				}
				case MissionTabMode.AllGotItem:{
					//制覇記録は大きい方のパネルを使用。
					activePanel		= scrollViewMissionListBig_;
					noActivePanel	= scrollViewMissionListSmall_;
					break;
				}
			}

			noActivePanel.PanelDeactivate();
			activePanel.PanelActivate(dataList, mode, dataSortCompleteAction);
		}

		private void OpenMissionMusicDownloadAlertDialog(){
			MissionMusicDownloadAlertDialog alert = null;
			alert = DialogsManager.CreateDialog<MissionMusicDownloadAlertDialog>(MissionMusicDownloadAlertDialog.PREFAB_PATH);
			alert.SetUp();

			alert.OpenDialog(null, null, true);
		}



		#endregion == Utility ==





		#region == Struct ==

		/// <summary>
		/// Serializable so the parent object and score label can be set in the inspector as one
		/// field.
		/// </summary>
		[Serializable]
		public struct TotalRecodeObject{
			public GameObject ParentObj_;
			public UILabel TotalRecodeLabel_;
		}

		#endregion == Struct ==

	}
}
