namespace Valdezo.Utility
{
    /// <summary>
    /// The device's processing level (the Android effect level list); 0 is not judged yet.
    /// High, given to devices the list does not name, is the HighSpec level.
    /// </summary>
    public enum EffectLevel : int
    {
        VeryLight = 1,
        Light = 2,
        Standard = 3,
        HighSpec = 4,
        High = HighSpec,
    }
}
