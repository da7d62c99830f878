namespace Valdezo.Scene.Theater {
    /// <summary>
    /// Scene entry point of the story list; it adds nothing to the base class.
    /// </summary>
    public class TheaterUIScene : ValdezoSceneManagerBase {
    }
}
