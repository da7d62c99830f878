namespace Valdezo.Utility
{
    /// <summary>
    /// A player setting the settings screen changes.
    /// </summary>
    public enum SettingType : int
    {
        ModeSelect = 0,
        CutInShout,
        CutInAppeal,
        Performance,
        Effect,
        NoteLauncherClear,
        TapTiming,
        TextSpeed,
        VolumeBgm,
        VolumeSe,
        VolumeVoice,
        NoticeRecovery,
        NoticeCampaign,
        NoticeMessage,
    }
}
