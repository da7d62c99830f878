/*
 * Applies display and performance settings to the shared user preference object, saves them, and
 * sends a log of the settings. It also works out the note speed for a song and difficulty. The
 * public ChangeSettingData records every logged setting first, then applies each pair through a
 * private overload that expands a performance preset into four individual settings. It then saves
 * the preferences once, passes the current values into the recorded log and sends it. Note speed
 * comes from a per-song, per-difficulty dictionary, then an all-songs value, then per-difficulty
 * defaults. That speed is cut to the step width and clamped to the allowed range before being
 * converted to seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Scene.HomeDialog.Settings;

namespace Valdezo.Utility
{
	public static class SettingUtility
	{
	    /// <summary>
        /// 設定変更
        /// </summary>
        /// <param name="pair"></param>
        public static void ChangeSettingData(params SettingPair[] pair)
        {
            // This runs before the loop on purpose. AddLogData gets each setting as it stood
            // before this change, and SendLogData later passes the changed values through
            // UpdateLogData. Moving this line after the loop would hand the same values to both.
            var settingsSendLog = SettingUtility.LoadLogData();
            // 設定変更
            foreach (var p in pair)
            { 
                // Pairs are applied in array order against the same preference object, so a later
                // pair wins. For example, a ModeSelect pair followed by a CutInShout pair keeps
                // the explicit cut-in value over the preset's. The bool result is ignored, so an
                // unknown type only produces an error log.
                ChangeSettingData(p.Type_, p.Value_);
            }
            // The preferences are saved once, after every pair has been applied, rather than once
            // per pair, so a preset that touches five fields is written in a single save.
            UserPreferenceUtility.Save(Data.DataManager.UserPreference);
            // ログ送信
            SendLogData(settingsSendLog);
        }

        /// <summary>
        /// 設定変更
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        private static bool ChangeSettingData(SettingType type, int value)
        {
            // Each handled case returns true. The method falls through to the error log and
            // returns false when the type is not listed, or when a ModeSelect value matches none
            // of the four presets.
            switch (type)
            { 
                case SettingType.ModeSelect:
                    // The int value is cast to the performance type. Each preset stores its mode
                    // number and then recurses with the four leaf types, which hit the simple
                    // assignment cases below and do not recurse again.
                    switch ((SettingPerformanceType)value)
                    {
                        case SettingPerformanceType.MostLight:
                            Data.DataManager.UserPreference.OptionModeSelect = (int)Const.SettingConst.MOSTLIGHT_MODESELECT;
                            ChangeSettingData(SettingType.CutInShout, (int)Const.SettingConst.MOSTLIGHT_CUTINSHOUT);
                            ChangeSettingData(SettingType.CutInAppeal, (int)Const.SettingConst.MOSTLIGHT_CUTINAPPEAL);
                            ChangeSettingData(SettingType.Performance, (int)Const.SettingConst.MOSTLIGHT_PERFORMANCE);
                            ChangeSettingData(SettingType.Effect, (int)Const.SettingConst.MOSTLIGHT_EFFECT);
                            return true;
                 
                        case SettingPerformanceType.Light:
                            Data.DataManager.UserPreference.OptionModeSelect = (int)Const.SettingConst.LIGHT_MODESELECT;
                            ChangeSettingData(SettingType.CutInShout, (int)Const.SettingConst.LIGHT_CUTINSHOUT);
                            ChangeSettingData(SettingType.CutInAppeal, (int)Const.SettingConst.LIGHT_CUTINAPPEAL);
                            ChangeSettingData(SettingType.Performance, (int)Const.SettingConst.LIGHT_PERFORMANCE);
                            ChangeSettingData(SettingType.Effect, (int)Const.SettingConst.LIGHT_EFFECT);
                            return true;
                 
                        case SettingPerformanceType.Standard:
                            Data.DataManager.UserPreference.OptionModeSelect = (int)Const.SettingConst.STANDARD_MODESELECT;
                            ChangeSettingData(SettingType.CutInShout, (int)Const.SettingConst.STANDARD_CUTINSHOUT);
                            ChangeSettingData(SettingType.CutInAppeal, (int)Const.SettingConst.STANDARD_CUTINAPPEAL);
                            ChangeSettingData(SettingType.Performance, (int)Const.SettingConst.STANDARD_PERFORMANCE);
                            ChangeSettingData(SettingType.Effect, (int)Const.SettingConst.STANDARD_EFFECT);
                            return true;
                 
                        case SettingPerformanceType.HighProduction:
                            Data.DataManager.UserPreference.OptionModeSelect = (int)Const.SettingConst.HIGHPRODUCTION_MODESELECT;
                            ChangeSettingData(SettingType.CutInShout, (int)Const.SettingConst.HIGHPRODUCTION_CUTINSHOUT);
                            ChangeSettingData(SettingType.CutInAppeal, (int)Const.SettingConst.HIGHPRODUCTION_CUTINAPPEAL);
                            ChangeSettingData(SettingType.Performance, (int)Const.SettingConst.HIGHPRODUCTION_PERFORMANCE);
                            ChangeSettingData(SettingType.Effect, (int)Const.SettingConst.HIGHPRODUCTION_EFFECT);
                            return true;
                    }
                    break;

                case SettingType.CutInShout:
                    Data.DataManager.UserPreference.OptionSkillCutinFlag = value;
                    return true;

                case SettingType.CutInAppeal:
                    Data.DataManager.UserPreference.OptionAppealCutinFlag = value;
                    return true;
                    
                case SettingType.Performance:
                    Data.DataManager.UserPreference.OptionPerformanceFlag = value;
                    return true;

                case SettingType.Effect:
                    Data.DataManager.UserPreference.OptionEffectSize = value;
                    return true;
            }

            Debug.Log.Error("ChangeSettingData Error ! : not found. ( Type = " + type + ", Value = " + value + ")");
            return false;
        }

        /// <summary>
        /// エフェクトレベルを設定のパフォーマンスで表すものに変更
        /// </summary>
        /// <param name="effectLevel"></param>
        /// <returns></returns>
        public static SettingPerformanceType ConvertSettingPerformanceType(EffectLevel effectLevel)
        {
            // The four listed effect levels map one to one onto the four presets. Any other level
            // is logged and falls back to MostLight.
            switch (effectLevel)
            { 
                case EffectLevel.VeryLight:
                    return SettingPerformanceType.MostLight;
                case EffectLevel.Light:
                    return SettingPerformanceType.Light;
                case EffectLevel.Standard:
                    return SettingPerformanceType.Standard;
                case EffectLevel.HighSpec:
                    return SettingPerformanceType.HighProduction;
            }

            Debug.Log.Error("ConvertEffectLevelToSettingPerformanceType() Error : not found (EffectLevel : " + effectLevel + ")");
            return SettingPerformanceType.MostLight;
        }

        /// <summary>
        /// 設定ログ用にデータ保管
        /// </summary>
        /// <returns></returns>
        public static SettingsSendLog LoadLogData()
        { 
            // Returns null when no preference data is loaded. SendLogData treats a null log as an
            // error and returns false without sending anything.
            var prefData = Data.DataManager.UserPreference;
            if (prefData == null)
            { 
                return null;
            }

            // Thirteen settings are recorded, including text speed, volumes, tap timing and
            // notification flags that ChangeSettingData does not change. These keys must stay in
            // step with the UpdateLogData calls in SendLogData.
            var settingsSendLog = new SettingsSendLog();
            settingsSendLog.AddLogData(SettingLogType.TextSpeed,            prefData.OptionTextSpeed);
            settingsSendLog.AddLogData(SettingLogType.VolumeBgm,            prefData.OptionBgmVolume);
            settingsSendLog.AddLogData(SettingLogType.VolumeSe,             prefData.OptionSeVolume);
            settingsSendLog.AddLogData(SettingLogType.VolumeVoice,          prefData.OptionVoiceVolume);
            settingsSendLog.AddLogData(SettingLogType.CutInShout,           prefData.OptionSkillCutinFlag);
            settingsSendLog.AddLogData(SettingLogType.CutInAppeal,          prefData.OptionAppealCutinFlag);
            settingsSendLog.AddLogData(SettingLogType.Performance,          prefData.OptionPerformanceFlag);
            settingsSendLog.AddLogData(SettingLogType.Effect,               prefData.OptionEffectSize);
            settingsSendLog.AddLogData(SettingLogType.NoteLauncherClear,    prefData.OptionNoteLauncherClearFlag);
            settingsSendLog.AddLogData(SettingLogType.TapTiming,            prefData.OptionTapTiming);
            settingsSendLog.AddLogData(SettingLogType.NoticeRecovery,       prefData.OptionStaminaNotificationFlag);
            settingsSendLog.AddLogData(SettingLogType.NoticeMessage,        prefData.OptionMessageNotificationFlag);
            settingsSendLog.AddLogData(SettingLogType.NoticeCampaign,       prefData.OptionCampaignNotificationFlag);
            return settingsSendLog;
        }

        /// <summary>
        /// ログ送信
        /// </summary>
        /// <param name="settingsSendLog"></param>
        /// <returns></returns>
        public static bool SendLogData(SettingsSendLog settingsSendLog)
        { 
            if (settingsSendLog == null)
            { 
                Debug.Log.Error("SettingUtility.SendLogData Error: settingsSendLog is null!");
                return false;
            }

            // The preferences are read again at send time, so UpdateLogData records whatever
            // changed between LoadLogData and this call, whether the change came from
            // ChangeSettingData or from any other caller.
            var prefData = Data.DataManager.UserPreference;
            settingsSendLog.UpdateLogData(SettingLogType.TextSpeed,           prefData.OptionTextSpeed);
            settingsSendLog.UpdateLogData(SettingLogType.VolumeBgm,           prefData.OptionBgmVolume);
            settingsSendLog.UpdateLogData(SettingLogType.VolumeSe,            prefData.OptionSeVolume);
            settingsSendLog.UpdateLogData(SettingLogType.VolumeVoice,         prefData.OptionVoiceVolume);
            settingsSendLog.UpdateLogData(SettingLogType.CutInShout,          prefData.OptionSkillCutinFlag);
            settingsSendLog.UpdateLogData(SettingLogType.CutInAppeal,         prefData.OptionAppealCutinFlag);
            settingsSendLog.UpdateLogData(SettingLogType.Performance,         prefData.OptionPerformanceFlag);
            settingsSendLog.UpdateLogData(SettingLogType.Effect,              prefData.OptionEffectSize);
            settingsSendLog.UpdateLogData(SettingLogType.NoteLauncherClear,   prefData.OptionNoteLauncherClearFlag);
            settingsSendLog.UpdateLogData(SettingLogType.TapTiming,           prefData.OptionTapTiming);
            settingsSendLog.UpdateLogData(SettingLogType.NoticeRecovery,      prefData.OptionStaminaNotificationFlag);
            settingsSendLog.UpdateLogData(SettingLogType.NoticeMessage,       prefData.OptionMessageNotificationFlag);
            settingsSendLog.UpdateLogData(SettingLogType.NoticeCampaign,      prefData.OptionCampaignNotificationFlag);
            settingsSendLog.SendLogData();
            return true;
        }

		//◆設定▼
		/// <summary>
		/// 指定範囲に収める
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static int ClampNoteSpeed(int value)
		{
			// The bounds are inclusive: a value below NoteSpeedMin returns NoteSpeedMin, and one
			// above NoteSpeedMax returns NoteSpeedMax.
			return Mathf.Clamp(value, Const.SettingConst.NoteSpeedMin, Const.SettingConst.NoteSpeedMax);
		}

		/// <summary>
		/// 値をStepの整数倍に切り捨てる
		/// </summary>
		/// <returns>The step value.</returns>
		/// <param name="value">Value.</param>
		public static int ConvertStepValue(int value)
		{
			//割った余りを引くと任意数の整数倍になる
			return value = value - (value % Const.SettingConst.NoteSpeedStepValue);
		}

		/// <summary>
		/// Looks up the note speed in three tiers: the song's own per-difficulty entry, then
		/// OptionAllNoteSpeed unless it holds -9999, then GetDefaultNoteSpeed. The result is first
		/// cut to a multiple of NoteSpeedStepValue and only then clamped, so it ends inside the
		/// range even after truncation. Truncation uses the C# remainder, which keeps the sign of
		/// the dividend. With a step of 5, 37 becomes 35 and -7 becomes -5, so values move toward
		/// zero rather than down.
		/// </summary>
		public static int GetNoteSpeedFromUserPrefs(int musicResourceId, Difficulty difficulty)
		{
			// This is called without the add flag, so a song with no saved speeds yields null. No
			// empty dictionary is added to the preferences.
			var noteSpeedDic = GetNoteSpeedChildDicFromUserPref(musicResourceId);

			int noteSpeed = 0;

			//指定難易度が保存されていれば
			if ( noteSpeedDic != null && noteSpeedDic.ContainsKey(difficulty) )
			{
				//設定値
				noteSpeed = noteSpeedDic[difficulty];
			}
			else //保存がなければ
			{
				if( Data.DataManager.UserPreference.OptionAllNoteSpeed != -9999 )
				{
					//設定値
					noteSpeed = Data.DataManager.UserPreference.OptionAllNoteSpeed;
				} else
				{
					//難易度別のノートスピード初期値
					noteSpeed = SettingUtility.GetDefaultNoteSpeed(difficulty);
				}	
			}
			//ステップ幅に合わせて端数を切る
			var stepValue = SettingUtility.ConvertStepValue (noteSpeed);

			//上限＞＝入力値＞＝下限
			var retrunValue = SettingUtility.ClampNoteSpeed (stepValue);

			return retrunValue;
		}

		/// <summary>
		/// Returns the inner dictionary object stored in the preferences, so any entries a caller
		/// adds or changes go straight into OptionNoteSpeedDic. Nothing here saves the preferences.
		/// </summary>
		public static Dictionary<Difficulty, ushort> GetNoteSpeedChildDicFromUserPref(int musicResourceId, bool isAddNewNoteSpeedDic = false)
		{
			var noteSpeedDic = Data.DataManager.UserPreference.OptionNoteSpeedDic;

			// 楽曲IDを引数に「子のDictionary」を探す。
			if (noteSpeedDic.ContainsKey(musicResourceId)== true){
				return noteSpeedDic[musicResourceId];}

			// 見つからない時には、append要求がなければ、nullを返す。
			if (isAddNewNoteSpeedDic == false) return null;

			// 見つからない時には、新規作成した値を返す。
			var newMusicDic = new Dictionary<Difficulty, ushort>();
			// With the add flag, an empty dictionary is registered under the song ID before it is
			// returned. Later lookups for that song find it even while it holds no difficulty, and
			// GetNoteSpeedFromUserPrefs then falls through to the all-songs or default speed.
			noteSpeedDic.Add(musicResourceId, newMusicDic);
			return newMusicDic;
		}

		/// <summary>
		/// 難易度別の初期値
		/// </summary>
		/// <returns>The default note speed.</returns>
		/// <param name="difficulty">Difficulty.</param>
		public static int GetDefaultNoteSpeed(Difficulty difficulty)
		{
			// Only the four listed difficulties have defaults. Any other difficulty is logged with
			// a stack trace and returns 0, which GetNoteSpeedFromUserPrefs then steps and clamps
			// like any other value.
			switch (difficulty)
			{
				case Difficulty.Easy:
					return Const.SettingConst.NoteSpeedDefaultEasy;
				case Difficulty.Normal:
					return Const.SettingConst.NoteSpeedDefaultNormal;
				case Difficulty.Hard:
					return Const.SettingConst.NoteSpeedDefaultHard;
				case Difficulty.Expert:
					return Const.SettingConst.NoteSpeedDefaultExpert;
				default:
					Debug.Log.WithStack("difficulty is out range. setup case! (Diff:" + difficulty + ")", true);
					return 0;
			}
		}

		/// <summary>
		/// 計算した値を返す
		/// </summary>
		/// <returns>The note speed second.</returns>
		/// <param name="value">Value.</param>
		public static float CalclateNoteSpeedSecond(int value)
		{
			// The value is clamped but not cut to the step width, so a caller passing a raw value
			// gets seconds for that exact value. GetNoteSpeedSecond passes a value that has
			// already been stepped.
			value = SettingUtility.ClampNoteSpeed(value);
			// The result is linear in the speed value. With an interval of 0.1 and a minimum of
			// 1.0 seconds, a value of 5 gives 1.0 + 0.5 = 1.5 seconds.
			var retrunValue = Const.SettingConst.NoteSpeedInterval * value;
			return Const.SettingConst.NoteSpeedMinSecond + retrunValue;
		}

		/// <summary>
		/// 楽曲と難易度から譜面速度を取得
		/// </summary>
		/// <returns>The note speed second.</returns>
		/// <param name="musicResourceId">Music resource identifier.</param>
		/// <param name="difficulty">Difficulty.</param>
		public static float GetNoteSpeedSecond(int musicResourceId, Difficulty difficulty)
		{
			// This chains the three-tier lookup, step and clamp with the seconds conversion, so
			// the value is clamped twice. The second clamp leaves it unchanged because the first
			// has already bounded it.
			var noteSpeed = SettingUtility.GetNoteSpeedFromUserPrefs(musicResourceId, difficulty);
			var noteSpeedSecond = SettingUtility.CalclateNoteSpeedSecond(noteSpeed);
			return noteSpeedSecond;
		}
		//設定▲
	}
}
