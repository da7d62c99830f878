namespace Valdezo.Utility
{
    /// <summary>
    /// The effect of a blow skill (MasterBlowSkill.Type_id).
    /// </summary>
    public enum BlowType : int
    {
        None = 0,
        Protect = 1,
        Heal = 2,
        ScoreUp = 3,
        PerfectScoreUp = 4,
        RecognizeUpSmall = 5,
        RecognizeUpMiddle = 6,
        RecognizeUpLarge = 7,
    }
}
