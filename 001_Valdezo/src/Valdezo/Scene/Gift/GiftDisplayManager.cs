namespace Valdezo.Scene.Gift
{
    /// <summary>
    /// Scene manager of the gift screens.
    /// </summary>
    public class GiftDisplayManager : ValdezoSceneManagerBase
    {
        /// <summary>
        /// Width to height of a card picture, which a gift row's square icon is stretched to.
        /// </summary>
        public const float cardImageAspectX = 3f;
        public const float cardImageAspectY = 4f;
    }
}
