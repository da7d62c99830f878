namespace Valdezo.Utility
{
    /// <summary>
    /// The kinds of generic campaign login bonus.
    /// </summary>
    public enum GenericCampaignType : int
    {
        Generic = 0,
        Christmas = 1,
        ThirdAnniv = 2,
    }
}
