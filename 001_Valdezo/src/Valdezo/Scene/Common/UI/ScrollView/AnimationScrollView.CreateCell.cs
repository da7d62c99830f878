using UnityEngine;

namespace Valdezo.Scene.Common.UI.ScrollView
{
	public abstract partial class AnimationScrollView<CellType, DataType>
	{
		/// <summary>
		/// セルの生成
		/// Makes cellCount cells from the prefab under this view and spreads them over the row
		/// animation: one cell's clip is the whole scroll width, so the cells follow each other
		/// at its length divided by cellCount.
		/// </summary>
		private void CreateCell()
		{
			cellList.Clear();
			for (int i = 0; i < cellCount; i++)
			{
				CellType cell = Instantiate(cellPrefab_);
				cell.ParentScrollViewGo = CachedGameObject_;
				cellList.Add(cell);
			}

			baseAnimationTime = cellPrefab_.GetAnimationLength();
			cellAnimationIntervalTime = baseAnimationTime / cellCount;

			ResetCell();
		}
	}
}
