namespace Valdezo.Utility
{
    /// <summary>
    /// One setting and the value to give it.
    /// </summary>
    public class SettingPair
    {
        public SettingType Type_ { get; private set; }
        public int Value_ { get; private set; }

        public static SettingPair Set(SettingType type, int value)
        {
            return new SettingPair { Type_ = type, Value_ = value };
        }
    }
}
