namespace Valdezo.Utility
{
    /// <summary>
    /// How much of a download the screen shows.
    /// </summary>
    public enum DownloadShow : int
    {
        None = 0,
        Init,
        Minimal,
        Full,
    }
}
