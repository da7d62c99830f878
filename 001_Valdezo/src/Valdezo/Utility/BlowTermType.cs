namespace Valdezo.Utility
{
    /// <summary>
    /// What triggers a blow skill (Term_id).
    /// </summary>
    public enum BlowTermType : int
    {
        None = 0,
        Note = 1,
        Combo = 2,
        Perfect = 3,
        Score = 4,
        Second = 5,
    }
}
