// Stand-in for the Unity engine: AnimationState, a plain state of a legacy animation.
namespace UnityEngine
{
    public class AnimationState : Object
    {
        public AnimationClip clip { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
    }
}
