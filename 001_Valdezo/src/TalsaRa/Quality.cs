namespace TalsaRa
{
    /// <summary> Graphics quality level, lowest first. </summary>
    public enum Quality
    {
        LOW = 0,
        MEDIUM = 1,
        HIGH = 2,
    }
}
