/*
 * Base class for the common dialog parts that the manager animates as a list. In Awake each part
 * activates its body and sets a show delay of 0, and in Start it hides itself. Subclasses supply
 * immediate Hide and Show and the four animated entry points, each returning a tween or null when
 * nothing animates. A subclass must call base.Awake before overriding DelayTimeShow_.
 */
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.HomeDialog.CommonUI
{
	public abstract class AbstractHomeDialogCommonUIController : MonoBehaviour
	{
		public float DelayTimeShow_ { get; protected set; }

		public enum State
		{
			Hide,
			Show
		}

		public UIWidget CachedBodyWidget_
		{
			get
			{
				return this.bodyWidget_;
			}
		}

		[SerializeField]
		private UIWidget bodyWidget_;

		protected virtual void Awake()
		{
			this.bodyWidget_.cachedGameObject.SetActive(true);
			this.DelayTimeShow_ = 0f;
		}

		protected virtual void Start()
		{
			this.Hide();
		}

		public abstract void Hide();

		public abstract void Show();

		public abstract Tweener ExecHideAnimation(AbstractDialogDisplay current, AbstractDialogDisplay target);

		public abstract Tweener ExecLastHideAnimation(AbstractDialogDisplay current);

        public abstract Tweener ExecShowAnimation(AbstractDialogDisplay current, AbstractDialogDisplay target, float delay);

		public abstract Tweener ExecFirstShowAnimation(AbstractDialogDisplay target, float delay);
	}
}
