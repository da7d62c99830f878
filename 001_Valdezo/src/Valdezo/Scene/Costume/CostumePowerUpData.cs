/*
 * Holds the state of one costume power-up: the base costume, the material costumes, the gal cost
 * and a snapshot of the base's stats taken before the upgrade. The After* properties add the gains
 * in UpgradeInfo_ to that snapshot and return 0 until UpgradeInfo_ is set. RefreshBase sets the
 * base from a player costume id, and SetContinue clears the materials and re-reads the base so
 * another power-up can follow. BaseCostume_ must be set before calling SetBeforeData, SetContinue,
 * CheckBasePowerUpContinually or GetRequireGalForPowerUp, because each of them dereferences it.
 */
using System;
using System.Collections.Generic;
using Valdezo.Const;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// シーン衣装に必要なデータを管理する
    /// </summary>
    public class CostumePowerUpData
    {
        /// <summary>
        /// Starts with no base and no upgrade info, so every After* value is 0; the material list
        /// is created empty so callers can add to it at once.
        /// </summary>
        public CostumePowerUpData()
        {
            BaseCostume_ = null;
            UpgradeInfo_ = null;

            MaterialCostumeList_ = new List<PlayerCostumeInfo>();
            RequireGal_ = 0;

            BeforeLevel_ = 0;
            BeforeStageLp_ = 0;
            BeforePerformance_ = 0;
            BeforeAppealLevel_ = 0;
            BeforeExp_ = 0;
            BeforeMaxExp_ = 0;

            UpgradeInfo_ = null;
        }

        /// <summary>ベースにする衣装</summary>
        public PlayerCostumeInfo BaseCostume_ { get; set; }
        /// <summary>素材にする衣装のリスト</summary>
        public List<PlayerCostumeInfo> MaterialCostumeList_ { get; set; }
        /// <summary>必要なギャルの枚数</summary>
        public int RequireGal_ { get; set; }

        /// <summary>決定前のベース衣装のレベル</summary>
        public int BeforeLevel_ { get; set; }
        /// <summary>決定前のベース衣装のステージLP</summary>
        public int BeforeStageLp_ { get; set; }
        /// <summary>決定前のベース衣装のパフォーマンス</summary>
        public int BeforePerformance_ { get; set; }
        /// <summary>決定前のベース衣装のアピールレベル</summary>
        public int BeforeAppealLevel_ { get; set; }
        /// <summary>決定前のベース衣装の経験値</summary>
        public int BeforeExp_ { get; set; }
        /// <summary>決定前のベース衣装の最大経験値</summary>
        public int BeforeMaxExp_ { get; set; }

        /// <summary>アップグレード量情報</summary>
        public UpgradeInfo UpgradeInfo_ { get; set; }

        /// <summary>
        /// Example: BeforeLevel_ 10 with RoseLevel 3 gives 13; with no UpgradeInfo_ the result is
        /// 0, not the before level.
        /// </summary>
        public int AfterLevel_
        {
            get
            {
                if (UpgradeInfo_ != null)
                {
                    return BeforeLevel_ + UpgradeInfo_.RoseLevel;
                }
                return 0;
            }
        }

        public int AfterStageLp
        {
            get
            {
                if (UpgradeInfo_ != null)
                {
                    return BeforeStageLp_ + UpgradeInfo_.RoseStageLp;
                }
                return 0;
            }
        }

        /// <summary>
        /// Pairs with BeforePerformance_, which is filled from the costume's Attack, so performance
        /// and attack are the same stat here.
        /// </summary>
        public int AfterPerformance
        {
            get
            {
                if (UpgradeInfo_ != null)
                {
                    return BeforePerformance_ + UpgradeInfo_.RoseAttack;
                }
                return 0;
            }
        }

        /// <summary>
        /// Pairs with BeforeAppealLevel_, which is filled from BlowSkillLevel.
        /// </summary>
        public int AfterAppealLevel
        {
            get
            {
                if (UpgradeInfo_ != null)
                {
                    return BeforeAppealLevel_ + UpgradeInfo_.RoseSkillLevel;
                }
                return 0;
            }
        }

        /// <summary>
        /// Writes the preference only when the id has changed, so choosing the same base again does
        /// not trigger a save.
        /// </summary>
        public void RefreshBase(string playerCostumeId)
        {
            // 前回使用した更新処理に使用する衣装のデータを更新
            var balloonId = DataManager.UserPreference.CostumeLastPowerUpBaseId;
            if (balloonId != playerCostumeId)
            {
                DataManager.UserPreference.CostumeLastPowerUpBaseId = playerCostumeId;
                UserPreferenceUtility.Save(DataManager.UserPreference);
            }

            BaseCostume_ = DataManager.PlayerData.CostumeList.Find((x) => x.CostumeInfo.PlayerCostumeId.Equals("" + playerCostumeId));
            // An unknown id falls back to the player's first costume, which requires the costume
            // list to be non-empty.
            if (BaseCostume_ == null)
            {
                BaseCostume_ = DataManager.PlayerData.CostumeList[0];
                Log.Debug("targetCostumeInfo was not found");
            }

            // 変更前のベースキャラクターのレベル、パフォーマンス、アピール値を保存しておく
            BeforeLevel_ = BaseCostume_.CostumeInfo.Level;
            BeforeStageLp_ = BaseCostume_.CostumeInfo.StageLp;
            BeforePerformance_ = BaseCostume_.CostumeInfo.Attack;
            BeforeAppealLevel_ = BaseCostume_.CostumeInfo.BlowSkillLevel;
            // BeforeMaxExp_ is not captured here; SetBeforeData sets it.
            BeforeExp_ = BaseCostume_.CostumeInfo.Exp;
        }

        /// <summary>
        /// 成長前のデータを現在の衣装のデータで更新する
        /// </summary>
        public void SetBeforeData()
        {
            // Re-snapshots the base's current stats, including BeforeMaxExp_ from the current
            // level's master entry, which RefreshBase does not set.
            BeforeLevel_ = BaseCostume_.CostumeInfo.Level;
            BeforePerformance_ = BaseCostume_.CostumeInfo.Attack;
            BeforeStageLp_ = BaseCostume_.CostumeInfo.StageLp;
            BeforeExp_ = BaseCostume_.CostumeInfo.Exp;
            BeforeMaxExp_ = BaseCostume_.MasterCostumeLevel.Exp_max;
            BeforeAppealLevel_ = BaseCostume_.CostumeInfo.BlowSkillLevel;
        }

        /// <summary>
        /// 継続の能力アップの準備を行う
        /// </summary>
        public void SetContinue()
        {
            // 素材のデータをクリア
            ResetMaterialData();

            // 表示データの再取得
            RefreshBase(BaseCostume_.CostumeInfo.PlayerCostumeId);
        }

        /// <summary>
        /// 素材のデータをクリアする
        /// </summary>
        public void ResetMaterialData()
        {
            // Clears the existing list in place, so any holder of the same reference also sees it
            // empty.
            MaterialCostumeList_.Clear();
            RequireGal_ = 0;
        }

        /// <summary>
        /// ベースに使用する衣装のデータをクリアする
        /// </summary>
        public void ResetBaseData()
        {
            // Leaves UpgradeInfo_ as it is, so the After* values still use the last upgrade
            // amounts.
            BaseCostume_ = null;
            BeforeLevel_ = 0;
            BeforeStageLp_ = 0;
            BeforePerformance_ = 0;
            BeforeAppealLevel_ = 0;
            BeforeExp_ = 0;
            BeforeMaxExp_ = 0;
        }

        /// <summary>
        /// すべてのデータをクリアする
        /// </summary>
        public void ResetAllData()
        {
            // Clears the base and the materials but not UpgradeInfo_.
            ResetBaseData();
            ResetMaterialData();
        }

        /// <summary>
        /// Returns false when the costume's master data forbids upgrades (Upgrade_permit 0), or
        /// when it is at the level cap from GetMaxLevelTemporary and its skill has no room to grow.
        /// The skill has no room when Blow_skill_id is 0 or BlowSkillLevel equals Blow_level_max.
        /// Example: a capped costume with skill level 3 of 5 still returns true.
        /// </summary>
        public bool CheckPowerUpable(PlayerCostumeInfo costume)
        {
            var util = new global::Valdezo.Scene.Costume.CostumeUtility();
            var skill = FindData.GetMasterCostumeSkill(costume.CostumeInfo.CostumeId);

            if (costume.MasterCostume.Upgrade_permit == 0 ||
                (costume.CostumeInfo.Level == util.GetMaxLevelTemporary(costume, -1)
                && (skill.Blow_skill_id == 0 || costume.CostumeInfo.BlowSkillLevel == skill.Blow_level_max)))
            {
                return false;
            }

            return true;
        }

        public bool CheckBasePowerUpContinually()
        {
            // Used to decide whether the same base can be powered up again after a result.
            return CheckPowerUpable(BaseCostume_);
        }

        public int GetRequireGalForPowerUp(int materialCount)
        {
            // The cost per material comes from the base's current level entry. Example:
            // Upgrade_money 100 with 4 materials gives 400.
            return BaseCostume_.MasterCostumeLevel.Upgrade_money * materialCount;
        }

        /// <summary>
        /// SR以上が混じった場合true
        /// </summary>
        /// <returns></returns>
        public bool CheckContainRareCostume()
        {
            // Returns on the first material with rarity SR or above; an empty list returns false.
            foreach (var costume in MaterialCostumeList_)
            {
                if (MaterialCostumeList_ != null && costume.MasterCostume.Rarity >= Define.COSTUME_RARELITY.SR) { return true; }
            }
            return false;
        }
    }
}
