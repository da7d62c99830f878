namespace Valdezo.Utility
{
    /// <summary> The effect size setting (OptionEffectSize: 0 large to 3 none). </summary>
    public enum SettingEffectType : int
    {
        Large = 0,
        Medium = 1,
        Small = 2,
        None = 3,
    }
}
