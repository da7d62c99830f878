/*
 * Offers the owned costumes whose limit can still be raised. The base builds every list, and then
 * each list is filtered with CostumeUtility.IsExceedLimit. A tap stores the chosen costume as the
 * limit-break base in the scene's shared data and slides to the info screen, which reads it from
 * there.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Dialog.Costume;
using Valdezo.ScrollView;
using Valdezo.Utility;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// Picks the costume whose limit to exceed, among the owned costumes that still can.
    /// </summary>
    public class CostumeExceedLimitBaseSelectDisplay : CostumeListDisplayBase
    {
        private readonly CostumeUtility util_ = new CostumeUtility();

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.CostumeExceedLimitBaseSelect; }
        }

        protected override void OnActivateStartForDerived()
        {
        }

        protected override void SetListParameter()
        {
            sortDisplay_ = SortDisplay.CostumeExceedLimitBaseSelect;
            listOffset_ = CostumeConst.DefaultCostumeListOffset;
            // On this screen, costumes in a unit are not marked as in use.
            isExclusiveUse_ = false;
            panelClipRegion_ = new Vector4(CostumeConst.DefaultClippingOffsetX, CostumeConst.DefaultClippingOffsetY,
                                           CostumeConst.DefaultClippingSizeX, CostumeConst.DefaultClippingSizeY);
        }

        protected override void LoadLocalParameter()
        {
        }

        protected override void SaveLocalParameter()
        {
        }

        protected override void CreateCostumeList()
        {
            // The base fills all five lists first. Each list is then filtered on its own, because
            // the position lists are separate List objects built from the full list.
            base.CreateCostumeList();
            foreach (var list in new[] { allCostumeList_, headCostumeList_, bodyCostumeList_, footCostumeList_, mistCostumeList_ })
            {
                list.RemoveAll(x => !util_.IsExceedLimit(x));
            }
        }

        protected override void CostumeCellNormalTapAction(AllCostumeIconCell cell)
        {
            // Hidden cells are ignored, and so are taps while a detail dialog is open.
            if (!cell.CachedGameObject_.activeSelf || detailDialog_ != null)
            {
                return;
            }
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The info, animation and result screens all read this field, so it must be set before
            // the transition.
            CostumeScene.targetCostumeData.ExceedLimitData.BaseCostume = cell.PlayerCostumeInfo_;
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.CostumeExceedLimitInfo, null);
        }
    }
}
