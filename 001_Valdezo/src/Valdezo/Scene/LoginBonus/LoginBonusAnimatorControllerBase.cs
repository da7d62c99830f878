/*
 * Gives animator helper objects cached access to their own Animator and to the nearest
 * LoginBonusChildDisplayBase above them. Subclasses use GetChildDisplay to forward animation steps
 * to that display.
 */
using UnityEngine;

namespace Valdezo.Scene.LoginBonus
{
    public abstract class LoginBonusAnimatorControllerBase : MonoBehaviour
    {
        private LoginBonusChildDisplayBase parentChildDisplay_;
        /// <summary>
        /// Looked up on first use if Awake has not filled it yet or the cached object was
        /// destroyed. The setter lets a caller supply the display directly.
        /// </summary>
        public LoginBonusChildDisplayBase ParentChildDisplay_
        {
            get 
            {
                if (parentChildDisplay_ == null)
                {
                    parentChildDisplay_ = NGUITools.FindInParents<LoginBonusChildDisplayBase>(gameObject);
                }
                return parentChildDisplay_;
            }
            set
            { 
                parentChildDisplay_ = value;
            }
        }
            
        private Animator animater_;
        public Animator Animater_
        {
            get
            {
                if (animater_ == null)
                {
                    animater_ = GetComponent<Animator>();
                }
                return animater_;
            }
        }

        /// <summary>
        /// Fills both caches up front, skipping any that are already set, such as a display
        /// assigned through the setter.
        /// </summary>
        private void Awake()
        {
            if (animater_ == null)
            {
                animater_ = GetComponent<Animator>();
            }
            if (parentChildDisplay_ == null)
            {
                parentChildDisplay_ = NGUITools.FindInParents<LoginBonusChildDisplayBase>(gameObject);
            }
        }

        /// <summary>
        /// Returns the parent display cast to T, or null when there is no parent display or it is
        /// of another type.
        /// </summary>
        protected T GetChildDisplay<T>() where T : LoginBonusChildDisplayBase
        {
            if (ParentChildDisplay_ != null)
            {
                return ParentChildDisplay_ as T;
            }
            return default(T);
        }
    }
}
