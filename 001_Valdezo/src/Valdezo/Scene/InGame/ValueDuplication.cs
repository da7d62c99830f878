using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.InGame {

	/// <summary>
	/// Collects values and totals them only after ten frames with no new value, so a burst of adds
	/// is applied at once.
	/// </summary>
	public abstract class ValueDuplication : MonoBehaviour {

		#region 外部参照メソッド

		/// <summary>
		/// 追加する値を追加する
		/// </summary>
		/// <param name="addValue">追加する値</param>
		public void Add(int addValue) {
			addValueList_.Add(addValue);
			// Each add restarts the wait, so a steady stream of adds keeps delaying the sum.
			frameCount_ = WaitFrame;
		}

		/// <summary>
		/// 加算が完了してるかを返す
		/// </summary>
		/// <returns>
		/// true:加算が完了してる
		/// false:加算が完了してない
		/// </returns>
		public bool IsSumComplete() {
			// True once the queue has been summed and cleared, or when nothing was ever added.
			return addValueList_.Count <= 0;
		}

		/// <summary>
		/// 値が同じであるかを返す
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>
		/// true:値が同じである
		/// false:値が同じでない
		/// </returns>
		public bool IsSameValue(int value) {
			return sumValue_ == value;
		}

		/// <summary>
		/// 値が同じであるかを返す
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>
		/// 値が同じならその値を、同じでなければ0を返す
		/// </returns>
		public int CheckCheat(int value) {
			// Returns zero when the shown value does not match the internal total.
			return IsSameValue(value) ? value : 0;
		}

		/// <summary>
		/// 合算を行う
		/// </summary>
		protected abstract void ExecuteSum();

		#endregion

		#region 定数(private)

		/// <summary>値を合算するまでのフレーム数</summary>
		private const int WaitFrame = 10;

		#endregion

		#region 変数(protected)

		/// <summary>待機フレーム数カウンター</summary>
		protected int frameCount_ = 0;

		/// <summary>足し合わせた値</summary>
		protected int sumValue_ = 0;

		/// <summary>足し算をする値リスト</summary>
		protected List<int> addValueList_ = new List<int>();

		#endregion

		#region 更新メソッドをオーバーライドしてるメソッド

		/// <summary>
		/// 毎フレーム更新メソッド( LateUpdate )
		/// </summary>
		private void LateUpdate() {
			// Idle until an add starts the countdown.
			if(frameCount_ <= 0) {
				return;
			}

			frameCount_--;

			if(frameCount_ > 0) {
				return;
			}

			frameCount_ = 0;

			// The queue is cleared only after summing, so values added in the same frame are not
			// lost.
			ExecuteSum();
			addValueList_.Clear();
			return;
		}

		#endregion
	}
}
