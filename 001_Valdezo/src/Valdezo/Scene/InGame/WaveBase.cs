/*
 * Base for an expanding, fading wave sprite. Activate computes per-second growth and fade rates
 * from the BPM and the subclass's beat count. ExecuteUpdate applies those rates each frame until
 * alpha reaches zero, when Deactivate hides the wave again. Subclasses supply only the start
 * position and the number of beats. Init and then AwakeStart set up a fresh instance, and State_
 * tells the owner whether the wave can be reused.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// Guarantees the SpriteRenderer that Sprite_ fetches.
    /// </summary>
    [RequireComponent( typeof( SpriteRenderer ) )]
    public abstract class WaveBase : MonoBehaviour
    {
        /// <summary>
        /// 波が最終的に到達するスケール値
        /// </summary>
        readonly Vector2 TargetScale = new Vector2(1.8f, 1.8f);

        /// <summary>
        /// 波生成時のスケール値
        /// </summary>
        readonly Vector2 InitScale = new Vector2(1.0f, 1.0f);

        /// <summary>
        /// 配置したオブジェクト
        /// </summary>
        GameObject go_;

        /// <summary>
        /// Transform
        /// </summary>
        Transform trans_;

        /// <summary>
        /// 画像
        /// </summary>
        SpriteRenderer sprite_;

        /// <summary>
        /// 波が変化するスケール速度
        /// </summary>
        float scaleSpeed_;

        /// <summary>
        /// 波が変化する透明速度
        /// </summary>
        float fadeSpeed_;

        #region Property
        /// <summary>
        /// Length of one wave in beats; Activate converts it to seconds from the BPM.
        /// </summary>
        protected abstract float TargetBeat_ { get; }
        protected abstract Vector3 InitPos_ { get; }
        #endregion

        #region External Variables
        /// <summary>
        /// 波の状態
        /// </summary>
        public State State_ { get; protected set; }

        /// <summary>
        /// 画像のプロパティ
        /// </summary>
        public SpriteRenderer Sprite_
        {
            get
            {
                // Unity's null check treats a destroyed component as missing, so the reference is
                // fetched again in that case.
                if ( !sprite_ )
                {
                    sprite_ = GetComponent<SpriteRenderer>();
                }
                return sprite_;
            }
        }

        /// <summary>
        /// GameObjectのプロパティ
        /// </summary>
        public GameObject Go_
        {
            get
            {
                if ( !go_ )
                {
                    go_ = gameObject;
                }
                return go_;
            }
        }

        /// <summary>
        /// Transformのプロパティ
        /// </summary>
        public Transform Trans_
        {
            get
            {
                if ( !trans_ )
                {
                    trans_ = transform;
                }
                return trans_;
            }
        }
        #endregion External Variables

        #region Method
        public void ExecuteUpdate( float deltaTime )
        {
            // Hidden waves keep their last scale and are not advanced; Activate resets the scale.
            if ( this.State_ == State.Hide )
            {
                return;
            }

            Vector3 scale = this.Trans_.localScale;
            // Only x and y grow; z stays at its initial value.
            scale.x += this.scaleSpeed_ * deltaTime;
            scale.y += this.scaleSpeed_ * deltaTime;
            this.Trans_.localScale = scale;

            Color color = this.Sprite_.color;
            color.a += this.fadeSpeed_ * deltaTime;
            this.Sprite_.color = color;

            // Alpha starts at 1 from Activate and falls linearly, so the wave hides once the
            // accumulated frame time reaches the wave's length, with the scale then close to 1.8.
            if ( this.Sprite_.color.a <= 0.0f )
            {
                Deactivate();
            }
        }

        /// <summary>
        /// 初期値を設定する
        /// </summary>
        public void AwakeStart()
        {
            Deactivate();
        }

        public void Init()
        {
            this.scaleSpeed_ = -1.0f;
            // Places the wave at the subclass's start position and initial scale before it is
            // first shown.
            this.Trans_.localPosition = InitPos_;
            this.Trans_.localScale = InitScale;
        }

        /// <summary>
        /// 波を起動して画像を表示する
        /// </summary>
        public void Activate( float bpm )
        {
            // Seconds for TargetBeat_ beats. At 120 BPM and one beat, 1 / (120 / 60) = 0.5 s,
            // giving a scale rate of (1.8 - 1.0) / 0.5 = 1.6 per second and a fade rate of -2 per
            // second.
            float targetFlame = this.TargetBeat_ / ( bpm / 60.0f );
            this.scaleSpeed_ = ( this.TargetScale.x - this.InitScale.x ) / targetFlame;
            this.fadeSpeed_ = -1.0f / targetFlame;

            this.Trans_.localScale = this.InitScale;
            // Resetting the scale and restoring full white alpha lets a hidden wave be reused from
            // the start.
            this.Sprite_.color = Color.white;

            this.State_ = State.Show;
        }

        /// <summary>
        /// 波を非表示にする
        /// </summary>
        public void Deactivate()
        {
            this.scaleSpeed_ = 0.0f;
            this.fadeSpeed_ = 0.0f;
            // Zero alpha makes the sprite invisible while its object stays active.
            this.Sprite_.color = new Color( 1.0f, 1.0f, 1.0f, 0.0f );

            this.State_ = State.Hide;
        }
        #endregion Method

        public enum State
        {
            /// <summary>
            /// Hide is the default value 0, so State_ reads Hide before any call.
            /// </summary>
            Hide,
            Show,
        } // enum
    } // class
} // namespace
