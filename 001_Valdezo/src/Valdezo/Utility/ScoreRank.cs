/*
 * Score ranks from C to SS, with None at -1, so C is 0 and SS is 4.
 */
namespace Valdezo.Utility
{
    public enum ScoreRank : int
    {
        None = -1,
        C,
        B,
        A,
        S,
        SS,
    }
}
