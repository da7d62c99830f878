namespace Valdezo.Utility
{
    /// <summary>
    /// Card line group spoken on reaching each affection heart.
    /// </summary>
    public enum ValdezoHeartGroupId : int
    {
        One = ValdezoCardLinesGroupId.FavorabilityStory_Favoite1,
        Two = ValdezoCardLinesGroupId.FavorabilityStory_Favoite2,
        Three = ValdezoCardLinesGroupId.FavorabilityStory_Favoite3,
        Four = ValdezoCardLinesGroupId.FavorabilityStory_Favoite4,
        Five = ValdezoCardLinesGroupId.FavorabilityStory_Favoite5,
    }
}
