/*
 * Combo ranks from C to S, with None at -1, so C is 0 and S is 3.
 */
namespace Valdezo.Utility
{
    public enum ComboRank : int
    {
        None = -1,
        C,
        B,
        A,
        S,
    }
}
