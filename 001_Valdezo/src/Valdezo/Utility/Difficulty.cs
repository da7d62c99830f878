namespace Valdezo.Utility
{
    /// <summary>
    /// Stage difficulties, numbered as MasterStage.Difficulty.
    /// </summary>
    public enum Difficulty : int
    {
        INVALID = -1,
        Invalid = INVALID,
        UBase = 0,
        Easy = 1,
        Normal = 2,
        Hard = 3,
        Expert = 4,
        ADVANCED = Hard,
        MASTER = 5,
    }
}
