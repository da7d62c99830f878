// Stand-in for the Unity engine: UnityEngine.Events.UnityEvent<T0>, a list of listeners that Invoke calls.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEvent<T0>
    {
        UnityAction<T0> listeners_;

        public void AddListener(UnityAction<T0> call) { listeners_ += call; }
        public void Invoke(T0 arg0) { listeners_?.Invoke(arg0); }
    }
}
