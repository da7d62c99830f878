// Stand-in for the Unity engine: a running coroutine (a stack of nested IEnumerators and what it waits on).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner_;
        internal readonly string name_;
        internal readonly IEnumerator routine_;
        internal readonly Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
        internal object wait_;
        internal int waitFrame_;
        internal float wakeAt_;
        internal bool done_;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            owner_ = owner;
            routine_ = routine;
            name_ = name;
            stack_.Push(routine);
        }

        internal void Finish() { done_ = true; stack_.Clear(); }
    }
}
