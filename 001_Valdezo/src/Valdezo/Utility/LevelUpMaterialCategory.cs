namespace Valdezo.Utility
{
    /// <summary>
    /// Colour of a level-up material, numbered as ValdezoAttribute.
    /// </summary>
    public enum LevelUpMaterialCategory : int
    {
        INVALID = -1,
        PURPLE = 1,
        ORANGE = 2,
        YELLOW = 3,
        GREEN = 4,
        BLUE = 5,
    }
}
