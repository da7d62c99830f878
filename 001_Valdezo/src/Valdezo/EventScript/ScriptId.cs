namespace Valdezo.EventScript
{
    /// <summary>
    /// Script number of an event menu script: the last number of its file name.
    /// </summary>
    public enum ScriptId : int
    {
        EventGhostResultSsucess = 1,
        EventGhostResultDefeat = 2,
    }
}
