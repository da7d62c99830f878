namespace Valdezo.Utility
{
    /// <summary>
    /// Number of affection hearts a card has at each evolve level (up to five).
    /// </summary>
    public enum HeartValue : int
    {
        RankPlus0 = 2,
        RankPlus1 = 3,
        RankPlus2 = 4,
        RankPlus3 = 5,
    }
}
