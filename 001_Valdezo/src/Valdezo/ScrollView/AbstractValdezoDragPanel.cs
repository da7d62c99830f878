/*
 * Turns press and drag events on a panel into cell callbacks and scroll view movement. On press,
 * the screen position is mapped into the panel's local space and the cell under it is found among
 * the cell groups that subclasses fill. Press and drag then go to that cell, and release fires the
 * normal-tap action unless a drag or long press came first. Update times the hold to fire the
 * long-tap action and blocks scrolling until the cell is let go. It then lets subclasses refresh
 * the scroll bar and cell groups. Cells are built by CreateCell from Awake, before OnAwake.
 */
using System;
using System.Collections.Generic;
using Valdezo.Common;
using UnityEngine;

namespace Valdezo.ScrollView
{
	[RequireComponent(typeof(UIWidget))]
	public abstract class AbstractValdezoDragPanel<T> : MonoBehaviour, ValdezoDragPanelTouchEvent where T : AbstractValdezoCell
	{
		/*-----fields-----*/
		private Camera mCamera_;
		private UIWidget mWidget_;
		private T beganTouchedCell_;
		/// <summary>
		/// Seconds the current press has been held while a tap is still possible; it is reset to
		/// zero on every press and release.
		/// </summary>
		private float touchSecond_;
		/// <summary>
		/// True from a press until a drag, a long press or the release. It gates both the tap on
		/// release and the long-press timer.
		/// </summary>
		private bool isEnabledRecognizeTap_;
		private BoxCollider panelCollider_;
		[SerializeField, ReadOnly]
		protected bool isDisableDrag;
		[SerializeField, ReadOnly]
		private bool isTempProtectDrag;

		[SerializeField]
		protected UIScrollView scrollView_;
		[SerializeField]
		protected UIWidget cellParentpanel_;

		/// <summary>
		/// Searched group by group, in list order, by FindTouchedCell; the first cell whose
		/// rectangle holds the touch wins where rectangles overlap.
		/// </summary>
		private LinkedList<List<T>> cellGroupList_ = new LinkedList<List<T>>();
		private readonly float LongPressJudgeSecond = 1.0f;



		/*-----properties-----*/

		public BoxCollider PanelCollider_
		{
			get
			{
				if (panelCollider_ == null)
				{
					panelCollider_ = GetComponent<BoxCollider>();
				}
				return panelCollider_;
			}
		}

		/// <summary>
		/// Touch is switched by enabling the panel's collider, so a BoxCollider is needed on the
		/// same object.
		/// </summary>
		protected bool IsDisableTouch_
		{
			get { return !PanelCollider_.enabled; }
			set { PanelCollider_.enabled = !value; }
		}

		public GameObject CachedGameObject_
		{
			get { return CachedWidget_.cachedGameObject; }
		}

		public Transform CachedTransform_
		{
			get { return CachedWidget_.cachedTransform; }
		}

		public Camera CachedCamera_
		{
			get
			{
				if (!mCamera_)
				{
					mCamera_ = NGUITools.FindCameraForLayer(CachedGameObject_.layer);
				}
				return mCamera_;
			}
		}

		public UIWidget CachedWidget_
		{
			get
			{
				if (!mWidget_)
				{
					mWidget_ = GetComponent<UIWidget>();
				}
				return mWidget_;
			}
		}

		public LinkedList<List<T>> CellGroupList_
		{
			get { return cellGroupList_; }
		}

		/// <summary>
		/// 実体は Cells Panelが所有しているが、指定はDrag Panelから行う
		/// </summary>
		protected Action<T> NormalTapAction_
		{
			get; set;
		}

		/// <summary>
		/// 実体は Cells Panelが所有しているが、指定はDrag Panelから行う
		/// </summary>
		protected Action<T> LongTapAction_
		{
			get; set;
		}

		/*-----unity methods-----*/
		private void Awake()
		{
			// Caches are filled and the scroll position is reset before CreateCell, so subclass
			// cell creation sees a reset view; scrollView_ must be assigned, as it is used
			// directly here.
			mCamera_ = NGUITools.FindCameraForLayer(CachedGameObject_.layer);
			mWidget_ = GetComponent<UIWidget>();
			panelCollider_ = GetComponent<BoxCollider>();
			isDisableDrag = false;
			scrollView_.ResetPosition();
			CreateCell();

			OnAwake();
		}

		private void Start()
		{
			beganTouchedCell_ = null;

			OnStart();
		}

