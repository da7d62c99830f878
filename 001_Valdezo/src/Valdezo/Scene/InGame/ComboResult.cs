/*
 * Shows a score-addition number on one of three child labels, picking the label by score type and
 * hiding the other two by alpha. Initialize must run before Show: it looks up the Animator and the
 * labels, shows the Normal label, and calls the OnExecAwakeStart hook last, so subclasses see the
 * fields already set. Show writes the text and then calls the virtual Play. The base class replays
 * an animator state, while FadeAddScore removes its Animator in the hook and clears the text after
 * a quarter-second countdown in Update.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    public class AddScore : MonoBehaviour
    {
        public enum ScoreType
        {
            Normal,
            ScoreUp,
            MirrorBonus,
        }

        protected UILabel normalLabel_;
        protected UILabel scoreUpLabel_;
        protected UILabel mirrorBonusLabel_;
        protected Animator animator_;

        /// <summary>
        /// Animator state name. Play restarts it from normalized time 0 on layer 0, so a new score
        /// restarts the animation even while it is still playing.
        /// </summary>
        const string AnimKey = "score_addition";

        protected virtual void OnExecAwakeStart()
        {
        }

        /// <summary>
        /// アニメーションを開始する
        /// </summary>
        public virtual void Play()
        {
            this.animator_.enabled = true;
            this.animator_.Play( AnimKey, 0, 0.0f );
        }

        /// <summary>
        /// アニメーションを停止する
        /// </summary>
        public virtual void DeactivateAnim()
        {
            // Empties all three labels, not just the visible one, so no old number remains
            // whichever type comes next.
            this.normalLabel_.text = this.scoreUpLabel_.text = this.mirrorBonusLabel_.text = string.Empty;
            this.animator_.enabled = false;
        }

        public void Initialize()
        {
            this.animator_ = GetComponent<Animator>();

            this.normalLabel_ = InGameUtility.FindChild<UILabel>( "Normal", this.transform );
            this.scoreUpLabel_ = InGameUtility.FindChild<UILabel>( "ScoreUp", this.transform );
            this.mirrorBonusLabel_ = InGameUtility.FindChild<UILabel>( "MirrorBonus", this.transform );

            ChangeShowObject( AddScore.ScoreType.Normal );
            OnExecAwakeStart();
        }

        public void Show( string addScore, AddScore.ScoreType scoreType )
        {
            // A null or empty score leaves the labels and the animation untouched, so whatever was
            // shown last stays.
            if ( string.IsNullOrEmpty( addScore ) )
            {
                return;
            }

            ChangeShowObject( scoreType );
            SetText( addScore, scoreType );
            Play();
        }

        /// <summary>
        /// 変数に応じて使用するオブジェクトを変更する
        /// </summary>
        void ChangeShowObject( AddScore.ScoreType scoreType )
        {
            // A value outside the three cases changes no alpha, and SetText then logs an error for
            // it.
            switch ( scoreType )
            {
                case AddScore.ScoreType.Normal:
                    this.normalLabel_.alpha = 1.0f;
                    this.scoreUpLabel_.alpha = 0.0f;
                    this.mirrorBonusLabel_.alpha = 0.0f;
                    break;
                case AddScore.ScoreType.ScoreUp:
                    this.normalLabel_.alpha = 0.0f;
                    this.scoreUpLabel_.alpha = 1.0f;
                    this.mirrorBonusLabel_.alpha = 0.0f;
                    break;
                case AddScore.ScoreType.MirrorBonus:
                    this.normalLabel_.alpha = 0.0f;
                    this.scoreUpLabel_.alpha = 0.0f;
                    this.mirrorBonusLabel_.alpha = 1.0f;
                    break;
            }
        }

        void SetText( string addScore, AddScore.ScoreType scoreType )
        {
            UILabel target = null;
            switch ( scoreType )
            {
                case AddScore.ScoreType.Normal:
                    target = this.normalLabel_;
                    break;
                case AddScore.ScoreType.ScoreUp:
                    target = this.scoreUpLabel_;
                    break;
                case AddScore.ScoreType.MirrorBonus:
                    target = this.mirrorBonusLabel_;
                    break;
            }

            // target stays null only when the type matched none of the cases.
            if ( target == null )
            {
                Valdezo.Debug.Log.Error( "存在しないScoreTypeが指定された : " + scoreType );
                return;
            }

            target.text = addScore;
        }
    }

    /// <summary>
    /// 消えていく
    /// </summary>
    public class FadeAddScore : AddScore
    {
        const float ShowSec = 0.25f;
        /// <summary>
        /// Remaining display time in seconds. Zero or below means idle, so Update does nothing
        /// until Play sets it again.
        /// </summary>
        float showSec_;

        void Update()
        {
            if ( this.showSec_ <= 0.0f )
            {
                return;
            }

            // Counts down by frame time. With 0.25 s and frames of about 0.0167 s at 60 fps, the
            // text is cleared on roughly the fifteenth frame, and DeactivateAnim then pins
            // showSec_ to 0.
            if ( ( this.showSec_ -= Time.deltaTime ) <= 0.0f )
            {
                this.DeactivateAnim();
            }
        }

        protected override void OnExecAwakeStart()
        {
            // Runs from Initialize after animator_ is assigned. It removes the Animator component,
            // so the overrides below never touch it.
            GameObject.DestroyImmediate( this.animator_ );
        }

        /// <summary>
        /// アニメーションを開始する
        /// </summary>
        public override void Play()
        {
            this.showSec_ = ShowSec;
        }

        /// <summary>
        /// アニメーションを停止する
        /// </summary>
        public override void DeactivateAnim()
        {
            this.normalLabel_.text = this.scoreUpLabel_.text = this.mirrorBonusLabel_.text = string.Empty;
            this.showSec_ = 0.0f;
        }
    }
}
