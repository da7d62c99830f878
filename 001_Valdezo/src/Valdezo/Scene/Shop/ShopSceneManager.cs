namespace Valdezo.Scene.Shop
{
    /// <summary>
    /// Scene manager of the shop screens.
    /// </summary>
    public class ShopSceneManager : ValdezoSceneManagerBase
    {
    }
}
