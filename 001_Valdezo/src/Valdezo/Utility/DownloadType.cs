namespace Valdezo.Utility
{
    /// <summary>
    /// What a download fetches.
    /// </summary>
    public enum DownloadType : int
    {
        All = 0,
        Master,
        Asset,
        Music,
        Story,
        Banner,
    }
}
