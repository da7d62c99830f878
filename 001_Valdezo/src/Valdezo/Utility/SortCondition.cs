namespace Valdezo.Utility
{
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
