namespace Valdezo.Utility
{
    /// <summary>
    /// The effect of a card skill (MasterNormalSkill.Type_id), numbered as its readers read it: the effect text
    /// GirlsNomalSkill_Ability_ + Type_id, and types 2 to 4, the perception ups, with their value in tenths and an effect time.
    /// </summary>
    public enum CardSkillType : int
    {
        None = 0,
        ScoreUp = 1,
        RecognizeUpSmall = 2,
        RecognizeUpMiddle = 3,
        RecognizeUpLarge = 4,
        Heal = 5,
    }
}
