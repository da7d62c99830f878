namespace Valdezo.Utility
{
    /// <summary>
    /// Card and costume rarities, numbered as the master rows hold them.
    /// </summary>
    public enum Rarity : int
    {
        None = 0,
        N = 1,
        NPlus = 2,
        R = 3,
        RPlus = 4,
        SR = 5,
        SRPlus = 6,
        SSR = 7,
        SSRPlus = 8,
        UR = 9,
    }
}
