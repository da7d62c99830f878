/*
 * Pairs a contact point with the surface normal there.
 */
using UnityEngine;

namespace Valdezo.CSwing
{
    /// <summary>
    /// 衝突点と法線
    /// </summary>
    public struct CSwingCollision
    {
        public Vector3 position;
        public Vector3 normal;
    }
}
