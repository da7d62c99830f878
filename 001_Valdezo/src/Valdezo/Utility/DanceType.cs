namespace Valdezo.Utility
{
    /// <summary>
    /// How the characters move to a song (the dance type column of InGameMusicInfomation.csv).
    /// </summary>
    public enum DanceType
    {
        Dance,
        Step,
    }
}
