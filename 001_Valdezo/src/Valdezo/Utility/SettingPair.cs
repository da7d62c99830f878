namespace Valdezo.Utility
{
    /// <summary>
    /// A setting and its new value, for SettingUtility.ChangeSettingData.
    /// </summary>
    public struct SettingPair
    {
        public SettingType Type_;
        public int Value_;

        public static SettingPair Set(SettingType type, int value)
        {
            SettingPair pair;
            pair.Type_ = type;
            pair.Value_ = value;
            return pair;
        }
    }
}
