/*
 * Test-play mirror ball whose ExecShow does nothing, so combos never reveal it.
 */
namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// テストプレイのミラーボール: 演出を出さないので現れない
    /// </summary>
    public class MirrorBallTestPlayButton : MirrorBallButtonBase
    {
        public override void ExecShow(int addCombo)
        {
        }
    }
}
