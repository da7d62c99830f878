/*
 * Base class for a costume's skill (blow) button. ExecBlow lets the costume data decide whether a
 * blow starts; only when it does are the button manager and the subclass hook told. The sprite
 * found in OnInitialize is what gets shown, hidden and faded.
 */
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// 衣装の演奏スキル(ブロー)ボタン: 発動条件を満たすと押せるようになり、押すと効果が始まる
    /// </summary>
    public abstract class SkillButtonBase : ButtonBase
    {
        /// <summary>衣装情報</summary>
        public InGameCostumeData InGameCostumeData_ { get; set; }

        private SpriteRenderer sprite_;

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
            // The sprite may be missing. In that case ChangeSpriteEnabled does nothing and
            // PlayFadeTweener returns null.
            sprite_ = GetComponent<SpriteRenderer>();
        }

        /// <summary>ブロー実行時の個別処理</summary>
        protected virtual void OnExecBlow()
        {
        }

        /// <summary>ブローを実行する (押せる状態の時だけ)</summary>
        public void ExecBlow()
        {
            // With no costume set, or when the costume data's ExecBlow returns false, the manager
            // is not told and the hook is not called.
            if (InGameCostumeData_ == null || !InGameCostumeData_.ExecBlow())
            {
                return;
            }
            ButtonManager_.StartBlow(this);
            OnExecBlow();
        }

        public void ChangeSpriteEnabled(bool isEnabled)
        {
            if (sprite_ != null)
            {
                sprite_.enabled = isEnabled;
            }
        }

        public override Tweener PlayFadeTweener(float alpha)
        {
            if (sprite_ == null)
            {
                return null;
            }
            // Fades to the given alpha over one second and returns the tweener, so the caller can
            // chain or stop it.
            return sprite_.DOFade(alpha, 1f);
        }
    }
}
