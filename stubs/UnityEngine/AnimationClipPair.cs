// Stand-in for the Unity engine: AnimationClipPair, an original clip and its override.
namespace UnityEngine
{
    public class AnimationClipPair
    {
        public AnimationClip originalClip;
        public AnimationClip overrideClip;
    }
}
