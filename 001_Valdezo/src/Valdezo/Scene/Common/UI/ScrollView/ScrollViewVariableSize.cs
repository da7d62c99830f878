/*
 * Extends ScrollViewWrapper so each cell along the scroll direction can have its own extent.
 * Per-cell extents are kept in cellPositionYList_. Positions, the current item, fit targets and
 * the content end are all found by summing its leading entries rather than multiplying a fixed
 * size. Subclasses give the smallest cell height, which sizes the cell pool, and a per-cell
 * height. In FluctuationData mode the cached extents are cleared on every activate, update and
 * deactivate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Valdezo.Scene.Common.UI.ScrollView
{
	/// <summary>
	/// 取り扱うデータによって可変サイズのセルを表現したいスクロールビューのラッパー
	/// </summary>
	public abstract partial class ScrollViewVariableSize<CellType, DataType> : ScrollViewWrapper<CellType, DataType>
		where CellType : Valdezo.Scene.Common.UI.ScrollView.ScrollRowBase
	{
		#region public プロパティ

		/// <summary>
		/// 可変スクロールビューで取り扱うデータの種類を設定する
		/// </summary>
		[Header("可変スクロールビューで取り扱うデータの種類")]
		[SerializeField]
		private ScrollViewVariableSizeMode variableSizeDataMode_;

		#endregion



		#region 抽象メソッドリスト

		/// <summary>最小のセルの高さを返す関数</summary>
		protected abstract float GetMinCellHeight();

		/// <summary>セル1つ分の高さを返す関数</summary>
		protected abstract float GetOneCellHeight(CellType cell, DataType data);

		#endregion



		#region 内部プロパティ

		/// <summary>各セルのY座標を格納するリスト</summary>
		private List<float> cellPositionYList_ = new List<float>();

		/// <summary>位置計算を行うときに参照するセル</summary>
		private CellType heightGetCell_;

		#endregion



		#region 继承接口实现

		protected override void OnAwake()
		{
			// Cleared before the base awake, so that work starts from an empty list.
			cellPositionYList_.Clear();

			base.OnAwake();
		}



		public override void PanelActivate(List<DataType> dataList, int currentNoGroup = 0, bool isEndFit = false)
		{
			// 可変スクロールビューで取り扱うデータが変動するものの場合はセルのY座標を格納するリストを初期化する
			if (variableSizeDataMode_ == ScrollViewVariableSizeMode.FluctuationData) ResetCellPositionList();

			base.PanelActivate(dataList, currentNoGroup, isEndFit);
		}



		public override void PanelUpdate(int targetNoGroup = -1, bool isEndFit = false)
		{
			// 可変スクロールビューで取り扱うデータが変動するものの場合はセルのY座標を格納するリストを初期化する
			if (variableSizeDataMode_ == ScrollViewVariableSizeMode.FluctuationData) ResetCellPositionList();

			base.PanelUpdate(targetNoGroup, isEndFit);
		}



		public override void PanelDeactivate()
		{
			// 可変スクロールビューで取り扱うデータが変動するものの場合はセルのY座標を格納するリストを初期化する
			if (variableSizeDataMode_ == ScrollViewVariableSizeMode.FluctuationData) ResetCellPositionList();

			base.PanelDeactivate();
		}



		/// <summary>
		/// セルのY座標をリセットする
		/// </summary>
		public void ResetCellPositionList()
		{
			if (cellPositionYList_.Count > 0) cellPositionYList_.Clear();
		}



		/// <summary>
		/// セルの生成数を計算
		/// </summary>
		protected override void CalcMaxCellGroup()
		{
			// Throws when the scroll view has no UIPanel.
			UIPanel panel = scrollView_.GetComponent<UIPanel>();

			if (panel == null)
			{
				throw new UnityException("panel is null.");
			}

			//パネルの見えている領域を取得
			float limitSize = 0;

			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				Vector4 region = panel.baseClipRegion;
				limitSize = region.z;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				limitSize = panel.baseClipRegion.w;
			}

			// Visible length over the smallest cell height, rounded up, plus 5 spare groups. A
			// 600-wide clip with a minimum of 100 gives 6 + 5 = 11.
			MaxCellGroup = Mathf.CeilToInt(limitSize / GetMinCellHeight()) + 5;//5はバッファ
		}



		protected override void updateCurrentNoGroup()
		{
			int currentNo = 0;
			float defaultSize = 0;

			//横
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				defaultSize = cellSizeContainPadding.x;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical) //縦
			{
				defaultSize = cellSizeContainPadding.y;
			}

			float cellStandardPositionCurrentTime = CalcCurrentReferencePoint(defaultSize);

			// 現在のアンカースナップ参照位置を元に現在何番目の協調オブジェクトがセンターに位置するか計算する。
			int index = 0;
			// Subtracts extents one by one and stops at the first cell that reaches the distance.
			// With extents 100, 150, 80 and reference -200, the remainder goes 100 then -50 at
			// index 1, so currentNo is 1. A distance past the total leaves index at the list
			// count.
			float tempStanderdPosition = Mathf.Abs(cellStandardPositionCurrentTime);
			for (index = 0; index < cellPositionYList_.Count; index++)
			{
				tempStanderdPosition -= cellPositionYList_[index];
				if (tempStanderdPosition <= 0)
				{
					break;
				}
			}

			// A positive reference, scrolled before the start, yields zero or a negative number.
			currentNo = cellStandardPositionCurrentTime < 0 ? index : -index;

			//現在のグループが更新されたら
			if (currentNoGroup != currentNo)
			{
				OnChangeCurrentNo(currentNo);
			}

			currentNoGroup = currentNo;
		}



		protected override void AnchorUpdate()
		{
			UpdateCellPosition();

			// The anchor goes to the unshifted position one past the last item, which is the end
			// of the content. The anchors are then re-applied so the panel follows.
			if (scrollView_.movement == UIScrollView.Movement.Horizontal) //横
			{
				//最大値を計算する
				cellParentpanel_.rightAnchor.absolute = (int)GetCellPosition(dataSortList.Count, false).x;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical) //縦
			{
				//最大値を計算する
				cellParentpanel_.bottomAnchor.absolute = (int)GetCellPosition(dataSortList.Count, false).y;
			}

			cellParentpanel_.ResetAnchors();
			cellParentpanel_.UpdateAnchors();
		}



		protected override void ReloadCell()
		{
			UpdateCellPosition();

			updateCurrentNoGroup();

			int base_no = currentNoGroup;

			//中央から始まるように
			if (groupReferencePoint == GroupReferencePoint.CENTER)
			{
				// MaxCellGroup / 2 is integer division, so with 11 groups the start moves back 5.
				base_no = base_no - Mathf.CeilToInt(MaxCellGroup / 2);
			}

			// The ceiling keeps a partial last group: 10 items with 3 per group gives maxNo 3.
			int maxNo = Mathf.CeilToInt(((float)dataSortList.Count / MaxCellMember)) - 1;

			if (base_no < 0 || maxNo < 0)
			{
				base_no = 0;
			}
			else if (maxNo < base_no)
			{
				base_no = maxNo;
			}

			int groupNo = Mathf.FloorToInt(base_no / MaxCellMember);

			int countCacheCellGroup = groupNo + MaxCellGroup - 1;
			// If the pool would reach past the last group, the start is pulled back by the excess,
			// but not below 0.
			if (countCacheCellGroup > maxNo)
			{
				base_no = base_no - (countCacheCellGroup - maxNo);
				if (base_no < 0)
				{
					base_no = 0;
				}
			}

			//リセット
			ResetCell();

			//現在のセル群が表示可能領域内に収まってるかどうか判断し、ドラッグスクロールを制御を取るかを切り替える
			if (disableScrollWhenElementIsLess)
			{
				// Drag is disabled when all content fits, as judged by IsAllCellInDisplayRange.
				isDisableDrag = IsAllCellInDisplayRange();
			}

			//グループ化したセルの描画を行う
			int index = base_no;

			//グループ毎のセルを更新する
			foreach (List<CellType> m in CellGroupList_)
			{
				foreach (CellType n in m)
				{
					if (index >= dataSortList.Count)
					{
						CachedGameObject_.SetActive(true);
						return;
					}

					SetCellContents(n, index);

					// Each filled cell is placed at its summed-extent position.
					n.CachedTransform_.localPosition = GetCellPosition(index);

					index++;
				}
			}
		}



		/// <summary>
		/// 各セルのY座標を格納するリストからサイズを返す
		/// </summary>
		/// <returns>各セルのY座標を格納するリスト内の合計サイズ</returns>
		private float GetCellsHeight(int index)
		{
			// Sum of the first index extents: with 100, 150, 80 and index 2, the result is 250.
			// Index 0 or less gives 0, and an index past the cached count logs an error and
			// returns 0.
			if (index <= 0)
			{
				return 0;
			}

			float height = 0;

			int count = cellPositionYList_.Count;
			if (count < index)
			{
				Valdezo.Debug.Log.Error("ScrollViewMessageLog GetCellsHeight index error");
				return 0f;
			}

			for (int i = 0; i < index; i++)
			{
				height += cellPositionYList_[i];
			}

			return height;
		}



		protected override Vector3 GetCellPosition(int index, bool isAnchorPositionCenter = true)
		{
			Vector3 position = Vector3.zero;
			// Horizontal: groups advance by a fixed width, and members within a group stack by
			// summed extents. Vertical: members sit side by side at a fixed width, and rows stack
			// by the summed extents of earlier rows. Vertical with 2 members: index 5 is row 2,
			// column 1, so x = offset.x + width and y = offset.y - (e0 + e1).
			int groupNo = Mathf.FloorToInt(index / MaxCellMember);
			int innerPosition = index % MaxCellMember;

			//横
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				position.x = baseClipOffset.x + cellSizeContainPadding.x * groupNo;
				position.y = baseClipOffset.y - GetCellsHeight(innerPosition);

				//中央から描画する場合
				if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					// CENTER shifts by half the view minus half a cell, so the first item starts
					// mid-view.
					position.x += (scrollView_.panel.baseClipRegion.z * 0.5f) - (cellSizeContainPadding.x * 0.5f);
				}
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical) //縦
			{
				position.x = baseClipOffset.x + cellSizeContainPadding.x * innerPosition;
				position.y = baseClipOffset.y - GetCellsHeight(groupNo);

				//中央から真ん中で描画したい場合
				if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					position.y -= (scrollView_.panel.baseClipRegion.w * 0.5f) - (cellSizeContainPadding.y * 0.5f);
				}
			}


			//アンカ－ポジションをセルの中央の左上に取るか
			if (isAnchorPositionCenter)
			{
				// Moves the point from the cell's top-left to its centre.
				position.x += cellSizeContainPadding.x * 0.5f;
				position.y -= cellSizeContainPadding.y * 0.5f;
			}

			return position;
		}



		protected override Vector3 GetFitPosition(int groupNo)
		{
			Vector3 position = Vector3.zero;

			int maxNo = Mathf.CeilToInt((float)dataSortList.Count / MaxCellMember) - 1;

			if (groupNo < 0 || maxNo < 0)
			{
				groupNo = 0;
			}
			else if (maxNo < groupNo)
			{
				groupNo = maxNo;
			}

			if (scrollView_.movement == UIScrollView.Movement.Horizontal) //横
			{
				if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					// Returned negated, because the content moves opposite to the cell it brings
					// into view.
					position.x = -(baseClipOffset.x + cellSizeContainPadding.x * groupNo);
				}
				else
				{
					Vector3 cellPos = GetCellPosition(groupNo * MaxCellMember, false);
					position.x = -(cellPos.x);
				}
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical) //縦
			{
				if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					position.y = -(baseClipOffset.y - GetCellsHeight(groupNo));
				}
				else
				{
					position.y = -GetCellPosition(groupNo * MaxCellMember, false).y;
				}
			}

			return position;
		}



		/// <summary>
		/// 各セルのY座標を格納するリストを元に、全要素が表示可能領域内に表示されているかを判定する。
		/// </summary>
		/// <returns>
		///		可能領域内にセルが収まってる場合は<c>true</c>
		///		可能領域外にセルが収まってない場合は<c>false</c>
		/// </returns>
		protected override bool IsAllCellInDisplayRange()
		{
			// 「可変スクロールビューのスクロールの向き」が垂直でない場合は処理を行わない
			if (scrollView_.movement != UIScrollView.Movement.Vertical) return false;

			float ScreenSize_Y = ScrollViewPanel_.GetViewSize().y;
			// Total is one padded cell plus every extent with its padding. With view 800, cell
			// 100, extents 200 and 200 and padding 10, the total is 520, which fits.
			float allCellSize_Y = CellSizeContainPadding_.y;

			foreach (float height in cellPositionYList_)
			{
				allCellSize_Y += height + paddingCellPosition.y;
			}

			// 現在のセルの位置からの全セルのサイズが可能領域に収まっているかを判定し、返す。
			if (ScreenSize_Y >= allCellSize_Y)
			{
				return true; // 全セルのサイズが可能領域内
			}
			else
			{
				return false; // 全セルのサイズは可能領域外
			}
		}

		#endregion
	}
}
