using System.Collections.Generic;

namespace Valdezo.Scene.Costume
{
	/// <summary>
	/// Costumes picked for sale and the currency they will bring in.
	/// </summary>
	public class CostumeSellData
	{
		public CostumeSellData()
		{
			SellCostumeList_ = new List<PlayerCostumeInfo>();
			
			AcquisitionGal_ = 0;
			
			ForceSelectSellCostume_ = null;
		}

		public List<PlayerCostumeInfo> SellCostumeList_{get;set;}

		public int AcquisitionGal_{get;set;}

		public PlayerCostumeInfo ForceSelectSellCostume_{get;set;}

		/// <summary>
		/// Adds the and remove force select.
		/// </summary>
		public void AddAndRemoveForceSelect()
		{
			// The forced selection is added only while fewer than 10 are chosen; otherwise it
			// stays pending and is not added.
			if(ForceSelectSellCostume_ != null && SellCostumeList_.Count < 10)
			{
				SellCostumeList_.Add( ForceSelectSellCostume_ );
				
				ForceSelectSellCostume_ = null;
			}
		}

		/// <summary>
		/// Resets the sell data.
		/// </summary>
		public void ResetSellData()
		{
			// The forced selection is kept on reset; ResetForceSelect clears it on its own.
			SellCostumeList_.Clear();

			AcquisitionGal_ = 0;
		}

		/// <summary>
		/// Resets the force select.
		/// </summary>
		public void ResetForceSelect()
		{
			ForceSelectSellCostume_ = null;
		}

		/// <summary>
		/// レアが含まれているかどうか
		/// </summary>
		/// <returns><c>true</c>, if contain rare costume was checked, <c>false</c> otherwise.</returns>
		public bool CheckContainRareCostume()
		{
			foreach(PlayerCostumeInfo item in SellCostumeList_)
			{
				// Rarity 3 or above counts as rare; an empty list gives false.
				if( item.MasterCostume.Rarity >= 3 )
				{
					return true;
				}
			}

			return false;
		}
	}
}
