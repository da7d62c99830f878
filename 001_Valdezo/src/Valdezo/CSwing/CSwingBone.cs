using UnityEngine;

namespace Valdezo.CSwing
{
    /// <summary>
    /// ゆれもののボーン: 当たり判定の形と大きさ
    /// </summary>
    public abstract class CSwingBone : MonoBehaviour
    {
        /// <summary>当たり判定の形状</summary>
        public CSwingCollisionType collisionType;
        /// <summary>当たり判定の半径</summary>
        public float radius;
        /// <summary>ボーンの位置からのずれ (ボーンの軸で)</summary>
        public Vector3 offset;
        /// <summary>カプセルの始点 (ボーンの軸で)</summary>
        public Vector3 startPoint;
        /// <summary>カプセルの終点 (ボーンの軸で)</summary>
        public Vector3 endPoint;
    }
}
