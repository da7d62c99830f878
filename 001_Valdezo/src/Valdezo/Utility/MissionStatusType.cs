namespace Valdezo.Utility
{
    /// <summary>
    /// The state of a mission (MissionInfo.Status).
    /// </summary>
    public enum MissionStatusType : int
    {
        None = 0,
        Display = 1,
        Clear = 2,
        RewardReceived = 3,
        Hide = 4,
        Activate = 5,
        GetCompleted = 6,
    }
}
