namespace Valdezo.Utility
{
    /// <summary>
    /// Whether a story or episode was read (Status).
    /// </summary>
    public enum StoryReadState : int
    {
        Unknown = 0,
        Checked = 1,
    }
}
