namespace Valdezo.Utility
{
    /// <summary> An on/off setting (0:OFF 1:ON). </summary>
    public enum SettingToggleType : int
    {
        Deactive = 0,
        Activate = 1,
    }
}
