namespace Valdezo.Utility
{
    /// <summary>
    /// Event types of ValdezoEvent.Type, numbered as EventUtility.EventType.
    /// </summary>
    public enum ValdezoEventEventType : int
    {
        Background = 1,
        Ghost = 2,
    }
}
