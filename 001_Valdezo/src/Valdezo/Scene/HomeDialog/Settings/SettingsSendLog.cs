/*
 * Tracks the before and after values of settings changed in a settings dialog and sends them as
 * one "set_option" log entry. AddLogData must run first for a setting type, because it stores the
 * starting value and a -9999 marker for "not yet changed". UpdateLogData then overwrites only the
 * after value. SendLogData drops entries whose after value is still the marker or equals the
 * before value. It turns each remaining entry into an id, a name and before/after strings, passes
 * them as four parallel arrays to LogManager.Instance, sends them, and clears the dictionary.
 */
using System.Collections.Generic;

namespace Valdezo.Scene.HomeDialog.Settings
{
public class SettingsSendLog
{   
    /// <summary>
    /// ConvertLogFormatTextSpeed maps 0, 1 and 2 to "slow", "normal" and "fast".
    /// </summary>
    private const int TEXT_SLOW  = 0;
    private const int TEXT_NORMAL= 1;
    private const int TEXT_HIGH  = 2;

    /// <summary>
    /// Inclusive range accepted by ConvertLogFormatVolume; a value in range is sent as its decimal
    /// text.
    /// </summary>
    private const int VOLUME_LOW  = 0;
    private const int VOLUME_HIGH = 100;

    /// <summary>
    /// The only values ConvertLogFormatSwitch accepts; they are sent as "0" or "1".
    /// </summary>
    private const int SWITCH_OFF  = 0;
    private const int SWITCH_ON   = 1;  

    /// <summary>
    /// ConvertLogFormatEffect maps 0, 1 and 2 to "small", "medium" and "large".
    /// </summary>
    private const int EFFECT_SMALL  = 0;
    private const int EFFECT_MEDIUM = 1;
    private const int EFFECT_LARGE  = 2;

    /// <summary>
    /// Inclusive tap timing range: -3 is sent as "-3", while 11 logs an error and yields an empty
    /// string.
    /// </summary>
    private const int TIMING_LOW  = -10;
    private const int TIMING_HIGH = 10;

    /// <summary>
    /// Because this is a struct, reading it from the dictionary gives a copy, so any change must be
    /// written back under its key.
    /// </summary>
    private struct SettingsLogData
    {
        public int BeforeValue_;
        public int AfterValue_;
    }

    /// <summary>
    /// Holds at most one entry per setting type between sends.
    /// </summary>
    Dictionary<SettingLogType, SettingsLogData> settingsLogDataDic_;

    public SettingsSendLog()
    {
        settingsLogDataDic_ = new Dictionary<SettingLogType, SettingsLogData>();
    }    

    /// <summary>
    /// A second call for the same type is ignored, so the first before value survives repeated
    /// opens. The default afterValue of -9999 means SendLogData skips the entry until UpdateLogData
    /// sets a real value.
    /// </summary>
    public void AddLogData(SettingLogType type, int beforeValue, int afterValue = -9999)
    {
        if (type == SettingLogType.None) return;
        if (settingsLogDataDic_.ContainsKey(type)) return;

        SettingsLogData temp;
        temp.BeforeValue_ = beforeValue;
        temp.AfterValue_  = afterValue;
            
        settingsLogDataDic_.Add(type, temp);
    }

    /// <summary>
    /// Only the after value changes. A type that was never added logs an error and stores nothing,
    /// so AddLogData has to come first.
    /// </summary>
    public void UpdateLogData(SettingLogType type, int afterValue)
    {
        if (type == SettingLogType.None) return;
        if (!settingsLogDataDic_.ContainsKey(type)) 
        {
            Debug.Log.Error("UpdateLogData : 追加されていないので更新不可");
            return;
        }
        
        // Writing to this local copy alone would not change the dictionary; the assignment below
        // stores it back.
        SettingsLogData temp = settingsLogDataDic_[type];
        temp.AfterValue_  = afterValue; 

        settingsLogDataDic_[type] = temp;
    }

