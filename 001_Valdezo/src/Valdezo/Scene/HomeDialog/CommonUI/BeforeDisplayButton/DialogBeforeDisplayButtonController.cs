/*
 * Toggles a back button that returns the dialog to a chosen earlier display. When a display whose
 * setting is not Hide is shown, both show methods store that setting's target display and activate
 * the button's body. Any hide clears the stored target to None and deactivates the body. A click
 * asks the HomeDialogManager found among the parents to change to the stored display.
 */
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene.HomeDialog.CommonUI.BeforeDisplayButton
{
	public class DialogBeforeDisplayButtonController : AbstractHomeDialogCommonUIController
	{
		public UILabel CachedTextLabel_
		{
			get
			{
				return this.textLabel_;
			}
		}

		private HomeDialogManager homeDialogManager_;

		[SerializeField]
		private UILabel textLabel_;

		private HomeDialogDisplay targetDisplay_;

		protected override void Awake()
		{
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();

			// Looked up in Start rather than Awake, so OnButtonOfBeforeDisplay can only work after
			// Start has run.
			this.homeDialogManager_ = NGUITools.FindInParents<HomeDialogManager>(this.gameObject);
		}

		public override void Hide()
		{
			this.CachedBodyWidget_.cachedGameObject.SetActive(false);
		}

		public override void Show()
		{
			this.CachedBodyWidget_.cachedGameObject.SetActive(true);
		}

		public override Tweener ExecHideAnimation(AbstractDialogDisplay current, AbstractDialogDisplay target)
		{
			this.targetDisplay_ = HomeDialogDisplay.None;
			this.Hide();
			return null;
		}

		public override Tweener ExecLastHideAnimation(AbstractDialogDisplay current)
		{
			this.targetDisplay_ = HomeDialogDisplay.None;
			this.Hide();
			return null;
		}

		public override Tweener ExecShowAnimation(AbstractDialogDisplay current, AbstractDialogDisplay target, float delay)
		{
			if (target.DialogBeforeDisplayButtonSetting_.State_ == AbstractHomeDialogCommonUIController.State.Hide)
			{
				return null;
			}

			this.SetBeforeDisplayButton(target.DialogBeforeDisplayButtonSetting_.TargetBeforeDisplay_);
			this.Show();

			// Returns null, so this part never sets the length of the manager's transitions.
			return null;
		}

		public override Tweener ExecFirstShowAnimation(AbstractDialogDisplay target, float delay)
		{
			if (target.DialogBeforeDisplayButtonSetting_.State_ == AbstractHomeDialogCommonUIController.State.Hide)
			{
				return null;
			}

			this.SetBeforeDisplayButton(target.DialogBeforeDisplayButtonSetting_.TargetBeforeDisplay_);
			this.Show();

			return null;
		}

		public void OnButtonOfBeforeDisplay()
		{
			// None means a hide has run since the last show, so the click does nothing.
			if (this.targetDisplay_ == HomeDialogDisplay.None)
			{
				return;
			}

			// Passes SpesialProcessInTargetDisplay.None, so the destination display gets no
			// special processing.
			this.homeDialogManager_.ChangeDisplay(this.targetDisplay_, SpesialProcessInTargetDisplay.None);
		}

		private void SetBeforeDisplayButton(HomeDialogDisplay target)
		{
			this.targetDisplay_ = target;
		}
	}
}
