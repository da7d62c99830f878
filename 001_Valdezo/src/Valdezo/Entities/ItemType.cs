namespace Valdezo.Entities
{
    /// <summary>
    /// Item types of a reward, numbered as GiftItemType.
    /// </summary>
    public enum ItemType : int
    {
        User_Stone = 11,
    }
}
