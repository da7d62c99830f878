/*
 * Drives the screen where the player picks up to ten material costumes to feed into a base costume
 * during power-up. The working selection lives in materialIconList_, which is copied from the
 * shared power-up data the first time the screen activates. Cell tap, cell refresh, sort and tab
 * callbacks from the base list display all read or change that list. After each change the screen
 * recomputes selection numbers, remaining slots, gained experience, reached level and required
 * GAL. The decision button writes the list back into the shared power-up data before moving to the
 * power-up info display, and the required GAL is written to the same data on every update.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.ScrollView;
using Valdezo.Dialog.Costume;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// コスチューム強化で、素材衣装選択する画面
    /// </summary>
    public class CostumePowerUpMaterialSelectDisplay : CostumeListDisplayBase
    {
        #region UnityEditer上で設定が必要な変数

        /// <summary>
        /// 強化元のコスチューム
        /// </summary>
        [SerializeField]
        private MaterialCostumeIcon baseCostumeIcon_ = default(MaterialCostumeIcon);

        /// <summary>
        /// 衣装の性能値合計経験値ラベル
        /// </summary>
        [SerializeField]
        private UILabel willReceiveExpLabel_ = default(UILabel);

        /// <summary>
        /// 決定ボタンの内容のラベル
        /// </summary>
        [SerializeField]
        private UILabel decideLabel_ = default(UILabel);

        /// <summary>
        /// 残りの選択可能数
        /// </summary>
        [SerializeField]
        private UILabel availableSelectNumLabel_ = default(UILabel);

        /// <summary>
        /// 決定ボタン
        /// </summary>
        [SerializeField]
        private UIButton decideButton_ = default(UIButton);

        /// <summary>
        /// コスチューム強化画面で仮想的に計算されるレベル
        /// </summary>
        [SerializeField]
        private UILabel levelTempLabel_ = default(UILabel);

        /// <summary>
        /// 素材衣装選択で確定した衣装の到達レベル
        /// </summary>
        [SerializeField]
        private UILabel levelAchieveLabel_ = default(UILabel);

        /// <summary>
        /// GALっ娘を〜ボタンに表示されているGAL需要ラベル
        /// </summary>
        [SerializeField]
        private UILabel moneyNeedLabel_ = default(UILabel);

        /// <summary>
        /// 所持GAL
        /// </summary>
        [SerializeField]
        private UILabel moneyHaveLabel_ = default(UILabel);

        #endregion

        /// <summary>
        /// 衣装強化素材を選択するコスチュームのリスト
        /// </summary>
        private List<PlayerCostumeInfo> materialIconList_ = default(List<PlayerCostumeInfo>);

        /// <summary>
        /// コスチューム詳細ダイアログ
        /// </summary>
        private CostumeDetailDialog dialog_ = default(CostumeDetailDialog);

        /// <summary>
        /// コストをめぐる計算を行う時に用いるユーティリティ
        /// </summary>
        private CostumeUtility util = new CostumeUtility();

        /// <summary>
        /// 到達レベルラベルの元の色
        /// </summary>
        private Color? levelAchieveDefaultColor_ = null;
        
        #region 値チェック
        /// <summary>
        /// Checks every serialized reference in turn and logs only the first missing one, then
        /// defers to the base class checks.
        /// </summary>
        protected override bool Valid()
        {
            if (baseCostumeIcon_ == null)
            {
                Debug.Log.WithStack("baseCostumeIcon_ have not been set");
                return false;
            }
            if (willReceiveExpLabel_ == null)
            {
                Debug.Log.WithStack("willReceiveExpLabel_ have not been set");
                return false;
            }
            if (decideLabel_ == null)
            {
                Debug.Log.WithStack("decideLabel_ have not been set");
                return false;
            }
            if (availableSelectNumLabel_ == null)
            {
                Debug.Log.WithStack("availableSelectNumLabel_ have not been set");
                return false;
            }
            if (levelTempLabel_ == null)
            {
                Debug.Log.WithStack("levelTempLabel_ have not been set");
                return false;
            }
            if (levelAchieveLabel_ == null)
            {
                Debug.Log.WithStack("levelAchieveLabel_ have not been set");
                return false;
            }
            if (moneyNeedLabel_ == null)
            {
                Debug.Log.WithStack("moneyNeedLabel_ have not been set");
                return false;
            }
            if (moneyHaveLabel_ == null)
            {
                Debug.Log.WithStack("moneyHaveLabel_ have not been set");
                return false;
            }
            return base.Valid();
        }

        /// <summary>
        /// In the editor, outside play mode, this reruns Valid whenever the inspector changes, but
        /// only while this object is active, so a missing reference is logged early.
        /// </summary>
        void OnValidate()
        {
            if (Application.isPlaying == false)
            {
                if (NGUITools.GetActive(this))
                {
                    Valid();
                }
            }
        }
        #endregion

        protected override void Start()
        {
            base.Start();
        }

        #region Display
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.CostumePowerUpMaterialSelect; }
        }

        /// <summary>
        /// Clears every selection mark when the screen finishes deactivating; materialIconList_
        /// itself is kept.
        /// </summary>
        protected override void OnDeactivateCompleteForDerived()
        {
            ResetAllSelectSprite();
        }

        protected override void OnActivateStartForDerived()
        {
            // The copy is made only while the list is still null, so returning to this screen
            // keeps the selection built on an earlier visit. Because it is a copy, taps do not
            // touch the shared power-up data until the decision button runs.
            if (materialIconList_ == null)
            {
                materialIconList_ = new List<PlayerCostumeInfo>(CostumeScene.targetCostumeData.PowerUpData_.MaterialCostumeList_);
            }
            SetBaseCostumeIcon();
            UpdateSelectCountLabel();

            // Shows the base costume's current level next to the reached level that
            // UpdateExpLabels computes.
            levelTempLabel_.text = CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_.CostumeInfo.Level.ToString();

            UpdateExpLabels();

            UpdateOwnGalLabels();

            // Cost grows linearly with the selection; for example 3 materials at an Upgrade_money
            // of 500 give 1500.
            UpdateRequireGalLabels(GetRequireGalForPowerUp(materialIconList_.Count));

            // Clears marks on eligible cells before UpdateSelectNumber re-marks the ones that are
            // in the list.
            ResetMaterialSelectSprite();

            UpdateSelectNumber();

            //素材となる衣装がないときは決定ボタンを無効にする
            if (materialIconList_.Count == 0) decideButton_.isEnabled = false;
        }

        /// <summary>
        /// These values configure the shared list display for this screen: sort type, list offset,
        /// exclusive use and the clip region of the scroll panel.
        /// </summary>
        protected override void SetListParameter()
        {
            sortDisplay_ = SortDisplay.CostumePowerUpMaterialSelect;
            listOffset_ = 180f;
            isExclusiveUse_ = true;
            panelClipRegion_ = new Vector4(1160, 310, 1560, 620);
        }
        #endregion

        #region ローカルパラメータ
        protected override void LoadLocalParameter()
        {
        }

        protected override void SaveLocalParameter()
        {
        }
        #endregion

        #region Cellのアクション
        /// <summary>
        /// それぞれのコスチュームに対して、押したときにやる動き
        /// </summary>
        /// <param name="cell"></param>
        protected override void CostumeCellNormalTapAction(AllCostumeIconCell cell)
        {
            // A tap is ignored on an inactive cell, while the detail dialog is open, or on a
            // costume that CheckTargetMaterial rejects.
            if (cell.CachedGameObject_.activeSelf == false)
            {
                return;
            }
            if (dialog_ != null)
            {
                return;
            }
            if (CheckTargetMaterial(cell.PlayerCostumeInfo_) == false)
            {
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Selection);

            //選択を解除
            for (int i = 0; i < materialIconList_.Count; i++)
            {
                // A costume that is already selected is matched by PlayerCostumeId and removed, so
                // a second tap toggles it off.
                if (cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId == materialIconList_[i].CostumeInfo.PlayerCostumeId)
                {
                    materialIconList_.RemoveAt(i);

                    cell.SetSelectSpriteActive(false);
                    // Removing an item shifts the indexes of the items after it, so the remaining
                    // cells are renumbered; for example, dropping index 1 of [A,B,C] turns C from
                    // 2 into 1.
                    UpdateSelectNumber();
                    UpdateSelectCountLabel();
                    UpdateExpLabels();

                    UpdateRequireGalLabels(GetRequireGalForPowerUp(materialIconList_.Count));

                    return;
                }
            }
            //選択
            if (materialIconList_.Count < 10)
            {
                // The cost is checked for the count after adding this costume, so the player must
                // be able to pay for the whole enlarged selection, not just one more item.
                int requireGal = GetRequireGalForPowerUp(materialIconList_.Count + 1);
                int currentGal = DataManager.PlayerData.PlayerInfo.GalCount;

                if (requireGal <= currentGal)
                {
                    materialIconList_.Add(cell.PlayerCostumeInfo_);

                    cell.SetSelectSpriteActive(true);
                    UpdateSelectNumber();
                    UpdateSelectCountLabel();
                    UpdateExpLabels();

                    UpdateRequireGalLabels(requireGal);
                }
                else
                {
                    // When GAL is short, the costume is not added and the cell only plays its
                    // shortage animation.
                    cell.StartShortageMonayAnimation();
                }
            }
        }

        /// <summary>
        /// コスチュームの詳細ダイアログを呼ぶ
        /// </summary>
        /// <param name="cell"></param>
        protected override void CostumeCellLongTapAction(AllCostumeIconCell cell)
        {
            if (cell.CachedGameObject_.activeSelf == false)
            {
                return;
            }
            // Keeping the dialog in dialog_ blocks normal taps until OnDialogCloseEnd clears it.
            dialog_ = this.OpenDialog<CostumeDetailDialog>
                (CostumeDetailDialog.PREFAB_PATH, OnDialogCloseEnd);
            dialog_.SetUp(cell.PlayerCostumeInfo_, true);
            // After opening the dialog, a released press is passed to the drag panel.
            dragPanel_.OnPress(false);
        }

        /// <summary>
        /// セルが更新されて動かされているときの条件分岐
        /// </summary>
        /// <param name="cell"></param>
        protected override void CostumeCellUpdatedAction(AllCostumeIconCell cell)
        {
            // Runs each time a cell is refreshed. A costume that cannot be a material is shown as
            // unselectable. A selected costume gets its list index as its number. Any other cell
            // has its mark turned off, so an unselected costume never shows one.
            if (CheckTargetMaterial(cell.PlayerCostumeInfo_) == false)
            {
                cell.SetUnSelectable();
                return;
            }
            // The null check covers refreshes that happen before the list is first copied during
            // activation.
            if (materialIconList_ != null)
            {
                for (int i = 0; i < materialIconList_.Count; i++)
                {
                    if (materialIconList_[i].CostumeInfo.PlayerCostumeId == cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId)
                    {
                        cell.SetSelectNumber(i);
                        cell.SetSelectSpriteActive(true);
                        return;
                    }
                }
            }
            cell.SetSelectSpriteActive(false);
        }

        /// <summary>
        /// 保護されたコスチュームを素材コスチュームから外す
        /// </summary>
        private bool CheckStillSelectable()
        {
            // Any selected costume whose ProtectFlg is 1 is dropped, and the method returns true
            // when at least one was removed.
            bool removeFlag = false;
            for (int i = 0; i < materialIconList_.Count; i++)
            {
                if (materialIconList_[i].CostumeInfo.ProtectFlg == 1)
                {
                    materialIconList_.RemoveAt(i);
                    // Stepping i back after RemoveAt makes the loop look at the element that slid
                    // into slot i; without it, two adjacent protected items would leave the second
                    // one in place.
                    i--;
                    removeFlag = true;
                }
            }
            return removeFlag;
        }
        /// <summary>
        /// ソートメニューで並び順を変えたときにやる動き
        /// </summary>
        protected override void CostumePanelUpdatedAction()
        {
            // The panel can update before activation has copied the list, so the same lazy copy is
            // made here.
            if (materialIconList_ == null)
            {
                materialIconList_ = new List<PlayerCostumeInfo>(CostumeScene.targetCostumeData.PowerUpData_.MaterialCostumeList_);
            }

            if (CheckStillSelectable() == true)
            {
                // Passing true clears marks on every cell, including the one for a costume just
                // removed because it became protected. That cell now fails CheckTargetMaterial and
                // would be skipped by the default reset.
                ResetMaterialSelectSprite(true);
                UpdateSelectNumber();


                UpdateSelectCountLabel();
                UpdateExpLabels();

                UpdateRequireGalLabels(GetRequireGalForPowerUp(materialIconList_.Count));
            }
            else UpdateSelectNumber();
        }
        
        /// <summary>
        /// ソートをかけたときの動き
        /// </summary>
        protected override void CreateCostumeList()
        {
            // The base costume is removed from the list so it can never be offered as material for
            // itself.
            var list = new List<PlayerCostumeInfo>(DataManager.PlayerData.CostumeList);
            list.RemoveAll(x => x.CostumeInfo.PlayerCostumeId == CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_.CostumeInfo.PlayerCostumeId);

            // The remaining costumes are split by MasterCostume.Position values 1 to 4 into the
            // four tab lists; a costume with any other value appears only in allCostumeList_.
            var headCostumes = list.Where(cos => cos.MasterCostume.Position == 1);
            var bodyCostumes = list.Where(cos => cos.MasterCostume.Position == 2);
            var footCostumes = list.Where(cos => cos.MasterCostume.Position == 3);
            var mistCostumes = list.Where(cos => cos.MasterCostume.Position == 4);

            allCostumeList_ = new List<PlayerCostumeInfo>(list);
            headCostumeList_ = new List<PlayerCostumeInfo>(headCostumes.ToArray());
            bodyCostumeList_ = new List<PlayerCostumeInfo>(bodyCostumes.ToArray());
            footCostumeList_ = new List<PlayerCostumeInfo>(footCostumes.ToArray());
            mistCostumeList_ = new List<PlayerCostumeInfo>(mistCostumes.ToArray());

        }

        /// <summary>
        /// カテゴリによるタブを分けた際の動き
        /// </summary>
        protected override void CostumeListTabChangedAction(CostumePosition position)
        {
            // Switching tabs changes which cells are on screen, so selection numbers are applied
            // again afterwards.
            base.CostumeListTabChangedAction(position);
            UpdateSelectNumber();
        }
        
        /// <summary>
        /// 表示できる衣装がないときのラベル表示を設定する
        /// </summary>
        /// <param name="ownNum">Own number.</param>
        protected override void SetLeedLabel(int ownNum)
        {
            // Only the no-sorted-costume label is ever shown here, and only when the count is
            // zero.
            noCostumeLabel_.SetActive(false);
            noSortedCostumeLabel_.SetActive(false);
            if (ownNum == 0) noSortedCostumeLabel_.SetActive(true);
        }
        #endregion

        /// <summary>
        /// 土台コスチュームアイコンの設定
        /// </summary>
        private void SetBaseCostumeIcon()
        {
            // The icon is shown with the deck-use status when the base costume is in a deck, and
            // with no special status otherwise.
            baseCostumeIcon_.PlayerCostumeInfo_ = CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_;
            MaterialCostumeIcon.MaterialCostumeIconStatus status = MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial;
            if (baseCostumeIcon_.PlayerCostumeInfo_.UseDeck == true)
            {
                status = MaterialCostumeIcon.MaterialCostumeIconStatus.DeckUse;
            }
            MaterialCostumeIconBuilder.SetIconInformation
                (baseCostumeIcon_, status, false, false, null, null, null, true);
        }

        /// <summary>
        /// ターゲットかどうか
        /// </summary>
        /// <returns>The target.</returns>
        private bool CheckTarget(AllCostumeIconCell cell)
        {
            // Compares only the PlayerCostumeId of the cell's costume with that of the base
            // costume.
            if (CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_.CostumeInfo.PlayerCostumeId.Equals(cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 素材に使ってもいいコスチュームかチェックする
        /// </summary>
        /// <returns><c>true</c>, if target material was checked, <c>false</c> otherwise.</returns>
        /// <param name="targetCostume">Target costume.</param>
        private bool CheckTargetMaterial(PlayerCostumeInfo targetCostume)
        {
            // Since || binds looser than &&, the costume is rejected when it is not sellable, or
            // when the base costume is already at the level returned by GetMaxLevelTemporary and
            // the costume's master Type is 2.
            PlayerCostumeInfo baseCostume = CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_;

            if (util.IsSellable(targetCostume) == false ||
                (baseCostume.CostumeInfo.Level == util.GetMaxLevelTemporary(baseCostume, -1)) && targetCostume.MasterCostume.Type == 2)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 強化に必要なGALを計算する
        /// </summary>
        /// <returns>The require gal for power up.</returns>
        /// <param name="materialCount">Material count.</param>
        private int GetRequireGalForPowerUp(int materialCount)
        {
            // Multiplies the count by the base costume's Upgrade_money for its current master
            // level; zero materials always cost zero.
            return materialCount * CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_.MasterCostumeLevel.Upgrade_money;
        }
        

        /// <summary>
        /// 素材に使用するコスチュームのリストを作成する
        /// </summary>
        /// <returns>The list.</returns>
        private List<PlayerCostumeInfo> CreateMaterialCostumeList()
        {
            // Builds a list with the base costume first, followed by every other owned costume in
            // its original order.
            List<PlayerCostumeInfo> materialCostumeList =  new List<PlayerCostumeInfo>();

            //土台コスチューム以外をリストに入れ、土台コスチュームを先頭に入れる
            List<PlayerCostumeInfo> fullList = DataManager.PlayerData.CostumeList;
            int removeIndex = 0;
            for (int i = 0; i < fullList.Count; i++)
            {
                if (fullList[i].CostumeInfo.PlayerCostumeId.Equals(CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_.CostumeInfo.PlayerCostumeId))
                {
                    removeIndex = i;
                }
                else
                {
                    materialCostumeList.Add(fullList[i]);
                }
            }
            materialCostumeList.Insert(0, fullList[removeIndex]);
            return materialCostumeList;

        }

        #region 画面更新処理
        /// <summary>
        /// 　全てのSelectSpiteを未選択状態にする
        /// </summary>
        private void ResetAllSelectSprite()
        {
            // Clears the mark on every cell that holds a costume, whether or not it is eligible as
            // material. Empty cells are skipped.
            foreach (List<AllCostumeIconCell> list in dragPanel_.CellGroupList_)
            {
                foreach (AllCostumeIconCell cell in list)
                {
                    if (cell.PlayerCostumeInfo_ == null)
                    {
                        continue;
                    }
                    cell.SetSelectSpriteActive(false);
                }
            }
        }

        /// <summary>
        /// 素材に使えるセルのSelectSpriteを未選択状態にする
        /// </summary>
        /// <param name="isAll">If set to <c>true</c> is all.</param>
        private void ResetMaterialSelectSprite(bool isAll = false)
        {
            // With isAll false, only cells whose costume passes CheckTargetMaterial are cleared;
            // with isAll true, every cell holding a costume is cleared.
            foreach (List<AllCostumeIconCell> list in dragPanel_.CellGroupList_)
            {
                foreach (AllCostumeIconCell cell in list)
                {
                    if (cell.PlayerCostumeInfo_ == null)
                    {
                        continue;
                    }
                    if (isAll == false && CheckTargetMaterial(cell.PlayerCostumeInfo_) == false)
                    {
                        continue;
                    }
                    cell.SetSelectSpriteActive(false);
                }
            }
        }

        /// <summary>
        /// 経験値に関するラベルすべての表示を更新する
        /// </summary>
        private void UpdateExpLabels()
        {
            // Total experience comes from the base costume and the current selection, and the
            // reached level is derived from that total.
            CostumeUtility costumeUtil = new CostumeUtility();
            CostumePowerUpData data = CostumeScene.targetCostumeData.PowerUpData_;
            int totalEXP = costumeUtil.GetTotalExp(data.BaseCostume_, materialIconList_);
            int resultLevel = costumeUtil.GetResultLevelOfPowerUp(data.BaseCostume_, totalEXP);

            willReceiveExpLabel_.text = totalEXP.ToString();
            levelAchieveLabel_.text = resultLevel.ToString();
            // The label's original color is saved on the first call only, so it can be restored
            // after it has been tinted yellow.
            if (levelAchieveDefaultColor_ == null)
            {
                levelAchieveDefaultColor_ = levelAchieveLabel_.color;
            }
            // Yellow marks a selection that would raise the level; otherwise the saved default
            // color is restored.
            if (resultLevel > data.BaseCostume_.CostumeInfo.Level)
            {
                levelAchieveLabel_.color = ValdezoColor.Faint_Yellow;
            }
            else
            {
                levelAchieveLabel_.color = levelAchieveDefaultColor_.Value;
            }
        }

        /// <summary>
        /// 現在のGALラベルの表示を更新する
        /// </summary>
        private void UpdateOwnGalLabels()
        {
            moneyHaveLabel_.text = StringUtility.AddCommaToString(DataManager.PlayerData.PlayerInfo.GalCount.ToString());
        }

        /// <summary>
        /// 必要金額のラベルの表示を更新する
        /// </summary>
        /// <param name="requireGal">Require gal.</param>
        private void UpdateRequireGalLabels(int requireGal)
        {
            // Besides updating the label, this stores the amount in the shared power-up data,
            // which the next display reads along with the material list.
            CostumeScene.targetCostumeData.PowerUpData_.RequireGal_ = requireGal;
            moneyNeedLabel_.text = StringUtility.AddCommaToString(requireGal.ToString());
        }

        /// <summary>
        /// 選択番号表示を更新する
        /// </summary>
        private void UpdateSelectNumber()
        {
            // For each selected item, the first on-screen cell holding the same PlayerCostumeId
            // gets the mark and its index as number. Items whose costume has no cell right now are
            // skipped; CostumeCellUpdatedAction numbers them when their cell is refreshed.
            for (int i = 0; i < materialIconList_.Count; i++)
            {
                var targetCell = dragPanel_.CellGroupList_
                    .SelectMany(list => list, (list, cell) => new { list, cell })
                    .Where(a => a.cell.PlayerCostumeInfo_ != null)
                    .Where(a => a.cell.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId == materialIconList_[i].CostumeInfo.PlayerCostumeId)
                    .Select(a => a.cell)
                    .FirstOrDefault();

                if (targetCell != null)
                {
                    targetCell.SetSelectSpriteActive(true);
                    targetCell.SetSelectNumber(i);
                }
            }
        }

        /// <summary>
        /// 選択可能数の表示を更新する
        /// </summary>
        private void UpdateSelectCountLabel()
        {
            // Remaining slots are 10 minus the selection size; for example, 3 selected show 7.
            int selectNum = 10 - materialIconList_.Count;
            availableSelectNumLabel_.text = selectNum.ToString();

            // With nothing selected (10 slots left) the decide button is disabled; with at least
            // one selected it is enabled.
            if (selectNum == 10)
            {
                decideButton_.isEnabled = false;
            }
            else if (selectNum <= 9)
            {
                if (decideButton_.isEnabled == false)
                {
                    decideButton_.isEnabled = true;
                }
            }
        }

        /// <summary>
        /// 表示状態をリセットする
        /// </summary>
        private void ResetDisplayStatus()
        {
            // The list and the stored required GAL are cleared first, so the label and sprite
            // updates that follow all see an empty selection.
            materialIconList_.Clear();
            CostumeScene.targetCostumeData.PowerUpData_.RequireGal_ = 0;

            UpdateRequireGalLabels(0);
            // The default reset clears marks only on eligible cells, and an empty list leaves
            // nothing to renumber.
            ResetMaterialSelectSprite();
            UpdateSelectCountLabel();
            UpdateExpLabels();
        }
        #endregion

        #region ボタン処理
        /// <summary>
        /// リセットボタン
        /// </summary>
        public void OnResetButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Cancel);
            ResetDisplayStatus();
        }

        /// <summary>
        /// 決定ボタン
        /// </summary>
        public void OnDecisionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The working list itself is assigned to the shared data rather than a copy, so later
            // changes to materialIconList_ also affect the shared data.
            CostumeScene.targetCostumeData.PowerUpData_.MaterialCostumeList_ = materialIconList_;
            GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.CostumePowerUpInfo);
        }

        private void OnDialogCloseEnd()
        {
            // Clearing dialog_ lets normal taps through again, and the panel is then updated.
            dialog_ = null;
            dragPanel_.UpdatePanel();
        }
        #endregion
    }
}
