/*
 * Merges each batch of queued values by keeping the largest one seen so far.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame {
	public class ComboDuplication : ValueDuplication {

		protected override void ExecuteSum() {
			for(int i=0; i<addValueList_.Count; i++) {
				if(sumValue_ <= addValueList_[i]) {
					sumValue_ = addValueList_[i];
				}
			}
		}
	}
}
