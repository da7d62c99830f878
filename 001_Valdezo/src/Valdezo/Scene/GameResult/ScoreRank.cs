namespace Valdezo.Scene.GameResult
{
    /// <summary>
    /// Score rank as the stage close response numbers it: D is 0, so C to SS index the rank icons
    /// from 0.
    /// </summary>
    public enum ScoreRank : int
    {
        RankD = 0,
        RankC,
        RankB,
        RankA,
        RankS,
        RankSS,
    }
}
