/*
 * Slides the character art in from the left while fading it in, and hides it at once, off to the
 * left and fully transparent. The hidden pose is local X -760 with alpha 0, and the shown pose is
 * X -590 with alpha 1. A show therefore moves the art 170 units right over 0.5 s with an OutCirc
 * ease after the given delay. Both show entry points force the hidden pose first, so the tweens
 * always start from it. Only the fade tween is stored in nowDoTween_ and returned to the manager;
 * the move tween is started without being kept.
 */
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene.HomeDialog.CommonUI.Character
{
	public class DialogCharacterController : AbstractHomeDialogCommonUIController
	{
		/// <summary>
		/// Kill(true) completes this tween before the hide or show pose is written over it.
		/// </summary>
		private Tweener nowDoTween_;

		private readonly float ShowLocalPosX = -590f;

		private readonly float HideLocalPosX = -760f;

		private readonly float Duration = 0.5f;

		protected override void Awake()
		{
			base.Awake();
		}

		protected override void Start()
		{
			base.Start();
		}

		public override void Hide()
		{
			if (this.nowDoTween_ != null)
			{
				this.nowDoTween_.Kill(true);
			}

			var position = this.CachedBodyWidget_.cachedTransform.localPosition;
			position.x = HideLocalPosX;

			this.CachedBodyWidget_.cachedTransform.localPosition = position;
			this.CachedBodyWidget_.color = new Color(1, 1, 1, 0);
		}

		public override void Show()
		{
			if (this.nowDoTween_ != null)
			{
				this.nowDoTween_.Kill(true);
			}

			var position = this.CachedBodyWidget_.cachedTransform.localPosition;
			position.x = this.ShowLocalPosX;

			this.CachedBodyWidget_.cachedTransform.localPosition = position;
			this.CachedBodyWidget_.color = new Color(1, 1, 1, 1);
		}

		public override Tweener ExecHideAnimation(AbstractDialogDisplay current, AbstractDialogDisplay target)
		{
			if (this.nowDoTween_ != null)
			{
				this.nowDoTween_.Kill(true);
			}

			this.Hide();
			return null;
		}

		public override Tweener ExecLastHideAnimation(AbstractDialogDisplay current)
		{
			if (this.nowDoTween_ != null)
			{
				this.nowDoTween_.Kill(true);
			}

			this.Hide();
			return null;
		}

		public override Tweener ExecShowAnimation(AbstractDialogDisplay current, AbstractDialogDisplay target, float delay)
		{
			// With a Hide setting the character stays in the pose left by the preceding hide call.
			if (target.DialogCharactorSetting_.State_ == AbstractHomeDialogCommonUIController.State.Hide)
			{
				return null;
			}

			if (this.nowDoTween_ != null)
			{
				this.nowDoTween_.Kill(true);
			}

			this.Hide();

			this.CachedBodyWidget_.cachedTransform.DOLocalMoveX(this.ShowLocalPosX, this.Duration, false).SetEase(Ease.OutCirc).SetDelay(delay);
			// SetOptions(true) makes this Color tween change alpha only, so alpha goes from 0 to 1
			// while RGB stay as Hide set them.
			this.nowDoTween_ = DOTween.To(
				() =>
				{
					return this.CachedBodyWidget_.color;
				},
				(Color x) =>
				{
					this.CachedBodyWidget_.color = x;
				},
				new Color(1, 1, 1, 1),
				this.Duration
			).SetOptions(true).SetEase(Ease.OutCirc).SetDelay(delay);

			return this.nowDoTween_;
		}

		public override Tweener ExecFirstShowAnimation(AbstractDialogDisplay target, float delay)
		{
			// Hides before the state check, so a first show with a Hide setting still leaves the
			// character hidden.
			this.Hide();
			if (target.DialogCharactorSetting_.State_ == AbstractHomeDialogCommonUIController.State.Hide)
			{
				return null;
			}

			this.CachedBodyWidget_.cachedTransform.DOLocalMoveX(this.ShowLocalPosX, this.Duration, false).SetEase(Ease.OutCirc).SetDelay(delay);
			this.nowDoTween_ = DOTween.To(
				() =>
				{
					return this.CachedBodyWidget_.color;
				},
				(Color x) =>
				{
					this.CachedBodyWidget_.color = x;
				},
				new Color(1, 1, 1, 1),
				this.Duration
			).SetOptions(true).SetEase(Ease.OutCirc).SetDelay(delay);

			return this.nowDoTween_;
		}
	}
}
