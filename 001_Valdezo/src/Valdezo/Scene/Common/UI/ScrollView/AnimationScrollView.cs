/*
 * Drives a pool of reused cells with a single scroll value, cellAnimationCurrentTime, instead of
 * moving the cells themselves. Drags, inertial slides and snaps all change that value. Each Update
 * turns it into the current item number and gives every cell an animation time through
 * SetAnimationTime. Subclasses supply SortData and SetTheContents, and PanelActivate sorts a copy
 * of the data, fills the cells and jumps to a start index. After a release, an iTween slide decays
 * the last drag step to zero. The view then eases to the nearest item, either after a delay (TIME)
 * or once the slide is slow enough (SPEED).
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.ScrollView;
using Valdezo.NGUIExtendTools;

namespace Valdezo.Scene.Common.UI.ScrollView
{
	/// <summary>
	/// アニメーションScrollView.
	/// </summary>
    [RequireComponent(typeof(UIWidget))]
	[DisallowMultipleComponent]
	public abstract partial class AnimationScrollView<CellType, DataType> : TouchWidgetBase<CellType> where CellType : AnimationScrollRow
	{
        #region public基础属性
        /// <summary>元データリスト</summary>
		private List<DataType> dataOriginalList = new List<DataType>();
        /// <summary>ソート済みデータリスト</summary>
        private List<DataType> dataSortList = new List<DataType>();
		/// <summary>生成したセルのリスト</summary>
        private List<CellType> cellList = new List<CellType>();
		/// <summary>アニメーションの管理幅(固定値を格納するのでpulicでも安全)</summary>
		protected float baseAnimationTime;
		/// <summary>セルの数</summary>
		[SerializeField] private int cellCount = 5;
		/// <summary>スクロールView内に生成するセル</summary>
		[SerializeField] private CellType cellPrefab_;

		/// <summary>現在のアニメーション時間（スクロール位置）</summary>
		[SerializeField] private float cellAnimationCurrentTime = 0f;
        /// <summary>セル毎のアニメーション感覚(固定値を格納するのでpulicでも安全)</summary>
		private float cellAnimationIntervalTime;
		/// <summary>グループを合わせるセルの基準位置</summary>
		[SerializeField] private GroupReferencePoint groupReferencePoint = GroupReferencePoint.CENTER;
		/// <summary>現在のグループ／セルの入力位置</summary>
		public int currentNoGroup = 0;
		/// <summary>スクロールの向き</summary>
        [SerializeField]
        protected AnimationScrollViewType scrollType = AnimationScrollViewType.HORIZONTAL;
		/// <summary>OverSCroll後のロックの有無のフラグ</summary>
		[SerializeField] private bool isOverScrollLockEnabled = true;
		/// <summary>ドラッグ量に掛ける係数</summary>
		[SerializeField] private float dragPower = 1f;
		/// <summary>描画順制御の有無のフラグ</summary>
		[SerializeField] private bool isDepthControll = false;
		/// <summary>描画順制御の設定</summary>
		[SerializeField] private DepthControllSetting depthControllSetting;
		/// <summary>スライド処理の有無のフラグ</summary>
		[SerializeField] private bool isSlideEnable = true;
		[SerializeField] private SlideSetting slideSetting;
		[SerializeField] protected bool isEasingEnable = true;
		[SerializeField] protected EasingSetting easingSetting;
		[SerializeField] private ScrollEasingType easingType = ScrollEasingType.TIME;
		[SerializeField] private AnimationScrollEasingSpeedSettingContainer easingSpeedSetting;
		[SerializeField] private AnimationScrollEasingTimeSettingContainer easingTimeSetting;
        /// <summary>スクロールバー</summary>
		[SerializeField] private UIProgressBar scrollBar = null;

		/// <summary>元データリスト</summary>
		protected List<DataType> DataOriginalList_
		{
			get { return dataOriginalList; }
		}

		/// <summary>ソート済みデータリスト</summary>
		protected List<DataType> DataSortList_
		{
			get { return dataSortList; }
		}

		/// <summary>生成したセルのリスト</summary>
		protected override List<CellType> CellList_
		{
			get { return cellList; }
		}

		#endregion public基础属性




		#region 基本加载流程

		/// <summary>
		/// Receives a new copy of the original list each time PanelActivate or PanelUpdate runs.
		/// The list it returns becomes DataSortList_, which every cell's Index_ refers to.
		/// </summary>
		protected abstract List<DataType> SortData(List<DataType> dataOriginalCopyList);
		/// <summary>
		/// Called from SetCellContents after the cell's Index_ and IsFakeActive have been set, with
		/// the data at that sorted index.
		/// </summary>
		protected abstract void SetTheContents(CellType cell, int index, DataType data);

		

		protected override void Awake()
		{
			base.Awake();
			// Cell creation runs in Awake, so it comes before any subclass Start that calls
			// PanelActivate, as the sample's does.
			CreateCell();
		}



		protected override void Start()
		{
			base.Start();
		}



		protected virtual void OnDestroy()
		{
			// Stops the Slide and Easing tweens registered on this GameObject so their onupdate
			// callbacks no longer target it.
			iTween.Stop(CachedGameObject_);
		}



		/// <summary>
		/// After a release, OnPress books a TIME snap. This loop adds deltaTime to the booking and,
		/// once easingStartTime has passed, calls FitGroupNo. EasingStart then clears the booking,
		/// so the snap starts only once.
		/// </summary>
		protected override void Update()
		{
			base.Update();
			// The item number is refreshed before UpdateCell because UpdateCell builds its wanted
			// indices around currentNoGroup.
			updateCurrentNoGroup();
			UpdateCell();

			// イージングが有効な場合
			if (isEasingEnable && easingType == ScrollEasingType.TIME && easingTimeSetting.isEasingBook)
			{
				// 時間加算
				easingTimeSetting.easingTempTime += Time.deltaTime;

				// 時間が経過した場合
				if (easingTimeSetting.easingTempTime > easingTimeSetting.easingStartTime)
				{
					// 位置補正処理
					FitGroupNo(currentNoGroup);
				}
			}

			// 「スクロールバー」が存在する場合
			if (scrollBar != null)
			{
				// スクロールバーを更新
				float value = DataSortList_.Count > 1 ? -cellAnimationCurrentTime / (cellAnimationIntervalTime * (DataSortList_.Count - 1f)) : 0f;
				// Maps the scroll time onto 0..1 for the bar; times run negative as the list
				// advances, hence the sign flip. With an interval of 0.2 and 11 items, a time of
				// -1.0 gives 1.0 / (0.2 * 10) = 0.5. With one item or none the bar stays at 0.
				scrollBar.value = value;
			}
		}


		
		/// <summary>
		/// Scratch lists are reused every frame: updateCellShowNoList holds wanted item indices,
		/// and updateCellIgnoreList holds the cells free to be reassigned.
		/// </summary>
		private List<int> updateCellShowNoList = new List<int>();
		private List<CellType> updateCellIgnoreList = new List<CellType>();
		private void UpdateCell()
		{
			updateCellShowNoList.Clear();

			int i, j;

			//受けるポジションへの基準ナンバーリスト作成(0～cellCount)
			if (groupReferencePoint == GroupReferencePoint.CENTER)
			{
				//中心
				updateCellShowNoList.Add(currentNoGroup);
				// CENTER fills the list as current, +1, -1, +2, -2 and so on, so free cells get
				// the nearest indices first. With cellCount 5 and current 7 the list is 7, 8, 6,
				// 9, 5, and an even cellCount yields cellCount+1 entries.
				int floor = Mathf.FloorToInt(cellCount / 2f);
				for (i = 1; i <= floor; i++)
				{
					updateCellShowNoList.Add(currentNoGroup + i);
					updateCellShowNoList.Add(currentNoGroup - i);
				}
			}
			else if (groupReferencePoint == GroupReferencePoint.BEGIN)
			{
				// BEGIN wants the current index through current+cellCount-1.
				for (j = 0; j < cellCount; j++)
				{
					updateCellShowNoList.Add(currentNoGroup + j);
				}
			}


			// 表示済みCellを参照し、下記の処理を行う。
			//		表示済みCellが表示対象の場合、表示要素リストから表示済みインデックスを除外する。
			//		表示済みCellが表示対象外の場合、前回表示対象Cellリストに追加する。
			// 終了処理
			updateCellIgnoreList.Clear();
			foreach (CellType m in CellList_)
			{
				// A shown cell that already holds a wanted index keeps it, and that index is
				// crossed off; every other cell, hidden ones included, becomes free.
				if (m.IsFakeActive && updateCellShowNoList.Contains(m.Index_))
				{
					//表示Cellに含まれる場合
					updateCellShowNoList.Remove(m.Index_);
				}
				else
				{
					//前回表示Cellに含まれる場合
					updateCellIgnoreList.Add(m);
				}
			}


			//updateCellShowNoList残要素セッティング
			foreach (var item in updateCellIgnoreList)
			{
				// Free cells take the remaining wanted indices in list order. An index before 0 or
				// past the last item has no data, so its cell is hidden by scaling it to zero.
				if (updateCellShowNoList[0] < 0)
				{
					//表示すべきセルのインデックスが0以下
					item.IsFakeActive = false;
					updateCellShowNoList.RemoveAt(0);
				}
				else if (DataSortList_.Count <= updateCellShowNoList[0])
				{
					//表示すべきセルのインデックス超
					updateCellShowNoList.RemoveAt(0);
					item.IsFakeActive = false;
				}
				else
				{
					//描画情報のあるセルをセット
					SetCellContents(item, updateCellShowNoList[0]);
					updateCellShowNoList.RemoveAt(0);
				}
			}

			//CellList全体の配置を更新
			foreach (CellType m in CellList_)
			{
				// Only cells kept in place get a new animation time here; cells reassigned above
				// skip this frame.
				if (updateCellIgnoreList.Contains(m))
				{
					continue;
				}

				//表示時間の設定
				float t_time = cellAnimationIntervalTime * m.Index_ - baseAnimationTime / 2 + cellAnimationCurrentTime;

				// Caps every cell time at -0.01, so a cell is never given zero or more; the 0.1 in
				// the example above becomes -0.01.
				if (-0.01f < t_time)
				{
					//0を大きく超えないように
					t_time = -0.01f;
				}

				//アニメーション時間を設定
				m.SetAnimationTime(t_time);
			}

			//描画順の決定
			if (isDepthControll)
			{
				UpdateDepth();
			}
		}



		/// <summary>
		/// セルのリセット
		/// </summary>
		protected void ResetCell()
		{
			foreach (CellType m in CellList_)
			{
				// Reparents each cell under the view and restores its position and scale. Index_
				// -1 marks the cell unassigned, which GetDisplayedCellByIndex skips.
				m.CachedTransform_.parent = CachedTransform_;
				m.CachedTransform_.localPosition = Vector3.zero;
				m.CachedTransform_.localScale = Vector3.one;
				m.Index_ = -1;
				m.IsFakeActive = false;
			}
		}



		/// <summary>
		/// セルの初期描画の更新
		/// </summary>
		protected void ReloadCell()
		{
			updateCurrentNoGroup();

			// The start index is clamped to 0..Count, and cells are filled in order after a full
			// reset. If the data runs out first, the view is activated and the remaining cells
			// stay hidden from ResetCell.
			int base_no = currentNoGroup;

			int maxNo = DataSortList_.Count;

			if (base_no < 0 || maxNo < 0)
			{
				base_no = 0;
			}
			else if (maxNo < base_no)
			{
				base_no = maxNo;
			}

			//リセット
			ResetCell();

			//グループ化していない（一個づつ）描画する場合
			int index = base_no;

			//リストに生成したセルの更新をする
			foreach (CellType m in CellList_)
			{
				if (index >= DataSortList_.Count)
				{
					CachedGameObject_.SetActive(true);
					return;
				}

				SetCellContents(m, index);
				index++;
			}
		}



		/// <summary>
		/// 描画の更新
		/// </summary>
		private void UpdateDepth()
		{
			//受けるポジションの基準
			if (groupReferencePoint == GroupReferencePoint.CENTER)
			{
				//中心で均等にならぶように
				foreach (CellType m in CellList_)
				{
					// Depth falls by cellBaseDiff per step away from the current item, so the
					// centre cell draws on top. With widget depth 10 and diff 2, a cell two items
					// away gets 6.
					int cell_depth = CachedWidget_.depth - Math.Abs(currentNoGroup - m.Index_) * depthControllSetting.cellBaseDiff;
					NguiMisc.SetDepthRecursion(m.CachedTransform_, cell_depth, m.CachedUIWidget_.depth);
				}
			}
		}

		#endregion 基本加载流程




		#region 操作相关
				
		/// <summary>
		/// スクロール操作開始
		/// </summary>
        /// <param name="isTouched">押下中かどうか</param>
		protected override void OnPress(bool isTouched)
		{

			// イージングが有効な場合
			if (isEasingEnable && easingType == ScrollEasingType.TIME)
			{
				// イージング制御を初期化
				easingTimeSetting.easingTempTime = 0;
				// Any press or release cancels a pending TIME snap and restarts its delay count.
				easingTimeSetting.isEasingBook = false;
			}

			// スライド処理が有効な場合
			if (isSlideEnable)
			{
				// A press stops the slide. A release marks sliding before SlideStart, so later
				// drags stop overwriting slideSetting.speed.
				if (isTouched)
				{
					//押下してる時はスライド終了
					SlideStop();
				}
				else
				{
					//離してる時にはスライド発生
					slideSetting.isSliding = true;
					SlideStart();
				}
			}

			// On release the item number is refreshed, so the snap targets the item nearest the
			// released position; the TIME snap itself waits for Update.
			if (isTouched)
			{
				// イージングが有効な場合
				if (isEasingEnable)
				{
					// 位置補正終了
					EasingStop();
				}
			}
			else
			{
				// 現在のグループ情報更新
				updateCurrentNoGroup();

				// イージングが有効な場合
				if (isEasingEnable && easingType == ScrollEasingType.TIME)
				{
					// イージング開始
					easingTimeSetting.isEasingBook = true;
				}
			}

			//物理スクロール用の処理を行う
			base.OnPress(isTouched);
		}



		/// <summary>
		/// スクロール移動
		/// </summary>
		/// <param name='delta'>前回スクロール位置からの相対座標</param>
		protected override void OnDrag(Vector2 delta)
		{
			base.OnDrag(delta);

			//更新する座標の距離を100として格納する
			float scrollCurrentPositionDistance = 0;

			//スクロールの向きによって距離計算の方法を切り替える
			if (scrollType == AnimationScrollViewType.HORIZONTAL)
			{
				// Dragging across the full widget width moves the scroll value by
				// baseAnimationTime. With base 1.0, width 500 and delta.x -50, the step is -0.1,
				// half an item at interval 0.2, before dragPower is applied.
				scrollCurrentPositionDistance = baseAnimationTime * delta.x / CachedWidget_.localSize.x;
			}
			else if (scrollType == AnimationScrollViewType.VERTICAL)
			{
				scrollCurrentPositionDistance = baseAnimationTime * delta.y / CachedWidget_.localSize.y;
			}

			//摩擦係数を掛ける
			scrollCurrentPositionDistance *= dragPower;

			//現在のスクロール位置情報に上書き
			cellAnimationCurrentTime += scrollCurrentPositionDistance;
			// Each drag step is clamped immediately when the over-scroll lock is on.
			FixCellAnimationCurrentTime();

			// スライド処理が有効かつスライド中でない場合
			if (isSlideEnable && !slideSetting.isSliding)
			{
				// The last drag step before release becomes the slide's starting per-update step.
				slideSetting.speed = scrollCurrentPositionDistance;
			}
		}

		#endregion


		#region 滚动处理

		/// <summary>
		/// スクロール補正（オーバースクロールかどうか）
		/// </summary>
		private bool FixCellAnimationCurrentTime()
		{
			//オーバースクロールであった場合
			if (isOverScrollLockEnabled)
			{
				// The allowed range is -interval × Count through +interval; with interval 0.2 and
				// 10 items that is -2.0 to 0.2. OnSlideUpdate uses the returned flag to end a
				// slide that reaches a limit.
				if (cellAnimationIntervalTime < cellAnimationCurrentTime)
				{
					//左／上の未来でスクロールを返す
					cellAnimationCurrentTime = cellAnimationIntervalTime;
					return true;
				}
				else if (cellAnimationCurrentTime < -cellAnimationIntervalTime * DataSortList_.Count)
				{
					//右／下のスクロール制限位置でスクロールを返す
					cellAnimationCurrentTime = -cellAnimationIntervalTime * DataSortList_.Count;
					return true;
				}
			}

			//通常スクロール
			return false;

		}



		//現在のグループ情報更新
		private void updateCurrentNoGroup()
		{
			int currentNo = GetCurrentNo(cellAnimationCurrentTime);
 
			//現在のグループが更新されたら
			if (currentNoGroup != currentNo)
			{
				// Fires only on a change, and before the field is overwritten, so an override
				// still reads the previous value in currentNoGroup.
				OnChangeCurrentNo(currentNo);
			}

			currentNoGroup = currentNo;
		}

		private int GetCurrentNo(float value)
		{
			// Rounds -time / interval to the nearest item: a time of -0.46 with interval 0.2 gives
			// 2.3, so item 2. There is no clamping, so over-scroll can yield -1 or Count.
			return Mathf.RoundToInt(-value / cellAnimationIntervalTime);
		}

		/// <summary>
		/// 現在表示しているセルのナンバーが変わったとき
		/// </summary>
		/// <param name='currentNo'>現在の基準位置</param>
		protected virtual void OnChangeCurrentNo(int currentNo) { }
		#endregion

		#region 獎勵滾動処理

		/// <summary>
		/// スライド開始
		/// </summary>
		private void SlideStart()
		{
			// スライド時のスピード
			float speed = slideSetting.speed;

			// スピードが0の場合
			if (speed == 0)
			{
				// スライド処理を強制終了
				SlideStop();

				// 詰める
				FitGroupNo(currentNoGroup);
				// A zero speed means there was no drag step to carry on. No slide tween starts,
				// and the snap toward the nearest item begins at once.
				return;
			}

			// スライドの実施
			iTween.ValueTo(CachedGameObject_, iTween.Hash("name", SLIDE_NAME, "from", speed, "to", 0, "time", slideSetting.slidingTime, "onupdate", "OnSlideUpdate", "easetype", slideSetting.easeType));
		}


		/// <summary>
		/// スライド更新
		/// </summary>
		/// <param name='value'>値</param>
		private void OnSlideUpdate(float value)
		{
			// イージングが有効かつイージングタイプが移動距離の場合
			if (isEasingEnable && easingType == ScrollEasingType.SPEED && Mathf.Abs(value * baseAnimationTime * 100f) < easingSpeedSetting.easingStartSpeed)
			{
				// スライド処理を強制終了
				SlideStop();

				// 詰める
				FitGroupNo(currentNoGroup);
				// SPEED mode: once a step scaled by baseAnimationTime × 100 falls below
				// easingStartSpeed, the slide ends and the snap begins. For example, step 0.001
				// with base 1.0 scores 0.1.
				return;
			}

			// Each tween value is a per-update step, so the slide distance is the sum of values
			// decaying from the release step to zero.
			cellAnimationCurrentTime += value;
			// Reaching an over-scroll limit ends the slide and eases back to the nearest valid
			// item.
			if (FixCellAnimationCurrentTime())
			{
				//スクロール補正の値によって、ドラック減衰処理を強制終了
				SlideStop();

				//一番近いセルーまで戻るグループへ戻す
				FitGroupNo(currentNoGroup);
				return;
			}

		}


		/// <summary>
		/// スライド停止
		/// </summary>
		private void SlideStop()
		{
			// スライド終了
			slideSetting.isSliding = false;
			// Clearing the speed means a later release without any drag finds zero and snaps
			// instead of sliding again.
			slideSetting.speed = 0f;

			// スライド停止
			iTween.StopByName(SLIDE_NAME);
		}

		/// <summary>
		/// The tween names let StopByName cancel the slide and the snap independently.
		/// </summary>
		private static readonly string EASING_NAME = "Easing";
		private static readonly string SLIDE_NAME = "Slide";
		#endregion


		#region 调用接口

		/// <summary>
		/// 指定したセルの位置に移動する
		/// </summary>
		/// <param name='groupNo'>ナンバー</param>
		public void FitGroupNo(int groupNo)
		{
			//現在のセル群の配置の中から一番近いセルへスクロール位置を補正する。
			int maxNo = DataSortList_.Count - 1;

			// Clamps to 0..Count-1, and an empty list targets 0. The target time is -interval ×
			// groupNo, for example -0.6 for item 3 at interval 0.2.
			if (groupNo < 0 || maxNo < 0)
			{
				groupNo = 0;
			}
			else if (maxNo < groupNo)
			{
				groupNo = maxNo;
			}

			EasingStart(-cellAnimationIntervalTime * groupNo);
		}

		private void EasingStart(float toTime)
		{
			// イージングが有効かつイージングタイプが時間の場合
			if (isEasingEnable && easingType == ScrollEasingType.TIME)
			{
				// イージング中止
				easingTimeSetting.isEasingBook = false;
			}
			// Interpolates from the current scroll time straight to the target with the configured
			// ease and duration, writing each value through OnEasingUpdate.
			iTween.ValueTo(CachedGameObject_,
			               iTween.Hash("name", EASING_NAME,
				"from", cellAnimationCurrentTime,
				"to", toTime,
				"time", easingSetting.easingTime,
				"onupdate", "OnEasingUpdate",
				"easetype", easingSetting.easeType));
		}

		private void OnEasingUpdate(float easingTime)
		{
			// Written directly, without FixCellAnimationCurrentTime.
			cellAnimationCurrentTime = easingTime;
		}

		/// <summary>
		/// 補正位置への移動
		/// </summary>
		private void EasingStop()
		{

			// イージングが有効かつイージングタイプが時間の場合
			if (isEasingEnable && easingType == ScrollEasingType.TIME)
			{
				// イージング中止
				easingTimeSetting.isEasingBook = false;
			}
			iTween.StopByName(EASING_NAME);
		}


		/// <summary>
		/// データの入れ替えを行い、現在の位置を元にセルを描画する
		/// </summary>
		/// <param name='dataList'>生成したいデータリスト</param>
		/// <param name='currentNoGroup'>表示開始位置</param>
		public void PanelActivate(List<DataType> dataList, int currentNoGroup = 0)
		{
			// Keeps the given list by reference and passes SortData a copy. It fills the cells,
			// activates the view, then jumps to the start index, which reassigns cells through
			// UpdateCell. For index 0 the number may already be 0 and the change callback would
			// not fire, so it is raised explicitly.
			dataOriginalList = dataList;
			dataSortList = SortData(new List<DataType>(dataOriginalList));
			ReloadCell();
			CachedGameObject_.SetActive(true);

			//指定座標に移動
			SetScrollPositionByIndex(currentNoGroup);

			// 不定値からの変更ではない場合
			if (currentNoGroup == 0)
			{
				// 強制リセット
				OnChangeCurrentNo(currentNoGroup);
			}
		}



		/// <summary>
		/// 半生成されているセルを更新する
		/// </summary>
		/// <param name='currentNo'>現在指し示しているナンバー</param>
		public void PanelUpdate(int currentNo = -1)
		{
			// Re-sorts the stored original list. The default -1 keeps the current index clamped to
			// 0..Count-1, while any other value is used as given. Cells are reset and rebuilt by
			// the jump, and OnChangeCurrentNo fires in every case.
			dataSortList = SortData(new List<DataType>(dataOriginalList));

			//指定座標に移動
			if (currentNo == -1)
			{
				int maxNo = DataSortList_.Count - 1;

				if (currentNoGroup < 0 || maxNo < 0)
				{
					currentNoGroup = 0;
				}
				else if (maxNo < currentNoGroup)
				{
					currentNoGroup = maxNo;
				}

			}
			else
			{
				currentNoGroup = currentNo;
			}

			ResetCell();
			SetScrollPositionByIndex(currentNoGroup);

			//強制リセットかけます
			OnChangeCurrentNo(currentNoGroup);
		}


		/// <summary>
		/// non-activeにして表示を消す
		/// </summary>
		public void PanelDeactivate()
		{
			dataOriginalList = null;
			CachedGameObject_.SetActive(false);
		}


		private void SetCellContents(CellType cell, int index)
		{
			// Index_ is set before SetTheContents, so the override can read it or call
			// GetDataByCell.
			cell.IsFakeActive = true;
			cell.Index_ = index;
			SetTheContents(cell, index, DataSortList_[index]);
		}

		/// <summary>
		/// 指定位置への移動
		/// </summary>
		/// <param name='index'>指定値</param>
		public void SetScrollPositionByIndex(int index)
		{
			// Both tweens are stopped first, or their next update would overwrite the scroll time
			// set here.
			SlideStop();
			EasingStop();

			//その地点での表示に直す
			cellAnimationCurrentTime = GetCellTime(index);

			updateCurrentNoGroup();
			UpdateCell();
		}

		private float GetCellTime(int index)
		{
			// Item i sits at time -interval × i, with item 0 at 0.
			return -cellAnimationIntervalTime * index;
		}

		/// <summary>
		/// セルからデータを取ってくる
		/// </summary>
		/// <returns>データ</returns>
		/// <param name='cell'>セル</param>
		protected DataType GetDataByCell(AnimationScrollRow cell)
		{
			return DataSortList_[cell.Index_];
		}



		/// <summary>
		/// インデックスからデータが存在するかを判定します
		/// </summary>
		/// <param name="no"></param>
		/// <returns></returns>
		protected bool IsExistDataByIndex(int no)
		{
			// Valid indices are 0..Count-1 of the sorted list.
			if (no < 0 || DataSortList_.Count <= no)
			{
				return false;
			}
			else
			{
				return true;
			}
		}



		/// <summary>
		/// 表示されているセルを添え字で取得する
		/// 添え字は表示しているセルの左上が0で右下に行くにつれ増える
		/// 例：4個並びのセル表示している場合  3 4 5 6が表示されているのならばindexが3で呼ぶとIndex_が6のセルが返る、添え字で指定することを注意！
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected CellType GetDisplayedCellByIndex(int index)
		{
			// Gathers every cell's Index_, sorts them ascending and skips -1. It returns the cell
			// holding the index-th smallest, or null when fewer assigned cells exist.
			var list = new List<int>();
			foreach (var item in CellList_)
			{
				list.Add(item.Index_);
			}

			int currentIndex = 0;
			list.Sort((a, b) => { return a - b; });
			foreach (var no in list)
			{
				if (no < 0)
				{
					//セルを表示していないのでcontinue
					continue;
				}

				if (currentIndex == index)
				{
					//表示順index と添え字indexが同じになったら
					return GetCellByIndex(no);
				}
				currentIndex++;
			}

			return null;
		}



		/// <summary>
		/// AnimationScrollView.CellList_からインデックスを指定し取得します
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected CellType GetCellByIndex(int index)
		{
			// Linear search that returns the first cell whose Index_ matches, or null.
			foreach (var item in CellList_)
			{
				if (index == item.Index_)
				{
					return item;
				}
			}

			return null;
		}
		#endregion


	}
}
