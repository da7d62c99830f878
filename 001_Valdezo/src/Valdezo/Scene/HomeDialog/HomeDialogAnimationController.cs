/*
 * Slides a home dialog along x. MoveHidePosition moves its local position there at once, and
 * MoveAnimation tweens it there with DOTween; both keep y and z.
 */
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene.HomeDialog {
    public class HomeDialogAnimationController:MonoBehaviour {

        private Transform transform_;

        /// <summary>ホームダイアログのビュー</summary>
        protected Transform Transform_ {
            // Fetches the Transform lazily, so access before Start also works; the setter lets a
            // subclass point at another Transform.
            get {
                if (transform_ == null) {
                    transform_ = transform;
                }
                return transform_;
            }
            set {
                transform_ = value;
            }
        }

        protected Vector3 LocalPos_ {
            get {
                return this.Transform_.localPosition;
            }
            set {
                this.Transform_.localPosition = value;
            }
        }

        void Start() {
            this.transform_ = this.transform;
        }

        /// <summary>
        /// Moves the hide position.
        /// </summary>
        /// <param name="xPos">隠す位置.</param>
        public void MoveHidePosition(float xPos) {
            this.Transform_.localPosition = new Vector3(xPos, this.LocalPos_.y, this.LocalPos_.z);
        }

        /// <summary>
        /// Moves the animation.
        /// </summary>
        /// <returns>The animation.</returns>
        /// <param name="xPos">Position.</param>
        /// <param name="duration">Duration.</param>
        /// <param name="easeType">移動のイージングタイプ</param>
        public Tweener MoveAnimation(float xPos, float duration, Ease easeType) {
            // Returns the Tweener so the caller can chain, await or kill it.
            return this.Transform_.DOLocalMoveX(xPos, duration).SetEase(easeType);
        }
    }
}
