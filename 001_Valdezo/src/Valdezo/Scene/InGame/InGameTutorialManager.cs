namespace Valdezo.Scene.InGame
{
    public class InGameTutorialManager : InGamePlayManager
    {
    }
}
