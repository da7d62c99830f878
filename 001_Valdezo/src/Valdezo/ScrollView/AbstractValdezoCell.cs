/*
 * Base for a scroll-list cell. It holds the cell's index, a touch position and two per-gesture
 * callbacks. It derives its rectangle from its local position and a size that subclasses supply,
 * along with the cached object and transform.
 */
using System;
using UnityEngine;

namespace Valdezo.ScrollView
{
	public abstract class AbstractValdezoCell : MonoBehaviour
	{
		[SerializeField]
		private int index_;
		protected Action<bool> onPressInCell_;
		protected Action<Vector2> onDragInCell_;

		/*-----properties-----*/

		public int Index_
		{
			get { return index_; }
			set { index_ = value; }
		}

		/// <summary>
		/// Corners come in the order lower-left, upper-left, upper-right, lower-right, with z left
		/// at 0. A new array is built on each read, so callers may change it, as the drag panel
		/// does when it shifts the corners by its own offsets.
		/// </summary>
		public virtual Vector3[] LocalCorners_
		{
			get
			{
				float left = CachedTransform_.localPosition.x - Size_.x * 0.5f;
				float lower = CachedTransform_.localPosition.y - Size_.y * 0.5f;
				float right = CachedTransform_.localPosition.x + Size_.x * 0.5f;
				float upper = CachedTransform_.localPosition.y + Size_.y * 0.5f;

				var result = new Vector3[4];
				result[0] = new Vector3(left, lower);
				result[1] = new Vector3(left, upper);
				result[2] = new Vector3(right, upper);
				result[3] = new Vector3(right, lower);
				return result;
			}
		}

		/// <summary>
		/// 非永続的(タップ、ドラッグ終了までしか残らない) 指定してよい。
		/// </summary>
		public Action<bool> OnPressInCell_
		{
			get { return onPressInCell_; }
			set { onPressInCell_ = value; }
		}

		/// <summary>
		/// 非永続的(タップ、ドラッグ終了までしか残らない) 指定してよい。
		/// </summary>
		public Action<Vector2> OnDragInCell_
		{
			get { return onDragInCell_; }
			set { onDragInCell_ = value; }
		}

		/// <summary>
		/// cell毎に所有しているが、タップ、ドラッグをまたぐ処理が必要な場合のみ使用する
		/// </summary>
		public Vector3 TouchPosOnCell_ { get; set; }

		/*-----abstract-----*/
		public abstract GameObject CachedGameObject_ { get; }
		public abstract Transform CachedTransform_ { get; }
		public abstract Vector2 Size_ { get; }
	}
}
