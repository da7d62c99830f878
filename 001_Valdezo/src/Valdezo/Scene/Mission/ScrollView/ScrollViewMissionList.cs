/*
 * Runs the mission screen's variable-height scroll list of MissionListParts rows built from
 * PlayerMissionInfo data. PanelActivate saves the tab and a one-shot sort callback, then hands the
 * list to the base class; the SortData override orders the data for that tab and reports the
 * result once. Row heights come from each mission's cell size, SetTheContents fills a row through
 * SetUpData, and FindTouchedCell maps the live touch or mouse point to world space and tests it
 * against each row's RectWidget_.
 */
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Game;
using Valdezo.Common;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Debug;
using Valdezo.Utility;
using System;
using Valdezo.Scene.Mission.Top;

namespace Valdezo.Scene.Mission.ScrollView
{
	/// <summary>
	/// ミッション画面に置くスクロールビュー.
	/// </summary>
	public class ScrollViewMissionList : ScrollViewVariableSize<MissionListParts, PlayerMissionInfo>
	{
		//-------------------------------------------------------------------
		// Private 変数.

		//ソート完了のアクションを保持する.
		private System.Action<List<PlayerMissionInfo>> dataSortCompleteAction_;

		//初期設定で表示させるべきタブを保持しておく.
		private MissionTabMode currentMissionTab_;

		//-------------------------------------------------------------------.

		//-------------------------------------------------------------------
		// Public 関数.

		/// <summary>
		/// スクロールビューの初期化関数.
		/// </summary>
		/// <param name="itemTapCallBack"></param>
		/// <param name="displayInstance"></param>
		public void Initialize(System.Action<MissionListParts> itemTapCallBack, MissionTopDisplay displayInstance)
		{
			// Taps matched by FindTouchedCell reach this callback through the base class's
			// NormalTapAction_.
			NormalTapAction_ = itemTapCallBack;
		}

		/// <summary>
		/// ミッション画面のスクロールビューを表示させたい時に外部から呼ぶ関数.
		/// </summary>
		/// <param name="dataList"></param>
		/// <param name="tabMode"></param>
		/// <param name="dataSortCompleteAction"></param>
		public void PanelActivate(List<PlayerMissionInfo> dataList, MissionTabMode tabMode, System.Action<List<PlayerMissionInfo>> dataSortCompleteAction)
		{
			// Tab and callback are saved before base.PanelActivate so that SortData sees them when
			// the base class sorts.
			dataSortCompleteAction_ = dataSortCompleteAction;
			currentMissionTab_ = tabMode;
			base.PanelActivate(dataList, 0);
		}

		//-------------------------------------------------------------------.

		//-------------------------------------------------------------------
		// Override 関数.
		protected override float GetMinCellHeight()
		{
			return MissionUtility.CellSizeDefault.y;
		}

		protected override float GetOneCellHeight(MissionListParts cell, PlayerMissionInfo data)
		{
			// Each row's height is the y of its mission's cell size, while GetMinCellHeight gives
			// the default cell height.
			return data.GetCellSize().y;
		}

		protected override void SetTheContents(MissionListParts cell, int index, PlayerMissionInfo data)
		{
			// The row's stored touch position is reset before the new mission data is written into
			// it.
			cell.TouchPosOnCell_ = Vector3.zero;
			cell.SetUpData(data);
		}

		protected override MissionListParts FindTouchedCell(Vector3 touchPosOnDragPanel)
		{
			Vector3 touchPos = GetWorldPosition(GetTouchScreenPosition());

			// Rows are scanned group by group and the first part whose widget contains the point
			// is returned; null when nothing is hit.
			foreach (List<MissionListParts> rowGroup in CellGroupList_)
			{
				foreach (MissionListParts parts in rowGroup)
				{
					if (IsHitRectWidget(touchPos, parts.RectWidget_))
					{
						return parts;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 表示させるタブによって表示する内容を変える用のオーバーライド関数.
		/// </summary>
		/// <param name="dataOriginalCopyList"></param>
		/// <returns></returns>
		protected override List<PlayerMissionInfo> SortData(List<PlayerMissionInfo> dataOriginalCopyList)
		{
			List<PlayerMissionInfo> sortedDataList = dataOriginalCopyList.GetSortMissionList(currentMissionTab_);
			// The callback is cleared after one call, so only the first sort after PanelActivate
			// reports the sorted list.
			dataSortCompleteAction_.ExecuteAction(sortedDataList);
			dataSortCompleteAction_ = null;
			return sortedDataList;
		}

		/// <summary>
		/// スクロールビューのタッチ位置を取得する.
		/// </summary>
		/// <returns></returns>
		private Vector3 GetTouchScreenPosition()
		{
			if (Input.touchSupported && Input.touchCount > 0)
			{
				// Reads the first touch when one is active; otherwise the mouse position is used.
				Vector2 touchPosition = Input.GetTouch(0).position;
				// The touch point gets z 0, the same as the mouse position used otherwise.
				return new Vector3(touchPosition.x, touchPosition.y);
			}
			return Input.mousePosition;
		}

		/// <summary>
		/// スクロールビューのタッチ位置を基に、画面上のタッチ位置ワールド座標を返す.
		/// </summary>
		/// <param name="screenPos"></param>
		/// <returns></returns>
		private Vector3 GetWorldPosition(Vector3 screenPos)
		{
			return CachedCamera_.ScreenToWorldPoint(screenPos);
		}

		/// <summary>
		/// スクロールビュー内の個別の項目にウィジェットを持っていてそのウィジェットに対してタッチで当たり判定を行う処理.
		/// </summary>
		/// <param name="worldPos"></param>
		/// <param name="widget"></param>
		/// <returns></returns>
		private bool IsHitRectWidget(Vector3 worldPos, UIWidget widget)
		{
			if (widget == null)
			{
				Log.Error("[IsHitRectWidget] Widget is null.");
				return false;
			}

			// NGUI worldCorners run bottom-left, top-left, top-right, bottom-right, so [0] and [2]
			// bound the rectangle; edges count as hits, e.g. corners (0,0) and (2,1) include the
			// point (2,0.5).
			Vector3[] corners = widget.worldCorners;
			if (corners[0].x <= worldPos.x && corners[2].x >= worldPos.x
				&& corners[0].y <= worldPos.y && corners[2].y >= worldPos.y)
			{
				return true;
			}
			return false;
		}

		//-------------------------------------------------------------------.
	}
}
