namespace Valdezo.Utility
{
    /// <summary>
    /// The answers to a serial code input.
    /// </summary>
    public enum SerialCodeInputResponseType : int
    {
        None = 0,
    }
}
