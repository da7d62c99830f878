namespace Valdezo.Utility
{
    /// <summary>
    /// Sort direction.
    /// </summary>
    public enum SortOrder : int
    {
        Asc = 0,
        Desc = 1,
    }
}
