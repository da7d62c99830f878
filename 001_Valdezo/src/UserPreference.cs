/*
 * Holds the player's saved values as public fields grouped by region: server addresses and
 * identity, tutorial progress, options, browse history, screen choices and avatar behaviour. Every
 * list and dictionary field is created empty here, so a new instance has no null collections.
 * CurrentStatus starts from a StatusServer built on a null map, so its numbers are zero, its
 * strings null and its D list empty. BrowseHistoryList nests one id list per kind seen.
 */
using System;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Utility;

/// <summary>
/// The player's saved settings and local state, kept in one file per server connection
/// (UserPreferenceUtility packs every field). Defaults are those of UserPreferenceConst.
/// </summary>
public class UserPreference
{
	#region server
	public string ApiServer;
	public string AssetsServer;
	public string MasterDataServer;
	/// <summary>
	/// This string field shares its name with the StatusServer class, so CurrentStatus below must
	/// reach the type through global:: rather than this field.
	/// </summary>
	public string StatusServer;
	public string Webview;
	public string Information;

	/// <summary> The server status last applied to the downloads. </summary>
	public global::StatusServer CurrentStatus = new global::StatusServer((Dictionary<object, object>)null);

	/// <summary>
	/// These identity strings start null, and nothing in this class fills them.
	/// </summary>
	public string ClientId;
	public string Hash;
	public string InviteCode;
	/// <summary>
	/// Starts at DateTime.MinValue, the default of DateTime, until a value is assigned.
	/// </summary>
	public DateTime ResistDate;

	/// <summary> Sequence number of the API requests, sent as a request header. </summary>
	public int ResponseId;

	/// <summary>
	/// These flags start false.
	/// </summary>
	public bool MigrationFlag;
	public bool ReDownloadFlag;
	public bool IsResetMarathon;
	#endregion

	#region tutorial
	/// <summary>
	/// Starts at the enum's zero value; TutorialTable.TutorialState names the steps, such as
	/// FINISH, that other code compares with it.
	/// </summary>
	public TutorialData.tutorialStatusType TutorialState;
	public bool TutorialClearFlag;
	public bool TutorialDownloadCompletedFlag;
	public bool AgreementFlag;
	#endregion

	#region settings
	/// <summary>
	/// Options are ints even where they are named as flags, such as OptionSkillCutinFlag, so the
	/// stored values are numbers rather than true or false.
	/// </summary>
	public int OptionTextSpeed = UserPreferenceConst.OptionTextSpeed;
	public int OptionBgmVolume = UserPreferenceConst.OptionBgmVolume;
	public int OptionSeVolume = UserPreferenceConst.OptionSeVolume;
	public int OptionVoiceVolume = UserPreferenceConst.OptionVoiceVolume;
	public int OptionModeSelect = UserPreferenceConst.OptionModeSelect;
	public int OptionSkillCutinFlag = UserPreferenceConst.OptionSkillCutinFlag;
	public int OptionAppealCutinFlag = UserPreferenceConst.OptionAppealCutinFlag;
	public int OptionPerformanceFlag = UserPreferenceConst.OptionPerformance;
	public int OptionEffectSize = UserPreferenceConst.OptionEffect;
	public int OptionNoteLauncherClearFlag = UserPreferenceConst.OptionNoteLauncherClearFlag;
	public int OptionTapTiming = UserPreferenceConst.OptionTapTiming;
	public int OptionStaminaNotificationFlag = UserPreferenceConst.OptionStaminaNotificationFlag;
	public int OptionMessageNotificationFlag = UserPreferenceConst.OptionMessageNotificationFlag;
	public int OptionCampaignNotificationFlag = UserPreferenceConst.OptionCampaignNotificationFlag;
	public int OptionAllNoteSpeed = UserPreferenceConst.OptionAllNoteSpeed;
	/// <summary> Note speed per music resource id and difficulty. </summary>
	public Dictionary<int, Dictionary<Difficulty, ushort>> OptionNoteSpeedDic = new Dictionary<int, Dictionary<Difficulty, ushort>>();
	/// <summary>
	/// Starts false while OptionNoteSpeedDic above starts empty; they are separate fields, and
	/// neither sets the other.
	/// </summary>
	public bool HaveInitializedNoteSpeed;
	/// <summary>
	/// These three bools take their starting values from constants rather than from the false
	/// default.
	/// </summary>
	public bool IsHasSeenSettingTapTimig = UserPreferenceConst.OptionIsHasSeenSettingTapTimig;
	public bool IsShowLyrics = UserPreferenceConst.OptionIsShowLyrics;
	public bool IsSortUseEvolveItemAdvanceBase = UserPreferenceConst.IsSortUseEvolveItemAdvanceBase;
	/// <summary> The device's EffectLevel, 0 until it has been judged. </summary>
	public int EffectLevel;
	/// <summary>
	/// The three tag flags start false.
	/// </summary>
	public bool HaveSentMessageTag;
	public bool HaveSentLevelTag;
	public bool HaveSentCampaignTag;
	#endregion

