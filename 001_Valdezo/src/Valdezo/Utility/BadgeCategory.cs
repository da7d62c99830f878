/*
 * Lists the places a new-badge can show, with int values following declaration order.
 */
namespace Valdezo.Utility
{
    /// <summary>
    /// The places a new-badge can show.
    /// </summary>
    public enum BadgeCategory : int
    {
        /// <summary>
        /// Values run from 0 here to 15 at Rival, so inserting an entry shifts every later value.
        /// </summary>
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
