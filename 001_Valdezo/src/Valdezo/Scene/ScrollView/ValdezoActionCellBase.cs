/*
 * Base for tappable cells laid out by a drag panel. Each subclass supplies a fixed Size_, and the
 * panel's hit test compares a touch against localPosition plus or minus half that size. The panel
 * then records where on the cell the touch landed and calls NormalTapAction or LongTapAction,
 * which both do nothing unless overridden.
 */
using UnityEngine;

namespace Valdezo.Scene.ScrollView
{
    public abstract class ValdezoActionCellBase : MonoBehaviour
    {
        public abstract Vector2 Size_ { get; }

        private GameObject go_;
        public GameObject CachedGameObject_
        {
            get
            {
                // Unity's overloaded bool test treats a destroyed object as missing, so the cached
                // reference is fetched again.
                if (!go_)
                {
                    go_ = gameObject;
                }

                return go_;
            }
        }

        private Transform trans_;
        public Transform CachedTransform_
        {
            get
            {
                if (!trans_)
                {
                    trans_ = transform;
                }

                return trans_;
            }
        }

        // セルが押された瞬間のパネル上でのタッチポジション
        public Vector3 TouchPosOnCell_
        {
            get;
            set;
        }

        // セルのローカル座標の四角を作る ※左下から右回り
        public Vector3[] LocalCorners_
        {
            // Example: localPosition (0, 0) and Size_ 700 by 100 give (-350, -50), (-350, 50),
            // (350, 50), (350, -50).
            get
            {
                var left = CachedTransform_.localPosition.x - Size_.x * 0.5f;
                var bottom = CachedTransform_.localPosition.y - Size_.y * 0.5f;
                var right = CachedTransform_.localPosition.x + Size_.x * 0.5f;
                var top = CachedTransform_.localPosition.y + Size_.y * 0.5f;

                return new Vector3[] {
                    new Vector3(left, bottom),
                    new Vector3(left, top),
                    new Vector3(right, top),
                    new Vector3(right, bottom),
                };
            }
        }

        public virtual void NormalTapAction() {}
        public virtual void LongTapAction() {}
    }
}
