namespace Valdezo.Utility
{
    public enum GenericCampaignType : int
    {
        Generic = 0,
        Christmas = 1,
        ThirdAnniv = 2,
    }
}
