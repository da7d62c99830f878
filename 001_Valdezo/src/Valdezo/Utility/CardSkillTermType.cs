namespace Valdezo.Utility
{
    public enum CardSkillTermType : int
    {
        None = 0,
        Note = 1,
        Combo = 2,
        Perfect = 3,
        Score = 4,
        Second = 5,
    }
}
