/*
 * Holds the two end points and radius of a capsule; only the radius is set by construction, and
 * the ends stay at zero until assigned.
 */
using UnityEngine;

namespace Valdezo.CSwing
{
    /// <summary>
    /// カプセル(線分と半径)の当たり判定
    /// </summary>
    public class CSwingCapsuleCollider
    {
        public Vector3 startPosition;
        public Vector3 endPosition;
        public float radius;

        public CSwingCapsuleCollider(float radius)
        {
            this.radius = radius;
        }
    }
}
