namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// チュートリアルのミラーボール
    /// </summary>
    public class MirrorBallTutorialButton : MirrorBallButtonBase
    {
    }
}
