namespace Valdezo.Utility
{
    /// <summary>
    /// The performance presets of the settings screen.
    /// </summary>
    public enum SettingPerformanceType : int
    {
        MostLight = 0,
        Light,
        Standard,
        HighProduction,
    }
}
