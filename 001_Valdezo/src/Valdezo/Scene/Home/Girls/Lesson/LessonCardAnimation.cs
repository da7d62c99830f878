using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Lesson
{
    /// <summary>
    /// The lesson animation: the materials are mixed into the base card, then the level up and
    /// the skill level up are shown. The first tap skips to that result.
    /// </summary>
    public class LessonCardAnimation : MonoBehaviour
    {
        [SerializeField]
        private Animator lessonAnimator_ = null;
        [SerializeField]
        private Animator levelUpAnimator_ = null;
        [SerializeField]
        private Animator skillLevelUpAnimator_ = null;

        private bool isLevelUp_;
        private bool isSkillLevelUp_;
        private bool isFirstTap_;

        /// <summary>
        /// Starts the animation for matCount materials.
        /// </summary>
        public void Initialize(int matCount, bool levelUpFlag, bool skillLevelUpFlag, bool bigSuccessFlag)
        {
            isFirstTap_ = true;
            isLevelUp_ = levelUpFlag;
            isSkillLevelUp_ = skillLevelUpFlag;

            lessonAnimator_.SetBool("GreatSuccess", bigSuccessFlag);
            lessonAnimator_.SetInteger("pattern", matCount);
            lessonAnimator_.SetBool("isPlay", true);
        }

        public bool GetStartAnimationFlag()
        {
            return lessonAnimator_.GetBool("isPlay");
        }

        public bool GetFirstTap()
        {
            return isFirstTap_;
        }

        public void Reset()
        {
            lessonAnimator_.SetBool("isPlay", false);
            lessonAnimator_.SetInteger("isSkip", 0);
            levelUpAnimator_.SetBool("isPlay", false);
            skillLevelUpAnimator_.SetBool("isPlay", false);
            isLevelUp_ = false;
            isSkillLevelUp_ = false;
        }

        /// <summary>
        /// Skips the mixing and shows the result.
        /// </summary>
        public void FirestTapEvent()
        {
            lessonAnimator_.SetInteger("isSkip", 1);
            ResultEvent();
        }

        /// <summary>
        /// Called when the mixing ends: shows the level up, or else the skill level up.
        /// </summary>
        public void ResultEvent()
        {
            isFirstTap_ = false;
            if (isLevelUp_)
            {
                levelUpAnimator_.SetBool("isPlay", true);
                isLevelUp_ = false;
                MainSoundManager.Instance_.PlaySE(SeConst.StrengthenLevelUp);
            }
            else if (isSkillLevelUp_)
            {
                skillLevelUpAnimator_.SetBool("isPlay", true);
                isSkillLevelUp_ = false;
                MainSoundManager.Instance_.PlaySE(SeConst.StrengthenSkillLevelUp);
            }
        }

        public void CardUpSound()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenCardUp);
        }

        public void RollingMaterialSound()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenComposition2);
        }

        public void SuctionMaterialSound()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.StrengthenComposition3);
        }
    }
}
