// Stand-in for the Unity engine: RectTransform, a Transform of the UI.
namespace UnityEngine
{
    public class RectTransform : Transform { }
}
