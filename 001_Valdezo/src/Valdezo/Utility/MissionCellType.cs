namespace Valdezo.Utility
{
    /// <summary>
    /// The row layouts of the mission list.
    /// </summary>
    public enum MissionCellType : int
    {
        NormalCell = 0,
        UniqueCell,
    }
}
