namespace Valdezo.Utility
{
    public enum SerialCodeInputResponseType : int
    {
        None = 0,
    }
}
