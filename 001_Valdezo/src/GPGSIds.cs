/// <summary>
/// GooglePlayServiceで使われるIDを保持する
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Achievement ID strings for Google Play Games services, looked up by name, so declaring
    /// achievement_5 first does not change anything.
    /// </summary>
    public const string achievement_5 = "YOUR_ACHIEVEMENT_ID_5";
    public const string achievement_1 = "YOUR_ACHIEVEMENT_ID_1";
    public const string achievement_2 = "YOUR_ACHIEVEMENT_ID_2";
    public const string achievement_3 = "YOUR_ACHIEVEMENT_ID_3";
    public const string achievement_4 = "YOUR_ACHIEVEMENT_ID_4";
}
