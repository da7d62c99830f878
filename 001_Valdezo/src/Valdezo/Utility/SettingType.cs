namespace Valdezo.Utility
{
    /// <summary>
    /// A setting of the settings screen (also the group id of its switch); numbered as the
    /// SettingLogType sent in the setting log, with ModeSelect beside them.
    /// </summary>
    public enum SettingType : int
    {
        TextSpeed = 11,
        CutInShout = 12,
        CutInAppeal = 13,
        Performance = 14,
        NoticeRecovery = 15,
        NoticeMessage = 16,
        Effect = 17,
        NoteLauncherClear = 18,
        ModeSelect = 19,
        VolumeBgm = 20,
        VolumeSe = 21,
        VolumeVoice = 22,
        TapTiming = 23,
        NoticeCampaign = 24,
    }
}
