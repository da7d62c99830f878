namespace Valdezo.Utility
{
    public enum SortOrder : int
    {
        Asc = 0,
        Desc = 1,
    }
}
