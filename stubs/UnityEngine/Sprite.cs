// Stand-in for the Unity engine: Sprite, a plain sprite that keeps its texture and rectangle.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) { return new Sprite { texture = texture, rect = rect }; }
    }
}
