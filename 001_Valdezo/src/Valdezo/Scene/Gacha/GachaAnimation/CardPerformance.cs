namespace Valdezo.Scene.Gacha.GachaAnimation
{
    /// <summary>
    /// The draw animator's "Rarity" value for a card.
    /// </summary>
    public enum CardPerformance
    {
        normal,
        middle,
        high,
        heart,
    }
}
