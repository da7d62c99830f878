/*
 * Horizontal debug list of note data entries. It recycles a pool of five single-cell groups
 * instead of making one cell per entry. Activate takes over the caller's list, stretches the
 * panel's right anchor to fit every entry, and places the first cells 900 units apart.
 * UpdateCellGroupList then moves the group at one end to the other end as the edge cells come into
 * view, and UpdatePanel rereads visible cells after their entries change. OnAwake calls
 * Deactivate, so the panel stays hidden and has no data until Activate runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valdezo.Utility;
using Valdezo.ScrollView;

namespace Valdezo.Scene.Menu
{
	public class DebugNoteDataDragPanel : AbstractValdezoDragPanel<DebugNoteDataCell>
	{
		#region Field

		/// <summary>
		/// X position of index 0. Each later index sits CellDistance further right.
		/// </summary>
		private float basePosX_;

		[SerializeField]
		private DebugNoteDataCell cellPrefab_;

		/// <summary>
		/// Replaced by the caller's own list in Activate and set to null in Deactivate. Changes
		/// made by the caller show up here directly.
		/// </summary>
		private List<PlayNoteData> dataList_ = new List<PlayNoteData>();
		
		/// <summary>
		/// Size of the pool. Lists with this many entries or fewer never need recycling.
		/// </summary>
		private readonly int	MaxCellGroup = 5;
		
		/// <summary>
		/// Cells per group, and the index step between neighbouring groups.
		/// </summary>
		private readonly int 	MaxCellMember = 1;

		private readonly float CellDistance = 900f;

		private readonly float YPos = 400f;

		#endregion

		#region Property

		public List<PlayNoteData> DataList_
		{
			get { return dataList_; }
		}

		#endregion

		/// <summary>
		/// Builds the pool from five groups of one hidden cell each, parented to the panel with
		/// position reset to zero and scale to one.
		/// </summary>
		protected override void CreateCell()
		{
			for (var i = 0; i < MaxCellGroup; ++i)
			{
				var cellGroup = new List<DebugNoteDataCell>();

				var newCell = Instantiate(cellPrefab_) as DebugNoteDataCell;
				newCell.CachedTransform_.parent = cellParentpanel_.cachedTransform;
				newCell.CachedTransform_.localPosition = Vector3.zero;
				newCell.CachedTransform_.localScale = Vector3.one;
				newCell.CachedGameObject_.SetActive(false);

				cellGroup.Add(newCell);

				CellGroupList_.AddLast(cellGroup);
			}
		}

		protected override void OnAwake()
		{
			Deactivate();
		}

		public void UpdatePanel()
		{
			foreach (var tempGoupCellList in CellGroupList_)
			{
				foreach (var tempCell in tempGoupCellList)
				{
					// Hidden cells have no entry to show, so they are skipped.
					if (!tempCell.CachedGameObject_.activeSelf)
						continue;

					tempCell.PlayNoteData_ = DataList_[tempCell.Index_];
					SetCellContents(tempCell, tempCell.Index_);
				}
			}
		}

		public override void UpdateCellGroupList()
		{
			// With five or fewer entries, every entry already has its own cell, so nothing moves.
			if (dataList_.Count <= MaxCellGroup)
				return;
			
			// Scrolling left: if indices 3 to 7 are shown and index 3's group is visible, the
			// index 7 group becomes index 2 at x 900 less than index 3 and moves to the front.
			if (IsPartCellGroupInPanel(CellGroupList_.First.Value))
			{
				if (CellGroupList_.First.Value[0].Index_ - MaxCellMember >= 0)
				{
					var lastCellGroup = CellGroupList_.Last.Value;
					
					for (var i = 0;i < lastCellGroup.Count;i++)
					{
						var newIndex = CellGroupList_.First.Value[i].Index_ - MaxCellMember;
						SetCellContents(lastCellGroup[i], newIndex);
						
						var newPos = lastCellGroup[i].CachedTransform_.localPosition;
						var firstGroupPos = CellGroupList_.First.Value[i].CachedTransform_.localPosition;
						newPos.x = firstGroupPos.x - CellDistance;
						lastCellGroup[i].CachedTransform_.localPosition = newPos;
					}
					
					CellGroupList_.RemoveLast();
					CellGroupList_.AddFirst(lastCellGroup);
				}
			}
			else if (IsPartCellGroupInPanel(CellGroupList_.Last.Value))
			{
				// Scrolling right, the mirror case: the first group takes the last index plus one
				// and x plus 900, and moves to the back. The move stops at the final entry.
				if (CellGroupList_.Last.Value[0].Index_ + MaxCellMember < dataList_.Count)
				{
					var firstCellGroup = CellGroupList_.First.Value;
					
					for (var i = 0;i < firstCellGroup.Count;i++)
					{
						var newIndex = CellGroupList_.Last.Value[i].Index_ + MaxCellMember;
						if (newIndex >= dataList_.Count)
							continue;
						SetCellContents(firstCellGroup[i], newIndex);
						
						var newPos = firstCellGroup[i].CachedTransform_.localPosition;
						newPos.x = CellGroupList_.Last.Value[i].CachedTransform_.localPosition.x + CellDistance;
						firstCellGroup[i].CachedTransform_.localPosition = newPos;
					}
					
					CellGroupList_.RemoveFirst();
					CellGroupList_.AddLast(firstCellGroup);
				}
			}
		}

		public override void UpdateScrollBar()
		{
		}

		public void Activate(float basePosX, List<PlayNoteData> dataList, Action<DebugNoteDataCell> normalTapAction)
		{		
			basePosX_ = basePosX;
			dataList_ = dataList;	
			NormalTapAction_ = normalTapAction;
			InitPanel();

			// Right edge is the last cell's centre plus half a spacing. Example: base 500 and 10
			// entries gives 500 + 9000 - 450 = 9050.
			cellParentpanel_.rightAnchor.absolute = (int)(basePosX_ + dataList_.Count * CellDistance - CellDistance * 0.5f);
			cellParentpanel_.ResetAnchors();
			cellParentpanel_.UpdateAnchors ();

			var index = 0;
			
			foreach(var tempGroupCellList in CellGroupList_)
			{
				foreach(var tempCell in tempGroupCellList)
				{
					// When there are fewer entries than pooled cells, the remaining cells are left
					// untouched and the panel is shown early.
					if (index >= dataList_.Count)
					{
						CachedGameObject_.SetActive(true);
						return;
					}
					
					SetCellContents(tempCell, index);
					tempCell.CachedTransform_.localPosition = SetCellPostion(new Vector2(basePosX_, 0), index);
					
					++index;
				}
			}
			
			CachedGameObject_.SetActive(true);
		}

		public void Deactivate()
		{
			InitPanel();
			basePosX_ = 0;
			dataList_ = null;
			CachedGameObject_.SetActive(false);
		}

		/// <summary>
		/// Example: base 500 and index 2 give (2300, 400).
		/// </summary>
		private Vector2 SetCellPostion(Vector2 basePos, int index)
		{
			return new Vector2(basePos.x + CellDistance * index, YPos);
		}

		/// <summary>
		/// Also passes on the tap action and shows the cell, so a cell becomes visible as soon as
		/// it gets an index.
		/// </summary>
		private void SetCellContents(DebugNoteDataCell cell, int index)
		{
			cell.Index_ = index;
			cell.PlayNoteData_ = DataList_[index];	
			DebugNoteDataCellBuilder.SetInfo(cell);
			cell.NormalTapAction_ = NormalTapAction_;
			cell.CachedGameObject_.SetActive(true);
		}
	}
}
