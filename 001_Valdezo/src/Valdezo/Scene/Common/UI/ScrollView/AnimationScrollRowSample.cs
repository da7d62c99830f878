/*
 * Tilts a rotation view based on the row's recent horizontal motion. Each frame Update shifts a
 * five-entry history of local x values and sets the angle to the average of the four older entries
 * minus the oldest, scaled by rotationPower. Rotation sets the angle directly, and RestParam
 * zeroes the history.
 */
namespace Valdezo.Scene.Common.UI.ScrollView {
	using UnityEngine;
	using Valdezo.Scene.Avatar.Parts;

	public class AnimationScrollRowSample : AnimationScrollRow {

		[SerializeField]
		private UILabel indexLabel;

		[SerializeField]
		private RotationView rotationView;

		[SerializeField]
		private float rotationPower = 1f;

		//来たポジションの保持配列
		private float[] pointArray = new float[5];

		public void Rotation(float delta) {	
			this.rotationView.CurrentAngle = delta * rotationPower;
		}

		public void RestParam() {

			for (int i = 0; i < pointArray.Length; i++) {
				pointArray[i] = 0;
			}
		}

		void Update() {

			// Each entry moves down one slot, and the newest x goes in the last slot.
			for (int i = 0; i < pointArray.Length; i++) {
				if (i + 1 < pointArray.Length) {
					pointArray[i] = pointArray[i + 1];
				}
				else {
					pointArray[i] = this.transform.localPosition.x;
				}
			}

			//平均
			// 移動量計算
			var delta = AvaragePoint() - pointArray[0];

			// 回転
			this.rotationView.CurrentAngle = delta * rotationPower;
		}

		float AvaragePoint() {
			int num = 1;
			float value = 0;
			//今現在のポイントを省く
			for (int i = 0; i < pointArray.Length - num; i++) {
				value += pointArray[i];
			}

			return value / (pointArray.Length - num);
		}

		/// <summary>
		/// 管理番号セット
		/// </summary>
		public void SetIndexText(int number) {
			indexLabel.text = string.Empty + number;
		}

	}
}
