// Stand-in for the Unity engine: AssetBundle, a plain bundle read from a file whose assets are made as Resources.Load makes them (host loader, else blank placeholders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        /// <summary>A bundle for an existing file, or null as Unity gives for a missing one.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path), text_ = File.ReadAllText(path) } : null;
        }

        private string text_;

        /// <summary>The names of the prefabs its text names (a line "name.prefab"), as the bundle's asset names.</summary>
        public string[] GetAllAssetNames() { return text_.Split('\n').Select(line => line.Trim()).Where(line => line.EndsWith(".prefab")).ToArray(); }
        /// <summary>
        /// A blank texture for the bundle's art, a blank clip for each motion its text names (a line "name.anim"), a blank
        /// object for each prefab it names (a line "name.prefab": a stage's object), then the file's text but its prefab lines
        /// as a text asset (a texture bundle's size, "width,height") when it has any.
        /// </summary>
        public Object[] LoadAllAssets()
        {
            var assets = new List<Object> { new Texture2D(1, 1) };
            foreach (var line in text_.Split('\n')) if (line.Trim().EndsWith(".anim")) assets.Add(new AnimationClip { name = Path.GetFileNameWithoutExtension(line.Trim()) });
            foreach (var prefab in GetAllAssetNames()) assets.Add(EngineHost.NewPrefab(Path.GetFileNameWithoutExtension(prefab)));
            string rest = string.Join("\n", text_.Split('\n').Where(line => !line.Trim().EndsWith(".prefab")));
            if (rest.Length > 0) assets.Add(new TextAsset(rest));
            return assets.ToArray();
        }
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
