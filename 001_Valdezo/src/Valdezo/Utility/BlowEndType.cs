namespace Valdezo.Utility
{
    /// <summary>
    /// What ends a blow skill.
    /// </summary>
    public enum BlowEndType : int
    {
        Second,
    }
}
