namespace Valdezo.Utility
{
    /// <summary>
    /// The effect of a card skill (MasterNormalSkill.Type_id), numbered as BlowType.
    /// </summary>
    public enum CardSkillType : int
    {
        None = 0,
        Heal = 2,
        ScoreUp = 3,
        RecognizeUpSmall = 5,
        RecognizeUpMiddle = 6,
        RecognizeUpLarge = 7,
    }
}
