namespace Valdezo.Utility
{
    /// <summary> The effect size setting (OptionEffectSize: 0 small to 2 large, as the game reads it). </summary>
    public enum SettingEffectType : int
    {
        Small = 0,
        Medium = 1,
        Large = 2,
        None = 3,
    }
}
