namespace Valdezo.Utility
{
    /// <summary>
    /// Rarity of a level-up material.
    /// </summary>
    public enum LevelUpMaterialRarity : int
    {
        INVALID = 0,
        NORMAL = 1,
        RARE = 2,
        SUPER_RARE = 3,
    }
}
