namespace Valdezo.Utility
{
    public enum MissionCellType : int
    {
        NormalCell = 0,
        UniqueCell,
    }
}
