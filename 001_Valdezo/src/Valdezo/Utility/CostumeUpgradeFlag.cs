namespace Valdezo.Utility
{
    /// <summary>
    /// Whether a costume may be powered up (MasterCostume.Upgrade_permit).
    /// </summary>
    public enum CostumeUpgradeFlag : int
    {
        Disavailable = 0,
    }
}
