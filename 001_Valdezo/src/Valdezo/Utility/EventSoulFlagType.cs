namespace Valdezo.Utility
{
    /// <summary>
    /// How a stage play changed the soul event (EventSoulFlag).
    /// </summary>
    public enum EventSoulFlagType : int
    {
        None = 0,
        Now = 1,
        Open = 2,
        Close = 3,
    }
}
