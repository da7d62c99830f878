/*
 * Holds a sphere's center and radius; the radius is set by construction and the center is assigned
 * later.
 */
using UnityEngine;

namespace Valdezo.CSwing
{
    /// <summary>
    /// 球の当たり判定
    /// </summary>
    public class CSwingSphereCollider
    {
        public Vector3 position;
        public float radius;

        public CSwingSphereCollider(float radius)
        {
            this.radius = radius;
        }
    }
}