		/*-----public methods-----*/
		public virtual void OnPress(bool isTouched)
		{
			// The first touch is used when touches exist, else the mouse. The cell found, if any,
			// gets its press callback and a TouchPosOnCell_ in its own local space.
			if (isTouched)
			{
				if (Input.touchSupported && Input.touchCount > 0)
				{
					var touch = Input.GetTouch(0);
					var touchPos = touch.position;
					beganTouchedCell_ = FindTouchedCell(ConvertPosOnDragPanel(new Vector3(touchPos.x, touchPos.y)));
				}
				else
				{
					beganTouchedCell_ = FindTouchedCell(ConvertPosOnDragPanel(Input.mousePosition));
				}
				if (beganTouchedCell_ != null)
				{
					if (beganTouchedCell_.OnPressInCell_ != null)
					{
						beganTouchedCell_.OnPressInCell_(true);
					}
					if (Input.touchSupported && Input.touchCount > 0)
					{
						var touch = Input.GetTouch(0);
						var touchPos = touch.position;
						beganTouchedCell_.TouchPosOnCell_ = ConvertPosOnAnyPanel(beganTouchedCell_.CachedTransform_, new Vector3(touchPos.x, touchPos.y));
					}
					else
					{
						beganTouchedCell_.TouchPosOnCell_ = ConvertPosOnAnyPanel(beganTouchedCell_.CachedTransform_, Input.mousePosition);
					}
				}
			}
			else
			{
				if (beganTouchedCell_ != null)
				{
					if (beganTouchedCell_.OnPressInCell_ != null)
					{
						beganTouchedCell_.OnPressInCell_(false);
					}
				}

				// A tap fires only if tap recognition survived from the press, that is, no drag
				// and no long press came in between.
				if (beganTouchedCell_ && isEnabledRecognizeTap_)
				{
					if (NormalTapAction_ != null)
					{
						NormalTapAction_(beganTouchedCell_);
					}
				}
				beganTouchedCell_ = null;
			}
			// A press arms tap recognition and a release disarms it; the hold timer restarts
			// either way before the event reaches the scroll view.
			isEnabledRecognizeTap_ = isTouched;
			touchSecond_ = 0;
			scrollView_.Press(isTouched);
		}

		public virtual void OnDrag(Vector2 delta)
		{
			if (beganTouchedCell_ != null)
			{
				if (beganTouchedCell_.OnDragInCell_ != null)
				{
					beganTouchedCell_.OnDragInCell_(delta);
				}
			}
			// Any drag event, even with a zero delta, cancels the pending tap and long press for
			// this gesture.
			isEnabledRecognizeTap_ = false;
			if (isDisableDrag || isTempProtectDrag)
			{
				return;
			}
			scrollView_.Drag();
		}

		protected void Update()
		{
			if (beganTouchedCell_)
			{
				if (isEnabledRecognizeTap_)
				{
					touchSecond_ += Time.deltaTime;
					// With the 1.0 second threshold at 60 frames per second, about 60 held frames
					// with no drag reach this. Clearing recognition makes it fire at most once per
					// press, even when no long-tap action is set.
					if (touchSecond_ >= LongPressJudgeSecond)
					{
						if (LongTapAction_ != null)
						{
							isTempProtectDrag = true;
							LongTapAction_(beganTouchedCell_);
						}
						isEnabledRecognizeTap_ = false;
					}
				}
			}
			if (beganTouchedCell_ == null)
			{
				isTempProtectDrag = false;
			}

			UpdateScrollBar();
			UpdateCellGroupList();
			OnUpdate();
		}

		/*-----protected methods-----*/

		protected Vector3 ConvertPosOnDragPanel(Vector3 pos)
		{
			return ConvertPosOnAnyPanel(CachedWidget_.cachedTransform, pos);
		}

		/// <summary>
		/// The screen position goes to world space through the panel's camera, then into
		/// panelTrans's local space; the input z goes to ScreenToWorldPoint as it is.
		/// </summary>
		protected Vector3 ConvertPosOnAnyPanel(Transform panelTrans, Vector3 pos)
		{
			return panelTrans.InverseTransformPoint(CachedCamera_.ScreenToWorldPoint(pos));
		}

