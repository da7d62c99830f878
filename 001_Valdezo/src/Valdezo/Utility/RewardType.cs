namespace Valdezo.Utility
{
    /// <summary>
    /// Event reward types the client tells apart, numbered as GiftItemType.
    /// </summary>
    public enum RewardType : int
    {
        AlterEventStory = 20,
    }
}
