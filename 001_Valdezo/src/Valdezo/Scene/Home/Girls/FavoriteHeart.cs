namespace Valdezo.Scene.Home.Girls
{
    /// <summary>
    /// The number of favourite hearts a card shows at each evolve level.
    /// </summary>
    public enum FavoriteHeart
    {
        EvolveLevel1 = 1,
        EvolveLevel2 = 2,
    }
}
