/*
 * Shared flow for the costume list screens. On activation, the derived class sets the list
 * parameters and loads its own settings. Then the lists are built from the player's costumes, the
 * derived hook runs, and the list for the current tab is handed to dragPanel_. Normal taps go to
 * the derived class, while long taps open a detail dialog whose closing redraws the panel. Tab
 * changes and FlushCostumeList show the list again without rereading player data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Data;
using Valdezo.Dialog.Costume;
using Valdezo.Scene.FormUnit;
using Valdezo.ScrollView;
using Valdezo.Utility;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// Base of the costume screens that pick costumes from the owned ones, shown by position tab
    /// in one scroll list.
    /// </summary>
    public abstract class CostumeListDisplayBase : CostumeDisplayBase
    {
        [SerializeField]
        protected AllCostumeIconCellDragPanel dragPanel_;

        [SerializeField]
        protected CostumeDisplayAllTabSelector tabSelector_;

        /// <summary>Shown when the player owns no costume.</summary>
        [SerializeField]
        protected GameObject noCostumeLabel_;

        /// <summary>Shown when the open tab has no costume.</summary>
        [SerializeField]
        protected GameObject noSortedCostumeLabel_;

        /// <summary>
        /// Picks the panel's sort setup; CostumePowerUpMaterialSelect also gets its own scroll-bar
        /// threshold.
        /// </summary>
        protected SortDisplay sortDisplay_;

        /// <summary>X of the list's first column.</summary>
        protected float listOffset_;

        /// <summary>Whether costumes in a unit are marked as in use.</summary>
        protected bool isExclusiveUse_;

        /// <summary>
        /// The scroll panel's clip region, which the derived classes fill as offset X, offset Y,
        /// size X and size Y.
        /// </summary>
        protected Vector4 panelClipRegion_;

        /// <summary>The detail dialog a long tap opened, while it is open.</summary>
        protected CostumeDetailDialog detailDialog_;

        /// <summary>
        /// The full list and the four position lists share the same costume objects, so a removal
        /// has to go through every list, as FlushCostumeList does.
        /// </summary>
        protected List<PlayerCostumeInfo> allCostumeList_ = new List<PlayerCostumeInfo>();
        protected List<PlayerCostumeInfo> headCostumeList_ = new List<PlayerCostumeInfo>();
        protected List<PlayerCostumeInfo> bodyCostumeList_ = new List<PlayerCostumeInfo>();
        protected List<PlayerCostumeInfo> footCostumeList_ = new List<PlayerCostumeInfo>();
        protected List<PlayerCostumeInfo> mistCostumeList_ = new List<PlayerCostumeInfo>();

        /// <summary>
        /// This starts at ALL; on activation it takes the tab selector's position unless that is
        /// NONE.
        /// </summary>
        private CostumePosition currentPosition_ = CostumePosition.ALL;

        /// <summary>
        /// Checks the references set in the editor.
        /// </summary>
        protected virtual bool Valid()
        {
            // Validation logs with the stack and stops at the first missing reference.
            if (dragPanel_ == null)
            {
                Log.WithStack("dragPanel_ have not been set");
                return false;
            }
            if (tabSelector_ == null)
            {
                Log.WithStack("tabSelector_ have not been set");
                return false;
            }
            return true;
        }

        protected virtual void Start()
        {
            // The tab selector calls back here on every tab change.
            tabSelector_.TabChangedAction_ = CostumeListTabChangedAction;
        }

        public override IEnumerator OnActivateStart()
        {
            // Order matters: the parameters must be set before ShowCostumeList uses them, and the
            // lists are built before the derived hook runs.
            SetListParameter();
            LoadLocalParameter();
            CreateCostumeList();
            OnActivateStartForDerived();
            // NONE means the selector has no tab, so the last position is kept.
            if (tabSelector_.TabPosition_ != CostumePosition.NONE)
            {
                currentPosition_ = tabSelector_.TabPosition_;
            }
            ShowCostumeList();
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            SaveLocalParameter();
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // The panel is released after the screen has gone, and then derived cleanup runs.
            dragPanel_.PanelDeactivate();
            OnDeactivateCompleteForDerived();
            yield break;
        }

        protected abstract void OnActivateStartForDerived();

        protected virtual void OnDeactivateCompleteForDerived()
        {
        }

        /// <summary>Sets sortDisplay_, listOffset_, isExclusiveUse_ and panelClipRegion_.</summary>
        protected abstract void SetListParameter();

        protected abstract void LoadLocalParameter();

        protected abstract void SaveLocalParameter();

        protected abstract void CostumeCellNormalTapAction(AllCostumeIconCell cell);

        /// <summary>
        /// Opens the costume's detail dialog; detailDialog_ holds it until it closes, then the list
        /// is redrawn.
        /// </summary>
        protected virtual void CostumeCellLongTapAction(AllCostumeIconCell cell)
        {
            // Long taps on hidden cells are ignored.
            if (!cell.CachedGameObject_.activeSelf)
            {
                return;
            }
            detailDialog_ = OpenDialog<CostumeDetailDialog>(CostumeDetailDialog.PREFAB_PATH, () =>
            {
                // Clearing the field lets normal taps through again, and the panel is redrawn once
                // the dialog is gone.
                detailDialog_ = null;
                dragPanel_.UpdatePanel();
            }, true);
            detailDialog_.SetUp(cell.PlayerCostumeInfo_, true);
            // Tells the panel the press has ended, as if the finger had been lifted.
            dragPanel_.OnPress(false);
        }

        protected virtual void CostumeCellUpdatedAction(AllCostumeIconCell cell)
        {
        }

        protected virtual void CostumePanelUpdatedAction()
        {
        }

        /// <summary>
        /// Fills the lists from every owned costume.
        /// </summary>
        protected virtual void CreateCostumeList()
        {
            // The costumes are copied into a new List, so removals here leave DataManager's list
            // unchanged.
            allCostumeList_ = new List<PlayerCostumeInfo>(DataManager.PlayerData.CostumeList);
            // The position lists are split from the copy by the master's Position value.
            headCostumeList_ = allCostumeList_.FindAll(x => x.MasterCostume.Position == (int)CostumePosition.Head);
            bodyCostumeList_ = allCostumeList_.FindAll(x => x.MasterCostume.Position == (int)CostumePosition.Body);
            footCostumeList_ = allCostumeList_.FindAll(x => x.MasterCostume.Position == (int)CostumePosition.Foot);
            mistCostumeList_ = allCostumeList_.FindAll(x => x.MasterCostume.Position == (int)CostumePosition.Mist);
        }

        protected virtual void CostumeListTabChangedAction(CostumePosition position)
        {
            currentPosition_ = position;
            ShowCostumeList();
        }

        /// <summary>
        /// Shows the label that fits when the open tab lists ownNum costumes.
        /// </summary>
        protected virtual void SetLeedLabel(int ownNum)
        {
            // A count of 0 with no costumes at all shows the no-costume label. A count of 0 while
            // other tabs hold costumes shows the empty-tab label. Any other count hides both.
            noCostumeLabel_.SetActive(ownNum == 0 && allCostumeList_.Count == 0);
            noSortedCostumeLabel_.SetActive(ownNum == 0 && allCostumeList_.Count != 0);
        }

        /// <summary>
        /// Takes the given costumes (sold or used up) out of every list and shows the list again.
        /// </summary>
        protected void FlushCostumeList(List<PlayerCostumeInfo> removeList)
        {
            // The ids are gathered into a set so each list needs one pass; matching is by
            // PlayerCostumeId, not by object.
            var ids = new HashSet<string>();
            foreach (var costume in removeList)
            {
                ids.Add(costume.CostumeInfo.PlayerCostumeId);
            }
            foreach (var list in new[] { allCostumeList_, headCostumeList_, bodyCostumeList_, footCostumeList_, mistCostumeList_ })
            {
                list.RemoveAll(x => ids.Contains(x.CostumeInfo.PlayerCostumeId));
            }
            // The list is shown again from the trimmed lists without rereading player data.
            ShowCostumeList();
        }

        private List<PlayerCostumeInfo> GetCostumeList(CostumePosition position)
        {
            // ALL, NONE and any other value not listed fall back to the full list.
            switch (position)
            {
                case CostumePosition.HEAD: return headCostumeList_;
                case CostumePosition.BODY: return bodyCostumeList_;
                case CostumePosition.LEG: return footCostumeList_;
                case CostumePosition.MIST: return mistCostumeList_;
                default: return allCostumeList_;
            }
        }

        private void ShowCostumeList()
        {
            List<PlayerCostumeInfo> list = GetCostumeList(currentPosition_);
            // The power-up material picker has its own minimum item count for showing the scroll
            // bar; every other screen uses the normal one.
            int scrollBarShowItemMin = sortDisplay_ == SortDisplay.CostumePowerUpMaterialSelect
                ? ScrollViewConst.ScrollBarShowCostumeMinCostumePowerUpMaterialSelect
                : ScrollViewConst.ScrollBarShowCostumeMinNormal;
            // The update hooks are handed over on every show, before the panel is activated.
            dragPanel_.SetActions(CostumeCellUpdatedAction, CostumePanelUpdatedAction);
            dragPanel_.PanelActivate(listOffset_, list, CostumeCellNormalTapAction, CostumeCellLongTapAction,
                                     sortDisplay_, isExclusiveUse_, panelClipRegion_, scrollBarShowItemMin);
            // The empty labels follow the count of the tab being shown.
            SetLeedLabel(list.Count);
        }
    }
}
