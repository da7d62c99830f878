namespace Valdezo.Utility
{
    /// <summary>
    /// How much effect a device can take; UserPreference.EffectLevel holds it, 0 meaning not yet chosen.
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
