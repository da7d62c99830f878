/// <summary>
/// Download state codes: Idle 0, Downloading 1, and Error set explicitly to 9.
/// </summary>
public enum AssetDownloadStatus
{
    Idle = 0,
    Downloading = 1,
    Error = 9
}
