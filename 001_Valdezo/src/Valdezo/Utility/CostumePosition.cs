namespace Valdezo.Utility
{
    /// <summary>
    /// Where a costume is worn (MasterCostume.Position).
    /// </summary>
    public enum CostumePosition : int
    {
        NONE = -1,
        ALL = 0,
        HEAD = 1,
        BODY = 2,
        LEG = 3,
        MIST = 4,
        MiracleSense = 5,
        Head = HEAD,
        Body = BODY,
        Foot = LEG,
        Mist = MIST,
    }
}
