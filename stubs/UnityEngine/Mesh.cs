// Stand-in for the Unity engine: Mesh, a plain mesh that keeps its arrays.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Color[] colors { get; set; } = new Color[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];

        public void GetUVs(int channel, System.Collections.Generic.List<Vector2> uvs) { uvs.Clear(); if (channel == 0) uvs.AddRange(uv); }
        public void SetUVs(int channel, System.Collections.Generic.List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); }
    }
}
