namespace Valdezo.Utility
{
    /// <summary>
    /// The kinds of costume in MasterCostume.Type.
    /// </summary>
    public enum CostumeType : int
    {
        School = 1,
        Weapon = 2,
    }
}
