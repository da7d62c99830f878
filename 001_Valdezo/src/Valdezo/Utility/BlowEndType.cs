namespace Valdezo.Utility
{
    public enum BlowEndType : int
    {
        Second,
    }
}
