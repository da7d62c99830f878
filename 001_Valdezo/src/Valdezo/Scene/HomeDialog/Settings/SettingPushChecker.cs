namespace Valdezo.Scene.HomeDialog.Settings
{
    /// <summary>
    /// The push notification flags as they were when the settings screen opened, to send only the
    /// tags that changed.
    /// </summary>
    public struct SettingPushChecker
    {
        public int NoticeMessage_;
        public int NoticeCampaign_;
    }
}
