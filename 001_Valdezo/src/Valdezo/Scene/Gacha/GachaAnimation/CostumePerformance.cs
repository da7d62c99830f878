namespace Valdezo.Scene.Gacha.GachaAnimation
{
    /// <summary>
    /// The draw animator's "Rarity" value for a costume.
    /// </summary>
    public enum CostumePerformance
    {
        Lower,
        Middle,
        Higher,
    }
}
