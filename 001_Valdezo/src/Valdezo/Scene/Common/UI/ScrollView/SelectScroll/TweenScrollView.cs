using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Common.UI.ScrollView.SelectScroll
{
	/// <summary>
	/// スクロールビューのセルをTweenで出し入れするクラス
	/// Cells move in from above (and fade in) when they become active, and go back up (fading
	/// out) when they are deactivated; each cell moves its TweenParent_.
	/// </summary>
	public abstract class TweenScrollView<CellType, DataType> : ScrollViewWrapper<CellType, DataType> where CellType : ScrollTweenCellBase
	{
		/// <summary>
		/// How long one cell takes to move in or out.
		/// </summary>
		[SerializeField]
		protected float cellTweenTime_ = 0.2f;

		/// <summary>
		/// The delay from one cell to the next when they move in turn.
		/// </summary>
		[SerializeField]
		protected float cellTweenDelay_ = 0.05f;

		/// <summary>
		/// How far above its place a hidden cell waits.
		/// </summary>
		[SerializeField]
		protected float cellTweenOffset_ = 100f;

		/// <summary>
		/// Activates the panel with the data and runs onActivated once the cells are placed
		/// (on the next frame, when the start position is applied).
		/// </summary>
		public IEnumerator PanelActivate(List<DataType> dataList, Action onActivated)
		{
			PanelActivate(dataList);
			yield return null;
			if (onActivated != null)
			{
				onActivated();
			}
		}

		/// <summary>
		/// Moves every displayed cell in (CellState.Active) or out (CellState.Deactive).
		/// isResetStart first puts the cells at the start of the move. onCellEnd runs for each
		/// cell when it has moved, onComplete when all have.
		/// </summary>
		public IEnumerator AllCellAnimation(AllCellAnimationType type, CellState state, bool isResetStart = false, Action<CellType> onCellEnd = null, Action onComplete = null)
		{
			List<CellType> cells = GetAnimationCells();
			if (type == AllCellAnimationType.Below)
			{
				cells.Reverse();
			}

			bool isActive = state != CellState.Deactive;
			int running = 0;
			for (int i = 0; i < cells.Count; i++)
			{
				CellType cell = cells[i];
				if (cell.TweenParent_ == null)
				{
					continue;
				}
				if (isResetStart)
				{
					SetCellTween(cell.TweenParent_, isActive ? 0f : 1f);
				}
				float delay = type == AllCellAnimationType.SameTime ? 0f : cellTweenDelay_ * i;
				running++;
				StartCoroutine(CellTween(cell, isActive, delay, () =>
				{
					running--;
					if (onCellEnd != null)
					{
						onCellEnd(cell);
					}
				}));
			}

			while (running > 0)
			{
				yield return null;
			}
			if (onComplete != null)
			{
				onComplete();
			}
		}

		/// <summary>
		/// How many cells the view shows at once (maximumValue: counting a group cut at each end).
		/// </summary>
		protected virtual int GetMaxCellsNumInDisplay(bool maximumValue = false)
		{
			bool isHorizontal = scrollView_.movement == UIScrollView.Movement.Horizontal;
			float viewSize = isHorizontal ? ScrollViewPanel_.GetViewSize().x : ScrollViewPanel_.GetViewSize().y;
			float cellSize = Mathf.Abs(isHorizontal ? CellSizeContainPadding_.x : CellSizeContainPadding_.y);
			if (cellSize <= 0f)
			{
				return 0;
			}
			int groups = Mathf.CeilToInt(viewSize / cellSize);
			if (maximumValue)
			{
				groups++;
			}
			return groups * MaxCellMember;
		}

		private List<CellType> GetAnimationCells()
		{
			List<CellType> cells = new List<CellType>();
			int top = Mathf.Max(0, GetDisplayTopNoGroup() * MaxCellMember);
			int count = GetMaxCellsNumInDisplay();
			for (int i = 0; i < count; i++)
			{
				CellType cell = GetCellByIndex(top + i);
				if (cell != null)
				{
					cells.Add(cell);
				}
			}
			return cells;
		}

		private IEnumerator CellTween(CellType cell, bool isActive, float delay, Action onEnd)
		{
			if (delay > 0f)
			{
				yield return new WaitForSeconds(delay);
			}
			float time = 0f;
			while (time < cellTweenTime_)
			{
				float rate = time / cellTweenTime_;
				SetCellTween(cell.TweenParent_, isActive ? rate : 1f - rate);
				yield return null;
				time += Time.deltaTime;
			}
			SetCellTween(cell.TweenParent_, isActive ? 1f : 0f);
			onEnd();
		}

		// shown: 0 = above its place and transparent, 1 = in its place and opaque.
		private void SetCellTween(UIWidget widget, float shown)
		{
			widget.alpha = shown;
			widget.cachedTransform.localPosition = new Vector3(0f, cellTweenOffset_ * (1f - shown), 0f);
		}
	}
}
