namespace Valdezo.Utility
{
    /// <summary>
    /// The kinds of gift and reward item, numbered as the server sends them.
    /// </summary>
    public enum GiftItemType : int
    {
        None = -1,
        Empty = 0,
        Card = 1,
        Costume = 2,
        Gal = 3,
        AvatarMaterial = 6,
        CostumeOverLimitMaterial = 7,
        Avatar = 10,
        LuckStone = 11,
        GachaPt = 12,
        FriendHoldLimit = 13,
        AvatarHoldLimit = 14,
        CardHoldLimit = 15,
        CostumeHoldLimit = 16,
        PlayerLpMax = 17,
        MusicStage = 18,
        NewAvatarInvitationPossible = 19,
        Story = 20,
        Episode = 21,
        StoryUnit = 22,
        GoodFriendRelation = 23,
        Item = 25,
        LoveCrystal = 26,
        LuckStoneAdditional = 27,
        NoteSoul = 28,
    }
}
