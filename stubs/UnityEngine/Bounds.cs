// Stand-in for the Unity engine: Bounds, an axis-aligned box (computes for real).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) : this() { this.center = center; extents = size * 0.5f; }

        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public void Expand(float amount) { extents += new Vector3(amount, amount, amount) * 0.5f; }
    }
}
