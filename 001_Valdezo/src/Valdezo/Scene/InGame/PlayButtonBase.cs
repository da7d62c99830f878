/*
 * Base class for the play buttons that receive notes. It overrides the cached Transform and
 * GameObject accessors with fields that are filled on first use.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ノーツを受ける演奏ボタンの基底
    /// </summary>
    public abstract class PlayButtonBase : ButtonBase
    {
        private Transform cachedTransform_;
        private GameObject cachedGameObject_;

        public override Transform CachedTransform_
        {
            get
            {
                // The field is filled on the first read and returned as it is on later reads.
                if (cachedTransform_ == null)
                {
                    cachedTransform_ = transform;
                }
                return cachedTransform_;
            }
        }

        public override GameObject CachedGameObject_
        {
            get
            {
                if (cachedGameObject_ == null)
                {
                    cachedGameObject_ = gameObject;
                }
                return cachedGameObject_;
            }
        }
    }
}
