namespace Valdezo.Utility
{
    public enum BodyHeightType : int
    {
        First = 0,
        Second,
        Third,
        Fourth,
        Fifth,
    }
}
