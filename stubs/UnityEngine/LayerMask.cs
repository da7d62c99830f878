// Stand-in for the Unity engine: LayerMask, the named layers (Unity's built-in ones plus any the host adds).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int mask_;

        public static implicit operator int(LayerMask mask) { return mask.mask_; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { mask_ = intVal }; }

        static readonly List<string> names_ = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        /// <summary>The layer of a name, or -1; a name not yet known is given the next free layer, as a project's layer list would.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = names_.IndexOf(layerName);
            if (i >= 0) return i;
            if (names_.Count >= 32) return -1;
            names_.Add(layerName);
            return names_.Count - 1;
        }
    }
}
