/// <summary>
/// Values that master data columns hold.
/// </summary>
public static class MasterDataTable
{
    /// <summary>
    /// GachaStatus.LimitType: how the premium gacha's draws are limited.
    /// </summary>
    public static class GACHA_MST_LIMIT_TYPE
    {
        public const int NONE = 0;
        public const int DAY = 1;
        public const int CAMPAIGN = 2;
        public const int ALWAYS = 3;
    }
}
