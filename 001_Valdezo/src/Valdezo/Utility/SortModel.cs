namespace Valdezo.Utility
{
    public enum SortModel : int
    {
        Girls = 0,
        GirlsChangeMasterCard,
        Costume,
    }
}
