namespace Valdezo.Utility
{
    public enum BadgeCategory : int
    {
        PlayMusic,
        Story,
        StoryView,
        Episode,
        Unit,
        NotMetGirls,
        FreeGacha,
        CenterGirlInvite,
        Sale,
        Gift,
        MissionOpen,
        MissionComplete,
        FriendNew,
        FriendUnapprove,
        FriendMessage,
        Rival,
    }
}
