/*
 * Lists every evolve item from master data, highest rarity first, using the base popup's cell
 * layout. A caller invokes InitWithSetUp after creating the popup, and each cell is filled by
 * SetUpItemListCell with its master record alone.
 */
using Valdezo.Dialog;
using Valdezo.Scene.Home.Girls.Advance;
using UnityEngine;
using UniLinq;
using System.Collections.Generic;

namespace Valdezo.Scene.Home.Girls.Popup
{
	/// <summary>
	/// 進化素材についてポップアップ
	/// </summary>
	public class CardEvolveItemListPopup : BaseCardEvolveItemPopup<MasterCardEvolveItem>
	{
		protected override string GetTitleText()
		{
			return Localization.Get("GirlsEvolveItem_ListPopup_Header");
		}

		protected override List<MasterCardEvolveItem> SortInData(List<MasterCardEvolveItem> sortData)
		{
			List<MasterCardEvolveItem> ret = new List<MasterCardEvolveItem>();

			// Descending rarity, so an item of rarity 4 comes before one of rarity 2.
			var orderedList = sortData.OrderByDescending(data_ => data_.Rarity);
			foreach (var sorted_ in orderedList)
			{
				ret.Add(sorted_);
			}

			return ret;
		}

		protected override void SetUpCells(CardEvolveItemCell cell, MasterCardEvolveItem inData)
		{
			cell.SetUpItemListCell(inData);
		}

		public void InitWithSetUp()
		{
			SetUpAllCellData(Data.DataManager.MasterData.MasterCardEvolveItem);
		}


	}
}
