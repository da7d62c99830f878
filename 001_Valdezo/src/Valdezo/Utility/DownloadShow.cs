namespace Valdezo.Utility
{
    public enum DownloadShow : int
    {
        None = 0,
        Init,
        Minimal,
        Full,
    }
}
