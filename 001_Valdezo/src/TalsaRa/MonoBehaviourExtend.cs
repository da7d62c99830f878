/*
 * Adds convenience members to a MonoBehaviour: per-axis access to local position, rotation and
 * scale, reparenting that preserves local values, recursive layer setting, a search up the parent
 * chain, and creation of an instance from a type name. Get fetches the component from a
 * GameObject, or attaches it when absent, so these helpers can be used on any object.
 */
using System;
using UnityEngine;

namespace TalsaRa
{
    public class MonoBehaviourExtend : MonoBehaviour 
    {

        /// <summary>
        /// Returns null for a null or empty name or when Type.GetType cannot resolve it. Outside
        /// the calling assembly and mscorlib that needs an assembly-qualified name. The type must
        /// have a public parameterless constructor, and the cast throws if the instance is not a T.
        /// </summary>
        public T ActivatorCreateInstance<T>(string className) where T : class
        {
            if (string.IsNullOrEmpty(className))
            {
                return null;
            }

            Type t = Type.GetType(className);
            if (t != null)
            {
                System.Object obj = Activator.CreateInstance(t);
                if (obj != null)
                {
                    return (T)obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Transform vectors are structs returned by copy, so each setter rebuilds the whole vector
        /// and writes it back rather than assigning a single component.
        /// </summary>
        public float x
        {
            get { return transform.localPosition.x; }
            set { transform.localPosition = new Vector3(value, transform.localPosition.y, transform.localPosition.z); }
        }
        public float y
        {
            get { return transform.localPosition.y; }
            set { transform.localPosition = new Vector3(transform.localPosition.x, value, transform.localPosition.z); }
        }
        public float z
        {
            get { return transform.localPosition.z; }
            set { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, value); }
        }
        /// <summary>
        /// Unity derives these from the rotation quaternion, so a value read back may differ from
        /// the one written, for example -90 returning as 270.
        /// </summary>
        public float anglesX
        {
            get { return transform.localEulerAngles.x; }
            set { transform.localEulerAngles = new Vector3(value, transform.localEulerAngles.y, transform.localEulerAngles.z); }
        }
        public float anglesY
        {
            get { return transform.localEulerAngles.y; }
            set { transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, value, transform.localEulerAngles.z); }
        }
        public float anglesZ
        {
            get { return transform.localEulerAngles.z; }
            set { transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, value); }
        }
        public float scaleX
        {
            get { return transform.localScale.x; }
            set { transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z); }
        }
        public float scaleY
        {
            get { return transform.localScale.y; }
            set { transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z); }
        }
        public float scaleZ
        {
            get { return transform.localScale.z; }
            set { transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, value); }
        }

        /// <summary>
        /// These setters do the same as the per-axis properties above, in method form.
        /// </summary>
        public void SetLocalPositionX(float x) { transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z); }
        public void SetLocalPositionY(float y) { transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z); }
        public void SetLocalPositionZ(float z) { transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z); }
        public void SetLocalPosition(Vector3 pos) { transform.localPosition = pos; }

        public void SetLocalScaleX(float x) { transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z); }
        public void SetLocalScaleY(float y) { transform.localScale = new Vector3(transform.localScale.x, y, transform.localScale.z); }
        public void SetLocalScaleZ(float z) { transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, z); }

        public void SetLocalEulerAnglesX(float x) { transform.localEulerAngles = new Vector3(x, transform.localEulerAngles.y, transform.localEulerAngles.z); }
        public void SetLocalEulerAnglesY(float y) { transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z); }
        public void SetLocalEulerAnglesZ(float z) { transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z); }

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }
        public Vector3 localScale
        {
            get { return transform.localScale; }
            set { transform.localScale = value; }
        }
        public Vector3 localEulerAngles
        {
            get { return transform.localEulerAngles; }
            set { transform.localEulerAngles = value; }
        }

        public void AddChildWithLocalTransform(GameObject child)
        {
            AddChildWithLocalTransform(child, gameObject);
        }

        /// <summary>
        /// Assigning transform.parent keeps the child's world pose, which changes its local values
        /// under the new parent. Saving the local scale, position and rotation before reparenting
        /// and restoring them afterwards keeps the child's local layout instead. For example, a
        /// child at local x 1 stays at local x 1 under the new parent.
        /// </summary>
        public void AddChildWithLocalTransform(GameObject child, GameObject parent)
        {
            Vector3 pos = child.transform.localPosition;
            Vector3 scale = child.transform.localScale;
            Quaternion rot = child.transform.localRotation;
            child.transform.parent = parent.transform;
            child.transform.localScale = scale;
            child.transform.localPosition = pos;
            child.transform.localRotation = rot;
        }

        public void MoveParentWithLocalTransform(GameObject parent)
        {
            AddChildWithLocalTransform(gameObject, parent);
        }

        /// <summary>
        /// Unlike AddChildWithLocalTransform, this keeps the child's world pose, so its local
        /// values may change.
        /// </summary>
        public void AddChild(GameObject child)
        {
            child.transform.parent = transform;
        }

        public void SetLayer(int layer)
        {
            SetLayer(gameObject, layer);
        }

        /// <summary>
        /// Recurses depth-first, so the root and every descendant at any depth get the same layer.
        /// </summary>
        public void SetLayer(GameObject root, int layer)
        {
            root.layer = layer;
            foreach (Transform s in root.transform)
            {
                SetLayer(s.gameObject, layer);
            }
        }

        public T FindInParents<T>() where T : Component
        {
            return FindInParents<T>(gameObject);
        }

        /// <summary>
        /// Walks from go up through each ancestor and returns the first T found, or null if none of
        /// them has one.
        /// </summary>
        public T FindInParents<T>(GameObject go) where T : Component
        {
            if (go == null)
            {
                return null;
            }
            T comp = go.GetComponent<T>();
            // The loop body is empty: the increment section fetches the component of t before
            // moving t to its parent. On its first pass it re-checks go itself, and it stops once
            // a component is found or the root is passed.
            for (Transform t = go.transform; t != null && comp == null; comp = t.gameObject.GetComponent<T>(), t = t.parent) ;
            return comp;
        }

        /// <summary>
        /// Reuses an existing component, so repeated calls do not stack duplicates.
        /// </summary>
        public static MonoBehaviourExtend Get(GameObject go)
        {
            MonoBehaviourExtend ext = go.GetComponent<MonoBehaviourExtend>();
            if (ext == null)
            {
                ext = go.AddComponent<MonoBehaviourExtend>();
            }
            return ext;
        }
    }
}
