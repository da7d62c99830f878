/*
 * Drives a recycling list on an NGUI UIScrollView: PanelActivate keeps the caller's list, sorts a
 * copy through SortData, sizes the content anchor and fills a pool of cells built by CreateCell,
 * where the pool is MaxCellGroup groups of MaxCellMember cells laid side by side across the scroll
 * axis. As the view moves, UpdateCellGroupList moves one whole group from one end of the pool to
 * the other and refills it through SetTheContents, falling back to ReloadCell when the visible
 * range has jumped past the pool. Positions are measured from baseClipOffset, captured when the
 * panel is activated or updated, and the current group number is recomputed from the clip offset
 * on each update. After a release, OnUpdate waits for a time delay or for the scroll speed to drop
 * below a threshold, then springs the view to the nearest group with SpringPanel. A scroll target
 * passed to PanelActivate is applied on the next OnUpdate, not at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Valdezo.ScrollView;

namespace Valdezo.Scene.Common.UI.ScrollView
{
	public abstract class ScrollViewWrapper<CellType, DataType> : AbstractValdezoDragPanel<CellType>
		where CellType : ScrollRowBase
	{
		[SerializeField]
		[Header("要素のprefab")]
		protected CellType cellPrefab_;

		/// <summary>
		/// Filled lazily by ScrollViewPanel_; read it through that property, not this field.
		/// </summary>
		private UIPanel scrollViewPanel_;

		[SerializeField]//要素下限(表示上限)にならない(急スクロールされると表示上限以上になって空白表示(中に入っているリストがなく空データ表示))
		[Header("セルグループの最大数")]
		protected int MaxCellGroup;

		[SerializeField]
		[Header("cellのpadding設定")]
		public Vector2 paddingCellPosition = Vector2.zero;
		[SerializeField]
		[Header("現在の基準点におけるcellのgroupIndex")]
		public int currentNoGroup;

		private Vector2 cellSize = Vector2.zero;
		/// <summary>
		/// Spacing between neighbouring cells on each axis, filled by SetUpCellSize;
		/// GetCellPosition, GetFitPosition and the group math all step by it.
		/// </summary>
		protected Vector2 cellSizeContainPadding = Vector2.zero;

		/// <summary>
		/// Clip offset at activation time; every cell position and fit position is relative to it,
		/// so it must be captured before AnchorUpdate or ReloadCell run.
		/// </summary>
		protected Vector2 baseClipOffset = Vector2.zero;

		/// <summary>
		/// Holds the caller's list by reference; SortData is always given a fresh copy of it, so
		/// sorting never reorders the caller's list.
		/// </summary>
		protected List<DataType> dataOriginalList = new List<DataType>();
		/// <summary>
		/// Index source for every cell: a cell's Index_ is a position in this list, not in
		/// dataOriginalList.
		/// </summary>
		protected List<DataType> dataSortList = new List<DataType>();

		//スクロールの有効・無効
		//要素が画面に全部収まるときは無効になる
		[SerializeField]
		[Header("要素が少ない場合、スクロール無効か")]
		protected bool disableScrollWhenElementIsLess = true;

		[Header("1グループのセルの最大数")]
		[SerializeField]
		public int MaxCellMember = 3;

		[Header("グループの基準点")]
		[SerializeField]
		protected GroupReferencePoint groupReferencePoint = GroupReferencePoint.BEGIN;

		//イージング
		[Header("イージング有効か")]
		[SerializeField]
		protected bool isEasingEnable = true;

		[SerializeField]
		[Header("イージング種別")]
		private ScrollEasingType easingType = ScrollEasingType.SPEED;

		[Header("イージング種別 設定 時間")]
		[SerializeField]
		private EasingTimeSettingContainer easingTimeSetting;

		[Header("イージング設定 設定 速度")]
		[SerializeField]
		private EasingSpeedSettingContainer easingSpeedSetting;

		[SerializeField]
		[Header("オーバードラッグイベント有効か")]
		protected bool isOverDragEventEnable;

		/// <summary>
		/// Invoked by WillSetScrollPositionByIndex after a deferred scroll has been applied; it has
		/// no getter.
		/// </summary>
		private Action willSetAction_;

		/// <summary>
		/// Set by WillSetParameter and consumed by OnUpdate on the next update;
		/// scrollAbsoluteByClipPosition clears it, so any direct scroll cancels a pending deferred
		/// one.
		/// </summary>
		private bool isWillSetPosition;

		private int willSetPositionIndex;

		private bool isWillEndFit;

		protected int displayTopNoGroup_{ get; set;}

		public Action WillSetAction_ {
			set {
				willSetAction_ = value;
			}
		}

		protected List<DataType> DataOriginalList_ {
			get {
				return dataOriginalList;
			}
		}

		public List<DataType> DataSortList_ {
			get {
				return dataSortList;
			}
		}

		public int DataSortListCount_ {
			get {
				// Guards against PanelDeactivate-style nulling so callers get 0 rather than an
				// exception.
				if (DataSortList_ != null) {
					return DataSortList_.Count;
				} else {
					return 0;
				}
			}
		}

		protected UIPanel ScrollViewPanel_
		{
			get{
				// Unity's bool conversion also treats a destroyed component as false, so the cache
				// is fetched again in that case.
				if (!scrollViewPanel_) {
					scrollViewPanel_ = scrollView_.GetComponent<UIPanel> ();
				}
				return scrollViewPanel_;
			}
		}

		protected Vector2 CellSizeContainPadding_ {
			get {
				return cellSizeContainPadding;
			}
		}

		protected CellType CellPrefab_ {
			get {
				return cellPrefab_;
			}
		}

		protected override void OnStart()
		{
			//UIScrollViewにUIScrollView.Movementでサポートしていないモードの場合
			if (scrollView_.movement != UIScrollView.Movement.Horizontal && scrollView_.movement != UIScrollView.Movement.Vertical)
			{
				throw new UnityException("Does not support this movement.");
			}
		}

		protected void UpdateBaseClipOffset()
		{
			baseClipOffset = ScrollViewPanel_.clipOffset;
		}

		protected virtual void CalcMaxCellGroup()
		{
			// The spacing used below comes from cellSizeContainPadding, so SetUpCellSize must run
			// first, as CreateCell does.
			UIPanel panel = scrollView_.GetComponent<UIPanel>();
			if (panel == null)
			{
				throw new UnityException("panel is null.");
			}

			float cellSizeX = 0;
			float baseClipRegionSizeX = 0;

			//スクロール開始位置を(0,0,0)とする
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				cellSizeX = cellSizeContainPadding.x;
				Vector4 baseClipRegion = panel.baseClipRegion;
				baseClipRegionSizeX = baseClipRegion.z;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				cellSizeX = cellSizeContainPadding.y;
				baseClipRegionSizeX = panel.baseClipRegion.w;
			}

			// The pool covers the visible groups plus three spare ones; e.g. a 600-wide clip
			// region with a 110 spacing gives ceil(5.45) = 6, plus 3 = 9 groups.
			MaxCellGroup = Mathf.CeilToInt(baseClipRegionSizeX / cellSizeX) + 3;
		}

		private void SetUpCellSize()
		{
			cellSize = cellPrefab_.Size_;
			cellSizeContainPadding = cellSize;

			//スクロール開始位置を(0,0,0)とする
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				cellSizeContainPadding.x = cellSize.x + paddingCellPosition.x;
				// Padding on the cross axis is multiplied by MaxCellMember; e.g. cell 100x50,
				// padding (10,5) and 3 members gives a spacing of (110, 65).
				cellSizeContainPadding.y = cellSize.y + paddingCellPosition.y * MaxCellMember;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				cellSizeContainPadding.x = cellSize.x + paddingCellPosition.x * MaxCellMember;
				cellSizeContainPadding.y = cellSize.y + paddingCellPosition.y;
			}
		}

		protected void ResetCell()
		{
			//全セル初期化
			foreach (List<CellType> cellList in CellGroupList_)
			{
				foreach (CellType cell in cellList)
				{
					// Index_ of -1 marks a cell as unassigned; AllCellReflesh, UpdateCellGroupList
					// and GetDisplayedCellByIndex skip such cells.
					cell.CachedTransform_.parent = cellParentpanel_.cachedTransform;
					cell.CachedTransform_.localPosition = GetCellPosition(0);
					cell.IsFakeActive = false;
					cell.Index_ = -1;
				}
			}
		}

		/// <summary>
		/// Clamps the first group so the recycled cells never run past the data, then reassigns
		/// every cell from that group's first item. In CENTER mode it starts half the spare groups
		/// before the current one so cells exist on both sides.
		/// </summary>
		protected virtual void ReloadCell()
		{
			// Refreshes currentNoGroup from the live clip offset so the refill starts near where
			// the view actually is.
			updateCurrentNoGroup ();
			int noGroup = currentNoGroup;
			if (groupReferencePoint == GroupReferencePoint.CENTER) {
				// MaxCellGroup / 2 is integer division before CeilToInt, so 9 groups start 4
				// groups before the current one.
				noGroup -= Mathf.CeilToInt(MaxCellGroup / 2);
			}

			//indexがdataSortListに入らないようなデータを渡されないように判定
			int maxNo = Mathf.CeilToInt((float)dataSortList.Count / MaxCellMember) - 1;
			if (noGroup < 0 || maxNo < 0) {
				noGroup = 0;
			} else if(maxNo < noGroup)
			{
				noGroup = maxNo;
			}
						
			//表示上限を越えないように表示上限に補正をかける
			int calcMinNoGroup = noGroup;
			int maxGroupIndex = calcMinNoGroup + MaxCellGroup - 1;

			//表示上限を越えないように表示上限に補正をかける
			if (maxGroupIndex > maxNo) {
				// Shifts the window back so the pool ends on the last group; e.g. noGroup 4 with 9
				// groups and maxNo 6 gives 4 - (12 - 6) = -2, clamped to 0.
				noGroup -= (maxGroupIndex - maxNo);
				if (noGroup < 0) {
					noGroup = 0;
				}
			}
			//全セル初期化
			ResetCell();

			if (disableScrollWhenElementIsLess)
			{
				// Evaluated before filling so drag is disabled whenever every group already fits
				// in the view.
				isDisableDrag = IsAllCellInDisplayRange();
			}

			// Cells are filled in linked-list order from the first item of the start group, so the
			// pool order matches data order after a reload.
			int firstCellIndex = noGroup * MaxCellMember;
			//再配置
			foreach (List<CellType> cellList in CellGroupList_)
			{
				foreach (CellType cell in cellList)
				{
					// Cells left over once the data runs out stay hidden with Index_ -1 from
					// ResetCell.
					if (firstCellIndex >= dataSortList.Count)
					{
						//これ以上データがないので空データとして返す
						CachedGameObject_.SetActive(true);
						return;
					}
					SetCellContents(cell, firstCellIndex);
					cell.CachedTransform_.localPosition = GetCellPosition(firstCellIndex);
					firstCellIndex = firstCellIndex + 1;
				}
			}
		}

		protected virtual bool IsAllCellInDisplayRange()
		{
			//要素が画面に全部収まるかどうか

			float showWindowRange = 0;
			float storyRange = 0;
			int cdataListCount = dataSortList.Count;
			int divideCount = 0;

			//スクロール開始位置を(0,0,0)とする
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				showWindowRange = ScrollViewPanel_.GetViewSize().x;
				storyRange = CellSizeContainPadding_.x;
				divideCount = MaxCellMember;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				showWindowRange = ScrollViewPanel_.GetViewSize().y;
				storyRange = CellSizeContainPadding_.y;
				divideCount = MaxCellMember;
			}
			else
			{
				return false;
			}

			if (divideCount > 0 && cdataListCount > 0)
			{
				// Converts the item count into a group count; e.g. 14 items with 3 members gives 5
				// groups, which fit a 600 view at spacing 110 since 550 <= 600.
				cdataListCount = (int)System.Math.Ceiling((double)cdataListCount / divideCount);
				if (cdataListCount < 1)
				{
					cdataListCount = dataSortList.Count;
				}
			}


			// An empty list keeps the count at 0, so the comparison is always true and drag is
			// disabled.
			if (showWindowRange >= storyRange * cdataListCount)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sizes the cells from the prefab, then builds MaxCellGroup groups of MaxCellMember cells
		/// under the cell parent, each hidden until ReloadCell fills it.
		/// </summary>
		protected override void CreateCell()
		{
			SetUpCellSize();
			// Must follow SetUpCellSize, since the group count is derived from the padded cell
			// size it sets.
			CalcMaxCellGroup();

			for (int i = 0; i < MaxCellGroup; ++i)
			{
				var cellList = new List<CellType>();
				for (int j = 0; j < MaxCellMember; ++j)
				{
					// Every cell starts hidden at the origin; ReloadCell assigns contents and
					// positions later.
					CellType cell = UnityEngine.Object.Instantiate(cellPrefab_) as CellType;
					cell.CachedTransform_.parent = cellParentpanel_.cachedTransform;
					cell.CachedTransform_.localPosition = Vector3.zero;
					cell.IsFakeActive = false;
					cellList.Add(cell);
				}
				CellGroupList_.AddLast(cellList);
			}
		}

		protected abstract List<DataType> SortData(List<DataType> dataOriginalCopyList);

		public override void OnPress(bool isTouched)
		{
			// The easing state is reset on both press and release; the branches below then arm it
			// again only on release.
			base.OnPress(isTouched);

			//通常はboolだが、trueの時は初期化させる
			if (isEasingEnable)
			{
				if (easingType == ScrollEasingType.TIME)
				{
					easingTimeSetting.easingTempTime = 0;
					easingTimeSetting.isEasingBook = false;
				}
				else if (easingType == ScrollEasingType.SPEED)
				{
					easingSpeedSetting.easingPreviousPoint = 0;
					easingSpeedSetting.easingPreviousTime = Time.time;
					easingSpeedSetting.isEasingSpeedCalc = false;
				}
			}

			if (isTouched)
			{
				//タッチ中
				if (isEasingEnable)
				{
					// restrictWithinPanel is turned off while touching so the press can halt any
					// running spring without the panel pulling back at once.
					scrollView_.restrictWithinPanel = false;
					EasingStop();
				}
			}
			else
			{
				//タッチ解除時
				updateCurrentNoGroup();
				if (isEasingEnable)
				{
					if (easingType == ScrollEasingType.TIME)
					{
						easingTimeSetting.isEasingBook = true;
					}
					else if (easingType == ScrollEasingType.SPEED)
					{
						easingSpeedSetting.isEasingSpeedCalc = true;

						//この時に直前の位置を判定用の位置として設定
						SetEasingSpeedPreviousPoint();
					}
				}
			}

			if (isOverDragEventEnable && !isTouched)
			{
				//スクロール開始位置を(0,0,0)とする

				//要素数によって、先頭と最後尾からの端との距離が変わるので、
				//OnOverDragの呼び出し位置の判定の計算を変えている
				if (scrollView_.movement == UIScrollView.Movement.Horizontal)
				{
					// Horizontalの場合
					bool isSetOffsetZero = cellParentpanel_.width < ScrollViewPanel_.width;
					float relativeClipOffsetX = ScrollViewPanel_.clipOffset.x;
					if (isSetOffsetZero)
					{
						relativeClipOffsetX = -relativeClipOffsetX;
					}
					// Fires once the view is pulled more than half a spacing past the leading
					// edge; e.g. spacing 110 fires at an offset of -55 or less.
					if (relativeClipOffsetX <= -CellSizeContainPadding_.x / 2)
					{
						//早める処理
						if (isSetOffsetZero)
						{
							OnOverDrag(false);
						}
						else
						{
							OnOverDrag(true);
						}
					}
					else
					{
						if (isSetOffsetZero)
						{
							// 要素数が画面に表示できる数以下の場合
							if (relativeClipOffsetX >= ScrollViewPanel_.width - cellParentpanel_.width + CellSizeContainPadding_.x / 2)
							{
								OnOverDrag(true); // オーバードラックイベントが発生した時
							}
						}
						else
						{
							// 要素数が画面に表示できる数以上の場合
							if (groupReferencePoint == GroupReferencePoint.BEGIN)
							{
								// GroupReferencePoint.BEGINの場合
								if (relativeClipOffsetX >= GetCellPosition(dataSortList.Count, false).x - ScrollViewPanel_.width + CellSizeContainPadding_.x / 2)
								{
									OnOverDrag(false);
								}
							}
							else if (groupReferencePoint == GroupReferencePoint.CENTER)
							{
								// GroupReferencePoint.CENTERの場合
								if (relativeClipOffsetX >= GetCellPosition(dataSortList.Count, false).x - ScrollViewPanel_.width + GetCellPosition(0, false).x + CellSizeContainPadding_.x / 2)
								{
									OnOverDrag(false);
								}
							}
						}
					}
				}
				else if (scrollView_.movement == UIScrollView.Movement.Vertical)
				{
					// Verticalの場合
					bool isSetOffsetZero = cellParentpanel_.height < ScrollViewPanel_.height;
					// Vertical content runs toward negative y, so the clip offset is negated to
					// get a distance that grows as the list scrolls down.
					float relativeClipOffsetY = -ScrollViewPanel_.clipOffset.y;
					if (isSetOffsetZero)
					{
						relativeClipOffsetY = -relativeClipOffsetY;
					}
					if (relativeClipOffsetY <= -CellSizeContainPadding_.y / 2)
					{
						//早める処理
						if (isSetOffsetZero)
						{
							OnOverDrag(false);
						}
						else
						{
							OnOverDrag(true);
						}
					}
					else
					{
						if (isSetOffsetZero)
						{
							if (relativeClipOffsetY >= ScrollViewPanel_.height - cellParentpanel_.height + CellSizeContainPadding_.y / 2)
							{
								OnOverDrag(true);
							}
						}
						else
						{
							if (groupReferencePoint == GroupReferencePoint.BEGIN)
							{
								if (relativeClipOffsetY >= -GetCellPosition(dataSortList.Count, false).y - ScrollViewPanel_.height + CellSizeContainPadding_.y / 2)
								{
									OnOverDrag(false);
								}
							}
							else if (groupReferencePoint == GroupReferencePoint.CENTER)
							{
								if (relativeClipOffsetY >= -GetCellPosition(dataSortList.Count, false).y - ScrollViewPanel_.height - GetCellPosition(0, false).y + CellSizeContainPadding_.y / 2)
								{
									OnOverDrag(false);
								}
							}
						}
					}
				}
			}
		}

		protected virtual void OnOverDrag(bool isBefore)
		{
		}

		public override void OnDrag(Vector2 delta)
		{
			base.OnDrag(delta);
		}

		protected virtual void updateCurrentNoGroup()
		{
			//イージング用の基準インデックスを計算（セルの配置間隔で割った時と同じ値で計算する）
			int currentNoGroupInt = 0;
			float cellSize = 0;

			//スクロール開始位置を(0,0,0)とする
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				cellSize = cellSizeContainPadding.x;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				cellSize = cellSizeContainPadding.y;
			}

			float currentPosition = CalcCurrentReferencePoint(cellSize);

			// Rounds to the nearest group; e.g. a base offset of 0, a clip x of 250 and spacing
			// 110 gives 2.27, so group 2.
			currentNoGroupInt = Mathf.RoundToInt(-currentPosition / Mathf.Abs(cellSize));

			if (currentNoGroup != currentNoGroupInt)
			{
				// The hook runs before the field is written, so an override still sees the
				// previous currentNoGroup in the field and the new one as its argument.
				OnChangeCurrentNo(currentNoGroupInt);
			}

			currentNoGroup = currentNoGroupInt;
		}

		protected virtual void OnChangeCurrentNo(int currentNo)
		{
		}

		protected float CalcCurrentReferencePoint(float wrapContentSize)
		{
			float currentPosition = 0;

			//スクロール開始位置を(0,0,0)とする
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				// Horizontal scrolling moves the clip offset positive as content advances, so it
				// is negated here; updateCurrentNoGroup negates it again to get a forward
				// distance.
				currentPosition = -(baseClipOffset.x + scrollView_.panel.clipOffset.x);
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				currentPosition = baseClipOffset.y + scrollView_.panel.clipOffset.y;
			}
			return currentPosition;
		}

		protected override void OnUpdate()
		{
			updateCurrentNoGroup();

			if (isEasingEnable)
			{
				if (easingType == ScrollEasingType.TIME && easingTimeSetting.isEasingBook)
				{
					// Counts time since release; FitGroupNo goes through EasingStart, which clears
					// isEasingBook, so the fit fires once per release.
					easingTimeSetting.easingTempTime += Time.deltaTime;
					if (easingTimeSetting.easingTempTime > easingTimeSetting.easingStartTime)
					{
						FitGroupNo(currentNoGroup);
					}
				}
				else if (easingType == ScrollEasingType.SPEED && easingSpeedSetting.isEasingSpeedCalc)
				{
					// Returning here also skips the deferred scroll handling at the end for this
					// update.
					if (Time.time == easingSpeedSetting.easingPreviousTime)
					{
						// 0除算を防ぐため、前回値と差がない場合none
						return;
					}

					// Elapsed time since the last sample; e.g. a clip x moving from 300 to 296
					// over 0.016 s gives a speed of 250.
					float spead = Time.time - easingSpeedSetting.easingPreviousTime;

					float speedPoint = 0;

					if (scrollView_.movement == UIScrollView.Movement.Horizontal)
					{
						speedPoint = Math.Abs((scrollView_.panel.clipOffset.x - easingSpeedSetting.easingPreviousPoint) / spead);
					}
					else if (scrollView_.movement == UIScrollView.Movement.Vertical)
					{
						speedPoint = Math.Abs((scrollView_.panel.clipOffset.y - easingSpeedSetting.easingPreviousPoint) / spead);
					}

					if (speedPoint < easingSpeedSetting.easingStartSpeed)
					{
						// Returning after the fit skips the deferred scroll handling until the
						// next update.
						FitGroupNo(currentNoGroup);

						return;
					}

					//だめだったので、前回値を更新
					SetEasingSpeedPreviousPoint();

					//スピードを記録する
					//記録しているスピード以下になったら、中央に移動させる処理を加える
				}
			}

			if (isWillSetPosition)
			{
				// Cleared before applying so the flag does not stay set if the scroll call re-arms
				// nothing.
				isWillSetPosition = false;
				WillSetScrollPositionByIndex(willSetPositionIndex, isWillEndFit);
			}
		}

		private void SetEasingSpeedPreviousPoint()
		{
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				easingSpeedSetting.easingPreviousPoint = scrollView_.panel.clipOffset.x;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				easingSpeedSetting.easingPreviousPoint = scrollView_.panel.clipOffset.y;
			}
			easingSpeedSetting.easingPreviousTime = Time.time;
		}

		public void FitGroupNo(int groupNo)
		{
			EasingStart(GetFitPosition(groupNo));
		}

		protected virtual Vector3 GetFitPosition(int groupNo)
		{
			Vector3 FitPosition = Vector3.zero;

			//indexがdataSortListに入らないようなデータを渡されないように判定
			int maxNo = Mathf.CeilToInt((float)dataSortList.Count / MaxCellMember) - 1;
			if (groupNo < 0 || maxNo < 0)
			{
				groupNo = 0;
			}
			else if (maxNo < groupNo)
			{
				groupNo = maxNo;
			}


			//スクロール開始位置を(0,0,0)とする
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					// The result is a target for the scroll view transform, which is the negated
					// clip offset; SetScrollPositionByIndex negates it back.
					FitPosition.x = -(baseClipOffset.x + cellSizeContainPadding.x * groupNo);
				}
				else
				{
					// BEGIN mode aligns the group's first item, at its corner rather than centre,
					// with the view origin.
					Vector3 beginPos = this.GetCellPosition(groupNo * MaxCellMember, false);
					FitPosition.x = -beginPos.x;
				}
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					FitPosition.y = -(baseClipOffset.y - cellSizeContainPadding.y * groupNo);
				}
				else
				{
					FitPosition.y = -this.GetCellPosition(groupNo * MaxCellMember, false).y;
				}
			}
			return FitPosition;
		}

		private void EasingStart(Vector3 pos)
		{
			if (isEasingEnable)
			{
				if (easingType == ScrollEasingType.TIME)
				{
					// Disarming both triggers keeps OnUpdate from starting a new spring every
					// frame while this one runs.
					easingTimeSetting.isEasingBook = false;
				}
				else if (easingType == ScrollEasingType.SPEED)
				{
					easingSpeedSetting.easingPreviousPoint = 0;
					easingSpeedSetting.easingPreviousTime = Time.time;
					easingSpeedSetting.isEasingSpeedCalc = false;
				}
			}

			// The spring ends with a strength of 8 after Begin has started it.
			SpringPanel springPanel = SpringPanel.Begin(scrollView_.gameObject, pos, 13f);
			springPanel.strength = 8f;
		}

		protected void EasingStop()
		{
			if (isEasingEnable)
			{
				if (easingType == ScrollEasingType.TIME)
				{
					easingTimeSetting.isEasingBook = false;
				}
				else if (easingType == ScrollEasingType.SPEED)
				{
					easingSpeedSetting.easingPreviousPoint = 0;
					easingSpeedSetting.easingPreviousTime = Time.time;
					easingSpeedSetting.isEasingSpeedCalc = false;
				}
			}

			//disableDragIfFitsを一時的に無効にしてタッチされたと科した状態を作り（軽くスクロールが動く）、急激な停止を防ぐ処理。(OnPressで設定したSpringPanelを無効にする)
			scrollView_.disableDragIfFits = true;
			scrollView_.Press(true);

			SpringPanel springPanel = scrollView_.GetComponent<SpringPanel>();
			if (springPanel != null)
			{
				UnityEngine.Object.Destroy(springPanel);
			}
			scrollView_.disableDragIfFits = false;

		}

		protected virtual void AnchorUpdate()
		{
			//スクロール開始位置を(0,0,0)とする

			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				if (groupReferencePoint == GroupReferencePoint.BEGIN)
				{
					// The content edge sits at the slot for index Count, truncated to an int; the
					// over-drag and end-fit code read the resulting anchor and width.
					cellParentpanel_.rightAnchor.absolute = (int)GetCellPosition(dataSortList.Count, false).x;
				}
				else if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					// CENTER mode adds cell 0's leading offset so the trailing margin matches the
					// leading one.
					cellParentpanel_.rightAnchor.absolute = (int)GetCellPosition(dataSortList.Count, false).x + (int)GetCellPosition(0, false).x;
				}
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				if (groupReferencePoint == GroupReferencePoint.BEGIN)
				{
					cellParentpanel_.bottomAnchor.absolute = (int)GetCellPosition(dataSortList.Count, false).y;
				}
				else if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					cellParentpanel_.bottomAnchor.absolute = (int)GetCellPosition(dataSortList.Count, false).y + (int)GetCellPosition(0, false).y;
				}
			}

			// Anchors are reset and updated so the new absolute value takes effect on the size
			// read right after.
			cellParentpanel_.ResetAnchors();
			cellParentpanel_.UpdateAnchors();
		}

		public virtual void PanelActivate(List<DataType> dataList, int currentNoGroup = 0, bool isEndFit = false)
		{
			// Inside this method currentNoGroup is the parameter, which hides the field of the
			// same name.
			InitPanel();

			// Captured before AnchorUpdate and ReloadCell because both place cells relative to it.
			UpdateBaseClipOffset();

			dataOriginalList = dataList;
			// Sorting a copy keeps dataOriginalList in the caller's order for later re-sorts in
			// PanelUpdate and AllCellReflesh.
			dataSortList = SortData(new List<DataType>(dataOriginalList));

			AnchorUpdate();

			ReloadCell();
			CachedGameObject_.SetActive(true);

			// Deferred so OnUpdate applies the scroll after the panel has been activated and laid
			// out.
			WillSetParameter(currentNoGroup, isEndFit);

			if (currentNoGroup == 0)
			{
				// Only group 0 gets the hook at once; for other targets it comes from
				// updateCurrentNoGroup when the deferred scroll changes the group.
				OnChangeCurrentNo(currentNoGroup);
			}
		}

		//ActiveにせずにPanelの表示だけ切り替えたいのに使用
		public virtual void PanelUpdate(int targetNoGroup = -1, bool isEndFit = false)
		{
			InitPanel();

			UpdateBaseClipOffset();

			// Re-sorts the list kept by PanelActivate, so PanelActivate must have stored a list
			// first; PanelDeactivate sets it to null.
			dataSortList = SortData(new List<DataType>(dataOriginalList));

			AnchorUpdate();
			CachedGameObject_.SetActive(true);

			if (targetNoGroup == -1)
			{
				// The stored group is clamped against the item count minus one; GetFitPosition
				// then clamps it again to the last group.
				if (currentNoGroup > dataSortList.Count - 1)
				{
					currentNoGroup = dataSortList.Count - 1;
				}
				targetNoGroup = currentNoGroup;
			}
			// Applied at once rather than deferred; the scroll call also runs ReloadCell.
			SetScrollPositionByIndex(targetNoGroup, isEndFit);
			OnChangeCurrentNo(targetNoGroup);
		}

		protected void AllCellReflesh()
		{
			dataSortList = SortData(new List<DataType>(dataOriginalList));

			foreach (List<CellType> cellList in CellGroupList_)
			{
				foreach (CellType cell in cellList)
				{
					// Only assigned cells are refilled at their current index; positions are left
					// unchanged, so this suits a re-sort that keeps the count.
					if (cell.Index_ <= -1)
					{
						continue;
					}

					SetCellContents(cell, cell.Index_);
				}
			}
		}

		public virtual void PanelDeactivate()
		{
			InitPanel();

			// Only the original list is dropped; dataSortList keeps its last contents.
			dataOriginalList = null;

			CachedGameObject_.SetActive(false);
		}

		protected void SetCellContents(CellType cell, int index)
		{
			cell.Index_ = index;
			cell.IsFakeActive = true;

			// index must be within dataSortList, since it is read without a range check.
			SetTheContents(cell, index, dataSortList[index]);
		}

		protected abstract void SetTheContents(CellType cell, int index, DataType data);

		protected virtual Vector3 GetCellPosition(int index, bool isAnchorPositionCenter = true)
		{
			Vector3 cellPosition = Vector3.zero;

			// index / MaxCellMember is already integer division, so FloorToInt just converts it;
			// e.g. index 7 with 3 members is group 2, member 1.
			int indexX = Mathf.FloorToInt((float)(index / MaxCellMember));
			int indexY = index % MaxCellMember;

			//スクロール開始位置を(0,0,0)とする
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				// With spacing (110, 65) and a zero base, index 7 lands at (220, -65); centre
				// anchoring then adds (55, -32.5).
				cellPosition.x = baseClipOffset.x + cellSizeContainPadding.x * indexX;
				cellPosition.y = baseClipOffset.y - cellSizeContainPadding.y * indexY;

				if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					// CENTER mode shifts by half the clip region minus half a spacing so a group
					// sits in the middle of the view.
					cellPosition.x = cellPosition.x + this.scrollView_.panel.baseClipRegion.z * 0.5f - this.cellSizeContainPadding.x * 0.5f;
				}
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				cellPosition.x = baseClipOffset.x + cellSizeContainPadding.x * indexY;
				cellPosition.y = baseClipOffset.y - cellSizeContainPadding.y * indexX;

				if (groupReferencePoint == GroupReferencePoint.CENTER)
				{
					cellPosition.y = cellPosition.y - this.scrollView_.panel.baseClipRegion.w * 0.5f + this.cellSizeContainPadding.y * 0.5f;
				}
			}

			// Passing false gives the cell's corner; the fit, anchor and end code all use that
			// form with index Count for the content edge.
			if (isAnchorPositionCenter)
			{
				cellPosition.x = cellPosition.x + cellSizeContainPadding.x * 0.5f;
				cellPosition.y = cellPosition.y - cellSizeContainPadding.y * 0.5f;
			}
			return cellPosition;
		}

		public override void UpdateScrollBar()
		{
		}

		/// <summary>
		/// セルリストの並び順を見て、再度補正をかける
		/// </summary>
		public override void UpdateCellGroupList()
		{
			//要素が画面に全部収まるのであれば、処理しない。
			if (dataSortList.Count <= MaxCellGroup * MaxCellMember)
			{
				return;
			}

			//リストの先頭がMaxCellMemberの数だけある時に一番最後の要素を一番最初のグループに持ってくる処理を行う。

			if (IsPartCellGroupInPanel(CellGroupList_.First.Value))
			{
				CellType firstCelllist = CellGroupList_.First.Value[0];
				// With 3 members, if the first group holds 9, 10 and 11, the last group is
				// refilled with 6, 7 and 8 and moved to the front.
				if (firstCelllist.Index_ - MaxCellMember >= 0)
				{

					//一番最後の要素を一番最初の状態にする場合
					List<CellType> dstCellList = CellGroupList_.Last.Value;
					for (int i = 0; i < dstCellList.Count; i++)
					{
						CellType firstCell = CellGroupList_.First.Value[i];
						int index = firstCell.Index_ - MaxCellMember;
						SetCellContents(dstCellList[i], index);
						dstCellList[i].CachedTransform_.localPosition = GetCellPosition(index);
					}
					// At most one group moves per call, so a fast scroll can outrun this path; the
					// branch below catches that case.
					CellGroupList_.RemoveLast();
					CellGroupList_.AddFirst(dstCellList);
				}
			}
			else if (IsPartCellGroupInPanel(CellGroupList_.Last.Value))
			{
				CellType lastCelllist = CellGroupList_.Last.Value[0];
				if (lastCelllist.Index_ + MaxCellMember < dataSortList.Count)
				{

					//一番最初の要素を一番最後の状態にする場合
					List<CellType> dstCellList = CellGroupList_.First.Value;
					for (int i = 0; i < dstCellList.Count; i++)
					{
						CellType lastCell = CellGroupList_.Last.Value[i];
						int index = lastCell.Index_ + MaxCellMember;

						//オーバーしたら飛ばす
						if (index >= dataSortList.Count)
						{
							// Overflow slots keep their old contents and position while the group
							// still moves to the end.
							continue;
						}

						SetCellContents(dstCellList[i], index);
						dstCellList[i].CachedTransform_.localPosition = GetCellPosition(index);
					}
					CellGroupList_.RemoveFirst();
					CellGroupList_.AddLast(dstCellList);
				}
			}
			else if (!scrollView_.isDragging)
			{
				//リストから一番最初のOnScreenを探す

				//ドラッグを止める直前のCellの末尾を記録するための特殊な実装。（セルの一時退避場所が必要だが、Cellを実際に一時退避させると計算がややこしくなるので、参照だけ残す）

				CellType toFirstCell = null;
				CellType toEndCell = null;
				{
					foreach (List<CellType> cellGroupRound in CellGroupList_)
					{
						foreach (CellType cell in cellGroupRound)
						{
							if (cell.Index_ < 0)
							{
								continue;
							}

							if (toFirstCell == null || toFirstCell.Index_ > cell.Index_)
							{
								toFirstCell = cell;
							}

							if (toEndCell == null || toEndCell.Index_ < cell.Index_)
							{
								toEndCell = cell;
							}
						}
					}
				}

				//スクロール開始位置を(0,0,0)とする
				if (scrollView_.movement == UIScrollView.Movement.Horizontal)
				{
					// The pool lies wholly past the right edge of the view, so every cell is
					// reassigned around the current group.
					if (toFirstCell.CachedTransform_.localPosition.x > scrollView_.panel.clipOffset.x + ScrollViewPanel_.width)
					{
						ReloadCell();
					}
					else if (toEndCell.CachedTransform_.localPosition.x < scrollView_.panel.clipOffset.x)
					{
						ReloadCell();
					}
				}
				else if (scrollView_.movement == UIScrollView.Movement.Vertical)
				{
					// Vertical content runs downward, so the comparisons mirror the horizontal
					// ones with flipped signs.
					if (toFirstCell.CachedTransform_.localPosition.y < scrollView_.panel.clipOffset.y - ScrollViewPanel_.height)
					{
						ReloadCell();
					}
					else if (toEndCell.CachedTransform_.localPosition.y > scrollView_.panel.clipOffset.y)
					{
						ReloadCell();
					}
				}
			}
		}

		protected void scrollAbsoluteByClipPosition(Vector2 position)
		{
			EasingStop();
			isWillSetPosition = false;

			// The clip offset and transform position are set as opposites, which keeps the panel's
			// visible area unchanged in world space while the content shifts.
			scrollView_.panel.clipOffset = position;
			scrollView_.transform.localPosition = new Vector3(-position.x, -position.y, 0);

			// Cells are rebuilt around the new offset because the jump can land anywhere in the
			// list.
			ReloadCell();

			scrollView_.UpdateScrollbars();
		}

		public void SetScrollPositionBegin()
		{
			SetScrollPositionByIndex(0);
		}

		public void SetScrollPositionEnd()
		{
			Vector2 setPosition = Vector2.zero;

			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				// Content edge minus one panel width, so the last items end at the view's far
				// edge.
				setPosition.x = GetCellPosition(dataSortList.Count, false).x - ScrollViewPanel_.width;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				setPosition.y = GetCellPosition(dataSortList.Count, false).y + ScrollViewPanel_.height;
			}
			scrollAbsoluteByClipPosition(setPosition);
		}

		public void SetScrollPositionByIndex(int index, bool isFitEnd = false)
		{
			Vector2 position = Vector2.zero;

			Vector3 fitPosition = GetFitPosition(index);

			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				position.x = -fitPosition.x;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				position.y = -fitPosition.y;
			}

			// 端(最大か最小の値)を超えた場合は、表示範囲になるように埋め込む
			if (isFitEnd)
			{
				Vector2 AddPosition = Vector2.zero;

				//スクロール開始位置を(0,0,0)とする
				if (scrollView_.movement == UIScrollView.Movement.Horizontal)
				{
					AddPosition.x = cellParentpanel_.rightAnchor.absolute + ScrollViewPanel_.width;
					// With isFitEnd the position is raised to at least the anchor edge plus the
					// panel size, so the view ends at the content edge.
					if (position.x < AddPosition.x)
					{
						position.x = AddPosition.x;
					}
				}
				else if (scrollView_.movement == UIScrollView.Movement.Vertical)
				{
					AddPosition.y = cellParentpanel_.bottomAnchor.absolute + ScrollViewPanel_.height;
					if (position.y < AddPosition.y)
					{
						position.y = AddPosition.y;
					}
				}
			}
			scrollAbsoluteByClipPosition(position);
		}

		protected void WillSetScrollPositionByIndex(int index, bool isEndFit = false)
		{
			// Scrolls first, then runs the stored callback, so the callback sees the final
			// position and the rebuilt cells.
			SetScrollPositionByIndex(index, isEndFit);

			if (willSetAction_ != null)
			{
				willSetAction_();
			}
		}

		protected void WillSetParameter(int index, bool isEndFit = false)
		{
			isWillSetPosition = true;
			willSetPositionIndex = index;
			isWillEndFit = isEndFit;
		}

		public void SetScrollPositionEndFit()
		{
			Vector2 setPosition = Vector2.zero;

			//スクロール開始位置を(0,0,0)とする
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				// Uses the anchor set by AnchorUpdate, so AnchorUpdate must have run for the
				// current data.
				setPosition.x = cellParentpanel_.rightAnchor.absolute + ScrollViewPanel_.width;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				setPosition.y = cellParentpanel_.bottomAnchor.absolute + ScrollViewPanel_.height;
			}
			scrollAbsoluteByClipPosition(setPosition);
		}

		protected DataType GetDataByCell(AbstractValdezoCell cell)
		{
			// Index_ must be a valid assigned index; an unassigned cell's -1 is not checked.
			return dataSortList[cell.Index_];
		}

		protected bool IsExistDataByIndex(int no)
		{
			if (no < 0 || DataSortList_.Count <= no)
			{
				return false;
			}
			return true;
		}

		protected DataType GetDataByIndex(int no)
		{
			return DataSortList_[no];
		}

		protected CellType GetDisplayedCellByIndex(int index)
		{
			// Collects every cell's index, including -1 for unassigned ones, then sorts them
			// ascending.
			var dispNoList = new List<int> ();
			foreach (List<CellType> cellGroupRound in CellGroupList_)
			{
				foreach (CellType cell in cellGroupRound)
				{
					dispNoList.Add (cell.Index_);
				}
			}

			int dispCount = 0;
			dispNoList.Sort((int a, int b) => {
				return a - b;
			});

			foreach (int checkNo in dispNoList)
			{
				if (checkNo < 0)
				{
					continue;
				}

				// index counts displayed cells in data order, not data indexes; e.g. sorted {-1,
				// 6, 7, 8} with index 2 returns the cell holding 8.
				if (dispCount == index)
				{
					return GetCellByIndex (checkNo);
				}

				dispCount++;
			}

			// Returned when fewer cells are assigned than the requested position.
			return null;
		}

		protected CellType GetCellByIndex(int index)
		{
			foreach (List<CellType> cellGroupRound in CellGroupList_)
			{
				foreach (CellType cell in cellGroupRound)
				{
					if (index == cell.Index_)
					{
						return cell;
					}
				}
			}

			return null;
		}

		protected virtual int GetDisplayTopNoGroup()
		{
			float cellSize = 0;

			//スクロール開始位置を(0,0,0)とする
			if (scrollView_.movement == UIScrollView.Movement.Horizontal)
			{
				cellSize = cellSizeContainPadding.x;
			}
			else if (scrollView_.movement == UIScrollView.Movement.Vertical)
			{
				cellSize = cellSizeContainPadding.y;
			}

			float currentPosition = CalcCurrentReferencePoint(cellSize);

			// Floor instead of round: a position of 2.9 spacings gives group 2 here but 3 in
			// updateCurrentNoGroup.
			int ret = Mathf.FloorToInt(-currentPosition / Mathf.Abs(cellSize));
			displayTopNoGroup_ = ret;
			return ret;
		}

		protected virtual void ScrollStop()
		{
			// Clears the scroll view's momentum, so the view stops moving under its own motion.
			scrollView_.currentMomentum = Vector3.zero;
		}
	}


}
