/*
 * Lists the kinds of content whose browsing the game records, with implicit int values starting at
 * 0.
 */
namespace Valdezo.Utility
{
    /// <summary>
    /// The things whose browsing history the game keeps.
    /// </summary>
    public enum Browse : int
    {
        /// <summary>
        /// Girls is 0 and FirstPopup is 25; values follow declaration order, so reordering or
        /// inserting entries changes every later number.
        /// </summary>
        Girls,
        Avatar,
        AvatarChoice,
        AvatarPlayMusic,
        AvatarTalk,
        AvatarDressed,
        AvatarSecret,
        AvatarsIntroductionAnimation,
        Costume,
        CostumeDressed,
        Character,
        CenterGirl,
        Story,
        StoryView,
        Episode,
        Prologue,
        EventStory,
        EventHowToPlayNew,
        Mission,
        News,
        Unit,
        Rivalschool,
        CampaignTitle,
        CampaignTitleCheck,
        SeasonCampaign,
        FirstPopup,
    }
}
