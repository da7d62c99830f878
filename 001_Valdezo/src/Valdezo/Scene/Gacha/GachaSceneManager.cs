namespace Valdezo.Scene.Gacha
{
    /// <summary>
    /// Scene manager of the gacha screens.
    /// </summary>
    public class GachaSceneManager : ValdezoSceneManagerBase
    {
    }
}
