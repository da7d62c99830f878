namespace TalsaRa
{
    /// <summary> A device kind whose quality is capped by a rule of QualityManager. </summary>
    public enum QualityMaxDeviceType
    {
        IPHONE_5 = 0,
    }
}
