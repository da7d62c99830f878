// Stand-in for the Unity engine: AnimationClip, a plain animation clip that keeps its length.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
