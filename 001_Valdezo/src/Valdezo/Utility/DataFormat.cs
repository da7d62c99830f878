namespace Valdezo.Utility
{
    /// <summary>
    /// How requests are encoded.
    /// </summary>
    public enum DataFormat : int
    {
        MsgPack = 0,
        Json = 1,
    }
}
