namespace TalsaRa
{
    /// <summary>
    /// Graphics quality levels, lowest first.
    /// </summary>
    public enum Quality
    {
        LOW,
        MEDIUM,
        HIGH,
    }
}
