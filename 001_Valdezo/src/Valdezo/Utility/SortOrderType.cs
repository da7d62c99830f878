namespace Valdezo.Utility
{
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
