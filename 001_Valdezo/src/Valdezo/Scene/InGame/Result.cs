/*
 * Shows the judgment for a note as a sprite whose image is swapped by judgment type and animated
 * through an Animator. AwakeStart finds the Animator and the child sprites and hides them, and
 * AwakeEnd places the display vertically according to a user option. Show picks the image with
 * ChangeSprite, plays an animator state and starts a half-second countdown. Update runs that
 * countdown down and then calls the virtual Hide, which FadeResult overrides along with AwakeStart
 * and Show.
 */
using UnityEngine;
using System.Text;
using Valdezo.Data;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// 判定結果を表示するクラス
    /// </summary>
    public class Result : UIBase
    {
        #region const
        /// <summary>
        /// Local Y positions chosen in AwakeEnd; the X position is kept as it was set.
        /// </summary>
        protected const float ClearPosY = -39.0f;
        protected const float NormalPosY = 345.0f;

        protected const float ShowTime = 0.5f; // 単位：秒
        protected const string NormalResult = "result";
        protected const string PerfectPlus = "perfect_plus";
        #endregion

        #region fields
        protected float showTime_;

        protected Animator animator_;
        protected UISprite sprite_;
        protected UISprite perfectPlusSprite_;

        /// <summary>
        /// Reused for every sprite name, so ChangeSprite needs no new builder per call.
        /// </summary>
        protected StringBuilder spriteName_ = new StringBuilder();
        #endregion

        #region Method ExecuteMethod
        /// <summary>
        /// Awake、Startに設置する処理
        /// </summary>
        public virtual void AwakeStart( InGameManagerBase inGameManager )
        {
            InitializeBase( inGameManager );

            this.animator_ = GetComponent<Animator>();
            this.sprite_ = InGameUtility.FindChild<UISprite>( "other", this.transform );
            this.perfectPlusSprite_ = InGameUtility.FindChild<UISprite>( "PERFECT_plus", this.transform );

            Hide();
        }

        /// <summary>
        /// Update前に設置する処理
        /// </summary>
        public virtual void AwakeEnd()
        {
            float posX = this.transform.localPosition.x;
            // Only the NoteCount option uses NormalPosY; every other option value uses ClearPosY.
            if ( DataManager.UserPreference.OptionNoteLauncherClearFlag == (int)OptionNoteLauncherClearFlag.NoteCount )
            {
                this.transform.localPosition = new Vector2( posX, NormalPosY );
            }
            else
            {
                this.transform.localPosition = new Vector2( posX, ClearPosY );
            }
        }
        #endregion

        #region Method LogicMethod
        /// <summary>
        /// 表示する
        /// </summary>
        public virtual void Show( NoteResultType type )
        {
            // None shows nothing and leaves any current judgment and its countdown as they are.
            if ( type == NoteResultType.None )
            {
                return;
            }

            ChangeSprite( type, this.sprite_ );
            this.sprite_.alpha = 1.0f;
            this.animator_.enabled = true;
            this.showTime_ = ShowTime;

            if( type == NoteResultType.PerfectPlus )
            {
                this.perfectPlusSprite_.alpha = 1.0f;
                // Playing layer 0 from normalized time 0 restarts the state even if it is already
                // playing, so quick successive judgments each get a full animation.
                this.animator_.Play( PerfectPlus, 0, 0.0f );
            }
            else
            {
                this.animator_.Play( NormalResult, 0, 0.0f );
            }
        }

        /// <summary>
        /// 非表示にする
        /// </summary>
        public virtual void Hide()
        {
            // The Animator is disabled before the alphas are zeroed, so it stops updating the
            // sprites while they are hidden.
            this.animator_.enabled = false;
            this.sprite_.alpha = 0.0f;
            this.perfectPlusSprite_.alpha = 0.0f;
            this.showTime_ = 0.0f;
        }
        #endregion

        #region EventMethod
        void Update()
        {
            if ( this.showTime_ <= 0.0f )
            {
                return;
            }

            // Subtracts frame time and hides on the frame the countdown reaches zero. At 0.5 s and
            // 60 fps that is about 30 frames; afterwards the early return keeps Hide from running
            // again.
            if ( ( this.showTime_ -= Time.deltaTime ) <= 0.0f )
            {
                Hide();
            }
        }
        #endregion

        #region Method ProccessingMethod

        /// <summary>
        /// スプライトの差し替え
        /// </summary>
        protected void ChangeSprite( NoteResultType type, UISprite spriteRef )
        {
            // Setting the length to zero clears the buffer for the new name.
            spriteName_.Length = 0;

            switch ( type )
            {
                case NoteResultType.Perfect:
                // PerfectPlus shares the perfect image; its extra mark is the separate
                // perfectPlusSprite_.
                case NoteResultType.PerfectPlus:
                    spriteName_.Append( "judge_perfect" );
                    break;
                case NoteResultType.Great:
                    spriteName_.Append( "judge_great" );
                    break;
                case NoteResultType.Good:
                    spriteName_.Append( "judge_good" );
                    break;
                case NoteResultType.Bad:
                    spriteName_.Append( "judge_bad" );
                    break;
                case NoteResultType.Miss:
                    spriteName_.Append( "judge_miss" );
                    break;
                default:
                    // None and any other value leave the sprite unchanged.
                    return;
            }
            // When the image is already set, the resize below is skipped.
            if ( spriteRef.spriteName == spriteName_.ToString() )
            {
                return;
            }

            // The position is saved and restored around SetRect so that only the width and height
            // change, matching the new atlas image's pixel size.
            Vector3 pos = spriteRef.cachedTransform.localPosition;
            spriteRef.spriteName = spriteName_.ToString();
            UISpriteData data = spriteRef.GetAtlasSprite();
            spriteRef.SetRect( 0, 0, (float)data.width, (float)data.height );
            spriteRef.cachedTransform.localPosition = pos;
        }
        #endregion
    }
}
