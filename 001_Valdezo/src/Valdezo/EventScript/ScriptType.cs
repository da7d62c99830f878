namespace Valdezo.EventScript
{
    /// <summary>
    /// Type number of an event menu script: the first number of its file name.
    /// </summary>
    public enum ScriptType : int
    {
        EventGhostResult = 1,
    }
}
