// Stand-in for the Unity engine: Transform, the place of a GameObject in the hierarchy (parent, children, local and world position, rotation, scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal Transform parent_;
        internal readonly List<Transform> children_ = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        #region Hierarchy
        public Transform parent { get { return parent_; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int childCount { get { return children_.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, whereas Unity
        /// throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children_[index]; }
        public IEnumerator GetEnumerator() { return children_.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parent_) return;
            var pos = position; var rot = rotation; var scale = lossyScale;
            Engine.ChangeActive(gameObject, () =>
            {
                Detach();
                parent_ = p;
                if (p != null) p.children_.Add(this);
                if (worldPositionStays)
                {
                    position = pos; rotation = rot;
                    var ps = p != null ? p.lossyScale : Vector3.one;
                    localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
                }
            });
        }

        internal void Detach()
        {
            if (parent_ != null) parent_.children_.Remove(this);
            parent_ = null;
        }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children_) if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
        #endregion

        #region World space
        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
            set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
            set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parent_ == null ? v : parent_.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = parent_ == null ? p : parent_.InverseTransformPoint(p);
            v = Quaternion.Inverse(localRotation) * (v - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        /// <summary>
        /// The step is added to localPosition, which is in the parent's space, so a scaled parent
        /// stretches it. Unity's default Space.Self instead adds TransformDirection(translation) to
        /// the world position, and that ignores scale.
        /// </summary>
        public void Translate(Vector3 translation) { localPosition += localRotation * translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
        /// <summary>Turns by angle degrees about an axis given in local space, as Unity's default Space.Self does.</summary>
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        #endregion
    }
}
