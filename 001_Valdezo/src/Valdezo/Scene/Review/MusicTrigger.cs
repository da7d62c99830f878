namespace Valdezo.Scene.Review
{
    /// <summary>
    /// Review triggers of a song result; each is the master config id that switches its popup.
    /// </summary>
    public static class MusicTrigger
    {
        public enum eType : int
        {
            FullFull = 405,
            FullCombo = 406,
            TargetAchievement = 407,
            SClear = 408,
        }
    }
}
