// Stand-in for the Unity engine: Resources, loading an asset by path once: what EngineHost.ResourceLoader gives, else a file under dataPath/Resources (text), else a blank placeholder of the asked type (a prefab gets the components asked of it).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, List<Object>> loaded_ = new Dictionary<string, List<Object>>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            List<Object> assets;
            if (!loaded_.TryGetValue(path, out assets)) loaded_[path] = assets = new List<Object>();
            foreach (var a in assets)
            {
                if (!a) continue;
                if (systemTypeInstance.IsInstanceOfType(a)) return a;
                var go = a as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance) ?? go.AddComponent(systemTypeInstance);
            }
            var o = Make(path, systemTypeInstance);
            if (!ReferenceEquals(o, null)) assets.Add(o is Component ? ((Component)o).gameObject : o);
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var all = EngineHost.AllResourcesLoader?.Invoke(path, typeof(T)) ?? new Object[0];
            return Array.ConvertAll(Array.FindAll(all, o => o is T), o => (T)o);
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The asset is loaded at once and the request completes before returning, unlike
            // Unity, where loading finishes over later frames.
            var r = new ResourceRequest { asset = Load(path, type) };
            r.Complete();
            return r;
        }

        /// <summary>
        /// Nothing is unloaded here, and the operation completes at once; Unity frees assets that
        /// nothing references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        internal static Object Make(string path, Type type)
        {
            var o = EngineHost.ResourceLoader?.Invoke(path, type);
            if (!ReferenceEquals(o, null)) return o;
            var dir = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", path));
            var name = Path.GetFileName(path);
            if (Directory.Exists(dir) && (type == typeof(Object) || type == typeof(TextAsset)))
                foreach (var f in Directory.GetFiles(dir, name + ".*"))
                    return new TextAsset(File.ReadAllText(f)) { name = name };
            // Where Unity returns null for an asset it cannot find, this stub returns a blank
            // prefab, component, texture, scriptable object, material or new instance of the type.
            if (type == typeof(Object) || type == typeof(GameObject)) return EngineHost.NewPrefab(name);
            if (typeof(Component).IsAssignableFrom(type)) return EngineHost.NewPrefab(name).AddComponent(type);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
            if (type == typeof(TextAsset)) return null;
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            if (type == typeof(Material)) return new Material((Shader)null) { name = name };
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var a = (Object)Activator.CreateInstance(type);
            a.name = name;
            return a;
        }
    }
}
