using UnityEngine;

namespace Valdezo.Scene.Common.UI.ScrollView
{
	public abstract partial class ScrollViewVariableSize<CellType, DataType>
	{
		/// <summary>
		/// セルの高さを計算してリストに格納する
		/// Measures the height of each item not measured yet with a hidden cell made from the
		/// prefab, and adds it to the list the cell positions are built from.
		/// </summary>
		private void UpdateCellPosition()
		{
			if (heightGetCell_ == null)
			{
				heightGetCell_ = Instantiate(CellPrefab_);
				heightGetCell_.CachedTransform_.parent = CachedTransform_;
				heightGetCell_.IsFakeActive = false;
			}

			for (int i = cellPositionYList_.Count; i < dataSortList.Count; i++)
			{
				cellPositionYList_.Add(GetOneCellHeight(heightGetCell_, dataSortList[i]));
			}
		}
	}
}
