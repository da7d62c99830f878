/*
 * Plays the mirror bonus text through an InGameAnimation component on the same GameObject.
 * Initialize caches that component and sets the AnimatedAlpha to zero, so the text starts
 * invisible. Play logs an error and returns if no animation was found.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame {
    /// <summary>
    /// ボーナステキスト演出(鏡玉)
    /// </summary>
    public class MirrorBonusText : MonoBehaviour {

        //--------------------------------------
        // Field
        //--------------------------------------

        // アニメーション
        private InGameAnimation animation_;

        /// <summary>
        /// 初期化
        /// </summary>
        public virtual void Initialize() {
            animation_ = GetComponent<InGameAnimation>();
            var alpha = GetComponent<AnimatedAlpha>();
            alpha.alpha = 0f;
        }

        /// <summary>
        /// 演出再生
        /// </summary>
        public virtual void Play() {
            if(animation_ == null) {
                Debug.Log.Error("error");
                return;
            }
            animation_.Play();
        }
    }
}
