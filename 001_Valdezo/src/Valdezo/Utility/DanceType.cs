namespace Valdezo.Utility
{
    /// <summary>
    /// How the girls move to a song (column 2 of the in-game music information CSV, by name): a
    /// full dance or a step.
    /// </summary>
    public enum DanceType
    {
        Dance,
        Step,
    }
}
