/*
 * Merges each batch of queued values by adding all of them onto the running total.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame {
	public class ScoreDuplication : ValueDuplication {

		#region 更新メソッドをオーバーライドしてるメソッド

		protected override void ExecuteSum() {
			for(int i = 0; i < addValueList_.Count; i++) {
				sumValue_ += addValueList_[i];
			}
		}

		#endregion
	}
}
