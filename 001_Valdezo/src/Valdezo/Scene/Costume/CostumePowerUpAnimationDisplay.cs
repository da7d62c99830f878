/*
 * Fills the power-up screen from the selected costume's power-up data, then steps through its
 * animation on taps. OnActivateStart shows the base costume and the material slots.
 * OnActivateComplete resets the animation and sets it up from UpgradeInfo_, and OnScreenTap moves
 * it on. isSecondTapPending_ is the state those last two share. After the first tap, each later
 * tap either plays the second animation once or fades to the result screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// Plays the costume power-up from the UpgradeInfo_ of the power-up data; the first tap
    /// shows the level up (a second one the appeal level up), the last goes on to the result.
    /// </summary>
    public class CostumePowerUpAnimationDisplay : CostumeDisplayBase
    {
        [SerializeField]
        private PowerUpAnimation powerUpAnimation_;

        [SerializeField]
        private Valdezo.Common.UITextureCacher baseCostumeTexture_;

        [SerializeField]
        private List<MaterialCostumeIcon> materialCostumeIconList_;

        /// <summary>
        /// True only when the upgrade raised both the level and the appeal level; it is cleared
        /// once the second animation plays, so the tap after that goes to the result.
        /// </summary>
        private bool isSecondTapPending_;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.CostumePowerUpAnimation; }
        }

        public override IEnumerator OnActivateStart()
        {
            CostumePowerUpData data = CostumeScene.targetCostumeData.PowerUpData_;
            baseCostumeTexture_.LoadTexture(data.BaseCostume_.MasterCostume.Costume_id.ToString());
            for (int i = 0; i < materialCostumeIconList_.Count; i++)
            {
                // Example: four slots and two materials fill slots 0 and 1 and mark slots 2 and 3
                // as empty icons. An empty slot keeps whatever PlayerCostumeInfo_ it had before,
                // and isNoneIcon decides what it shows.
                bool hasMaterial = i < data.MaterialCostumeList_.Count;
                if (hasMaterial)
                {
                    materialCostumeIconList_[i].PlayerCostumeInfo_ = data.MaterialCostumeList_[i];
                }
                MaterialCostumeIconBuilder.SetIconInformation(materialCostumeIconList_[i], isNoneIcon: !hasMaterial);
            }
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            CostumePowerUpData data = CostumeScene.targetCostumeData.PowerUpData_;
            UpgradeInfo info = data.UpgradeInfo_;
            // A null UpgradeInfo_ counts as no level up, no appeal level up and no big success.
            bool isLevelUp = info != null && info.RoseLevel != 0;
            bool isAppealLevelUp = info != null && info.RoseSkillLevel != 0;
            isSecondTapPending_ = isLevelUp && isAppealLevelUp;
            // The animation is reset before Initialize sets it up with the material count and the
            // three flags.
            powerUpAnimation_.Reset();
            powerUpAnimation_.Initialize(data.MaterialCostumeList_.Count, isLevelUp, isAppealLevelUp,
                info != null && System.Convert.ToBoolean(info.BigSuccessFlg));
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            powerUpAnimation_.Reset();
            yield break;
        }

        public void OnScreenTap()
        {
            // Taps that come before the animation has started are ignored.
            if (!powerUpAnimation_.GetStartAnimationFlag()) return;

            // SetFirstTap runs before FirstAnimation; only this path plays the Skip sound.
            if (powerUpAnimation_.IsFirstTap)
            {
                powerUpAnimation_.SetFirstTap();
                powerUpAnimation_.FirstAnimation();
                MainSoundManager.Instance_.PlaySE(SeConst.Skip, null);
            }
            else if (isSecondTapPending_)
            {
                isSecondTapPending_ = false;
                powerUpAnimation_.SecondAnimation();
            }
            else
            {
                // Reached once the first tap has been handled and no second animation is pending,
                // for example on the second tap when only one kind of level, or neither, went up.
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.CostumePowerUpResult, Color.black);
            }
        }
    }
}
