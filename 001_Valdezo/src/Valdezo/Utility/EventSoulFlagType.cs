namespace Valdezo.Utility
{
    public enum EventSoulFlagType : int
    {
        None = 0,
        Now = 1,
        Open = 2,
        Close = 3,
    }
}
