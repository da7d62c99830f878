/*
 * Drives the settings dialog screen. On awake it loads each stored option from
 * DataManager.UserPreference into the toggle, button-switch and slider widgets and wires their
 * change handlers, and each handler writes the new value back into that same preference object.
 * OnActiveStart chooses which category tab set to show, using the passed actions and a tab type
 * that an earlier exit left in SettingsBetweenDisplaysData, and OnActiveComplete clears that type
 * and loads the note speed for the song in InGamePrepareData. Leaving the screen, or jumping to
 * the tap-timing or test-play screens, saves the preferences and sends push-tag changes and the
 * change log; the two jumps also stash the return display, the background and the BGM. Note speeds
 * are kept per song resource id and difficulty, or as one value for all songs, and while
 * currentSpeed_ is null every note-speed handler does nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using Valdezo.Parts.ButtonSwitch;
using Valdezo.Scene.HomeDialog.CommonUI;
using Valdezo.Scene.Common.UI;
using Valdezo.Utility;
using Valdezo.Const;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Game.NoteData;
using Valdezo.Scene; // GameManager.Displays
using Valdezo.Debug;

namespace Valdezo.Scene.HomeDialog.Settings
{
	/// <summary>
	/// 設定画面一番上
	/// </summary>
	public class SettingsTopDisplay : AbstractDialogDisplay
	{
		#region クラス
		/// <summary>
		/// スライダー設定用クラス
		/// </summary>
		[Serializable]
		public class SliderSettingClass : BaseCommonWidgetSettingClass<SettingType, UISlider>
		{
			// スライダーを動かした時に変動する数値を表示するためのラベル
			public UILabel percentNumLabel_;
			// スライダーを動かしたときに増減する範囲
			public int Range_;
			// スライダーが最小最大にくっつくタイプか
			public bool ExtendsMinusSide;
		}

		/// <summary>
		/// 「一般タブ」の内の、カテゴリごとの分別用
		/// </summary>
		public enum CategoryTabNormal
		{
			/// <summary>
			/// Each member is cast to int and passed to categoryTabNormal_.Change, so member order
			/// is the tab index and must match the switch's buttons.
			/// </summary>
			General,
			MusicPlay,
			Notification,
		}

		/// <summary>
		/// 「曲に関する設定タブ」の内の、カテゴリごとの分別用
		/// </summary>
		public enum CategoryTabMusicPlay
		{
			/// <summary>
			/// Cast to int and passed to categoryTabMusicSelect_.Change in SetUpCategoryTabs, so
			/// member order is the tab index there.
			/// </summary>
			MusicPlay,
			NoteSpeed,
		}

		/// <summary>
		/// カテゴリーの中に設定系のタブがある場合に、どのカテゴリータブ内のタブを開くか
		/// </summary>
		public enum CategoryTabType
		{
			/// <summary>
			/// None (0) is the "nothing pending" value for
			/// SettingsBetweenDisplaysData.AgoOpenSettingsTabType_; OnActiveStart ignores it and
			/// OnActiveComplete resets to it.
			/// </summary>
			None = 0,
			Normal,
			MusicSelect,
		}

		/// <summary>
		/// Links a song's music id to its resource id; note speeds are stored under the resource
		/// id. A default instance has both ids at 0, which the note-speed registration rejects.
		/// </summary>
		public struct SelectMusicPairData
		{
			public int musicId_;
			public int resourceId_;
		}
		#endregion
		
		#region Setting categorys.
		/// <summary>
		/// Only one of the two category switches is active at a time; SetUpCategoryTabs hides both
		/// and then shows the one that matches the entry route.
		/// </summary>
		[SerializeField, Header("カテゴリー選択タブ 通常時")]
		private ButtonSwitch categoryTabNormal_;
		[SerializeField, Header("カテゴリー選択タブ 楽曲選択時")]
		private ButtonSwitch categoryTabMusicSelect_;
		
		[Header("共通タブ")]
		[SerializeField]
		private ButtonSwitch textSpeedSwitch_;
		[SerializeField]
		private SliderSettingClass bgmVolumeSlider_;
		[SerializeField]
		private SliderSettingClass seVolumeSlider_;
		[SerializeField]
		private SliderSettingClass voiceVolumeSlider_;
		[SerializeField]
		private UIButton resetButton_;

		[SerializeField, Header("曲PLAY関連タブ")]
		private ButtonSwitch modeSelectSwitch_;
		[SerializeField]
		private ToggleSwitch shoutCutInToggle_;
		[SerializeField]
		private ToggleSwitch appealCutInToggle_;
		[SerializeField]
		private ToggleSwitch performanceToggle_;
		[SerializeField]
		private ButtonSwitch noteLauncherClearSwitch_;
		[SerializeField]
		private ButtonSwitch effectSwitch_;
		[SerializeField]
		private SliderSettingClass tapTimigSlider_;
		[SerializeField]
		private UIButton tapTimingSettingButton_;
		[SerializeField]
		private UIButton tapTimingTestPlayButton_;

		[SerializeField, Header("通知タブ")]
		private ToggleSwitch noticeRecoveryToggle_;
		[SerializeField]
		private ToggleSwitch noticeMessageToggle_;
		[SerializeField]
		private ToggleSwitch noticeCampaignToggle_;

		[SerializeField, Header("ノートスピード設定タブ")]
		private GameObject musicBpmParentObj_;
		[SerializeField]
		private UILabel currntMusicBpmLabel_;

		/// <summary>
		/// Not added to sliderSettingList_, so OnChangeSlider and SetSave never touch it; it has
		/// its own handlers in the note speed region.
		/// </summary>
		[SerializeField]
		private SliderSettingClass noteSpeedSlider_;
		[SerializeField]
		private UIButton noteSpeedSettingButton_;
		[SerializeField]
		private UIButton noteSpeedResetButton_;
		[SerializeField]
		private UIButton allNoteSpeedSettingButton_;
		[SerializeField]
		private UIButton allNoteSpeedResetButton_;

		/// <summary>
		/// Filled in SetUpSettingAll; ResetSettingValue searches these lists by group id (the int
		/// value of SettingType) to move a widget to a new value.
		/// </summary>
		private List<ToggleSwitch> toggleSwitchList_ = new List<ToggleSwitch>();
		private List<ButtonSwitch> buttonSwitchList_ = new List<ButtonSwitch>();
		/// <summary>
		/// Serialized, so it may already hold inspector entries before SetUpSettingAll appends the
		/// four sliders. Both loops over it cast each element to SliderSettingClass, so every entry
		/// must be that subclass.
		/// </summary>
		[SerializeField]
		private List<BaseCommonWidgetSettingClass<SettingType, UISlider>> sliderSettingList_ = new List<BaseCommonWidgetSettingClass<SettingType, UISlider>>();
		/// <summary>
		/// 管轄をまとめているクラス
		/// </summary>
		private SettingsDisplayManager displayManager_ = null;

		/// <summary>
		/// Loaded on awake and passed to SettingUtility.SendLogData on each exit path.
		/// </summary>
		private SettingsSendLog settingsSendLog_;

		/// <summary>
		/// Filled from Localization on awake and played by OnChangedVoiceSlider.
		/// </summary>
		private string VoiceNameVcVolume;
		private void InitConstForLocalization()
		{
			VoiceNameVcVolume = Localization.Get("VoiceName_Setting_VoiceVolume");
		}

        #region ノートスピード設定用の変数たち
		/// <summary>
		/// Snapshot of the two push-notification flags, taken on awake. CheckPushValues compares
		/// against it so that a tag is sent only when a flag really changed.
		/// </summary>
		private SettingPushChecker settingPushChecker_;
		/// <summary>
		/// Set in OnActiveStart and copied into AgoOpenSettingsTabType_ before a jump, so returning
		/// to this screen reopens the same tab set.
		/// </summary>
		private CategoryTabType currenrtCategoryType_;
        /// <summary>
        /// Cache for GetMusicPairDataFromMusicId, keyed by musicId_ alone.
        /// </summary>
        private SelectMusicPairData currentMusicPairData_;
		/// <summary>
		/// Null means no note speed is loaded and the note-speed handlers return early; otherwise
		/// it holds the clamped step value shown on the slider.
		/// </summary>
		private int? currentSpeed_;
		#endregion
		#endregion Setting categorys.

		#region mono
		// 基本はアクティブの時のみ呼出し
		protected override void OnAwake()
		{
			// Must run before anything reads VoiceNameVcVolume.
			InitConstForLocalization();
			settingsSendLog_ = SettingUtility.LoadLogData(); // ユーザー操作による設定の変更ログを送り出すために

			// Registering with the parent manager under HomeDialogDisplay.SettingsTop lets the
			// dialog route to this display; it assumes a SettingsDisplayManager exists among the
			// parents.
			displayManager_ = NGUITools.FindInParents<SettingsDisplayManager>(gameObject);
			displayManager_.RegistDisplay(HomeDialogDisplay.SettingsTop, this);

			DialogHeaderSetting_ = new DialogHeaderSetting(AbstractHomeDialogCommonUIController.State.Show, Localization.Get("HomeDialog_Header_OtherMenu"));
			DialogBeforeDisplayButtonSetting_ = new DialogBeforeDisplayButtonSetting(AbstractHomeDialogCommonUIController.State.Hide, HomeDialogDisplay.OtherMenuTop, Localization.Get("Settings_ReturnButton"));
			// プッシュ設定の値を保持
			settingPushChecker_.NoticeMessage_ = DataManager.UserPreference.OptionMessageNotificationFlag;
			// These two values are the baseline that CheckPushValues later compares the edited
			// preferences against.
			settingPushChecker_.NoticeCampaign_ = DataManager.UserPreference.OptionCampaignNotificationFlag;

			// setup各ボタンスイッチウィジット
			SetUpSettingAll();
			// setupノートスピード関連ウィジェット
			InitNoteSpeedData();
		}

		/// <summary>
		/// 遷移元に応じてカテゴリータブを設定する
		/// </summary>
		public override IEnumerator OnActiveStart(SpesialProcessInTargetDisplay[] actionTypeArray)
		{
			// The default is the normal tab set. A SettingMusicSelect action switches to the
			// music-select set, and AfterTapTimingScene only changes which inner tab opens first.
			CategoryTabType fromCategoryMusicToTab = CategoryTabType.Normal;
			SpesialProcessInTargetDisplay tabSelectType = SpesialProcessInTargetDisplay.None;
			if(actionTypeArray != null)
			{
				foreach(SpesialProcessInTargetDisplay type in actionTypeArray)
				{
					switch(type)
					{
						case SpesialProcessInTargetDisplay.SettingMusicSelect:
							fromCategoryMusicToTab = CategoryTabType.MusicSelect;
							break;
						case SpesialProcessInTargetDisplay.AfterTapTimingScene:
							tabSelectType = (SpesialProcessInTargetDisplay.AfterTapTimingScene);
							break;
						default: // 何もしない
							break;
					}
				}
			}

			// 楽曲選択を経由する場合は、カテゴリタブタイプを変更する
			if(DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsTabType_ != CategoryTabType.None)
			{
				// A tab type that an earlier jump left behind overrides the passed actions. It is
				// cleared in OnActiveComplete, so it applies to one return only.
				fromCategoryMusicToTab = DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsTabType_;
			}
			
			SetUpCategoryTabs(fromCategoryMusicToTab, tabSelectType);
			this.currenrtCategoryType_ = fromCategoryMusicToTab;

			yield break;
		}

		public override IEnumerator OnActiveComplete()
		{
			// Runs on every activation, so the slider reflects the current song in
			// InGamePrepareData and any change made while the screen was away.
			UpdateNoteSpeedParts();
			DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsTabType_ = CategoryTabType.None;
			yield break;
		}

		public override IEnumerator OnDeactiveStart()
		{
			// Order matters: the speed is dropped first so no note-speed handler acts mid-exit,
			// then preferences are saved before push tags and the change log go out.
			ResetNoteSpeedData();
			UserPreferenceUtility.Save( DataManager.UserPreference );
			CheckPushValues();

			SettingUtility.SendLogData( settingsSendLog_ );
			yield break;
		}

		public override IEnumerator OnDeactiveComplete()
		{
			yield break;
		}
		#endregion

		#region func.
		/// <summary>
		/// 設定画面で確認できるデータのsetup
		/// </summary>
		private void SetUpSettingAll()
		{
			// Each toggle gets its SettingType as group id and its saved 0/1 state as a bool, so
			// OnChangeToggleSwitch can map the widget back to its preference by group id.
			ToggleSwitchUtility.AddWithSetUp(toggleSwitchList_, shoutCutInToggle_, (int)SettingType.CutInShout, GetSaveInBool(SettingType.CutInShout), OnChangeToggleSwitch);
			ToggleSwitchUtility.AddWithSetUp(toggleSwitchList_, appealCutInToggle_, (int)SettingType.CutInAppeal, GetSaveInBool(SettingType.CutInAppeal), OnChangeToggleSwitch);
			ToggleSwitchUtility.AddWithSetUp(toggleSwitchList_, performanceToggle_, (int)SettingType.Performance, GetSaveInBool(SettingType.Performance), OnChangeToggleSwitch);
			ToggleSwitchUtility.AddWithSetUp(toggleSwitchList_, noticeRecoveryToggle_, (int)SettingType.NoticeRecovery, GetSaveInBool(SettingType.NoticeRecovery), OnChangeToggleSwitch);
			ToggleSwitchUtility.AddWithSetUp(toggleSwitchList_, noticeMessageToggle_, (int)SettingType.NoticeMessage, GetSaveInBool(SettingType.NoticeMessage), OnChangeToggleSwitch);
			ToggleSwitchUtility.AddWithSetUp(toggleSwitchList_, noticeCampaignToggle_, (int)SettingType.NoticeCampaign, GetSaveInBool(SettingType.NoticeCampaign), OnChangeToggleSwitch);
			
			// Button switches start at the saved index, which is read as an int with no
			// conversion.
			ButtonSwitchUtility.AddWithSetUp(buttonSwitchList_, textSpeedSwitch_, (int)SettingType.TextSpeed, GetSave(SettingType.TextSpeed), OnChangeButtonSwitch);
			ButtonSwitchUtility.AddWithSetUp(buttonSwitchList_, modeSelectSwitch_, (int)SettingType.ModeSelect, GetSave(SettingType.ModeSelect), OnChangeButtonSwitch);
			ButtonSwitchUtility.AddWithSetUp(buttonSwitchList_, noteLauncherClearSwitch_, (int)SettingType.NoteLauncherClear, GetSave(SettingType.NoteLauncherClear), OnChangeButtonSwitch);
			ButtonSwitchUtility.AddWithSetUp(buttonSwitchList_, effectSwitch_, (int)SettingType.Effect, GetSave(SettingType.Effect), OnChangeButtonSwitch);
			
			// The sliders must be in the list before their values are set, because
			// SetValueSliderFromSliderSettingList finds the widget by searching the list.
			AddSliderSettingList(bgmVolumeSlider_);
			AddSliderSettingList(seVolumeSlider_);
			AddSliderSettingList(voiceVolumeSlider_);
			AddSliderSettingList(tapTimigSlider_);
			
			SetValueSliderFromSliderSettingList(SettingType.VolumeBgm, GetSave(SettingType.VolumeBgm));
			SetValueSliderFromSliderSettingList(SettingType.VolumeSe, GetSave(SettingType.VolumeSe));
			SetValueSliderFromSliderSettingList(SettingType.VolumeVoice, GetSave(SettingType.VolumeVoice));
			SetValueSliderFromSliderSettingList(SettingType.TapTiming, GetSave(SettingType.TapTiming));

			EventDelegate.Set(tapTimingSettingButton_.onClick, OnTransitionTapTimingScene);
			EventDelegate.Set(tapTimingTestPlayButton_.onClick, OnTransitionTestPlayScene);
		}

		/// <summary>
		/// スライダー用設定クラスリストに作成したクラスを登録
		/// </summary>
		private void AddSliderSettingList(BaseCommonWidgetSettingClass<SettingType, UISlider> slider)
		{
			// Uses Add rather than Set, so OnChangeSlider is appended to whatever onChange
			// handlers the widget already has.
			EventDelegate.Add(slider.Widget_.onChange, OnChangeSlider);
			sliderSettingList_.Add(slider);
		}

		/// <summary>
		/// スライダーのvalueをカテゴリーから割り出し設定する
		/// </summary>
		private bool SetValueSliderFromSliderSettingList(SettingType category, int percent)
		{
			// Converts a stored number into a 0..1 slider value. Example: Range_ 100, not
			// ExtendsMinusSide, percent 50 gives range 0.01 and value 0.5. Example:
			// ExtendsMinusSide, Range_ 50, percent -10 gives start 0.5, range 0.5/50 = 0.01 and
			// value 0.4. If Range_ is 0, each step is 0.01.
			UISlider settingTargetsSlider = null;
			// The BGM side effect runs before the search and whether or not a matching slider is
			// found.
			AddValueSlider(category, percent);
			foreach (SliderSettingClass slider in sliderSettingList_)
			{
				if(slider.Enum_ == category)
				{
					float minRangePercent = 0f;
					if(slider.ExtendsMinusSide)
					{
						minRangePercent = 0.5f;
					}
					float range = 0.01f; // 増やし幅。範囲未設定時の初期値
					if(slider.Range_ > 0)
					{
						range = (1f - minRangePercent) / slider.Range_; // UIProgressBarのvalueを直接決めてやる変数。
					}
					settingTargetsSlider = slider.Widget_;
					if(settingTargetsSlider != null)
					{
						float setVal = minRangePercent + (percent * range);
						settingTargetsSlider.value = setVal;
					}
					// Only the first entry whose Enum_ matches is set.
					break;
				}
			}
			// Returns false when no entry matches the category or its widget is null;
			// ResetSettingValue then logs and skips saving.
			bool isSucceed = true;
			if(settingTargetsSlider == null)
			{
				isSucceed = false;
			}
			return isSucceed;
		}

		/// <summary>
		/// categoryTab変更
		/// </summary>
		private void OnChangeCategoryTab(ButtonSwitch buttonSwitch)
		{	
			// Only reapplies the switch's current index; category tabs are never saved as
			// preferences.
			if(buttonSwitch == null)
			{
				return;
			}
			if(buttonSwitch.CurrentIndexNo_ == null)
			{
				return;
			}
			int nextNo = (int)buttonSwitch.CurrentIndexNo_;
			buttonSwitch.Change(nextNo);
		}

		/// <summary>
		/// スライドバー操作時に起動
		/// </summary>
		private void OnChangeSlider()
		{
			// UIProgressBar.current is the bar firing onChange. Every list entry whose widget is
			// that same instance gets handled, because the loop does not stop at a match.
			UIProgressBar operatedSlider = UIProgressBar.current;
			if(operatedSlider == null)
			{
				return;
			}

			foreach (SliderSettingClass slider in sliderSettingList_)
			{
				if(slider.IsSameInstanceWidget((UISlider)operatedSlider))
				{
					float minRangePercent = 0f;
					int range = 1;
					if(slider.ExtendsMinusSide == true)
					{
						minRangePercent = 0.5f;
						range = 2;
					}
					int maxPercent = 100;
					if(slider.Range_ > 0)
					{
						maxPercent = slider.Range_;
					}
					// Inverse of SetValueSliderFromSliderSettingList. Example: ExtendsMinusSide
					// with Range_ 50 and value 0.4 gives (0.4 - 0.5) * (50 * 2) = -10. A plain
					// slider with no Range_ and value 0.5 gives 0.5 * 100 = 50.
					int percent = Mathf.RoundToInt((slider.Widget_.value - minRangePercent) * (maxPercent * range));

					// Only the in-memory preference changes here; the file is written when the
					// screen is left or a jump happens.
					SetSave((int)slider.Enum_, percent);
					AddValueSlider(slider.Enum_, percent);
					if(slider.percentNumLabel_ != null) // UIWidgetNullSafe
					{
						slider.percentNumLabel_.text = percent.ToString();
					}
				}
			}
		}

		/// <summary>
		/// Or ループ型ボタンスイッチ
		/// </summary>
		private void OnChangeButtonSwitch(ButtonSwitch buttonSwitch)
		{
			// Reapplies the index the switch now reports, then stores that same index as the
			// preference value.
			if(buttonSwitch == null)
			{
				return;
			}
			if(buttonSwitch.CurrentIndexNo_ == null)
			{
				return;
			}
			int nextNo = (int)buttonSwitch.CurrentIndexNo_;
			buttonSwitch.Change(nextNo);
			
			SetSave(buttonSwitch.GroupId_, buttonSwitch.CurrentIndexNo_.Value);
			
			// A ModeSelect change may rewrite four other settings, and a change to one of those
			// four may clear ModeSelect.
			OptionChangedProcess(buttonSwitch.GroupId_, buttonSwitch.CurrentIndexNo_.Value);
			// SE再生
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
		}

		/// <summary>
		/// 切替スイッチ
		/// </summary>
		private void OnChangeToggleSwitch(ToggleSwitch toggleSwitch)
		{
			if(toggleSwitch == null)
			{
				return;
			}
			// 設定値の対象元情報を引き出す
			bool nextState = !toggleSwitch.IsSwitchState_;
			// The new state is worked out here from the old one, rather than read from the widget
			// afterwards, so the saved value and the widget agree.
			toggleSwitch.Change(nextState);
			// プッシュ通信フラグ0か1が入る
			SetSave(toggleSwitch.GroupId_, Utility.Utility.ConvertInt(nextState));
			OptionChangedProcess(toggleSwitch.GroupId_, Utility.Utility.ConvertInt(nextState));
			// SE再生
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
		}

		/// <summary>
		/// 設定項目ごとに変更後のパーツを切り替えたい場合、この操作を行う
		/// </summary>
		private void OptionChangedProcess(int groupId, int indexNoOrIsState)
		{
			// A preset and its four member settings are kept in step. Picking a ModeSelect preset
			// writes fixed SettingConst values into CutInShout, CutInAppeal, Performance and
			// Effect. Changing any of those four by hand sets ModeSelect to -9999.
			// ResetSettingValue does not call back into this method, so the two directions cannot
			// loop.
			switch((SettingType)groupId)
			{
				case SettingType.ModeSelect: // OnChangeButtonSwitchで引数として与えられている属性の型は切り替え先正しくはナンバーなので注意
					// An index with no matching SettingPerformanceType case leaves the four
					// settings unchanged.
					switch((SettingPerformanceType)indexNoOrIsState)
					{
						case SettingPerformanceType.MostLight:
							ResetSettingValue(SettingType.CutInShout, (int)SettingConst.MOSTLIGHT_CUTINSHOUT);
							ResetSettingValue(SettingType.CutInAppeal, (int)SettingConst.MOSTLIGHT_CUTINAPPEAL);
							ResetSettingValue(SettingType.Performance, (int)SettingConst.MOSTLIGHT_PERFORMANCE);
							ResetSettingValue(SettingType.Effect, (int)SettingConst.MOSTLIGHT_EFFECT);
							break;
						case SettingPerformanceType.Light:
							ResetSettingValue(SettingType.CutInShout, (int)SettingConst.LIGHT_CUTINSHOUT);
							ResetSettingValue(SettingType.CutInAppeal, (int)SettingConst.LIGHT_CUTINAPPEAL);
							ResetSettingValue(SettingType.Performance, (int)SettingConst.LIGHT_PERFORMANCE);
							ResetSettingValue(SettingType.Effect, (int)SettingConst.LIGHT_EFFECT);
							break;
						case SettingPerformanceType.Standard:
							ResetSettingValue(SettingType.CutInShout, (int)SettingConst.STANDARD_CUTINSHOUT);
							ResetSettingValue(SettingType.CutInAppeal, (int)SettingConst.STANDARD_CUTINAPPEAL);
							ResetSettingValue(SettingType.Performance, (int)SettingConst.STANDARD_PERFORMANCE);
							ResetSettingValue(SettingType.Effect, (int)SettingConst.STANDARD_EFFECT);
							break;
						case SettingPerformanceType.HighProduction:
							ResetSettingValue(SettingType.CutInShout, (int)SettingConst.HIGHPRODUCTION_CUTINSHOUT);
							ResetSettingValue(SettingType.CutInAppeal, (int)SettingConst.HIGHPRODUCTION_CUTINAPPEAL);
							ResetSettingValue(SettingType.Performance, (int)SettingConst.HIGHPRODUCTION_PERFORMANCE);
							ResetSettingValue(SettingType.Effect, (int)SettingConst.HIGHPRODUCTION_EFFECT);
							break;
					}
					break;
				case SettingType.CutInShout:
				case SettingType.CutInAppeal:
				case SettingType.Performance:
				case SettingType.Effect:
					ResetSettingValue(SettingType.ModeSelect, -9999);
					break;
				default: // 何もしない
				break;
			}
		}

		/// <summary>
		/// 「全体設定」Tabの基本設定に戻すボタンの挙動
		/// </summary>
		public void OnPushResetButton()
		{
			// Each call moves the widget and saves its value; a slider's percent label is not
			// rewritten here.
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );

			ResetSettingValue(SettingType.TextSpeed, 1);
			ResetSettingValue(SettingType.VolumeBgm, 50);
			ResetSettingValue(SettingType.VolumeSe, 80);
			ResetSettingValue(SettingType.VolumeVoice, 50);
		}

		/// <summary>
		/// 「楽曲に関する設定」Tabのパフォーマンス設定に戻すボタンの挙動
		/// </summary>
		public void OnPushResetButton2()
		{
			// SE再生
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );

			// The preset is derived from the stored EffectLevel, not from the current ModeSelect.
			// Then OptionChangedProcess is called by hand, because ResetSettingValue alone would
			// not push the preset's values into the four dependent settings.
			SettingPerformanceType currentPerformanceType = SettingUtility.ConvertSettingPerformanceType((EffectLevel)DataManager.UserPreference.EffectLevel);
			ResetSettingValue(SettingType.ModeSelect, (int)currentPerformanceType);
			OptionChangedProcess((int)SettingType.ModeSelect, (int)currentPerformanceType);

			ResetSettingValue(SettingType.NoteLauncherClear, 0);
			ResetSettingValue(SettingType.TapTiming, 0);
		}

		/// <summary>
		/// 同系統の設定値をリセットする場合、操作する
		/// </summary>
		private void ResetSettingValue(SettingType type, int setValue)
		{
			// Moves the widget first and writes the preference only if the widget update
			// succeeded, so widget and preference stay in step. A type with no case here, or no
			// matching widget, logs an error and saves nothing.
			bool isReseted = false;

			switch(type)
			{
				case SettingType.VolumeBgm:
				case SettingType.VolumeSe:
				case SettingType.VolumeVoice:
				case SettingType.TapTiming: // スライダー
					isReseted = SetValueSliderFromSliderSettingList(type, setValue);
					break;
				case SettingType.TextSpeed:
				case SettingType.Effect:
				case SettingType.NoteLauncherClear:
				case SettingType.ModeSelect: // ボタンスイッチ
					isReseted = ButtonSwitchUtility.ChangeInGroupId(buttonSwitchList_, (int)type, setValue);
					break;
				case SettingType.CutInShout:
				case SettingType.CutInAppeal:
				case SettingType.Performance:
				case SettingType.NoticeRecovery:
				case SettingType.NoticeMessage:
				case SettingType.NoticeCampaign: // トグル
					// Toggle values are stored as ints and turned into a bool for the widget; the
					// int setValue is what gets saved.
					isReseted = ToggleSwitchUtility.ChangeInGroupId(toggleSwitchList_, (int)type, Utility.Utility.ConvertBool(setValue));
					break;
				default: // 何もしない
				break;
			}
			if(isReseted == false)
			{
				Log.Error("SettingsTopDisplay.ResetSettingValue() : Not Exist SettingParts! (SettingType : " + type + ")");
				return;
			}
			SetSave((int)type, setValue);
		}

		/// <summary>
		/// 保存情報を取り出す
		/// </summary>
		private int GetSave(SettingType type)
		{
			// Maps each SettingType to its UserPreference field. SetSave must cover the same
			// types, or a value could be read but never written.
			switch(type)
			{
				case SettingType.TextSpeed: return DataManager.UserPreference.OptionTextSpeed;
				case SettingType.VolumeBgm: return DataManager.UserPreference.OptionBgmVolume;
				case SettingType.VolumeSe: return DataManager.UserPreference.OptionSeVolume;
				case SettingType.VolumeVoice: return DataManager.UserPreference.OptionVoiceVolume;
				case SettingType.ModeSelect: return DataManager.UserPreference.OptionModeSelect;
				case SettingType.CutInShout: return DataManager.UserPreference.OptionSkillCutinFlag;
				case SettingType.CutInAppeal: return DataManager.UserPreference.OptionAppealCutinFlag;
				case SettingType.Performance: return DataManager.UserPreference.OptionPerformanceFlag;
				case SettingType.NoteLauncherClear: return DataManager.UserPreference.OptionNoteLauncherClearFlag;
				case SettingType.Effect: return DataManager.UserPreference.OptionEffectSize;
				case SettingType.TapTiming: return DataManager.UserPreference.OptionTapTiming;
				case SettingType.NoticeRecovery: return DataManager.UserPreference.OptionStaminaNotificationFlag;
				case SettingType.NoticeMessage: return DataManager.UserPreference.OptionMessageNotificationFlag;
				case SettingType.NoticeCampaign: return DataManager.UserPreference.OptionCampaignNotificationFlag;
			}

			// An unmapped type logs and reads as 0, which a toggle would show as off.
			Log.Error("SettingTopDisplay.GetSaveData() Log: Not Found SettingType!!!");
			return 0;
		}

		/// <summary>
		/// 保存情報を取り出し、boolに変換し出力する
		/// </summary>
		private bool GetSaveInBool(SettingType type)
		{
			return Utility.Utility.ConvertBool(GetSave(type));
		}

		/// <summary>
		/// 保存情報を受け取る
		/// </summary>
		private void SetSave(int categoryNum, int dataValue)
		{
			// Takes an int because widgets report their group id as an int; the value is stored
			// unchanged, with no range check.
			switch((SettingType)categoryNum)
			{
				case SettingType.TextSpeed: 
					DataManager.UserPreference.OptionTextSpeed = dataValue;
					break;
				case SettingType.VolumeBgm:
					DataManager.UserPreference.OptionBgmVolume = dataValue;
					break;
				case SettingType.VolumeSe: 
					DataManager.UserPreference.OptionSeVolume = dataValue;
					break;
				case SettingType.VolumeVoice: 
					DataManager.UserPreference.OptionVoiceVolume = dataValue;
					break;
				case SettingType.ModeSelect:
					DataManager.UserPreference.OptionModeSelect = dataValue;
					break;
				case SettingType.CutInShout:
					DataManager.UserPreference.OptionSkillCutinFlag = dataValue;
					break;
				case SettingType.CutInAppeal:
					DataManager.UserPreference.OptionAppealCutinFlag = dataValue;
					break;
				case SettingType.Performance:
					DataManager.UserPreference.OptionPerformanceFlag = dataValue;
					break;
				case SettingType.NoteLauncherClear:
					DataManager.UserPreference.OptionNoteLauncherClearFlag = dataValue;
					break;
				case SettingType.Effect:
					DataManager.UserPreference.OptionEffectSize = dataValue;
					break;
				case SettingType.TapTiming:
					DataManager.UserPreference.OptionTapTiming = dataValue;
					break;
				case SettingType.NoticeRecovery:
					DataManager.UserPreference.OptionStaminaNotificationFlag = dataValue;
					break;
				case SettingType.NoticeMessage:
					DataManager.UserPreference.OptionMessageNotificationFlag = dataValue;
					break;
				case SettingType.NoticeCampaign:
					DataManager.UserPreference.OptionCampaignNotificationFlag = dataValue;
					break;
				default:
					Log.Error("SettingTopDisplay.GetSaveData() Log: Not Found categoryNum!!");
				break;
			}
		}

		/// <summary>
		/// カテゴリータブ情報fromAboutMusic分化及びsetup
		/// </summary>
		private void SetUpCategoryTabs(CategoryTabType categoryType, SpesialProcessInTargetDisplay actionType)
		{			
			// Both switches are set up and hidden before one is shown. A None type leaves both
			// hidden, but OnActiveStart only passes Normal or MusicSelect.
			categoryTabNormal_.SetUp(-9999, OnChangeCategoryTab);
			categoryTabNormal_.gameObject.SetActive(false);
			categoryTabMusicSelect_.SetUp(-9999, OnChangeCategoryTab);
			categoryTabMusicSelect_.gameObject.SetActive(false);

			switch(categoryType)
			{
				case CategoryTabType.Normal:
					// Coming back from the tap-timing screen opens the music-play tab, because the
					// tap-timing controls live there.
					CategoryTabNormal categoryTabNormal = CategoryTabNormal.General;//default
					if(actionType == SpesialProcessInTargetDisplay.AfterTapTimingScene)
					{
						categoryTabNormal = CategoryTabNormal.MusicPlay;
					}
					categoryTabNormal_.gameObject.SetActive(true);
					categoryTabNormal_.Change((int)categoryTabNormal);
					break;
				case CategoryTabType.MusicSelect:
					var categoryTabMusic = CategoryTabMusicPlay.NoteSpeed;
					if(actionType == SpesialProcessInTargetDisplay.AfterTapTimingScene)
					{
						categoryTabMusic = CategoryTabMusicPlay.MusicPlay;
					}
					categoryTabMusicSelect_.gameObject.SetActive(true);
					categoryTabMusicSelect_.Change((int)categoryTabMusic);
					break;
			}
		}

		/// <summary>
		/// 音量スライダー変更時の特殊処理
		/// </summary>
		private void AddValueSlider(SettingType targetEnum, int value)
		{
			// Only the BGM slider has a live side effect; the value argument is not used by any
			// case.
			switch (targetEnum)
			{
				case SettingType.VolumeBgm:
					OnChangedBGMSlider();
					break;
				default: // 何もしない
				break;
			}
		}
		/// <summary>
		/// BGM音量バー専用処理
		/// </summary>
		public void OnChangedBGMSlider()
		{
			// Called on every BGM slider change and on every BGM slider reset through
			// SetValueSliderFromSliderSettingList.
			MainSoundManager.Instance_.SetBGMVolumeOption(1);
		}
		/// <summary>
		/// SE音量バー専用処理
		/// </summary>
		public void OnChangedSESlider()
		{
			// Public and not wired up by this class; presumably hooked to a widget elsewhere.
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
		}
		/// <summary>
		/// Voice音量バー専用処理
		/// </summary>
		public void OnChangedVoiceSlider()
		{
			MainSoundManager.Instance_.PlayVoice( VoiceNameVcVolume );
		}

		/// <summary>
		/// タップタイミング設定画面への遷移設定
		/// </summary>
		private void OnTransitionTapTimingScene()
		{
			// Does the same save, push and log steps as OnDeactiveStart, because the screen is
			// left through a scene fade instead.
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );
			
			UserPreferenceUtility.Save(DataManager.UserPreference);

			CheckPushValues();

			SettingUtility.SendLogData( settingsSendLog_ );

			CheckTransitionDisplay();
			// These values in SettingsBetweenDisplaysData let the target scene open its start
			// popup and let the route back restore this tab set, background and BGM.
			DataManager.SettingsBetweenDisplaysData.TapTimingScenePopupType_ = TapTimingSettingScene.TapTimingScenePopupType.SettingStartPopup;
			DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsTabType_ = this.currenrtCategoryType_;
			SetHoldBackgroundData();
			SetHoldBgmData();
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TapTimingSettingSelecter, Color.black, false, null);
		}

		/// <summary>
		/// テストプレイ画面へ直接遷移設定
		/// </summary>
		private void OnTransitionTestPlayScene()
		{
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );

			UserPreferenceUtility.Save(DataManager.UserPreference);
			
			CheckPushValues();

			SettingUtility.SendLogData( settingsSendLog_ );

			CheckTransitionDisplay();
			// Backs up the whole current game setup before it is overwritten below, so the test
			// play can leave the player's real selection restorable.
			DataManager.SettingsBetweenInGamePrepareData.Set(
				DataManager.InGamePrepareData.MusicId_,
				DataManager.InGamePrepareData.Difficulty_,
				DataManager.InGamePrepareData.PlayType_,
				DataManager.InGamePrepareData.DeckInfo_,
				DataManager.InGamePrepareData.StageGuestInfo_,
				DataManager.InGamePrepareData.PlayerAvatarId_,
				DataManager.InGamePrepareData.LeftPlayerCostumeId_,
				DataManager.InGamePrepareData.RightPlayerCostumeId_,
				DataManager.InGamePrepareData.IsAutoBlow_,
				DataManager.InGamePrepareData.GameType_,
				DataManager.InGamePrepareData.EventId_,
				DataManager.InGamePrepareData.InGameType_,
				DataManager.InGamePrepareData.PlayRate_,
				DataManager.InGamePrepareData.LessonTimeNoticeId_,
				DataManager.InGamePrepareData.ClearDropType_,
				DataManager.InGamePrepareData.ClearDropId_
			);
			
			// The fixed music id and difficulty here must match the pair passed to
			// GetMusicScoreFilePath, or the loaded score would not belong to the selected song.
			// PlayType_ and the other fields are kept.
			DataManager.InGamePrepareData.MusicId_ = 10002;
			DataManager.InGamePrepareData.Difficulty_ = 1;
			DataManager.InGamePrepareData.DeckInfo_ = new DeckInfo();
			DataManager.InGamePrepareData.GameType_ = InGame.GameType.TestPlay;
			DataManager.InGamePrepareData.InGameType_ = Utility.InGameType.TestPlay;
			NoteDataFileManager.SelectedString = MusicScoreUtility.GetMusicScoreFilePath(10002, 1);
			DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsTabType_ = this.currenrtCategoryType_;

			SetHoldBackgroundData();
			SetHoldBgmData();
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InGamePlay, Color.black, false, null);
		}

		private void CheckTransitionDisplay()
		{
			// From a gacha result the return target becomes the matching gacha top screen; any
			// other display is stored as it is.
			if(GameManager.Instance_.CurrentDisplay_ == GameManager.Displays.PayGachaResult)
			{
				DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_ = GameManager.Displays.PayGachaTop;
			}
			else if(GameManager.Instance_.CurrentDisplay_ == GameManager.Displays.FreeGachaResult)
			{
				DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_ = GameManager.Displays.FreeGachaTop;
			}
			else
			{
				DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_ = GameManager.Instance_.CurrentDisplay_;
			}
		}

		/// <summary>
		/// idの保持
		/// </summary>
		private void SetHoldBackgroundData()
		{
			// Keeps the background's target id and blur flag so the return route can rebuild the
			// same background.
			Background currentBackground = CommonUIManager.Instance_.Background_;
			SettingsBetweenDisplaysData holdData = DataManager.SettingsBetweenDisplaysData;
			holdData.AgoBackgroundId_ = currentBackground.TargetIdNumber_;
			holdData.AgoBackgroundBlurEnabled_ = currentBackground.TargetBlurEnable_;
		}

		/// <summary>
		/// id, 又はCueNameの保持
		/// </summary>
		private void SetHoldBgmData()
		{
			SettingsBetweenDisplaysData holdData = DataManager.SettingsBetweenDisplaysData;
			// Exactly one of the id and the cue name is kept, and the other is cleared to 0 or
			// empty, so the restorer can tell which one to use.
			if(MainSoundManager.Instance_.IsBGMonID())
			{
				holdData.BeforeBgmId_ = MainSoundManager.Instance_.GetTheBGMCueID();
				holdData.BeforeBgmCueName_ = string.Empty;
			}
			else
			{
				holdData.BeforeBgmId_ = 0;
				holdData.BeforeBgmCueName_ = MainSoundManager.Instance_.GetTheBGMCueName();
			}
		}

		/// <summary>
		/// プッシュ設定の変更情報を送る
		/// </summary>
		private void CheckPushValues()
		{
			// Sends a tag only when a flag differs from the awake snapshot, then updates the
			// snapshot, so calling this again without edits sends nothing. Only the value 1
			// becomes "1"; any other value sends "0".
			int struseMessagePush_ = DataManager.UserPreference.OptionMessageNotificationFlag;
			if( settingPushChecker_.NoticeMessage_ != struseMessagePush_ )
			{
				PushControl.ValdezoSetTag( PushControl.ValdezoTag.Message, struseMessagePush_ == 1 ? "1" : "0" );	// プッシュ通知にメッセージ情報が来る、来ないを設定
				settingPushChecker_.NoticeMessage_ = struseMessagePush_;
			}
			int struseCampaignPush_ = DataManager.UserPreference.OptionCampaignNotificationFlag;
			if( settingPushChecker_.NoticeCampaign_ != struseCampaignPush_ )
			{
				PushControl.ValdezoSetTag( PushControl.ValdezoTag.Campaign, struseCampaignPush_ == 1 ? "1" : "0" );	// プッシュ通知にキャンペーン情報が来る、来ないを設定
				settingPushChecker_.NoticeCampaign_ = struseCampaignPush_;
			}
		}
		#endregion func.

		#region ノートスピード関連
		/// <summary>
		/// ノートスピード関連のイベントを登録する
		/// </summary>
		private void InitNoteSpeedData()
		{
			// Uses Set, so each widget ends up with exactly this one handler.
			EventDelegate.Set(noteSpeedSlider_.Widget_.onChange, OnChangeNoteSpeedSlider);
			EventDelegate.Set(noteSpeedSettingButton_.onClick, OnPushNoteSpeedSettingButton);
			EventDelegate.Set(noteSpeedResetButton_.onClick, OnPushNoteSpeedResetButton);
			EventDelegate.Set(allNoteSpeedSettingButton_.onClick, OnPushAllNoteSpeedSettingButton);
			EventDelegate.Set(allNoteSpeedResetButton_.onClick, OnPushAllNoteSpeedResetButton);
		}

		/// <summary>
		/// 楽曲選択から直接遷移してきた場合に初期化
		/// </summary>
		private void ResetNoteSpeedData()
		{
			// Makes every note-speed handler a no-op until OnActiveComplete reloads the speed
			// through UpdateNoteSpeedParts.
			this.currentSpeed_ = null;
		}

		/// <summary>
		/// ノートスピード調整のパーツを更新する
		/// </summary>
		private void UpdateNoteSpeedParts()
		{
			// Looks up the saved speed for the current song's resource id and difficulty, then
			// shows it on the slider. The BPM row is hidden when the profile has no BPM.
			int musicId = DataManager.InGamePrepareData.MusicId_;
			SelectMusicPairData musicPair = GetMusicPairDataFromMusicId(musicId);
			Difficulty difficulity = (Difficulty)DataManager.InGamePrepareData.Difficulty_;
			this.currentSpeed_ = SettingUtility.GetNoteSpeedFromUserPrefs(musicPair.resourceId_, difficulity);

			SetUpNoteSpeedSlider(this.currentSpeed_);

			string bpmVal = GetMusicBpm(musicId);
			if(bpmVal == null)
			{
				musicBpmParentObj_.SetActive(false);
			}
			else
			{
				musicBpmParentObj_.SetActive(true);
				currntMusicBpmLabel_.text = bpmVal;
			}
		}

		private void SetUpNoteSpeedSlider(int? percent)
		{
			if(percent == null)
			{
				return;
			}
			// Turns a stored speed into slider position (clamped step - NoteSpeedMin) /
			// NoteSpeedRange, limited to 0..1, so NoteSpeedMin maps to 0 and NoteSpeedMin +
			// NoteSpeedRange maps to 1. A null speed leaves the slider untouched.
			int sliderStepVal = SettingUtility.ConvertStepValue((int)percent);
			int val = SettingUtility.ClampNoteSpeed(sliderStepVal) - SettingConst.NoteSpeedMin;
			float range = Mathf.Clamp01(val/(float)SettingConst.NoteSpeedRange);
			noteSpeedSlider_.Widget_.value = range;
			// スライダーの値変更後の処理を走らせる
			OnChangeNoteSpeedSlider();
		}

		private void OnChangeNoteSpeedSlider()
		{
			if(currentSpeed_ == null)
			{
				return;
			}

			// Inverse of SetUpNoteSpeedSlider: the position is scaled back to a step over
			// NoteSpeedMin, snapped and clamped. The label shows that value divided by
			// NoteSpeedSliderIntConvertFromPointVal.
			int raw = Mathf.RoundToInt(SettingConst.NoteSpeedRange * noteSpeedSlider_.Widget_.value);
			int val = SettingUtility.ConvertStepValue(SettingConst.NoteSpeedMin + raw);
			currentSpeed_ = SettingUtility.ClampNoteSpeed(val);

			noteSpeedSlider_.percentNumLabel_.text = ((float)currentSpeed_/SettingConst.NoteSpeedSliderIntConvertFromPointVal).ToString();
		}

		private void OnPushNoteSpeedSettingButton()
		{
			if(currentSpeed_ == null)
			{
				return;
			}

			MainSoundManager.Instance_.PlaySE( SeConst.Ok );

			// Writes the slider speed to every difficulty of the current song, then reloads so the
			// slider shows what was stored.
			SelectMusicPairData musicPiar = GetMusicPairDataFromMusicId(DataManager.InGamePrepareData.MusicId_);
			RegisterNoteSpeedFromMusicResourceId(musicPiar.resourceId_, (ushort)currentSpeed_);

			UpdateNoteSpeedParts();
		}

		private void OnPushNoteSpeedResetButton()
		{
			if(currentSpeed_ == null)
			{
				return;
			}

			MainSoundManager.Instance_.PlaySE( SeConst.Ok );

			// Puts each difficulty of the current song back to that difficulty's default speed,
			// then reloads.
			SelectMusicPairData musicPiar = GetMusicPairDataFromMusicId(DataManager.InGamePrepareData.MusicId_);
			ResetDefaultNoteSpeedFromResourceId(musicPiar.resourceId_);

			UpdateNoteSpeedParts();
		}

		private void OnPushAllNoteSpeedSettingButton()
		{
			if(currentSpeed_ == null)
			{
				return;
			}

			MainSoundManager.Instance_.PlaySE( SeConst.Ok );

			// Sets one speed for all songs and removes every per-song entry.
			RegisterAllNoteSpeed((int)currentSpeed_);

			UpdateNoteSpeedParts();
		}

		private void OnPushAllNoteSpeedResetButton()
		{
			if(currentSpeed_ == null)
			{
				return;
			}
			
			MainSoundManager.Instance_.PlaySE( SeConst.Ok );

			// Passes no speed, so the default -9999 is stored as the all-songs speed.
			RegisterAllNoteSpeed();

			UpdateNoteSpeedParts();
		}

		private void RegisterNoteSpeedFromMusicResourceId(int musicResourceId, ushort noteSpeed)
		{
			// UBase is skipped, as its comment says. The preference file is written once after all
			// difficulties, not once per difficulty.
			foreach ( Difficulty difficulty in Enum.GetValues( typeof( Difficulty ) ) )
			{
				if ( difficulty == Difficulty.UBase )
				{	// ベースはノーツデータが登録されていないので設定なし
					continue;
				}		
				RegisterNoteSpeedFromMusicResourceId(musicResourceId, difficulty, noteSpeed);
			}

			UserPreferenceUtility.Save( DataManager.UserPreference );
		}

		private void RegisterNoteSpeedFromMusicResourceId(int musicResourceId, Difficulty difficulity , ushort noteSpeed)
		{
			// Difficulty is compared by its enum value, so values at or below 0 are rejected. A
			// resource id of 0, which a failed GetMusicPairDataFromMusicId returns, stops here.
			if(musicResourceId <= 0 || difficulity <= 0)
			{
				Log.WithStack("Not Regist.(ResourceId: " + musicResourceId + ", Dif: " + difficulity + ")" );
				return;
			}

			// The true flag is passed to GetNoteSpeedChildDicFromUserPref, and the dictionary it
			// returns is edited in place. This method does not save; its callers save after the
			// loop.
			Dictionary<Difficulty, ushort> childDic = SettingUtility.GetNoteSpeedChildDicFromUserPref(musicResourceId, true);
			if(childDic == null)
			{
				Log.WithStack("childDic is null.(ResourceId: " + musicResourceId + ", Dif: " + difficulity + ")" );
				return;
			}

			if(childDic.ContainsKey(difficulity))
			{
				childDic[difficulity] = noteSpeed;
			}
			else
			{
				childDic.Add(difficulity, noteSpeed);
			}
		}

		/// <summary>
		/// 全ての楽曲に対して指定のスピードを登録する。
		/// </summary>
		private void RegisterAllNoteSpeed(int noteSpeed = -9999)
		{
			// Clearing the per-song dictionary drops every single-song speed, so only the
			// all-songs value remains.
			DataManager.UserPreference.OptionAllNoteSpeed = noteSpeed;
			DataManager.UserPreference.OptionNoteSpeedDic.Clear();

			UserPreferenceUtility.Save( DataManager.UserPreference );
		}

		private void ResetDefaultNoteSpeedFromResourceId(int musicResourceId)
		{	
			foreach ( Difficulty difficulty in Enum.GetValues( typeof( Difficulty ) ) )
			{
				if ( difficulty == Difficulty.UBase )
				{	// ベースはノーツデータが登録されていないので設定なし
					continue;
				}
				// Each difficulty gets its own default from SettingUtility.GetDefaultNoteSpeed.
				int defaultSpeed = SettingUtility.GetDefaultNoteSpeed(difficulty);
				RegisterNoteSpeedFromMusicResourceId(musicResourceId, difficulty, (ushort)defaultSpeed);
			}
			
			UserPreferenceUtility.Save( DataManager.UserPreference );
		}

		private SelectMusicPairData GetMusicPairDataFromMusicId(int musicId)
		{
			// A lookup runs only when the requested id differs from the cached one. In event play
			// the event-music master is searched, with AlterEventId used when AlterDisplay is 1;
			// otherwise the plain music master is used.
			if(this.currentMusicPairData_.musicId_ != musicId)
			{
				InGamePrepareData dataMgr = DataManager.InGamePrepareData;
				switch(dataMgr.PlayType_)
				{
					case PlayType.Event:
						int eventId = dataMgr.EventId_;
						if(DataManager.PlayerData.EventInfo.AlterDisplay == 1)
						{
							eventId = DataManager.PlayerData.EventInfo.AlterEventId;
						}
						MasterEventMusic eventMusic = FindData.GetMasterEventMusic(musicId, eventId);
						if(eventMusic != null)
						{
							this.currentMusicPairData_.musicId_ = eventMusic.Music_id;
							this.currentMusicPairData_.resourceId_ = eventMusic.Music_recouce_id;
						}
						break;
					default:
						MasterMusic music = FindData.GetMasterMusic(musicId);
						if(music != null)
						{
							this.currentMusicPairData_.musicId_ = music.Music_id;
							this.currentMusicPairData_.resourceId_ = music.Music_recouce_id;
						}
						break;
				}
			}
			// A failed lookup, or one whose Music_id differs from the request, returns a zeroed
			// pair instead of stale cached ids.
			if(this.currentMusicPairData_.musicId_ != musicId)
			{
				Log.WithStack("currentMusicIdPair_ is not set... ");
				return new SelectMusicPairData();
			}

			return this.currentMusicPairData_;
		}

		private string GetMusicBpm(int musicId)
		{
			// Returns null when there is no profile or its Bpm is empty, and UpdateNoteSpeedParts
			// then hides the BPM row.
			MasterMusicProfile profile = FindData.GetMasterMusicProfile(musicId);
			if(profile == null)
			{
				Log.WithStack("masterProfile is null.");
				return null;
			}
			if(string.IsNullOrEmpty(profile.Bpm))
			{
				Log.WithStack("masterProfile.Bpm is not set...");
				return null;
			}

			return profile.Bpm;
		}

		#endregion ノートスピード関連
	}
}
