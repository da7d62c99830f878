/// <summary>
/// Values that tell a card from a costume.
/// </summary>
public static class CardCostumeValues
{
    /// <summary>
    /// The category of a gacha result.
    /// </summary>
    public static class Category
    {
        public const int Card = 1;
        public const int Costume = 2;
    }
}
