// Stand-in for the Unity engine: UnityException, an engine error.
using System;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
