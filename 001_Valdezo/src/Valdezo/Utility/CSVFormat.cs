/*
 * Names the CSV files the game reads. Each member takes an implicit value from 0 upward in
 * declaration order, so AccessaryBias is 0 and VJTexture, the 33rd member, is 32.
 */
namespace Valdezo.Utility
{
    /// <summary>
    /// The CSV files the game reads.
    /// </summary>
    public enum CSVFormat : int
    {
        /// <summary>
        /// The numbering is implicit, so inserting, removing or moving a member changes the value
        /// of every member after it.
        /// </summary>
        AccessaryBias,
        AndroidEffectLevel,
        AvararReleaseScriptList,
        AvatarColiderBody,
        AvatarColiderHead,
        AvatarColiderShoe,
        BloomInfomation,
        CameraBias,
        CameraMoveList,
        CharacterList,
        CharacterModelInfomationList,
        Costume,
        CostumeCSVs,
        CostumeSkillFacial,
        CueNameDictionary,
        CueSheetNameDictionary,
        DebugMenu,
        DofDisableInfomation,
        DofInfomation,
        DressUpAfterStageInfo,
        EffectList,
        ExtraEffectInfomation,
        FacialMotion,
        FeverPattern,
        GachaCamera,
        InGameEndInfomation,
        InGameMusicInfomation,
        LimitAngleInfomation,
        SightControl,
        StageShadow,
        StoryMotion,
        SwingBoneList,
        VJTexture,
    }
}
