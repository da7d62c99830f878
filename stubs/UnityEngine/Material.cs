// Stand-in for the Unity engine: Material, a plain material that keeps its shader, colour, textures and values.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> values_ = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; values_ = new Dictionary<string, object>(source.values_); }

        public Shader shader { get; set; }
        public Color color { get { return Get("_Color", Color.white); } set { values_["_Color"] = value; } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { values_["_MainTex"] = value; } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_ST", Vector2.zero); } set { values_["_MainTex_ST"] = value; } }
        public int renderQueue { get; set; } = -1;

        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST", Vector2.zero); }
        public void SetTextureOffset(string name, Vector2 value) { values_[name + "_ST"] = value; }
        /// <summary>
        /// This stub always gives true, unlike Unity, which gives true only for properties that the
        /// material's shader declares.
        /// </summary>
        public bool HasProperty(string name) { return true; }
        public void SetFloat(string name, float value) { values_[name] = value; }
        public void SetColor(string name, Color value) { values_[name] = value; }
        public void SetVector(string name, Vector4 value) { values_[name] = value; }
        public void SetTexture(string name, Texture value) { values_[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }

        T Get<T>(string name, T fallback) { object v; return values_.TryGetValue(name, out v) && v is T ? (T)v : fallback; }
    }
}
