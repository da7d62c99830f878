/*
 * Mirror-ball button. ExecShow counts combo and shows the sprite once the stage's threshold is
 * reached. A tap while it is shown hides it, resets its count and turns on the manager's
 * IsMirrorBallBonus_ flag. ExecHide(true) is the combo-break path and also clears the count and
 * the flag. Position, particle pause and fade are driven from outside. Visibility is switched
 * through the sprite's enabled flag, so the object stays active.
 */
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ミラーボール: コンボが続くと出てきて、押すとミラーボーナス(スコア倍率)が始まる。コンボが切れると隠れて始めからやり直す。
    /// </summary>
    public abstract class MirrorBallButtonBase : ButtonBase
    {
        /// <summary>出てくるまでのコンボ数</summary>
        protected virtual int MirrorBallCount_
        {
            // Read from the stage master on each access. Subclasses may override it.
            get { return MusicManager_.MasterStage_.mirrorBallCount_; }
        }

        /// <summary>表示中か</summary>
        protected bool IsShow_ { get; set; }

        /// <summary>前回隠れてからのコンボ数</summary>
        protected int comboCount_;

        protected SpriteRenderer sprite_;
        protected ParticleSystem particle_;
        protected MirrorBonusText bonusText_;
        private Vector3 playPos_;
        /// <summary>
        /// Remembers that this class paused the particle, so unpausing can resume only a pause it
        /// made.
        /// </summary>
        private bool isParticlePaused_;

        public override Transform CachedTransform_
        {
            get { return transform; }
        }

        public override GameObject CachedGameObject_
        {
            get { return gameObject; }
        }

        protected override void OnInitialize(InGameManagerBase inGameManager)
        {
            sprite_ = GetComponent<SpriteRenderer>();
            particle_ = GetComponentInChildren<ParticleSystem>(true);
            bonusText_ = InGameUtility.FindChild<MirrorBonusText>("Txt_MirrorBonus", transform);
            if (bonusText_ != null)
            {
                bonusText_.Initialize();
            }
            // The starting local position is saved so that ChangePos(false) can bring the ball
            // back after it was moved off-screen.
            playPos_ = transform.localPosition;
            IsShow_ = false;
            comboCount_ = 0;
            // Starts hidden, with no combo counted.
            ChangeSpriteEnabled(false);
        }

        /// <summary>コンボ加算: 必要数に達したら出てくる</summary>
        public virtual void ExecShow(int addCombo)
        {
            comboCount_ += addCombo;
            int count = MirrorBallCount_;
            // Stays hidden if already shown, or if the threshold is zero or negative (then it
            // never appears), or until the count catches up. With a threshold of 50 and adds of 1,
            // it shows on the 50th.
            if (IsShow_ || count <= 0 || comboCount_ < count)
            {
                return;
            }
            IsShow_ = true;
            ChangeSpriteEnabled(true);
        }

        /// <summary>隠す (isReset: コンボ数とミラーボーナスもやり直す)</summary>
        public virtual void ExecHide(bool isReset)
        {
            IsShow_ = false;
            ChangeSpriteEnabled(false);
            if (isReset)
            {
                comboCount_ = 0;
                // Only a reset clears the bonus. The hide done by a tap leaves it on.
                InGameManager_.IsMirrorBallBonus_ = false;
            }
        }

        /// <summary>表示位置(false)と画面外(true)の切り替え</summary>
        public void ChangePos(bool isHide)
        {
            // Hidden means the shared off-screen UI position, not the object being disabled.
            transform.localPosition = isHide ? (Vector3)InGameUtility.UIHidePos : playPos_;
        }

        public void ExecParticlePause(bool isPause)
        {
            if (particle_ == null)
            {
                return;
            }
            // Play runs only after a recorded pause, so unpausing never starts a particle this
            // class did not pause.
            if (isPause)
            {
                particle_.Pause();
            }
            else if (isParticlePaused_)
            {
                particle_.Play();
            }
            isParticlePaused_ = isPause;
        }

        /// <summary>表示中に押されたらミラーボーナス開始</summary>
        public override void ExecTouchBegan(Vector2 inputPos)
        {
            if (!IsShow_)
            {
                return;
            }
            // Hides without a reset, then clears the count itself, so the next appearance needs
            // the full threshold again while the bonus flag set below stays on.
            ExecHide(false);
            comboCount_ = 0;
            InGameManager_.IsMirrorBallBonus_ = true;
            if (bonusText_ != null)
            {
                bonusText_.Play();
            }
        }

        public override void ExecTouchMoved(Vector2 inputPos)
        {
        }

        public override void ExecTouchEnded(Vector2 inputPos)
        {
        }

        public override Tweener PlayFadeTweener(float alpha)
        {
            if (sprite_ == null)
            {
                return null;
            }
            // Fades over one second. With no sprite it returns null, so callers get no tweener.
            return sprite_.DOFade(alpha, 1f);
        }

        private void ChangeSpriteEnabled(bool isEnabled)
        {
            if (sprite_ != null)
            {
                sprite_.enabled = isEnabled;
            }
        }
    }
}
