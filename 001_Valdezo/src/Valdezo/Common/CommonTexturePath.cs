namespace Valdezo.Common
{
    /// <summary>
    /// Ids of the shared images (tmNNN) that a cacher loads by number.
    /// </summary>
    public enum CommonTexturePath : int
    {
        Tm027 = 27,
    }
}
