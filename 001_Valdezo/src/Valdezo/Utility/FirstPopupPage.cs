namespace Valdezo.Utility
{
    public enum FirstPopupPage : int
    {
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
