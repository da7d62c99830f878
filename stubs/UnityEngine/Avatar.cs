// Stand-in for the Unity engine: Avatar, a plain rig description.
namespace UnityEngine
{
    public class Avatar : Object { }
}
