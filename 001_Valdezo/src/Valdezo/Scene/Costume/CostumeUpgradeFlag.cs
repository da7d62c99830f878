namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// MasterCostume.Upgrade_permit, whether the costume can be powered up.
    /// </summary>
    public enum CostumeUpgradeFlag
    {
        Disavailable = 0,
        Available = 1,
    }
}
