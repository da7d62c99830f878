namespace Valdezo.Scene.InGame
{
    public class InGameTestPlayManager : InGamePlayManager
    {
    }
}
