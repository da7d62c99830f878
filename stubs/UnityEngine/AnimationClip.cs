// Stand-in for the Unity engine: AnimationClip, a plain animation clip that keeps its length and the curves set on its object's place (its transform's localPosition.x, .y, .z).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        internal readonly Dictionary<string, AnimationCurve> places_ = new Dictionary<string, AnimationCurve>();

        public float length { get; set; }

        public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve)
        {
            if (relativePath == "" && type == typeof(Transform) && propertyName.StartsWith("localPosition.")) places_[propertyName] = curve;
        }
    }
}
