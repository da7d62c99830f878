// Stand-in for the Unity engine: Renderer, a plain renderer component that keeps its materials and settings.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public partial class Renderer : Component
    {
        Material[] materials_;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        /// <summary>
        /// Both material and materials hand back the shared materials themselves, not per-renderer
        /// copies as in Unity, so an edit reaches every renderer that uses them.
        /// </summary>
        public Material material
        {
            get { if (sharedMaterial == null) sharedMaterial = new Material((Shader)null); return sharedMaterial; }
            set { sharedMaterial = value; }
        }
        public Material[] sharedMaterials { get { return materials_ ?? (materials_ = sharedMaterial != null ? new[] { sharedMaterial } : new Material[0]); } set { materials_ = value; } }
        public Material[] materials { get { return sharedMaterials; } set { materials_ = value; } }
        public bool receiveShadows { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
}
