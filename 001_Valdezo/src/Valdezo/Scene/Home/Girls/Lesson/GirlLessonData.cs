/*
 * Holds the state of one lesson: the base card, the material cards, the gal cost, the base card's
 * stats from before the upgrade, and UpgradeInfo_. The two reset methods differ only in whether
 * BaseGirl_ is cleared, and neither touches the Before values or UpgradeInfo_.
 */
using System.Collections.Generic;

namespace Valdezo.Scene.Home.Girls.Lesson
{
	public class GirlLessonData
	{
		//-----------------------------------------------------------------
		public GirlLessonData()
		{
			// The list is created here, so both reset methods can Clear it without a null check.
			MaterialGirlList_ = new List<PlayerCardInfo>();
		}
		#region Public Property
		public PlayerCardInfo BaseGirl_{ get; set; }
		public List<PlayerCardInfo> MaterialGirlList_{ get; set; }
		public int RequireGal_{ get; set; }
		public int BeforeLevel_{ get; set; } 
		public int BeforeStageLp_{ get; set; }
		public int BeforePerformance_{ get; set; }
		public int BeforeSkillLevel_{ get; set; }
		public int BeforeExp_{ get; set; }
		public int BeforeMaxExp_{ get; set; }
		public int linesGroupId {get;set;}
		public UpgradeInfo UpgradeInfo_{ get; set; }
		#endregion

		public void ResetMaterialData()
		{
			MaterialGirlList_.Clear();
			RequireGal_ = 0;
		}

		public void ResetAllData()
		{
			BaseGirl_ = null;
			MaterialGirlList_.Clear();
			RequireGal_ = 0;
		}

		public bool CheckUpgrade(PlayerCardInfo card)
		{
			// Returns false when the master card forbids upgrades, or when the card is at
			// Level_end and either has no normal skill (Normal_skill_id 0) or its NormalSkillLevel
			// already equals Normal_level_max; otherwise returns true.
			if(card.MasterCard.Upgrade_permit == 0
			   || ((card.CardInfo.Level == card.MasterCard.Level_end)
			       && card.MasterCardSkill.Normal_skill_id == 0)
			   || ((card.CardInfo.Level == card.MasterCard.Level_end)
			   	   && card.CardInfo.NormalSkillLevel == card.MasterCardSkill.Normal_level_max)
			   ){
				return false;
			}
			return true;
		}
		//-----------------------------------------------------------------
	}
}
