/*
 * Tutorial play manager whose only change is that the run can never reach game over.
 */
namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// チュートリアルのライブ: ポーズできない練習なのでゲームオーバーにならない
    /// </summary>
    public class InGameTutorialManager : InGamePlayManager
    {
        protected override bool IsGameOver()
        {
            return false;
        }
    }
}
