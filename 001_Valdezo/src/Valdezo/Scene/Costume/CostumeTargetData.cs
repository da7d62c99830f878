namespace Valdezo.Scene.Costume
{
	/// <summary>
	/// Shared selection state for the costume screens: power-up, sell, detail and limit break, each
	/// created once here.
	/// </summary>
	public class CostumeTargetData
	{
		public CostumeTargetData()
		{
			PowerUpData_ = new CostumePowerUpData();

			SellData_ = new CostumeSellData();

			DetailData_ = new CostumeDetailData();

			ExceedLimitData = new CostumeExceedLimitData();
		}

		public CostumePowerUpData PowerUpData_{get;set;}

		public CostumeSellData SellData_{get;set;}

		public CostumeDetailData DetailData_{get;set;}
		
		public CostumeExceedLimitData ExceedLimitData{get;set;}

		/// <summary>
		/// Sets the power up base from detail.
		/// </summary>
		public void SetPowerUpBaseFromDetail()
		{
			// Each copy from the detail data is skipped when no costume is selected there, so an
			// earlier selection is kept.
			if(DetailData_.GetTargetCostumeData() != null )
			{
				PowerUpData_.BaseCostume_ = DetailData_.GetTargetCostumeData();
			}
		}
		
		/// <summary>
		/// Sets the exceed limit base from detail.
		/// </summary>
		public void SetExceedLimitBaseFromDetail()
		{
			if(DetailData_.GetTargetCostumeData() != null )
			{
				ExceedLimitData.BaseCostume = DetailData_.GetTargetCostumeData();
			}
		}

		/// <summary>
		/// Sets the sell material from detail.
		/// </summary>
		public void SetSellMaterialFromDetail()
		{
			if(DetailData_.GetTargetCostumeData() != null )
			{
				SellData_.ForceSelectSellCostume_ = DetailData_.GetTargetCostumeData();
			}
		}
	}
}
