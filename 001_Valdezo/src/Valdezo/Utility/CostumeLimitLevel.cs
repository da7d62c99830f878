namespace Valdezo.Utility
{
    /// <summary>
    /// The limit break steps of a costume (CostumeInfo.LimitLevel, MasterCostume.Limit_max).
    /// </summary>
    public enum CostumeLimitLevel : int
    {
        None = 0,
        First = 1,
        Third = 3,
        FinalBreaken = Third,
    }
}
