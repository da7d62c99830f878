namespace Valdezo.Utility
{
    /// <summary>
    /// The kind of list a sort works on.
    /// </summary>
    public enum SortModel : int
    {
        Girls = 0,
        GirlsChangeMasterCard,
        Costume,
    }
}
