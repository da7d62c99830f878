/*
 * Login bonus kinds with explicit values from 0 to 10, so members can be reordered without
 * changing any number.
 */
namespace Valdezo.Utility
{
    /// <summary>
    /// The kinds of login bonus.
    /// </summary>
    public enum LoginBonusType : int
    {
        /// <summary>
        /// None is 0, the default value of any unset field of this type.
        /// </summary>
        None = 0,
        Normal = 1,
        Continue1 = 2,
        Continue2 = 3,
        Continue3 = 4,
        Beginner = 5,
        DownloadAnniversary = 6,
        DayLoginBonus = 7,
        Attend = 8,
        LeaderAnniversary = 9,
        GenericCampaign = 10,
    }
}
