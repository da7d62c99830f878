namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ノーツ払い切り処理の設定 (UserPreference.OptionNoteLauncherClearFlag 0:OFF 1:ON)
    /// </summary>
    public enum OptionNoteLauncherClearFlag : int
    {
        Off = 0,
        NoteCount = 1,
    }
}
