namespace Valdezo.Utility
{
    /// <summary>
    /// The item kinds of MasterCostume.Type an event prize shows.
    /// </summary>
    public enum ValdezoItemType : int
    {
        Costume = 1,
    }
}
