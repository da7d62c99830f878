namespace Valdezo.Utility
{
    /// <summary>
    /// Has_voice of a master line: whether the line is voiced.
    /// </summary>
    public enum HasVoice : int
    {
        None = 0,
        ExistAndUnlock = 1,
    }
}
