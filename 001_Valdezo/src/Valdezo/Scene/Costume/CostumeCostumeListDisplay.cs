/*
 * Gives the shared costume list base the settings for the full costume list. On a normal tap it
 * hands the sorted list and the tapped costume's position to the scene's detail data, then slides
 * to the detail list screen. It keeps no local parameters to load or save.
 */
using UnityEngine;
using Valdezo.Dialog.Costume;
using Valdezo.ScrollView;
using Valdezo.Utility;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// Every owned costume by position tab; a tap opens its detail screen, a long tap its
    /// detail dialog.
    /// </summary>
    public class CostumeCostumeListDisplay : CostumeListDisplayBase
    {
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.CostumeCostumeList; }
        }

        protected override void OnActivateStartForDerived()
        {
        }

        protected override void SetListParameter()
        {
            sortDisplay_ = SortDisplay.CostumeCostumeList;
            listOffset_ = CostumeConst.DefaultCostumeListOffset;
            // Here costumes in a unit are marked as in use, unlike on the limit-break base picker.
            isExclusiveUse_ = true;
            panelClipRegion_ = new Vector4(CostumeConst.DefaultClippingOffsetX, CostumeConst.DefaultClippingOffsetY,
                                           CostumeConst.DefaultClippingSizeX, CostumeConst.DefaultClippingSizeY);
        }

        protected override void LoadLocalParameter()
        {
        }

        protected override void SaveLocalParameter()
        {
        }

        protected override void CostumeCellNormalTapAction(AllCostumeIconCell cell)
        {
            // Taps on hidden cells are ignored, and so are taps while a long-tap detail dialog is
            // still open.
            if (!cell.CachedGameObject_.activeSelf || detailDialog_ != null)
            {
                return;
            }
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            var list = dragPanel_.CostumeSortedList_;
            // The index comes from the panel's sorted list, so the detail screen starts at the
            // tapped costume and follows the order the list shows.
            CostumeScene.targetCostumeData.DetailData_.SetData(list, list.IndexOf(cell.PlayerCostumeInfo_));
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.CostumeDetailList, null);
        }
    }
}
