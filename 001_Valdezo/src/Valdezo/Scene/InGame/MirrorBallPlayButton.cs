namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// 通常プレイのミラーボール
    /// </summary>
    public class MirrorBallPlayButton : MirrorBallButtonBase
    {
    }
}