    public void SendLogData()
    {
        // The dictionary is created in the constructor, so in practice this check returns only
        // when no entry has been added.
        if (settingsLogDataDic_ == null || settingsLogDataDic_.Count <= 0)
        {
            Debug.Log.Debug("SettingsSendLog : LogDataDicが空なので送信中断");
            return;
        }
            
        List<int> logIdList   = new List<int>();
        List<string> logNameList  = new List<string>();
        List<string> logBeforeList = new List<string>();
        List<string> logAfterList  = new List<string>();

        foreach(KeyValuePair<SettingLogType, SettingsLogData> currLogData in settingsLogDataDic_)
        {
            // An entry that was added but never updated still holds the marker, so it has nothing
            // to report.
            if (currLogData.Value.AfterValue_ == -9999) continue;
            // A setting changed and then changed back is not logged: volume 50 to 70 to 50 gives
            // before 50 and after 50, so it is skipped.
            if (currLogData.Value.BeforeValue_ == currLogData.Value.AfterValue_) continue;

                Debug.Log.Debug("===== SettingsSendLog CurrentLog : " + currLogData.Key + " =====");
                Debug.Log.Debug("BeforeVal:" + currLogData.Value.BeforeValue_);
                Debug.Log.Debug("AfterVal :" + currLogData.Value.AfterValue_);

                // All four lists gain one item per kept entry, so index i in each array describes
                // the same setting.
                logIdList.Add(GetLogId(currLogData.Key));
                logNameList.Add(GetLogName(currLogData.Key));
                logBeforeList.Add(GetLogValueText(currLogData.Key, currLogData.Value.BeforeValue_));
                logAfterList.Add(GetLogValueText(currLogData.Key, currLogData.Value.AfterValue_));
        }

        // Returning here skips the Clear below, so filtered-out entries stay in the dictionary and
        // later AddLogData calls for those types are ignored.
        if (logIdList.Count <= 0)
        {
            Debug.Log.Debug("SettingsSendLog : HashTableが空なので送信中断");
            return;
        }

        // Each key maps to one of the parallel arrays built above.
        System.Collections.Hashtable datas = new System.Collections.Hashtable();
        datas.Add("option_ids",     logIdList.ToArray());
        datas.Add("option_names",   logNameList.ToArray());
        datas.Add("before_options", logBeforeList.ToArray());
        datas.Add("after_options",  logAfterList.ToArray());

        // The record is set before Send is called so that the send includes it.
        LogManager.Instance.SetLog("set_option", datas);
        LogManager.Instance.Send();
            
        // The dictionary is cleared only after a successful hand-off, so the next dialog session
        // starts with no entries.
        settingsLogDataDic_.Clear();
    }

    /// <summary>
    /// Ids are grouped by hundreds: 1xx for text, 2xx for volumes, 3xx for the cut-in and play
    /// options and 4xx for notices. An unknown type logs an error and returns -9999, which is still
    /// added to the id list.
    /// </summary>
    private int GetLogId(SettingLogType settingLogType)
    {
        switch (settingLogType)
        {
            case SettingLogType.TextSpeed :
                return 101;
            case SettingLogType.VolumeBgm :
                return 201;
            case SettingLogType.VolumeSe :
                return 202;
            case SettingLogType.VolumeVoice :
                return 203;
            case SettingLogType.CutInShout :
                return 301;
            case SettingLogType.CutInAppeal :
                return 302;
            case SettingLogType.Performance :
                return 303;
            case SettingLogType.Effect :
                return 304;
            case SettingLogType.TapTiming :
                return 305;
            case SettingLogType.NoteLauncherClear :
                return 306;
            case SettingLogType.NoticeRecovery :
                return 401;
            case SettingLogType.NoticeMessage :
                return 402;
            case SettingLogType.NoticeCampaign :
                return 403;
            default :
                Debug.Log.Error("GetLogValueText : あり得ないエラー。恐らくTypeが存在しません。(settingLogType=" + settingLogType + ")");
                return -9999;
        }
    } 

    /// <summary>
    /// Gives the name sent next to each id. An unknown type yields an empty string, which keeps the
    /// lists the same length.
    /// </summary>
    private string GetLogName(SettingLogType settingLogType)
    {
       switch (settingLogType)
        {
            case SettingLogType.TextSpeed :
                return "text";
            case SettingLogType.VolumeBgm :
                return "volume_bgm";
            case SettingLogType.VolumeSe :
                return "volume_se";
            case SettingLogType.VolumeVoice :
                return "volume_voice";
            case SettingLogType.CutInShout :
                return "cut-in_kakegoe";
            case SettingLogType.CutInAppeal :
                return "cut-in_appeal";
            case SettingLogType.Performance :   
                return "performance";
            case SettingLogType.Effect :
                return "effect";
            case SettingLogType.TapTiming :
                return "tap_timing";
            case SettingLogType.NoteLauncherClear :
                return "notelancher_clear";
            case SettingLogType.NoticeRecovery :
                return "notice_recovery";
            case SettingLogType.NoticeMessage :
                return "notice_message";
            case SettingLogType.NoticeCampaign :
                return "notice_campaign";
            default :
                Debug.Log.Error("GetLogValueText : あり得ないエラー。恐らくTypeが存在しません。(settingLogType=" + settingLogType + ")");
                return string.Empty;
        }
    }

