// Stand-in for the Unity engine: AssetBundle, a plain bundle read from a file whose assets are made as Resources.Load makes them (host loader, else blank placeholders).
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        /// <summary>A bundle for an existing file, or null as Unity gives for a missing one.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
        }

        public string[] GetAllAssetNames() { return new string[0]; }
        public Object[] LoadAllAssets() { return new Object[0]; }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type) { return Resources.Make(this.name + "/" + name, type); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var r = new AssetBundleRequest { asset = LoadAsset(name, type) };
            r.Complete();
            return r;
        }
    }
}
