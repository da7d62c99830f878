// Stand-in for the Unity engine: RuntimeAnimatorController, a plain animator controller.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }
}
