namespace Valdezo.Utility
{
    /// <summary>
    /// How a music is played, numbered as MasterMusic.Type and the stage play type the server sends.
    /// </summary>
    public enum PlayType : int
    {
        PLAY_TYPE_PLAYING = -1,
        None = 0,
        Normal = 1,
        Daily = 2,
        Special = 3,
        Lesson = 4,
        Tutorial = 5,
        Event = 10,
        SoulNormal = 11,
        SoulDaily = 12,
        SoulSpecial = 13,
        SoulTask = 14,
    }
}
