namespace Valdezo.Utility
{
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
