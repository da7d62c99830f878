namespace TalsaRa
{
    /// <summary>
    /// Devices whose highest quality QualityManager limits.
    /// </summary>
    public enum QualityMaxDeviceType
    {
        IPHONE_5,
    }
}
