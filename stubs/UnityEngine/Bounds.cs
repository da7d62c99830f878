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

        public void Encapsulate(Vector3 point)
        {
            var lo = min; var hi = max;
            lo = new Vector3(Math.Min(lo.x, point.x), Math.Min(lo.y, point.y), Math.Min(lo.z, point.z));
            hi = new Vector3(Math.Max(hi.x, point.x), Math.Max(hi.y, point.y), Math.Max(hi.z, point.z));
            center = (lo + hi) * 0.5f;
            extents = (hi - lo) * 0.5f;
        }

        public void Expand(float amount) { extents += new Vector3(amount, amount, amount) * 0.5f; }
    }
}
