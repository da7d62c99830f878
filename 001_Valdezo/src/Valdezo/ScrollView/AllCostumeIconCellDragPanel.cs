/*
 * Shows a horizontally scrolling grid of costume icons in two rows, using a fixed pool of 14
 * columns of 2 cells that is recycled as the user scrolls. PanelActivate stores the input list and
 * callbacks, marks new items, and sets up IconSorter. ResetPanel then sorts into
 * costumeSortedList_, sizes the content anchor, lays out the tail cells and caches the content's
 * right edge for the scrollbar. UpdateCells refills the pool from index 0, and UpdateCellGroupList
 * moves one column between the ends of the linked list while scrolling. Sort changes re-run
 * ResetPanel, UpdateCells and UpdateReflectionAnim inside a modal-layer action.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Dialog.Sort;
using Valdezo.Utility;

namespace Valdezo.ScrollView
{
	public class AllCostumeIconCellDragPanel : AbstractValdezoDragPanel<AllCostumeIconCell>
	{
		/// <summary>
		/// Initialized in PanelActivate with SortDecideAction as its callback, so picking a sort in
		/// its panel re-sorts this grid.
		/// </summary>
		[SerializeField] private IconSorter iconSorter_;
		[SerializeField] private AllCostumeIconCell cellPrefab_;
		[SerializeField] private UISlider scrollBar_;

		/// <summary>
		/// Added to every cell's X and to the content anchor width; PanelDeactivate resets it to 0.
		/// </summary>
		private float basePosX_;
		private SortDisplay sortDisplay_;
		private AllCostumeIconCell.IconMode iconMode_;
		/// <summary>
		/// The scrollbar is shown only when the sorted count is at least this value.
		/// </summary>
		private int ScrollbarShowItemMin_;
		/// <summary>
		/// Unsorted input. PanelDeactivate sets it to null, so ResetPanel and GetCostumeCellIndex
		/// need a prior PanelActivate.
		/// </summary>
		private List<PlayerCostumeInfo> costumeOriginalList_ = new List<PlayerCostumeInfo>();
		/// <summary>
		/// Every cell's Index_ refers to this list. Each ResetPanel replaces the list.
		/// </summary>
		private List<PlayerCostumeInfo> costumeSortedList_ = new List<PlayerCostumeInfo>();
		/// <summary>
		/// Right edge of the full content, measured after the tail is laid out; -1 makes
		/// UpdateHorizontalScrollbar use the live bounds instead.
		/// </summary>
		private float scrollViewBoundsMaxX_ = -1f;

		/// <summary>
		/// The pool holds MaxCellGroup * MaxCellMember = 28 cells, so lists of 28 or fewer never
		/// need recycling.
		/// </summary>
		public  static readonly int MaxCellGroup =  14;
		public  static readonly int MaxCellMember =  2;
		public  static readonly int MaxPage =  5 ;
		public  static readonly float PagePosY = -60;
		public  static readonly float PageDistance = 75;

		/// <summary>
		/// Called with each cell right after SetCellContents fills it; cleared by PanelDeactivate.
		/// </summary>
		public Action<AllCostumeIconCell> ActionCellUpdated_ { get; set; }
		/// <summary>
		/// Called by ResetPanel once the content anchor has been resized.
		/// </summary>
		public Action ActionPanelUpdated_ { get; set; }

		public List<PlayerCostumeInfo> CostumeSortedList_
		{
			// Returns the live list object, which is replaced on each re-sort, so callers should
			// not hold it across sorts.
			get { return costumeSortedList_; }
		}

		/// <summary>
		/// Builds the whole pool once, parented under cellParentpanel_ at the origin and inactive
		/// until SetCellContents fills it.
		/// </summary>
		protected override void CreateCell()
		{
			for (int groupIndex = 0; groupIndex < MaxCellGroup; groupIndex++)
			{
				List<AllCostumeIconCell> group = new List<AllCostumeIconCell>();
				for (int memberIndex = 0; memberIndex < MaxCellMember; memberIndex++)
				{
					AllCostumeIconCell cell = Instantiate(cellPrefab_);
					cell.CachedTransform_.parent = cellParentpanel_.cachedTransform;
					cell.CachedTransform_.localPosition = Vector3.zero;
					cell.CachedTransform_.localScale = Vector3.one;
					cell.CachedGameObject_.SetActive(false);
					group.Add(cell);
				}
				// Columns are appended left to right, which matches the index order UpdateCells
				// assigns.
				CellGroupList_.AddLast(group);
			}
		}

		protected override void OnAwake()
		{
		}

		protected override void OnStart()
		{
			// The panel stays hidden until PanelActivate is called.
			PanelDeactivate();
		}

		public void PanelActivate(float basePosX, List<PlayerCostumeInfo> costumeList, Action<AllCostumeIconCell> normalTapAction, Action<AllCostumeIconCell> longTapAction, SortDisplay display, bool acitivePowerUpExclusiveUse, Vector4 clipRegion, int scrollbarShowItemMin, AllCostumeIconCell.IconMode iconMode = AllCostumeIconCell.IconMode.Normal)
		{
			ScrollbarShowItemMin_ = scrollbarShowItemMin;
			basePosX_ = basePosX;
			scrollView_.panel.baseClipRegion = clipRegion;
			costumeOriginalList_ = costumeList;
			NormalTapAction_ = normalTapAction;
			LongTapAction_ = longTapAction;
			sortDisplay_ = display;
			iconMode_ = iconMode;

			// Runs before sorting, so IsNew reflects what was unseen when the panel opened, even
			// though those ids are recorded as seen right away.
			SetReadStatus(costumeOriginalList_);

			SortParameter param = SortUtility.GetSortParameter(sortDisplay_);
			List<SortCondition> conditions = new List<SortCondition>
			{
				SortCondition.BeGoodAtPink,
				SortCondition.BeGoodAtOrange,
				SortCondition.BeGoodAtYellow,
				SortCondition.BeGoodAtGreen,
				SortCondition.BeGoodAtBlue,
				SortCondition.Performance,
				SortCondition.Rarity,
				SortCondition.Level,
				SortCondition.HitPoint,
				SortCondition.Appeal,
				SortCondition.FashionableRevolution,
				SortCondition.Unit,
				SortCondition.Obtain,
			};
			// When the flag is set, the power-up condition is appended after all the fixed
			// conditions.
			if (acitivePowerUpExclusiveUse)
			{
				conditions.Add(SortCondition.PowerUpExclusiveUse);
			}

			// The starting condition and order come from the SortParameter saved for sortDisplay_.
			iconSorter_.Initialize(IconSorter.Mode.Normal, conditions, param.Condition, param.SortOrder, SortDecideAction);
			ResetPanel(param.AttributeList, param.Condition, param.SortOrder);
			iconSorter_.ActivateConditionObject();
			CachedGameObject_.SetActive(true);

			// The tail is laid out first so the bounds cover the whole content width; UpdateCells
			// then refills from index 0 so the view shows the start.
			UpdateLastCells();
			scrollView_.InvalidateBounds();
			scrollViewBoundsMaxX_ = scrollView_.bounds.max.x;
			UpdateCells();
			scrollView_.UpdateScrollbars();
			UpdateReflectionAnim();
		}

		/// <summary>
		/// Falls back to GetComponent when the panel property is null; the clip region is centred
		/// at the origin.
		/// </summary>
		public void UpdateClipRegion(Vector2 size)
		{
			UIPanel panel = scrollView_.panel;
			if (panel == null)
			{
				panel = scrollView_.GetComponent<UIPanel>();
			}
			panel.baseClipRegion = new Vector4(0f, 0f, size.x, size.y);
		}

		public void UpdateOffset(Vector2 offset)
		{
			UIPanel panel = scrollView_.panel;
			if (panel == null)
			{
				panel = scrollView_.GetComponent<UIPanel>();
			}
			panel.clipOffset = offset;
		}

		public void UpdatePosition()
		{
			scrollView_.UpdatePosition();
		}

		/// <summary>
		/// After this call, the input list and both callbacks are null, the cells are hidden, and
		/// their card textures are removed.
		/// </summary>
		public void PanelDeactivate()
		{
			InitPanel();
			HideIconCell();
			basePosX_ = 0f;
			costumeOriginalList_ = null;
			ActionCellUpdated_ = null;
			ActionPanelUpdated_ = null;
			iconSorter_.DeactivateConditionObject();
			CachedGameObject_.SetActive(false);
		}

		/// <summary>
		/// Sets IsNew on every item from the browse history, then records all new ids in one
		/// AddHistory call, and skips that call when none are new.
		/// </summary>
		private void SetReadStatus(List<PlayerCostumeInfo> costumeList)
		{
			List<int> newIds = new List<int>();
			foreach (PlayerCostumeInfo costume in costumeList)
			{
				bool isNew = BrowseUtility.IsNew(costume.CostumeInfo.CostumeId, Browse.Costume);
				costume.IsNew = isNew;
				if (isNew)
				{
					newIds.Add(costume.CostumeInfo.CostumeId);
				}
			}
			if (newIds.Count > 0)
			{
				BrowseUtility.AddHistory(newIds, Browse.Costume);
			}
		}

		/// <summary>
		/// Re-sorts with the saved parameters and refills from the start; unlike the sort buttons,
		/// it does not restart the reflection animation.
		/// </summary>
		public void UpdatePanel()
		{
			SortParameter param = SortUtility.GetSortParameter(sortDisplay_);
			ResetPanel(param.AttributeList, param.Condition, param.SortOrder);
			UpdateCells();
		}

		/// <summary>
		/// Walks the pool in list order and gives each cell the next index from 0. For example,
		/// with 5 costumes cells 0 to 4 are filled and the other 23 are hidden. Positions come from
		/// the index alone, so any earlier recycling is undone.
		/// </summary>
		public void UpdateCells()
		{
			List<int> newIds = new List<int>();
			int index = 0;
			foreach (List<AllCostumeIconCell> group in CellGroupList_)
			{
				foreach (AllCostumeIconCell cell in group)
				{
					cell.StopShortageMoneyAnimation();
					if (index >= costumeSortedList_.Count)
					{
						cell.CachedGameObject_.SetActive(false);
						continue;
					}
					SetCellContents(cell, index);
					int costumeId = cell.PlayerCostumeInfo_.CostumeInfo.CostumeId;
					if (BrowseUtility.IsNew(costumeId, Browse.Costume))
					{
						newIds.Add(costumeId);
					}
					cell.CachedTransform_.localPosition = SetCellPostion(new Vector3(basePosX_, 0f, 0f), index);
					index++;
				}
			}
			if (newIds.Count > 0)
			{
				BrowseUtility.AddHistory(newIds, Browse.Costume);
			}
		}

		/// <summary>
		/// Lays out the last CellGroupList_.Count * MaxCellMember entries, clamped to 0 when the list is shorter,
		/// so the scroll view bounds span the whole content.
		/// </summary>
		public void UpdateLastCells()
		{
			// This subtracts the pool's cell count from the item count, e.g. 40 costumes and 14
			// columns of 2 start at index 12.
			int index = costumeSortedList_.Count - CellGroupList_.Count * MaxCellMember;
			// With 20 costumes the start would be 20 - 28 = -8, clamped to 0, so all items are
			// laid out from the beginning.
			if (index < 0)
			{
				index = 0;
			}
			foreach (List<AllCostumeIconCell> group in CellGroupList_)
			{
				foreach (AllCostumeIconCell cell in group)
				{
					cell.StopShortageMoneyAnimation();
					if (index >= costumeSortedList_.Count)
					{
						cell.CachedGameObject_.SetActive(false);
						continue;
					}
					if (index >= costumeSortedList_.Count)
					{
						continue;
					}
					SetCellContents(cell, index);
					cell.CachedTransform_.localPosition = SetCellPostion(new Vector3(basePosX_, 0f, 0f), index);
					index++;
				}
			}
		}

		public void SetActions(Action<AllCostumeIconCell> actionCellUpdated, Action actionPanelUpdated)
		{
			ActionCellUpdated_ = actionCellUpdated;
			ActionPanelUpdated_ = actionPanelUpdated;
		}

		/// <summary>
		/// Sorts the original list with the given filter, condition and order, then rebuilds
		/// layout, scrollbar visibility and cached bounds for the new count.
		/// </summary>
		protected void ResetPanel(List<ValdezoAttribute> attributes, SortCondition condition, SortOrder order)
		{
			costumeSortedList_ = SortUtility.GetSortCostume(sortDisplay_, costumeOriginalList_, attributes, condition, order, CostumePosition.ALL, false);

			SpringPanel springPanel = scrollView_.GetComponent<SpringPanel>();
			if (springPanel != null)
			{
				// Redirecting any running spring to zero keeps it from pulling the view toward an
				// offset left over from the old content.
				springPanel.target = Vector3.zero;
			}

			InitPanel();
			// Width grows with Count / MaxCellMember columns of DistanceX past basePosX_, e.g. 30
			// costumes give 15 × DistanceX.
			cellParentpanel_.rightAnchor.absolute = (int)(basePosX_ + costumeSortedList_.Count / (float)MaxCellMember * AllCostumeIconCell.DistanceX);
			cellParentpanel_.ResetAnchors();
			cellParentpanel_.UpdateAnchors();

			if (ActionPanelUpdated_ != null)
			{
				ActionPanelUpdated_();
			}

			if (scrollBar_ != null)
			{
				// For example, a minimum of 10 with 8 sorted costumes hides the bar.
				scrollBar_.gameObject.SetActive(costumeSortedList_.Count >= ScrollbarShowItemMin_);
			}

			UpdateLastCells();
			scrollView_.InvalidateBounds();
			scrollViewBoundsMaxX_ = scrollView_.bounds.max.x;
		}

		/// <summary>
		/// Restarts the reflection on every active cell and stops it on hidden ones, so only
		/// visible icons animate.
		/// </summary>
		private void UpdateReflectionAnim()
		{
			foreach (List<AllCostumeIconCell> group in CellGroupList_)
			{
				foreach (AllCostumeIconCell cell in group)
				{
					if (cell.gameObject.activeSelf)
					{
						cell.ReflectionAnim_.Restart();
					}
					else
					{
						cell.ReflectionAnim_.Stop();
					}
				}
			}
		}

		/// <summary>
		/// Looks up the saved sort condition on every call and passes it to the builder, which
		/// fills the cell's visuals from it.
		/// </summary>
		private void SetCellContents(AllCostumeIconCell cell, int index)
		{
			cell.Index_ = index;
			cell.PlayerCostumeInfo_ = costumeSortedList_[index];
			AllCostumeIconCellBuilder.SetInfo(cell, iconMode_, SortUtility.GetSortParameter(sortDisplay_).Condition);
			cell.SetDepth(DepthConst.Icon.Costume.BaseDepth);
			cell.NormalTapAction_ = NormalTapAction_;
			cell.LongTapAction_ = LongTapAction_;
			cell.TouchPosOnCell_ = Vector3.zero;
			cell.CachedGameObject_.SetActive(true);
			if (ActionCellUpdated_ != null)
			{
				ActionCellUpdated_(cell);
			}
		}

		/// <summary>
		/// The column is index / 2 and the row is index % 2. For example, index 7 goes to column 3
		/// in the lower row at basePos.x + 3 * DistanceX.
		/// </summary>
		private Vector3 SetCellPostion(Vector3 basePos, int index)
		{
			float posX = 0f;
			float posY = 0f;
			switch (index % MaxCellMember)
			{
				case 0:
					posX = basePos.x + AllCostumeIconCell.DistanceX * (index / MaxCellMember);
					posY = AllCostumeIconCell.UpperIconPosY;
					break;
				case 1:
					posX = basePos.x + AllCostumeIconCell.DistanceX * (index / MaxCellMember);
					posY = AllCostumeIconCell.LowerIconPosY;
					break;
			}
			return new Vector3(posX, posY, 0f);
		}

		public override void UpdateScrollBar()
		{
			if (scrollBar_ == null)
			{
				return;
			}
			UpdateHorizontalScrollbar(scrollView_, scrollBar_, scrollViewBoundsMaxX_);
		}

		/// <summary>
		/// Horizontal version of NGUI's scrollbar update; a non-negative cached max X replaces the
		/// live bounds so the bar keeps the full-content extent measured on the last reset.
		/// </summary>
		protected void UpdateHorizontalScrollbar(UIScrollView scrollView, UISlider scrollBar, float scrollViewBoundsMaxX)
		{
			Bounds bounds = scrollView.bounds;
			Vector2 boundsMin = bounds.min;
			Vector2 boundsMax = bounds.max;
			if (scrollViewBoundsMaxX >= 0f)
			{
				boundsMax = new Vector2(scrollViewBoundsMaxX, boundsMax.y);
			}

			if (scrollBar == null || boundsMax.x <= boundsMin.x)
			{
				return;
			}

			Vector4 clip = scrollView.panel.finalClipRegion;
			int intViewSize = Mathf.RoundToInt(clip.z);
			if ((intViewSize & 1) != 0)
			{
				intViewSize--;
			}
			float halfViewSize = Mathf.Round(intViewSize * 0.5f);
			if (scrollView.panel.clipping == UIDrawCall.Clipping.SoftClip)
			{
				halfViewSize -= scrollView.panel.clipSoftness.x;
			}

			float contentSize = boundsMax.x - boundsMin.x;
			float viewSize = halfViewSize * 2f;
			float contentMin = (clip.x - halfViewSize) - boundsMin.x;
			float contentMax = boundsMax.x - (clip.x + halfViewSize);

			UpdateScrollbars(scrollBar, contentMin, contentMax, contentSize, viewSize, false);
		}

		/// <summary>
		/// Divides the hidden amounts on each side by the content size, with the signs flipped when
		/// the view is wider than the content. With 100 and 1100 the value is 100 / 1200 ≈ 0.083;
		/// when the padding is at most 0.001 it becomes 1, or 0 when inverted.
		/// </summary>
		protected void UpdateScrollbars(UISlider slider, float contentMin, float contentMax, float contentSize, float viewSize, bool inverted)
		{
			if (slider == null)
			{
				return;
			}

			if (viewSize < contentSize)
			{
				contentMin = Mathf.Clamp01(contentMin / contentSize);
				contentMax = Mathf.Clamp01(contentMax / contentSize);
			}
			else
			{
				contentMin = Mathf.Clamp01(-contentMin / contentSize);
				contentMax = Mathf.Clamp01(-contentMax / contentSize);
			}

			float contentPadding = contentMin + contentMax;
			if (inverted)
			{
				slider.value = (contentPadding > 0.001f) ? 1f - contentMin / contentPadding : 0f;
			}
			else
			{
				slider.value = (contentPadding > 0.001f) ? contentMin / contentPadding : 1f;
			}
		}

		/// <summary>
		/// Moves at most one column per call. When the first column is in view and an earlier
		/// column exists, the last column takes indices 2 lower, one column-width to the left;
		/// otherwise, when the last column is in view and more items follow, the first column takes
		/// indices 2 higher, one column-width to the right.
		/// </summary>
		public override void UpdateCellGroupList()
		{
			if (costumeSortedList_.Count <= MaxCellGroup * MaxCellMember)
			{
				return;
			}

			List<int> newIds = new List<int>();

			if (IsPartCellGroupInPanel(CellGroupList_.First.Value))
			{
				if (CellGroupList_.First.Value[0].Index_ - MaxCellMember >= 0)
				{
					List<AllCostumeIconCell> lastGroup = CellGroupList_.Last.Value;
					for (int i = 0; i < lastGroup.Count; i++)
					{
						// Each row keeps its row, so the upper and lower cells stay even and odd
						// respectively.
						int index = CellGroupList_.First.Value[i].Index_ - MaxCellMember;
						SetCellContents(lastGroup[i], index);
						int costumeId = lastGroup[i].PlayerCostumeInfo_.CostumeInfo.CostumeId;
						if (BrowseUtility.IsNew(costumeId, Browse.Costume))
						{
							newIds.Add(costumeId);
						}
						Vector3 pos = lastGroup[i].CachedTransform_.localPosition;
						pos.x = CellGroupList_.First.Value[i].CachedTransform_.localPosition.x - AllCostumeIconCell.DistanceX;
						lastGroup[i].CachedTransform_.localPosition = pos;
					}
					CellGroupList_.RemoveLast();
					CellGroupList_.AddFirst(lastGroup);
				}
			}
			else if (IsPartCellGroupInPanel(CellGroupList_.Last.Value) && CellGroupList_.Last.Value[0].Index_ + MaxCellMember < costumeSortedList_.Count)
			{
				List<AllCostumeIconCell> firstGroup = CellGroupList_.First.Value;
				for (int i = 0; i < firstGroup.Count; i++)
				{
					int index = CellGroupList_.Last.Value[i].Index_ + MaxCellMember;
					// With an odd count, the final column has no lower item, so that cell is not
					// refilled.
					if (index >= costumeSortedList_.Count)
					{
						continue;
					}
					SetCellContents(firstGroup[i], index);
					int costumeId = firstGroup[i].PlayerCostumeInfo_.CostumeInfo.CostumeId;
					if (BrowseUtility.IsNew(costumeId, Browse.Costume))
					{
						newIds.Add(costumeId);
					}
					Vector3 pos = firstGroup[i].CachedTransform_.localPosition;
					pos.x = CellGroupList_.Last.Value[i].CachedTransform_.localPosition.x + AllCostumeIconCell.DistanceX;
					firstGroup[i].CachedTransform_.localPosition = pos;
				}
				CellGroupList_.RemoveFirst();
				CellGroupList_.AddLast(firstGroup);
			}

			if (newIds.Count > 0)
			{
				BrowseUtility.AddHistory(newIds, Browse.Costume);
			}
		}

		/// <summary>
		/// Besides hiding each cell, it clears the selection sprite, stops the shortage animation
		/// and removes the card texture.
		/// </summary>
		private void HideIconCell()
		{
			foreach (List<AllCostumeIconCell> group in CellGroupList_)
			{
				foreach (AllCostumeIconCell cell in group)
				{
					cell.StopShortageMoneyAnimation();
					cell.SetSelectSpriteActive(false);
					cell.CachedGameObject_.SetActive(false);
					cell.RemoveCardTexture();
				}
			}
		}

		private void SortDecideAction(IconSorter.SortData data)
		{
			// Takes the filter and condition from the sorter's data but the order from the saved
			// parameter.
			Valdezo.Scene.ScreenManager.Instance_.ExecActionInModalLayer(() =>
			{
				SortParameter param = SortUtility.GetSortParameter(sortDisplay_);
				ResetPanel(new List<ValdezoAttribute>(data.attributeHash_), data.condition_, param.SortOrder);
				UpdateCells();
				UpdateReflectionAnim();
			});
		}

		/// <summary>
		/// Opens the sorter with the saved filter and condition; the choice comes back through
		/// SortDecideAction.
		/// </summary>
		public void OnSortConditionBtn()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen, null);
			SortParameter param = SortUtility.GetSortParameter(sortDisplay_);
			iconSorter_.ActivateSorterPanel(new HashSet<ValdezoAttribute>(param.AttributeList), param.Condition);
		}

		public void OnSortOrderBtn()
		{
			Valdezo.Scene.ScreenManager.Instance_.ExecActionInModalLayer(() =>
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
				SortParameter param = SortUtility.GetSortParameter(sortDisplay_);
				// The order passed to ResetPanel is the value SetOrder returns for the saved
				// order.
				ResetPanel(param.AttributeList, param.Condition, iconSorter_.SetOrder(param.SortOrder));
				UpdateCells();
				UpdateReflectionAnim();
			});
		}

		/// <summary>
		/// Matches on PlayerCostumeId in the unsorted list and returns 0 when no item matches,
		/// which is the same result as a match on the first item.
		/// </summary>
		public int GetCostumeCellIndex(PlayerCostumeInfo costume)
		{
			string playerCostumeId = costume.CostumeInfo.PlayerCostumeId;
			for (int i = 0; i < costumeOriginalList_.Count; i++)
			{
				if (costumeOriginalList_[i].CostumeInfo.PlayerCostumeId == playerCostumeId)
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Searches the sorted list and returns null when no id matches.
		/// </summary>
		public PlayerCostumeInfo GetCostumeInfoFromCostumeId(string id)
		{
			for (int i = 0; i < costumeSortedList_.Count; i++)
			{
				if (costumeSortedList_[i].CostumeInfo.PlayerCostumeId == id)
				{
					return costumeSortedList_[i];
				}
			}
			return null;
		}
	}
}
