namespace Valdezo.Utility
{
    /// <summary>
    /// Values of the settings options.
    /// </summary>
    public static class OptionEnum
    {
        /// <summary> The staging option (UserPreference.OptionPerformanceFlag). </summary>
        public enum PerformanceLevel
        {
            /// <summary> No 3D staging: only the music plays. </summary>
            None = 0,
            /// <summary> The 3D stage, models and effects. </summary>
            MakeUp = 1,
        }
    }
}
