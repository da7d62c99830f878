namespace Valdezo.Utility
{
    /// <summary>
    /// The effect mode preset (OptionModeSelect): 0 most effects to 3 none.
    /// </summary>
    public enum SettingPerformanceType : int
    {
        HighProduction = 0,
        Standard = 1,
        Light = 2,
        MostLight = 3,
    }
}
