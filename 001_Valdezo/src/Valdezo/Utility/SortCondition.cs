namespace Valdezo.Utility
{
    /// <summary>
    /// What a girl or costume list is sorted by.
    /// </summary>
    public enum SortCondition : int
    {
        None = 0,
        Rarity,
        Level,
        HitPoint,
        Performance,
        Appeal,
        Skill,
        Unit,
        Obtain,
        Favorite,
        FashionableRevolution,
        EvolvePermit,
        Advance,
        LessonExclusiveUse,
        PowerUpExclusiveUse,
        BeGoodAtPink,
        BeGoodAtOrange,
        BeGoodAtYellow,
        BeGoodAtGreen,
        BeGoodAtBlue,
    }
}
