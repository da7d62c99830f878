// Stand-in for the Unity engine: GameObject, a named node of the scene carrying components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> components_ = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool asset_;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform)) { }
        public GameObject(string name, params Type[] components) : this(name, typeof(Transform), false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, Type transformType, bool asset = false)
        {
            this.name = name;
            asset_ = asset;
            var t = (Transform)Activator.CreateInstance(transformType, true);
            t.gameObject = this;
            components_.Add(t);
            transform = t;
            if (!asset) Engine.objects_.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelf_; } }
        public bool activeInHierarchy
        {
            get { return activeSelf_ && !asset_ && !destroyed_ && (transform.parent_ == null || transform.parent_.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value || destroyed_) return;
            Engine.ChangeActive(this, () => activeSelf_ = value);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        #region Components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = Engine.NewComponent(componentType);
            c.gameObject = this;
            components_.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components_) if (type.IsInstanceOfType(c) && !c.destroyed_) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in components_) if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.destroyed_) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in components_) if (c is T && !c.destroyed_) l.Add((T)(object)c);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var a = GetComponentsInChildren<T>(includeInactive);
            return a.Length > 0 ? a[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Gather(transform, includeInactive, l);
            return l.ToArray();
        }
        static void Gather<T>(Transform t, bool includeInactive, List<T> l)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            l.AddRange(t.gameObject.GetComponents<T>());
            foreach (var c in t.children_) Gather(c, includeInactive, l);
        }

        public T GetComponentInParent<T>()
        {
            var a = GetComponentsInParent<T>(false);
            return a.Length > 0 ? a[0] : default(T);
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            for (var t = transform; t != null; t = t.parent_)
                if (includeInactive || t.gameObject.activeInHierarchy) l.AddRange(t.gameObject.GetComponents<T>());
            return l.ToArray();
        }
        #endregion

        #region Messages
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var c in components_.ToArray())
                if (c is MonoBehaviour && !c.destroyed_ && Engine.FindMethod(c.GetType(), methodName) != null)
                {
                    found = true;
                    Engine.Send(c, methodName, value, true);
                }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        #endregion

        #region Find
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.objects_)
                if (go.transform.parent_ == null && go.activeInHierarchy)
                {
                    // A name with a leading slash is matched only against a root object's own
                    // name, so "/A/B" finds nothing here, unlike Unity, which follows the path
                    // down from the root A.
                    if (name.StartsWith("/")) { if (name.Substring(1) == go.name) return go; continue; }
                    var r = go.FindBelow(name);
                    if (r != null) return r;
                }
            return null;
        }

        GameObject FindBelow(string name)
        {
            if (!activeInHierarchy) return null;
            if (!name.Contains("/") && this.name == name) return this;
            var t = name.StartsWith(this.name + "/") ? transform.Find(name.Substring(this.name.Length + 1)) : transform.Find(name);
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            foreach (var c in transform.children_)
            {
                var r = c.gameObject.FindBelow(name);
                if (r != null) return r;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that was never defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.objects_) if (go.activeInHierarchy && go.tag == tag) return go;
            return null;
        }
        #endregion
    }
}
