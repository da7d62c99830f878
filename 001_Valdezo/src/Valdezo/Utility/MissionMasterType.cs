namespace Valdezo.Utility
{
    /// <summary>
    /// ミッションマスターの種別
    /// </summary>
    public enum MissionMasterType : int
    {
        /// <summary>
        /// 通常
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 累計報告
        /// </summary>
        TotalRecode = 2,
    }
}
