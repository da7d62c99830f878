namespace Valdezo.Utility
{
    /// <summary>
    /// The kinds of mission (MasterMission.Mission_type).
    /// </summary>
    public enum MissionType : int
    {
        Normal = 1,
        Daily = 2,
        Weekly = 3,
        LimitedTimeOnly = 4,
        TotalRecord = 5,
    }
}
