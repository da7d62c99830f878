/*
 * Holds stateless costume rules: experience from materials, the level a power-up reaches, level
 * caps from master data and limit breaks, stat interpolation, and power-up, limit-break and sell
 * eligibility checks. Methods read a PlayerCostumeInfo's player state and master records, and
 * GetResultLevelOfPowerUp also scans the global master level table.
 */
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Scene.Costume
{
	public class CostumeUtility
	{
		/// <summary>
		/// Each material adds its Material_exp, plus a truncated 20% bonus when its Category
		/// matches the base, e.g. 55 same-category gives 55 + 11 = 66, another category gives 55.
		/// </summary>
		public int GetTotalExp( PlayerCostumeInfo baseCard, List<PlayerCostumeInfo> materialList )
		{
			int totalExp = 0;

			for( int i = 0, L = materialList.Count; i < L; i++ )
			{
				float expAdjuster = 0.0f;
				if( materialList[i].MasterCostume.Category == baseCard.MasterCostume.Category )
				{
					expAdjuster = 0.2f;
				}

				int cardExp = materialList[i].MasterCostume.Material_exp;
				totalExp += cardExp + (int)( cardExp * expAdjuster );
			}

			return totalExp;
		}

		/// <summary>
		/// Subtracts what the current level still needs, then steps up through master level rows,
		/// subtracting each row's Exp_max until exp goes negative or the cap is hit, e.g. level 3
		/// needing 20 more with 50 exp, next row 40, stops at level 4.
		/// </summary>
		public int GetResultLevelOfPowerUp( PlayerCostumeInfo baseCostume, int totalExp )
		{
			int resultLevel = baseCostume.CostumeInfo.Level;

			totalExp -= ( baseCostume.MasterCostumeLevel.Exp_max - baseCostume.CostumeInfo.Exp );

			if( 0 <= totalExp && resultLevel < GetMaxLevelTemporary( baseCostume ) )
			{
				resultLevel++;
				foreach( MasterCostumeLevel item in DataManager.MasterData.MasterCostumeLevel )
				{
					if( item.Costume_level == resultLevel )
					{
						totalExp -= item.Exp_max;

						if( totalExp < 0 ||
							resultLevel == GetMaxLevelTemporary( baseCostume ) )
						{
							break;
						}

						resultLevel++;
					}
				}
			}

			return resultLevel;
		}

		/// <summary>
		/// Cap is Level_max_start + Level_step × limit level, e.g. 40 + 5 × 2 = 50; a
		/// targetLimitLevel other than -1 previews another limit instead of the current one.
		/// </summary>
		public int GetMaxLevelTemporary( PlayerCostumeInfo baseCostume, int targetLimitLevel = -1 )
		{
			int limitLevel = baseCostume.CostumeInfo.LimitLevel;

			if( targetLimitLevel != -1 )
			{
				limitLevel = targetLimitLevel;
			}

			MasterCostume m = baseCostume.MasterCostume;
			return m.Level_max_start + m.Level_step * limitLevel;
		}

		/// <summary>
		/// Same formula with the master Limit_max, giving the absolute cap.
		/// </summary>
		public int GetMaxLevel( PlayerCostumeInfo baseCostume )
		{
			MasterCostume m = baseCostume.MasterCostume;
			return m.Level_max_start + m.Level_step * m.Limit_max;
		}

		public bool IsMaxLevelTemporary( PlayerCostumeInfo baseCostume )
		{
			return baseCostume.CostumeInfo.Level == GetMaxLevelTemporary( baseCostume );
		}

		/// <summary>
		/// True only when the blow skill is at the master maximum and that maximum is not None.
		/// </summary>
		public bool IsMaxSkillLevel( PlayerCostumeInfo baseCostume )
		{
			if( baseCostume.CostumeInfo.BlowSkillLevel == baseCostume.MasterCostumeSkill.Blow_level_max &&
				baseCostume.MasterCostumeSkill.Blow_level_max != (int)CostumeSkillLevel.None )
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Linear interpolation from Stage_lp_start at Level_start to Stage_lp_end at the absolute
		/// cap, e.g. levels 1 to 51 and LP 100 to 600 at level 26 give 25 × 500 / 50 + 100 = 350.
		/// </summary>
		public int GetStageLpTemporaryLevel( PlayerCostumeInfo baseCostume, int level )
		{
			MasterCostume m = baseCostume.MasterCostume;
			int max = GetMaxLevel( baseCostume );

			return (int)UnityEngine.Mathf.Floor( (float)( ( level - m.Level_start ) * ( m.Stage_lp_end - m.Stage_lp_start ) / ( max - m.Level_start ) ) ) + m.Stage_lp_start;
		}

		public int GetAttackTemporaryLevel( PlayerCostumeInfo baseCostume, int level )
		{
			MasterCostume m = baseCostume.MasterCostume;
			int max = GetMaxLevel( baseCostume );

			return (int)UnityEngine.Mathf.Floor( (float)( ( level - m.Level_start ) * ( m.Attack_end - m.Attack_start ) / ( max - m.Level_start ) ) ) + m.Attack_start;
		}

		/// <summary>
		/// False when the master forbids upgrades, or when level and skill are both maxed; either
		/// one alone keeps it upgradable.
		/// </summary>
		public bool IsPowerUppable( PlayerCostumeInfo baseCostume )
		{
			if( baseCostume.MasterCostume.Upgrade_permit == (int)CostumeUpgradeFlag.Disavailable )
			{
				return false;
			}

			if( IsMaxLevelTemporary( baseCostume ) && IsMaxSkillLevel( baseCostume ) )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Only weapons outside the MiracleSense slot, with limit breaks defined and not already
		/// FinalBreaken, qualify.
		/// </summary>
		public bool IsExceedLimit( PlayerCostumeInfo baseCostume )
		{
			if( baseCostume.MasterCostume.Type != (int)CostumeType.Weapon ||
				baseCostume.MasterCostume.Position == (int)CostumePosition.MiracleSense ||
				baseCostume.MasterCostume.Limit_max == (int)CostumeLimitLevel.None ||
				baseCostume.CostumeInfo.LimitLevel == (int)CostumeLimitLevel.FinalBreaken )
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// Sellable only when not worn by the avatar, not in a deck and not protected.
		/// </summary>
		public bool IsSellable( PlayerCostumeInfo baseCostume )
		{
			if( baseCostume.UseAvatar ) { return false; }
			if( baseCostume.UseDeck ) { return false; }
			if( baseCostume.CostumeInfo.ProtectFlg == (int)CostumeProtectFlag.ProtectOn ) { return false; }
			return true;
		}
	}
}
