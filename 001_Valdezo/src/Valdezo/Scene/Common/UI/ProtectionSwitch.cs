/*
 * A two-state protection switch: on and off containers show the current protection value. Taps, or
 * horizontal drags of at least 5 units toward the other state, play a sound and call the change
 * callback. OnClick and OnDragEnd do not change protection_ themselves; what is shown changes only
 * through Switch or SetUp. In deactivated mode both containers are hidden and the collider is off.
 */
namespace Valdezo.Scene.Common.UI {
	using UnityEngine;

	/// <summary>
	/// The BoxCollider receives the NGUI events and is toggled in SetUp and Deactivate; this
	/// attribute makes sure GetComponent finds it.
	/// </summary>
	[RequireComponent(typeof(BoxCollider))]
	public class ProtectionSwitch : MonoBehaviour, Valdezo.Common.NguiUIEventTriggerImpl {

		private const float judgeDragAmount = 5f;

		[SerializeField] private GameObject onSwitchContainer_;
		[SerializeField] private GameObject offSwitchContainer_;

		private int protection_;
		private System.Action OnChangeAction_;
		private Vector2 moveValue_;

		/// <summary>
		/// Logs with a stack trace when an editor reference is missing; OnValidate runs it only in
		/// the editor while not playing and only when the object is active.
		/// </summary>
		private bool Valid() {
			if (onSwitchContainer_ == null || offSwitchContainer_ == null) {
				Valdezo.Debug.Log.WithStack("onSwitchContainer_ or offSwitchContainer_ have not been set");
				return false;
			}

			return true;
		}

		private void OnValidate() {
			if (!Application.isPlaying && NGUITools.GetActive(this)) {
				Valid();
			}
		}

		/// <summary>
		/// 賽長は見れらるが押せないモードの処理
		/// </summary>
		private void Deactivate() {
			onSwitchContainer_.SetActive(false);
			offSwitchContainer_.SetActive(false);
			GetComponent<BoxCollider>().enabled = false;
		}

		/// <summary>
		/// スイッチ情報読み込み
		/// </summary>
		public void SetUp(int protection, System.Action onChangeAction, bool deactivate = false) {

			// In deactivated mode protection_ and the callback are left unset, and Deactivate turns
			// the collider off, so no tap reaches OnChangeAction_; a reused switch set up again turns it back on.
			if (deactivate) {
				Deactivate();
				return;
			}

			protection_ = protection;
			OnChangeAction_ = onChangeAction;
			GetComponent<BoxCollider>().enabled = true;
			ChangeSprite();
		}

		/// <summary>
		/// 表示を切り替え
		/// </summary>
		private void ChangeSprite() {
			if (protection_ == (int)Data.RequestPropertyValue.PROTECTION.ON) {
				onSwitchContainer_.SetActive(true);
				offSwitchContainer_.SetActive(false);
			}
			else {
				onSwitchContainer_.SetActive(false);
				offSwitchContainer_.SetActive(true);
			}
		}

		/// <summary>
		/// スイッチを切り替える
		/// </summary>
		public void Switch() {
			// Any value other than OFF becomes OFF, and OFF becomes ON; ChangeSprite then shows
			// the new state.
			protection_ = (protection_ != (int)Data.RequestPropertyValue.PROTECTION.OFF) ? (int)Data.RequestPropertyValue.PROTECTION.OFF : (int)Data.RequestPropertyValue.PROTECTION.ON;
			ChangeSprite();
		}

		#region Common.NguiUIEventTriggerImpl

		public virtual void OnHover(bool isOver) {

		}

		public virtual void OnPress(bool pressed) {

		}

		public virtual void OnSelect(bool selected) {

		}

		public virtual void OnClick() {
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			OnChangeAction_();
		}

		public virtual void OnDoubleClick() {

		}

		public virtual void OnDragOver(GameObject go) {

		}

		public virtual void OnDragOut(GameObject go) {

		}

		public virtual void OnDragStart() {
			// Resets the running total so each drag is measured on its own.
			moveValue_ = Vector2.zero;
		}

		public virtual void OnDrag(Vector2 delta) {
			moveValue_ += delta;
		}

		public virtual void OnDragEnd() {

			// moveValue_ sums every delta since OnDragStart. Rightward 5 or more while OFF, or
			// leftward 5 or more while ON, asks for a change; shorter drags, or drags toward the
			// current state, do nothing.
			if (moveValue_.x >= judgeDragAmount && protection_ == (int)Data.RequestPropertyValue.PROTECTION.OFF) {
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				OnChangeAction_();
			}
			else if (moveValue_.x <= -judgeDragAmount && protection_ == (int)Data.RequestPropertyValue.PROTECTION.ON) {
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				OnChangeAction_();
			}
		}

		#endregion
	}
}
