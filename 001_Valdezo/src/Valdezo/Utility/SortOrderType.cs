namespace Valdezo.Utility
{
    /// <summary>
    /// The sort keys of a sort dialog.
    /// </summary>
    public enum SortOrderType : int
    {
        Order = 0,
        Newness,
        Amount,
        Height,
        Propriety,
        StrongPoint,
        Unit,
        ExclusiveUse,
    }
}