	#region browse history and first views
	/// <summary>
	/// Starts with every kind's list empty, so no id is listed yet.
	/// </summary>
	public BrowseHistoryList BrowseHistory = new BrowseHistoryList();
	/// <summary> The time each repeating mission was last seen, by mission id. </summary>
	public Dictionary<int, int> MissionReuseBrowseHistory = new Dictionary<int, int>();
	public bool IsOpenFullFullPopup_;
	public bool IsSelectedMissionTotalRecodeTab_;
	public bool IsCHangedHomeButton;
	public bool FourthMusicFirstPlay_;
	public bool AvatarLvelUpTapCheck;
	public bool AvatarFavoriteCheckFlag;
	public bool CostumeExceedLimitFirstAccess;
	public bool SortResetOnceAdvanceBase;
	/// <summary>
	/// These ints are named as flags or counts; all of them start at 0.
	/// </summary>
	public int FirstGachaFlag;
	public int HasAutomaticallyEdited;
	public int MonthlyLoginCount;
	#endregion

	#region screens
	/// <summary>
	/// Each starts at 0 until a screen stores a value.
	/// </summary>
	public int HomeType;
	public int NextPlayType;
	/// <summary>
	/// DateTime.MinValue until set.
	/// </summary>
	public DateTime NextPlayTypeResetTime;
	public int LastSelectedDeckIndex;
	/// <summary> The deck last chosen for each music id. </summary>
	public Dictionary<int, string> MusicSelectedDeckDic_ = new Dictionary<int, string>();
	public List<AppealSelectData> AppealSelectDataList_ = new List<AppealSelectData>();
	/// <summary>
	/// This field shares its name with its element type, SortParameter, as GiftParameter does on
	/// the next line.
	/// </summary>
	public List<SortParameter> SortParameter = new List<SortParameter>();
	public List<GiftParameter> GiftParameter = new List<GiftParameter>();
	public string PastLessonBaseGirlId;
	public string CostumeLastPowerUpBaseId;
	public int LastReleaseMusicId_;
	public int LastReleaseMusicDifficulty_;
	public int VisitEventTopEventId;
	public int VisitMusicSelectEventId;
	public int VisitHomeToMusicSelectEventId;
	public int PlayToTaskMusicEventId;
	#endregion

	#region avatar
	/// <summary>
	/// Avatar ids here are kept as strings, unlike the int list below.
	/// </summary>
	public List<string> CenterGirlSelectedHistoryPlayerAvatarIdList_ = new List<string>();
	public List<int> AvatarIsFirstApperAnimEndedIdList = new List<int>();
	public int AvatarUnlockAnimationLastShowLevel;
	public int AvatarDressUpConditionsTab;
	public int AvatarDressUpConditionsSort;
	public int AvatarDressUpConditionsFilter;
	public List<AvatarBehaviourFlagData> AvatarBehaviourFlagDataList = new List<AvatarBehaviourFlagData>();
	public List<AvatarBehaviourLastTalkData> AvatarBehaviourLastTalkDataList = new List<AvatarBehaviourLastTalkData>();
	public int AvatarBehaviourConditionModuleLevelUpUser;
	public int AvatarBehaviourConditionModuleLevelUpUserAvatarId;
	public int AvatarBehaviourLatestHighScoreUpdateAvatarId;
	public int AvatarBehaviourLatestHighScoreUpdateCount;
	/// <summary> Unix seconds of the last home visit. </summary>
	public long AvatarBehaviourHomeIn;
	/// <summary>
	/// A long like AvatarBehaviourHomeIn, starting at 0.
	/// </summary>
	public long AvatarBehaviourGetAvatarElapsedLastPlayUnixDatetime;
	#endregion

	/// <summary>
	/// The ids already seen, one list per Browse kind (see BrowseUtility).
	/// </summary>
	public class BrowseHistoryList
	{
		/// <summary>
		/// Each list is created empty for each instance, so two preferences never share one list.
		/// </summary>
		public List<int> Card = new List<int>();
		public List<int> Avatar = new List<int>();
		public List<int> AvatarChoice = new List<int>();
		public List<int> AvatarPlayMusic = new List<int>();
		public List<int> AvatarDressed = new List<int>();
		public List<int> AvatarTalk = new List<int>();
		public List<int> AvatarSecret = new List<int>();
		public List<int> Costume = new List<int>();
		public List<int> CostumeDressed = new List<int>();
		public List<int> Character = new List<int>();
		public List<int> Unit = new List<int>();
		public List<int> StoryView = new List<int>();
		public List<int> Story = new List<int>();
		public List<int> Episode = new List<int>();
		public List<int> EventStory = new List<int>();
		public List<int> Prologue = new List<int>();
		public List<int> Mission = new List<int>();
		public List<int> News = new List<int>();
		public List<int> RivalSchool = new List<int>();
		public List<int> FirstPopup = new List<int>();
		public List<int> FirstAvatarReleaseLevel = new List<int>();
		public List<int> CenterGirl = new List<int>();
		public List<int> EventHowToPlayNew = new List<int>();
		public List<int> SeasonCampaignOPAnim = new List<int>();
		public List<int> CampaignTitle = new List<int>();
		public List<int> CampaignTitleCheck = new List<int>();
		public List<int> Voice = new List<int>();
	}
}
