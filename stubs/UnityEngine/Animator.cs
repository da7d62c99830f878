// Stand-in for the Unity engine: Animator, a plain animation controller component that keeps its parameters and the state last played; a state's clip (a state played, or the one a trigger of its name leads to) plays a second and sends its end events (EngineHost.ClipEndEvents).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters_ = new Dictionary<string, object>();
        readonly Dictionary<int, AnimatorStateInfo> states_ = new Dictionary<int, AnimatorStateInfo>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public float speed { get; set; } = 1f;
        public AnimatorCullingMode cullingMode { get; set; }
        /// <summary>
        /// Always 1 here; Unity counts the controller's layers.
        /// </summary>
        public int layerCount { get { return 1; } }

        public void SetInteger(string name, int value) { parameters_[name] = value; }
        public int GetInteger(string name) { object v; return parameters_.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public void SetFloat(string name, float value) { parameters_[name] = value; }
        public void SetBool(string name, bool value) { parameters_[name] = value; }
        public bool GetBool(string name) { object v; return parameters_.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetTrigger(string name) { parameters_[name] = true; SendEndEvents(name); }
        public void ResetTrigger(string name) { parameters_.Remove(name); }
        /// <summary>
        /// Ignores the weight; Unity stores it and blends the layer by it.
        /// </summary>
        public void SetLayerWeight(int layerIndex, float weight) { }
        public string GetLayerName(int layerIndex) { return "Base Layer"; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            Play(StringToHash(stateName), layer, normalizedTime);
            SendEndEvents(stateName);
        }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            states_[layer < 0 ? 0 : layer] = new AnimatorStateInfo(stateNameHash, normalizedTime);
        }
        /// <summary>The end events of a state's clip (EngineHost.ClipEndEvents), sent a second on.</summary>
        void SendEndEvents(string stateName)
        {
            string message;
            if (stateName != null && EngineHost.ClipEndEvents.TryGetValue(stateName, out message)) foreach (var m in message.Split(',')) Engine.AnimationEvent(this, m, 1f);
        }
        /// <summary>
        /// Plays at once without blending, unlike Unity's CrossFade.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) { Play(stateName, layer, normalizedTime); }
        public void Rebind() { parameters_.Clear(); states_.Clear(); }
        /// <summary>
        /// Always false here; Unity reports true during a transition.
        /// </summary>
        public bool IsInTransition(int layerIndex) { return false; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { AnimatorStateInfo s; states_.TryGetValue(layerIndex, out s); return s; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }

        /// <summary>
        /// Uses string.GetHashCode, so values differ from Unity's and may differ between runs.
        /// </summary>
        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }
    }
}