		/// <summary>
		/// cell中途で見切れてないか調べる
		/// cellGroupの全てのcellがcellの表示領域内にはいっている
		/// </summary>
		/// <returns><c>true</c>, if cell in panel was ared, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		protected bool IsAllCellGroupInPanel(List<T> cellList)
		{
			// An empty list gives true.
			foreach (var cell in cellList)
			{
				if (!IsCellInPanel(cell))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// cellの表示領域に、cellGroupの中から部分的に一つでもcellが見切れて入ってないか調べる
		/// </summary>
		/// <returns><c>true</c>, if cell in panel was ared, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		protected bool IsPartCellGroupInPanel(List<T> cellList)
		{
			// An empty list gives false.
			foreach (var cell in cellList)
			{
				if (IsCellInPanel(cell))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// cellの表示領域に中途で見切れて入ってないか調べる
		/// </summary>
		/// <returns><c>true</c>, if panel was ared, <c>false</c> otherwise.</returns>
		/// <param name="cell">Cell.</param>
		protected bool IsCellInPanel(T cell)
		{
			// Cell corners are moved by the scroll panel and cell parent offsets so both sets share
			// the drag panel's space, as FindTouchedCell does.
			var drag_panel_corners = CachedWidget_.localCorners;
			var cell_corners = cell.LocalCorners_;
			for (int i = 0; i < cell_corners.Length; i++)
			{
				// Corner 0 is lower-left, 1 upper-left and 3 lower-right for both the cell and the
				// panel's localCorners.
				cell_corners[i] += scrollView_.panel.cachedTransform.localPosition + cellParentpanel_.cachedTransform.localPosition;
			}
			var left_right_boundary_flag = cell_corners[3].x < drag_panel_corners[0].x || drag_panel_corners[3].x < cell_corners[0].x;
			var upper_lower_boundary_flag = cell_corners[1].y < drag_panel_corners[0].y || drag_panel_corners[1].y < cell_corners[0].y;
			// The cell counts as in the panel when the rectangles overlap at all, touching edges
			// included. With the panel x from -100 to 100 and a cell from 90 to 310, neither side
			// test holds, so the result is true.
			return !(left_right_boundary_flag || upper_lower_boundary_flag);
		}

		protected virtual void OnAwake()
		{
		}

		protected virtual void OnStart()
		{
		}

		/// <summary>
		/// Draw block
		/// Update外のみのタイミングなら必要無しだが・・・
		/// </summary>
		protected virtual void OnUpdate()
		{
		}

		/*-----protected abstract methods-----*/

		protected abstract void CreateCell();

		public abstract void UpdateCellGroupList();

		public abstract void UpdateScrollBar();

		/*-----protected methods-----*/

		protected void InitPanel()
		{
			var panel = scrollView_.panel;
			if (panel == null)
			{
				// Falls back to the UIPanel on the scroll view's object when the scroll view has
				// no panel set.
				panel = scrollView_.GetComponent<UIPanel>();
			}

			// UIPanelの位置を初期化--pivotのステータスの位置から
			panel.clipOffset = Vector2.zero;
			panel.cachedTransform.localPosition = Vector3.zero;
			cellParentpanel_.cachedTransform.localPosition = Vector3.zero;

			// Cellsを保持するUIWidgetをanchorのデータで初期化
			cellParentpanel_.rightAnchor.absolute = 0;
			cellParentpanel_.bottomAnchor.absolute = 0;
			cellParentpanel_.ResetAnchors();
			cellParentpanel_.UpdateAnchors();
		}

		/// <summary>
		/// タッチされているCellを探す
		/// </summary>
		/// <returns>if there is the touched cell, return it. otherwise return null.</returns>
		protected virtual T FindTouchedCell(Vector3 touchPosOnDragPanel)
		{
			// Taking off the scroll panel and cell parent offsets puts the touch in the space of
			// the cells' local positions. For example, x 50 with the panel at -200 and the parent
			// at 0 gives 250, inside a 220-wide cell at 310 (200 to 420, edges inclusive).
			var touchPos = touchPosOnDragPanel - scrollView_.panel.cachedTransform.localPosition - cellParentpanel_.cachedTransform.localPosition;
			foreach (var cellGroup in CellGroupList_)
			{
				foreach (var cell in cellGroup)
				{
					var pos = cell.CachedTransform_.localPosition;

					if (pos.x - cell.Size_.x * 0.5f <= touchPos.x
						&& touchPos.x <= pos.x + cell.Size_.x * 0.5f
						&& pos.y - cell.Size_.y * 0.5f <= touchPos.y
						&& touchPos.y <= pos.y + cell.Size_.y * 0.5f)
					{
						return cell;
					}
				}
			}
			return null;
		}

		/*-----scroll bar event-----*/
		public Vector2 GetScrollBarDragAmount()
		{
			// An axis without a scroll bar reports 0.
			float x = (scrollView_.horizontalScrollBar == null) ? 0.0f : scrollView_.horizontalScrollBar.value;
			float y = (scrollView_.verticalScrollBar == null) ? 0.0f : scrollView_.verticalScrollBar.value;
			return new Vector2(x, y);
		}

		public void SetScrollBarDragAmount(float x, float y, bool updateFlag)
		{
			scrollView_.SetDragAmount(x, y, updateFlag);
		}

		/*-----end-----*/
	}
}
