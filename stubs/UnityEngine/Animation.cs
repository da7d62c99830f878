// Stand-in for the Unity engine: Animation, a plain legacy animation component that keeps its clip and states and plays nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states_ = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public bool isPlaying { get { return false; } }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states_.TryGetValue(name, out s)) states_[name] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null };
                return s;
            }
        }

        public bool Play() { return true; }
        public bool Play(string animation) { return true; }
        public void Stop() { }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(states_.Values).GetEnumerator(); }
    }
}
