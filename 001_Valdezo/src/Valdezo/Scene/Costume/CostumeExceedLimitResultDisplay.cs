/*
 * Shows the result of the limit break using DataManager.ResponseCostumeLimitbreak. The new limit
 * level sets the stars, and CostumeUtility gives the maximum level for the limit levels before and
 * after. The continue button fades back to base selection.
 */
using System.Collections;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.Home.Girls;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// The costume after its limit break: the new limit level and the maximum level it raised.
    /// </summary>
    public class CostumeExceedLimitResultDisplay : CostumeDisplayBase
    {
        [SerializeField]
        private GirlsCharacterName costumeName_;
        [SerializeField]
        private Valdezo.Common.UITextureCacher costumeTexture_;
        [SerializeField]
        private RevolutionStar revolutionStar_;
        [SerializeField]
        private UILabel beforeMaxLevelLabel_;
        [SerializeField]
        private UILabel afterMaxLevelLabel_;
        [SerializeField]
        private UIButton continueButton_;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.CostumeExceedLimitResult; }
        }

        public override IEnumerator OnActivateStart()
        {
            PlayerCostumeInfo costume = CostumeScene.targetCostumeData.ExceedLimitData.BaseCostume;
            ResponseCostumeLimitbreak response = DataManager.ResponseCostumeLimitbreak;
            // RoseLimit is the number of limit levels gained; when the reply has no limit-break
            // info, one level is assumed.
            int roseLimit = response.LimitbreakInfo != null ? response.LimitbreakInfo.RoseLimit : 1;
            // The reply holds the costume as it is now.
            int afterLimitLevel = response.PlayerCostumeInfo != null ? response.PlayerCostumeInfo.LimitLevel : costume.CostumeInfo.LimitLevel + roseLimit;
            // The before level is derived from the after level: after 4 with RoseLimit 1 gives 3.
            // When the reply lacks the costume, after is the stored level plus RoseLimit.
            int beforeLimitLevel = afterLimitLevel - roseLimit;
            var util = new CostumeUtility();

            costumeName_.SetCostumeName(costume, true);
            costumeTexture_.LoadTexture(costume.MasterCostume.Costume_id.ToString());
            // The stars show the level after the break.
            revolutionStar_.SetUp(afterLimitLevel, costume.MasterCostume.Category);
            beforeMaxLevelLabel_.text = util.GetMaxLevelTemporary(costume, beforeLimitLevel).ToString();
            afterMaxLevelLabel_.text = util.GetMaxLevelTemporary(costume, afterLimitLevel).ToString();
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.EvolveResultCard);
            EventDelegate.Set(continueButton_.onClick, () =>
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                // Base selection rebuilds its list on activation, so a costume that no longer
                // passes IsExceedLimit drops out.
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.CostumeExceedLimitBaseSelect, Color.black);
            });
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }
    }
}
