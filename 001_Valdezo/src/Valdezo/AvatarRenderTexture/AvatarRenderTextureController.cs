/*
 * Shared types for avatar render textures: a touch callback that reports the collider part hit and
 * a type number.
 */
using UnityEngine;
using Valdezo.ModelAssetBundleLoader;
using Valdezo.Effect;
using Valdezo.Utility;

namespace Valdezo.AvatarRenderTexture
{
    public delegate void OnTouchAvatarHandler(AvatarBoxColiderPart part, int type);

    public enum ModelAssetBundleType
    {
        None = 0,
        StroyMotion = 1,
        GachaCamera = 2,
        AvatarStroyFacial = 3,
        AvatarSRMotionFacial = 4,
    }

    /// <summary>
    /// A default instance has type_ None and id_ 0, since both fields start at zero.
    /// </summary>
    public struct ModelAssetBundleTypeStruct
    {
        public ModelAssetBundleType type_;
        public int id_;

    }
}
