/*
 * Shows one day of a campaign login bonus in the grid and maps CellState values to its Animator.
 * SetUpData fills the day label and its pop copy, the count as "X" plus Count, the item texture
 * keyed by type and id, and a gold frame shown only when Rare is 1. SetStateProcess returns true
 * for the five handled states and false for any other.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Utility;
using Valdezo.Const;

namespace Valdezo.Scene.LoginBonus.CampaignLoginBonus
{
	public class CampaignLoginBonusRewardCell : LoginBonusRewardCellBase<MasterLoginbonusCp, CampaignLoginBonusChildDisplay>
	{
		[SerializeField] private UILabel		dayLabel_;
		[SerializeField] private UILabel		dayPopLabel_;
		[SerializeField] private UILabel		itemNum_;
		[SerializeField] private UITextureCacher	itemImage_;
		[SerializeField] private UISprite		goldFrame_;

		public override Vector3 InitCellScale_ { get { return Vector3.one; } }

		protected override void SetUpData(MasterLoginbonusCp cellData, CampaignLoginBonusChildDisplay display)
		{
			SetUpDayLabel(cellData);
			SetUpItemHaveNumData(cellData);
			SetUpItemImageData(cellData, display);

			SetSpecialFlame(cellData);
		}

		/// <summary>
		/// Reset clears IsNext and IsGet before playing the reset state, and GetItem clears IsNext.
		/// RecodeItem sets IsNext to true after starting its state, while HaveGotItem and
		/// NextGetItem only play a state.
		/// </summary>
		protected override bool SetStateProcess(CellState state)
		{
			switch (state)
			{
				case CellState.Reset:
				{
					MyAnimator_.SetBool(LoginBonusConst.Animation_Campaign_Cell_IsNext, false);
					MyAnimator_.SetInteger(LoginBonusConst.Animation_Campaign_Cell_IsGet, 0);
					MyAnimator_.Play(LoginBonusConst.Animation_Campaign_Cell_Reset);
					return true;
				}
				case CellState.GetItem:
				{
					MyAnimator_.SetBool(LoginBonusConst.Animation_Campaign_Cell_IsNext, false);
					MyAnimator_.Play(LoginBonusConst.Animation_Campaign_Cell_GetItem);
					return true;
				}
				case CellState.RecodeItem:
				{
					MyAnimator_.Play(LoginBonusConst.Animation_Campaign_Cell_RecodeItem);
					MyAnimator_.SetBool(LoginBonusConst.Animation_Campaign_Cell_IsNext, true);
					return true;
				}
				case CellState.HaveGotItem:
				{
					MyAnimator_.Play(LoginBonusConst.Animation_Campaign_Cell_HaveGotItem);
					return true;
				}
				case CellState.NextGetItem:
				{
					MyAnimator_.Play(LoginBonusConst.Animation_Campaign_Cell_NextGetItem);
					return true;
				}
				default:
				{
					return false;
				}
			}
		}

		////////////////////////////////////////////////////////////////////////////////////////////

		private void SetUpDayLabel(MasterLoginbonusCp master)
		{
			// A null row leaves both day labels empty; the two labels always show the same text.
			string daystr	= string.Empty;

			if (master != null)
			{
				daystr	= string.Format(Localization.Get("LoginBonus_All_DayFormat"), master.Day);
			}

			dayLabel_.text		=
			dayPopLabel_.text	= daystr;
		}

		private void SetUpItemHaveNumData(MasterLoginbonusCp master)
		{
			string itemNum	= string.Empty;

			if (master != null)
			{
				itemNum = "X" + master.Count;
			}

			itemNum_.text	= itemNum;
		}

		private void SetUpItemImageData(MasterLoginbonusCp master, CampaignLoginBonusChildDisplay parentDisplay)
		{
			// Hides the image when the row or the parent display is missing, because the texture
			// container key comes from the display.
			if (master == null || parentDisplay == null)
			{
				itemImage_.cachedGameObject.SetActive(false);
				return;
			}

			itemImage_.cachedGameObject.SetActive(true);
			itemImage_.ContainerKey_	= parentDisplay.TextureCacherContainerKey_;
			itemImage_.LoadTexture(master.Type.ToString(), master.Id.ToString());
		}

		private void SetSpecialFlame(MasterLoginbonusCp master)
		{
			bool isActive	= false;

			if (master != null)
			{
				switch (master.Rare)
				{
					case 1:
					{
						isActive	= true;
						break;
					}
				}
			}

			goldFrame_.cachedGameObject.SetActive(isActive);
		}
	}
}
