namespace Valdezo.Utility
{
    /// <summary>
    /// What a download fetches, numbered as AssetUrlStringFactory indexes its URL builders.
    /// </summary>
    public enum DownloadType : int
    {
        Master = 0,
        Music,
        Asset,
        Story,
        Banner,
        All,
    }
}
