namespace Valdezo.Scene.InGame
{
    public class InGamePlayManager : InGameManagerBase
    {
        protected override bool IsGameOver() { return false; }
        protected override bool IsGameClear() { return false; }
    }
}
