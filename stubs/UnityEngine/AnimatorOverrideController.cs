// Stand-in for the Unity engine: AnimatorOverrideController, a plain controller that keeps its clip overrides.
namespace UnityEngine
{
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClipPair[] clips { get; set; } = new AnimationClipPair[0];
    }
}
