namespace Valdezo.Utility
{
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
