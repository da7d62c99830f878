// Stand-in for the Unity engine: Animation, a plain legacy animation component that keeps its clip and states; a state played puts its object where its clip's curves have it at the state's time (a looping one's wrapped into the clip), and plays nothing more.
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

        public bool Play() { if (clip != null) Sample(this[clip.name]); return true; }
        public bool Play(string animation) { Sample(this[animation]); return true; }
        public void Stop() { }

        /// <summary>Sets the object's localPosition as the state's clip has it at the state's time.</summary>
        void Sample(AnimationState state)
        {
            if (state.clip == null || state.clip.places_.Count == 0) return;
            var place = transform.localPosition;
            // a looping state's time before or past its clip wraps into it (a carousel row's time runs below 0)
            var time = state.wrapMode == WrapMode.Loop && state.length > 0f ? state.time - (float)System.Math.Floor(state.time / state.length) * state.length : state.time;
            AnimationCurve curve;
            if (state.clip.places_.TryGetValue("localPosition.x", out curve)) place.x = curve.Evaluate(time);
            if (state.clip.places_.TryGetValue("localPosition.y", out curve)) place.y = curve.Evaluate(time);
            if (state.clip.places_.TryGetValue("localPosition.z", out curve)) place.z = curve.Evaluate(time);
            transform.localPosition = place;
        }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(states_.Values).GetEnumerator(); }
    }
}