    /// <summary>
    /// Selects a formatter by setting type, and the on/off settings share ConvertLogFormatSwitch.
    /// An unknown type yields an empty string.
    /// </summary>
    private string GetLogValueText(SettingLogType settingLogType, int settingValue) 
    {
        switch (settingLogType)
        {
            case SettingLogType.TextSpeed :
                return ConvertLogFormatTextSpeed(settingValue);
            case SettingLogType.VolumeBgm :
            case SettingLogType.VolumeSe :
            case SettingLogType.VolumeVoice :
                return ConvertLogFormatVolume(settingValue);
            case SettingLogType.CutInShout :
            case SettingLogType.CutInAppeal :
            case SettingLogType.Performance :   
            case SettingLogType.NoticeRecovery :
            case SettingLogType.NoticeMessage :
            case SettingLogType.NoteLauncherClear :
            case SettingLogType.NoticeCampaign :
                return ConvertLogFormatSwitch(settingValue);
            case SettingLogType.Effect :
                return ConvertLogFormatEffect(settingValue);
            case SettingLogType.TapTiming :
                return ConvertLogFormatTapTimig(settingValue);
            default :
                Debug.Log.Error("GetLogValueText : あり得ないエラー。恐らくTypeが存在しません。(settingLogType=" + settingLogType + ")");
                return string.Empty;
        }
    }

    /// <summary>
    /// Any value other than 0, 1 or 2 logs an error and returns an empty string, which is still
    /// sent.
    /// </summary>
    private string ConvertLogFormatTextSpeed(int value)
    {
        switch (value)
        {
            case TEXT_SLOW :
                return "slow";
            case TEXT_NORMAL :
                return "normal";
            case TEXT_HIGH :
                return "fast";
            default :
                Debug.Log.Error("ConvertLogFormatTextSpeed : 予期せぬ値が入りました!!(Value=" + value + ")");
                return string.Empty;
        }
    }

    /// <summary>
    /// For example, 100 gives "100", while -1 or 101 give an empty string.
    /// </summary>
    private string ConvertLogFormatVolume(int value)
    {
        if (VOLUME_LOW <= value && value <= VOLUME_HIGH) return value.ToString();

        Debug.Log.Error("ConvertLogFormatVolume : 予期せぬ値が入りました!!(Value=" + value + ")");
        return string.Empty;
    }

    /// <summary>
    /// Any value other than 0 or 1 logs an error and returns an empty string.
    /// </summary>
    private string ConvertLogFormatSwitch(int value)
    {
        if (value == SWITCH_ON || value == SWITCH_OFF) return value.ToString();

        Debug.Log.Error("ConvertLogFormatSwitch : 予期せぬ値が入りました!!(Value=" + value + ")");
        return string.Empty;
    }
        
    /// <summary>
    /// A value outside 0 to 2 returns an empty string after the error log.
    /// </summary>
    private string ConvertLogFormatEffect(int value)
    {
        switch (value)
        {
            case EFFECT_SMALL :
                return "small";
            case EFFECT_MEDIUM :
                return "medium";
            case EFFECT_LARGE :
                return "large";
            default :
                Debug.Log.Error("ConvertLogFormatEffect : 予期せぬ値が入りました!!(Value=" + value + ")");
                return string.Empty;
        }
    }
        
    /// <summary>
    /// Negative values in range keep their minus sign in the sent text.
    /// </summary>
    private string ConvertLogFormatTapTimig(int value)
    {
        if (TIMING_LOW <= value && value <= TIMING_HIGH) return value.ToString();

        Debug.Log.Error("ConvertLogFormatTapTimig : 予期せぬ値が入りました!!(Value=" + value + ")");
        return string.Empty;
    }
}
}
