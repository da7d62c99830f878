// Stand-in for the Unity engine: Font, a plain font.
namespace UnityEngine
{
    public class Font : Object { }
}
