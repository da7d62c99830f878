// Stand-in for the Unity engine: the engine's own bookkeeping (live objects, messages, coroutines, invokes, destroys, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects_ = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours_ = new List<MonoBehaviour>();
        static readonly HashSet<GameObject> kept_ = new HashSet<GameObject>();
        static readonly List<Coroutine> coroutines_ = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes_ = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroys_ = new List<KeyValuePair<Object, float>>();
        static readonly List<SceneLoad> loads_ = new List<SceneLoad>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods_ = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static readonly List<Action> deviceCalls_ = new List<Action>();
        internal static bool endOfFrame_;
        static List<Behaviour> deferred_;
        static bool restart_;

        class InvokeEntry { public Behaviour owner; public string method; public float at; public float repeat; public bool toObject; }
        class SceneLoad { public string name; public LoadSceneMode mode; public AsyncOperation op; }

        #region Messages
        /// <summary>The instance method of that name (any visibility, most derived first) with no parameter, or with one when hasArg.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg = true)
        {
            var key = new KeyValuePair<Type, string>(type, hasArg ? name + "/1" : name);
            MethodInfo m;
            if (methods_.TryGetValue(key, out m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                foreach (var c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && c.GetParameters().Length <= (hasArg ? 1 : 0) && !c.ContainsGenericParameters) { m = c; if (c.GetParameters().Length == 0) break; }
            methods_[key] = m;
            return m;
        }

        /// <summary>Calls a message method found by name (any visibility) and returns what it returned; an exception is logged as Unity does.</summary>
        internal static object Send(Object target, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(target.GetType(), name, hasArg);
            if (m == null) return null;
            var ps = m.GetParameters();
            try { return m.Invoke(target, ps.Length == 0 ? null : new[] { hasArg ? arg : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }
        #endregion

        #region Activation
        /// <summary>A new component of that type; a script with no parameterless constructor is made without running its own, as Unity does (its base's runs).</summary>
        internal static Component NewComponent(Type type)
        {
            const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            if (type.GetConstructor(any, null, Type.EmptyTypes, null) != null) return (Component)Activator.CreateInstance(type, true);
            var c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            var t = type.BaseType;
            while (t.GetConstructor(any, null, Type.EmptyTypes, null) == null) t = t.BaseType;
            t.GetConstructor(any, null, Type.EmptyTypes, null).Invoke(c, null);
            return (Component)c;
        }

        internal static void Added(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null) behaviours_.Add(mb);
            if (c.gameObject.activeInHierarchy) Activate(c);
        }

        static void Activate(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.destroyed_) return;
            if (deferred_ != null) { if (!deferred_.Contains(b)) deferred_.Add(b); return; }
            if (!b.awoken_) { b.awoken_ = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed_ && b.gameObject.activeInHierarchy && !b.onEnabled_) { b.onEnabled_ = true; Send(b, "OnEnable"); }
        }

        internal static void Deactivate(Component c, bool stopCoroutines)
        {
            var b = c as Behaviour;
            if (b == null) return;
            if (b.onEnabled_) { b.onEnabled_ = false; Send(b, "OnDisable"); }
            if (stopCoroutines && b is MonoBehaviour) StopCoroutines((MonoBehaviour)b, null);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy) return;
            if (b.enabled) Activate(b); else Deactivate(b, false);
        }

        /// <summary>Applies a change to an object (SetActive, SetParent) and sends Awake/OnEnable/OnDisable to what it switched on or off.</summary>
        internal static void ChangeActive(GameObject root, Action change)
        {
            var before = new List<KeyValuePair<GameObject, bool>>();
            Collect(root.transform, before);
            change();
            foreach (var p in before)
            {
                bool now = p.Key.activeInHierarchy;
                if (now == p.Value || p.Key.destroyed_) continue;
                foreach (var c in p.Key.components_.ToArray())
                    if (now) Activate(c); else Deactivate(c, true);
            }
        }

        static void Collect(Transform t, List<KeyValuePair<GameObject, bool>> list)
        {
            list.Add(new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeInHierarchy));
            foreach (var c in t.children_) Collect(c, list);
        }
        #endregion

        #region Destroy
        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys_.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed_) return;
            var go = obj as GameObject;
            var c = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy) ChangeActive(go, () => go.activeSelf_ = false);
                // The hierarchy's scripts hear OnDestroy, a parent's before its children's, while all of it is still there.
                foreach (var t in go.GetComponentsInChildren<Transform>(true)) foreach (var comp in t.gameObject.components_.ToArray()) SendDestroy(comp);
                foreach (var child in go.transform.children_.ToArray()) DestroyNow(child.gameObject);
                foreach (var comp in go.components_.ToArray()) DestroyComponent(comp);
                go.transform.Detach();
                go.destroyed_ = true;
                objects_.Remove(go);
                kept_.Remove(go);
            }
            else if (c is Transform) DestroyNow(c.gameObject);
            else if (c != null) { Deactivate(c, true); DestroyComponent(c); c.gameObject.components_.Remove(c); }
            else obj.destroyed_ = true;
        }

        static void DestroyComponent(Component c)
        {
            SendDestroy(c);
            var mb = c as MonoBehaviour;
            if (mb != null) { StopCoroutines(mb, null); invokes_.RemoveAll(i => i.owner == mb); behaviours_.Remove(mb); }
            c.destroyed_ = true;
        }

        static void SendDestroy(Component c)
        {
            var b = c as Behaviour;
            if (b == null || !b.awoken_) return;
            b.awoken_ = false;
            Send(b, "OnDestroy");
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) kept_.Add(go.transform.root.gameObject);
        }
        #endregion

        #region Find
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (var go in objects_.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components_.ToArray())
                    if (type.IsInstanceOfType(c)) yield return c;
            }
        }
        #endregion

        #region Instantiate
        internal static Object Clone(Object original, Transform parent, Tuple<Vector3, Quaternion> place, bool worldStays)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(srcGo.transform, map);
            root.gameObject.name = srcGo.name + "(Clone)";
            foreach (var p in map)
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
            ChangeActive(root.gameObject, () =>
            {
                if (parent != null) root.SetParent(parent, worldStays);
                if (place != null) { root.position = place.Item1; root.rotation = place.Item2; }
                root.gameObject.activeSelf_ = srcGo.activeSelf;
            });
            return map[original];
        }

        static Transform CloneTree(Transform src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.gameObject.name, src.GetType());
            go.activeSelf_ = false;
            go.tag = src.gameObject.tag;
            go.layer = src.gameObject.layer;
            var t = go.transform;
            t.localPosition = src.localPosition; t.localRotation = src.localRotation; t.localScale = src.localScale;
            map[src.gameObject] = go;
            map[src] = t;
            foreach (var c in src.gameObject.components_)
                if (!(c is Transform))
                {
                    var copy = NewComponent(c.GetType());
                    copy.gameObject = go;
                    go.components_.Add(copy);
                    if (copy is MonoBehaviour) behaviours_.Add((MonoBehaviour)copy);
                    map[c] = copy;
                }
            foreach (var child in src.children_)
            {
                var ct = CloneTree(child, map);
                ct.gameObject.activeSelf_ = child.gameObject.activeSelf;
                ct.parent_ = t;
                t.children_.Add(ct);
            }
            return t;
        }

        /// <summary>Copies what Unity would serialize: public and [SerializeField] fields of the game's scripts, every field of a
        /// stand-in component; references into the copied objects point at the copies, state that isn't serializable stays fresh.</summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            if (src is Behaviour) ((Behaviour)dst).enabled_ = ((Behaviour)src).enabled_;
            for (var type = src.GetType(); type != null && type != typeof(object) && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                bool all = type.Assembly == typeof(Engine).Assembly;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object copy;
                    if ((all || IsSerialized(f)) && TryCopy(f.GetValue(src), map, depth, out copy)) f.SetValue(dst, copy);
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static bool TryCopy(object v, Dictionary<Object, Object> map, int depth, out object copy)
        {
            copy = v;
            // a value (a number, a bool, an enum) is copied as it is, but a serializable struct of the game's (a pop-up's button parts), whose references are copied as a class's
            if (v == null || v is string || v.GetType().IsValueType && (v.GetType().IsPrimitive || v.GetType().IsEnum || v.GetType().Assembly == typeof(Engine).Assembly || !v.GetType().IsDefined(typeof(SerializableAttribute), false))) return true;
            var o = v as Object;
            if (!ReferenceEquals(o, null)) { Object m; if (map.TryGetValue(o, out m)) copy = m; return true; }
            var t = v.GetType();
            var a = v as Array;
            if (a != null && a.Rank != 1) return false;
            IList list = null;
            if (a != null) list = (Array)a.Clone();
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) list = (IList)Activator.CreateInstance(t, v);
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++) { object e; if (TryCopy(list[i], map, depth, out e)) list[i] = e; }
                copy = list;
                return true;
            }
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.FullName.StartsWith("System.") || typeof(Delegate).IsAssignableFrom(t) || depth >= 10) return false;
            // a class with no constructor of no arguments is made as Unity makes it, without one
            copy = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map, depth + 1);
            return true;
        }
        #endregion

        #region Coroutines and invokes
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine, name);
            coroutines_.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var co in coroutines_.ToArray())
                if (co.owner_ == owner && (which == null || which(co))) co.Finish();
            coroutines_.RemoveAll(c => c.done_);
        }

        static void Advance(Coroutine co)
        {
            while (!co.done_)
            {
                var top = co.stack_.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.Finish(); return; }
                if (co.done_) return;
                if (!more)
                {
                    co.stack_.Pop();
                    if (co.stack_.Count > 0) continue;
                    co.Finish();
                    foreach (var waiting in coroutines_.ToArray())
                        if (waiting.wait_ == co && !waiting.done_ && !endOfFrame_) Advance(waiting);
                    return;
                }
                var yielded = top.Current;
                var nested = yielded as IEnumerator;
                if (nested != null) { co.stack_.Push(nested); continue; }
                co.wait_ = yielded;
                co.waitFrame_ = Time.frameCount;
                co.wakeAt_ = yielded is WaitForSeconds ? Time.time + ((WaitForSeconds)yielded).seconds_ : 0f;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            var w = co.wait_;
            if (w is WaitForEndOfFrame) return endOfFrame_;
            if (endOfFrame_) return false;
            if (w is WaitForSeconds) return Time.time >= co.wakeAt_;
            if (w is Coroutine) return ((Coroutine)w).done_;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return Time.frameCount > co.waitFrame_;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines_.ToArray())
                if (!co.done_ && Ready(co)) Advance(co);
            coroutines_.RemoveAll(c => c.done_);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes_.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        /// <summary>An animation clip's event: the method sent to the animator's object after time, if it still plays then.</summary>
        internal static void AnimationEvent(Animator animator, string method, float time)
        {
            invokes_.Add(new InvokeEntry { owner = animator, method = method, at = Time.time + time, toObject = true });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes_.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (var i in invokes_.ToArray())
            {
                if (Time.time < i.at || !invokes_.Contains(i)) continue;
                if (i.repeat > 0f) i.at += i.repeat; else invokes_.Remove(i);
                if (i.owner.destroyed_) continue;
                if (!i.toObject) Send(i.owner, i.method);
                else if (i.owner.isActiveAndEnabled) i.owner.gameObject.SendMessage(i.method, SendMessageOptions.DontRequireReceiver);
            }
        }
        #endregion

        #region Scenes
        /// <summary>
        /// Every load, synchronous or not, is done whole at the start of the next frame; Unity
        /// spreads an asynchronous load over frames, its progress rising toward 0.9.
        /// </summary>
        internal static AsyncOperation LoadScene(string name, LoadSceneMode mode)
        {
            var load = new SceneLoad { name = name, mode = mode, op = new AsyncOperation() };
            loads_.Add(load);
            return load.op;
        }

        static void RunSceneLoads()
        {
            while (loads_.Count > 0)
            {
                var load = loads_[0];
                if (!load.op.allowSceneActivation) { load.op.progress = 0.9f; return; }
                loads_.RemoveAt(0);
                if (load.mode == LoadSceneMode.Single)
                    foreach (var go in objects_.ToArray())
                        if (go.transform.parent_ == null && !kept_.Contains(go)) DestroyNow(go);
                var scene = new Scene(load.name);
                if (load.mode == LoadSceneMode.Single) SceneManager.active_ = scene;
                deferred_ = new List<Behaviour>();
                try { EngineHost.BuildScene(load.name); }
                finally
                {
                    var built = deferred_;
                    deferred_ = null;
                    foreach (var b in built) if (!b.destroyed_ && b.gameObject.activeInHierarchy) Activate(b);
                }
                load.op.Complete();
            }
        }
        #endregion

        #region Device
        /// <summary>A call of the device into the game (UnitySendMessage), run at the start of the next frame.</summary>
        internal static void PostFromDevice(Action call) { deviceCalls_.Add(call); }

        /// <summary>The device restarts the app: at the next frame the old process is gone (its objects, DontDestroyOnLoad ones too,
        /// with no message, its coroutines, invokes, loads, loaded assets and unsaved PlayerPrefs) and the new one opens the boot scene.</summary>
        internal static void Restart() { restart_ = true; }

        static void RunRestart()
        {
            restart_ = false;
            foreach (var go in objects_)
            {
                go.destroyed_ = true;
                foreach (var c in go.components_) c.destroyed_ = true;
            }
            objects_.Clear(); behaviours_.Clear(); kept_.Clear(); coroutines_.Clear(); invokes_.Clear(); destroys_.Clear(); loads_.Clear(); deviceCalls_.Clear(); Resources.loaded_.Clear();
            PlayerPrefs.Reload();
            LoadScene(EngineHost.BootScene, LoadSceneMode.Single);
        }
        #endregion

        #region Frame
        /// <summary>
        /// No FixedUpdate, OnGUI or physics message is sent in this frame loop, unlike Unity's
        /// player loop.
        /// </summary>
        internal static void Frame()
        {
            if (restart_) RunRestart();
            RunSceneLoads();
            foreach (var call in deviceCalls_.ToArray()) { deviceCalls_.Remove(call); call(); }
            foreach (var b in behaviours_.ToArray())
                if (!b.started_ && !b.destroyed_ && b.isActiveAndEnabled)
                {
                    b.started_ = true;
                    var r = Send(b, "Start") as IEnumerator;
                    if (r != null) b.StartCoroutine(r);
                }
            foreach (var b in behaviours_.ToArray())
                if (b.started_ && !b.destroyed_ && b.isActiveAndEnabled) Send(b, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (var b in behaviours_.ToArray())
                if (b.started_ && !b.destroyed_ && b.isActiveAndEnabled) Send(b, "LateUpdate");
            endOfFrame_ = true;
            try { RunCoroutines(); } finally { endOfFrame_ = false; }
            foreach (var d in destroys_.ToArray())
                if (d.Value <= Time.time) { destroys_.Remove(d); if (!d.Key.destroyed_) DestroyNow(d.Key); }
        }

        internal static void SendAll(string message, object arg)
        {
            foreach (var b in behaviours_.ToArray())
                if (!b.destroyed_ && b.isActiveAndEnabled) Send(b, message, arg, true);
        }
        #endregion
    }
}
