/*
 * Names the first-time explanation pages, numbered implicitly from 0 for Appeal to 16 for Story.
 */
namespace Valdezo.Utility
{
    /// <summary>
    /// The first-time explanation pages.
    /// </summary>
    public enum FirstPopupPage : int
    {
        /// <summary>
        /// Adding a page in the middle renumbers every page that follows it.
        /// </summary>
        Appeal,
        CenterGirlFriendly,
        CostumeExceedLimit,
        CostumeGet,
        CostumeGot,
        FormUnit,
        GirlAdvance,
        GirlAdvanceSecond,
        GirlsSkill,
        InviteAvatar,
        Lesson,
        LessonAndAdvance,
        MiracleGacha,
        MusicAchieve,
        MusicVideo,
        SecondCenterGirl,
        Story,
    }
}
