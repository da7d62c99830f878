namespace Valdezo.EventScript
{
    /// <summary>
    /// Group of an avatar's event voice script to play.
    /// </summary>
    public enum VoiceEventPattern : int
    {
        NotClear = 1,
    }
}
