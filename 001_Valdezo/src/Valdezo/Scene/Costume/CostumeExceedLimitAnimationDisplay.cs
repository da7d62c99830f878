/*
 * Plays the limit-break animation for the costume held in
 * CostumeScene.targetCostumeData.ExceedLimitData.BaseCostume. The costume texture is loaded hidden
 * when the screen starts. Once the screen is fully shown, the animation's callbacks reveal the
 * texture and set the stars. Taps count only after the animation has started, and they end in a
 * fade to the result screen.
 */
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// Plays the limit break of the chosen costume; the first tap skips it, the next goes on to
    /// the result.
    /// </summary>
    public class CostumeExceedLimitAnimationDisplay : CostumeDisplayBase
    {
        [SerializeField]
        private ExceedLimitAnimation exceedLimitAnimation_;
        [SerializeField]
        private Valdezo.Common.UITextureCacher costumeTexture_;
        [SerializeField]
        private RevolutionStar revolutionStar_;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.CostumeExceedLimitAnimation; }
        }

        public override IEnumerator OnActivateStart()
        {
            // The texture is hidden here so the costume appears only when the animation's first
            // callback turns it on.
            costumeTexture_.gameObject.SetActive(false);
            costumeTexture_.LoadTexture(CostumeScene.targetCostumeData.ExceedLimitData.BaseCostume.MasterCostume.Costume_id.ToString());
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            PlayerCostumeInfo costume = CostumeScene.targetCostumeData.ExceedLimitData.BaseCostume;
            // The animation is reset before Initialize so each visit plays from the start;
            // deactivation resets it as well.
            exceedLimitAnimation_.Reset();
            // The stars are set one above the LimitLevel held in the base costume's data, so a
            // stored level of 2 shows 3.
            exceedLimitAnimation_.Initialize(1,
                () => costumeTexture_.gameObject.SetActive(true),
                () => revolutionStar_.SetUp(costume.CostumeInfo.LimitLevel + 1, costume.MasterCostume.Category),
                null);
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            exceedLimitAnimation_.Reset();
            yield break;
        }

        public void OnScreenTap()
        {
            // Taps before the animation has started do nothing.
            if (!exceedLimitAnimation_.GetStartAnimationFlag()) return;

            // While GetFirstTap holds, a tap goes to the animation with the skip sound. Any later
            // tap fades to the result screen.
            if (exceedLimitAnimation_.GetFirstTap())
            {
                exceedLimitAnimation_.FirestTapEvent();
                MainSoundManager.Instance_.PlaySE(SeConst.Skip, null);
            }
            else
            {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.CostumeExceedLimitResult, Color.black);
            }
        }
    }
}
