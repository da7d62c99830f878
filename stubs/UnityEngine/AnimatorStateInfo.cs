// Stand-in for the Unity engine: AnimatorStateInfo and AnimatorClipInfo, plain records of an animator state.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(int hash, float normalizedTime) : this() { fullPathHash = hash; this.normalizedTime = normalizedTime; }

        public int fullPathHash { get; private set; }
        public float normalizedTime { get; private set; }
        public bool IsName(string name) { return fullPathHash == Animator.StringToHash(name); }
        public float length { get { return 0f; } }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }
}
