/*
 * Builds the cost screen for the limit break of the base costume chosen earlier. It shows the
 * current and next maximum level, the money the next limit level costs according to master data,
 * and up to materialIconList_.Count material icons, each with owned against needed counts. The
 * button is enabled only when the money and every shown material suffice and at least one material
 * is needed. Pressing it opens a confirm dialog fed with materialDataList_. The dialog's close
 * action calls the limit-break API, whose callback fades to the animation screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog.Costume;
using Valdezo.Scene.Avatar.MensHeart;
using Valdezo.Scene.Home.Girls;
using Valdezo.Utility;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// What exceeding the chosen costume's limit takes (the miracle sense materials and the
    /// money) against what the player has, and the button that does it.
    /// </summary>
    public class CostumeExceedLimitInfoDisplay : CostumeDisplayBase
    {
        [SerializeField]
        private GirlsCharacterName costumeName_;
        [SerializeField]
        private Valdezo.Common.UITextureCacher costumeTexture_;
        [SerializeField]
        private UILabel maxLevelLabel_;
        [SerializeField]
        private UILabel nextMaxLevelLabel_;
        [SerializeField]
        private UILabel needMoneyLabel_;
        [SerializeField]
        private UILabel haveMoneyLabel_;
        [SerializeField]
        private List<MensHeartIcon> materialIconList_;
        [SerializeField]
        private UIButton exceedLimitButton_;

        private readonly CostumeUtility util_ = new CostumeUtility();
        private readonly List<MiracleSenseIconData> materialDataList_ = new List<MiracleSenseIconData>();
        private int needMoney_;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.CostumeExceedLimitInfo; }
        }

        public override IEnumerator OnActivateStart()
        {
            PlayerCostumeInfo costume = CostumeScene.targetCostumeData.ExceedLimitData.BaseCostume;
            // Cost rows are keyed by the level after the break, so a costume at limit 2 looks up
            // the rows for level 3.
            int nextLimitLevel = costume.CostumeInfo.LimitLevel + 1;

            costumeName_.SetCostumeName(costume, true);
            costumeTexture_.LoadTexture(costume.MasterCostume.Costume_id.ToString());
            maxLevelLabel_.text = util_.GetMaxLevelTemporary(costume).ToString();
            nextMaxLevelLabel_.text = util_.GetMaxLevelTemporary(costume, nextLimitLevel).ToString();

            // The cost is reset on each activation. If no row matches both rarity and next level,
            // it stays 0; if several match, the last one wins.
            needMoney_ = 0;
            foreach (MasterCostumeLimitMoney money in DataManager.MasterData.MasterCostumeLimitMoney)
            {
                if (money.Rarity == costume.MasterCostume.Rarity && money.Limit_level == nextLimitLevel)
                {
                    needMoney_ = money.Money;
                }
            }
            // GalCount is the amount compared with the cost, and it is shown as the money the
            // player has.
            int haveMoney = DataManager.PlayerData.PlayerInfo.GalCount;
            needMoneyLabel_.text = needMoney_.ToString().AddCommaToString();
            haveMoneyLabel_.text = haveMoney.ToString().AddCommaToString();

            // isEnough starts from the money check and is then and-ed with each material's check
            // below.
            bool isEnough = haveMoney >= needMoney_;
            // The list is cleared so entries from an earlier visit are not passed to the confirm
            // dialog.
            materialDataList_.Clear();
            // Only the rows for the next limit level count. Rows beyond the number of icons are
            // neither shown nor checked.
            List<MasterCostumeLimitLevelup> needList = costume.MasterCostumeLimitLevelupList.FindAll(x => x.Limit_level == nextLimitLevel);
            for (int i = 0; i < materialIconList_.Count; i++)
            {
                // Icons past the needed rows are hidden: with 2 rows and 4 icons, icons 2 and 3
                // are hidden.
                bool isUsed = i < needList.Count;
                materialIconList_[i].gameObject.SetActive(isUsed);
                if (!isUsed)
                {
                    continue;
                }
                MasterCostumeLimitMaterial master = DataManager.MasterData.MasterCostumeLimitMaterial.Find(x => x.Costume_limit_material_id == needList[i].Material_id);
                PlayerCostumeLimitMaterialInfo owned = DataManager.PlayerData.CostumeLimitMaterialList.Find(x => x.CostumeLimitMaterialId == needList[i].Material_id);
                // A material the player has no entry for counts as 0 owned.
                int haveNumber = owned != null ? owned.Count : 0;
                var data = new MiracleSenseIconData();
                // When the master row is missing, the icon gets the INVALID category and the
                // default rarity instead of throwing.
                data.category_ = master != null ? (LevelUpMaterialCategory)master.Category : LevelUpMaterialCategory.INVALID;
                data.rarity_ = master != null ? (LevelUpMaterialRarity)master.Rarity : default(LevelUpMaterialRarity);
                data.necessaryCount_ = needList[i].Count;
                materialDataList_.Add(data);

                materialIconList_[i].Type = MensHeartIcon.IconType.MIRACLE_SENSE;
                materialIconList_[i].Category = data.category_;
                materialIconList_[i].Rarity = data.rarity_;
                materialIconList_[i].HaveNumber = haveNumber;
                materialIconList_[i].RequireNumber = data.necessaryCount_;
                // With 3 owned and 5 needed, this makes isEnough false for the rest of the loop.
                isEnough &= haveNumber >= data.necessaryCount_;
            }
            // If no material rows exist for the next level, the button stays off even when the
            // money suffices.
            exceedLimitButton_.isEnabled = isEnough && needList.Count > 0;
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // NGUI's Set replaces any earlier handler, so coming back to this screen does not
            // stack presses.
            EventDelegate.Set(exceedLimitButton_.onClick, OnExceedLimitButton);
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

        private void OnExceedLimitButton()
        {
            // The request goes out only from the dialog's close-end action, never from the button
            // press itself.
            OpenDialog<CostumeExceedLimitConfirmDialog>(CostumeExceedLimitConfirmDialog.PREFAB_PATH, ApiExceedLimit, true)
                .SetUp(materialDataList_);
        }

        private void ApiExceedLimit()
        {
            var request = new RequestCostumeLimitbreak();
            // The server is told which of the player's costumes, by id, is the base.
            request.BasePlayerCostumeId = CostumeScene.targetCostumeData.ExceedLimitData.BaseCostume.CostumeInfo.PlayerCostumeId;
            ApiManager.Instance.CostumeLimitbreak(request, () =>
            {
                // The fade to the animation screen happens only in the API's success callback.
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.CostumeExceedLimitAnimation, Color.black);
            });
        }

        public override void TouchBackButtonOnHard(GameManager.Displays Display)
        {
            // Back returns to base selection, which rebuilds its filtered list when it activates.
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.CostumeExceedLimitBaseSelect, null);
        }
    }
}
