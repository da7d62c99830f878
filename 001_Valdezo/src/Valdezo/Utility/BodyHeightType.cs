namespace Valdezo.Utility
{
    /// <summary>
    /// Body height classes of a character model.
    /// </summary>
    public enum BodyHeightType : int
    {
        First = 0,
        Second,
        Third,
        Fourth,
        Fifth,
    }
}
