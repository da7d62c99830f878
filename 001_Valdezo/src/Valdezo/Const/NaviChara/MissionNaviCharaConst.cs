namespace Valdezo.Const.NaviChara
{
    /// <summary>
    /// ミッション画面ナビキャラ設定
    /// </summary>
    public static class MissionNaviCharaConst
    {
        /// <summary>
        /// キャラクターID
        /// </summary>
        public const string CharacterId    = "052_0";

        /// <summary>
        /// 未達成
        /// </summary>
        public const string Text_NotAchieved    = "最後まで頑張ってね♪";

        /// <summary>
        /// 達成
        /// </summary>
        public const string Text_Achieved       = "まぁ、凄い。\n頑張ったのね～";

        /// <summary>
        /// ボイスID：未達成
        /// </summary>
        public const string VoiceResource_NotAchieved   = "vp_8";

        /// <summary>
        /// ボイスID：達成
        /// </summary>
        public const string VoiceResource_Achieved      = "vp_9";
    }
}
