namespace Valdezo.Scene.Gacha.GachaAnimation
{
    /// <summary>
    /// The rarity of a drawn card or costume as the master data holds it (the values of
    /// Valdezo.Utility.Rarity from R up, then the heart cards).
    /// </summary>
    public enum RatityResult
    {
        R = 3,
        U = 4,
        SR = 5,
        SU = 6,
        SSR = 7,
        SSU = 8,
        HeartR = 9,
        HeartSR = 10,
        HeartSSR = 11,
    }
}
