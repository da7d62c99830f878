namespace Valdezo.Utility
{
    public enum MissionType : int
    {
        Normal = 1,
        Daily = 2,
        Weekly = 3,
        LimitedTimeOnly = 4,
        TotalRecord = 5,
    }
}
