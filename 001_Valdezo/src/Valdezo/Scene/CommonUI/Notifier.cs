/*
 * Drives one notification banner through an Animator. SetUp writes the label, shows the gift or
 * info icon and fires the start trigger. A click or a net rightward drag then requests a skip once
 * per run. OnCompleteAction runs the callback given to SetUp at most once and clears IsAnimating,
 * which callers read to tell whether a run is in progress. Re-enabling the object restarts a run
 * that is still marked as animating.
 */
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{
	[RequireComponent(typeof(BoxCollider))]
	public class Notifier : MonoBehaviour, Valdezo.Common.NguiUIEventTriggerImpl
	{
		private static readonly string TRIGGER_START = "StartTrigger";
		private static readonly string TRIGGER_SKIP = "isSkip";
		private static readonly string TRIGGER_PAUSE = "PauseTrigger";

		public bool IsAnimating { get; protected set; }

		[SerializeField] protected Animator animator_ = null;
		[SerializeField] private GameObject gift_ = null;
		[SerializeField] private GameObject info_ = null;
		[SerializeField] private UILabel label_ = null;


		private UIWidget widget_;
		public UIWidget CachedWidget_
		{
			get
			{
				if (!widget_)
				{
					widget_ = GetComponent<UIWidget>();
				}
				return widget_;
			}
		}
		public GameObject CachedGameObject_
		{
			get
			{
				return CachedWidget_.cachedGameObject;
			}
		}

		private Vector2 moveValue_;
		private bool skipping_;
		protected System.Action animationCompleteAction_;

		public enum NotifyIconType
		{
			Gift = 0,
			Info = 1	// 他施設のショートカットなど
		}

		#region Cycle
		bool Valid()
		{
			if (this.animator_ == null)
			{
				Debug.Log.WithStack("animator_ have not been set");
				return false;
			}

			if (gift_ == null)
			{
				Debug.Log.WithStack("gift_ have not been set");
				return false;
			}

			if (info_ == null)
			{
				Debug.Log.WithStack("info_ have not been set");
				return false;
			}

			if (label_ == null)
			{
				Debug.Log.WithStack("label_ have not been set");
				return false;
			}

			return true;
		}

		void OnValidate()
		{
			if (!Application.isPlaying &&
				NGUITools.GetActive(this))
			{
				Valid();
			}
		}

		void OnEnable()
		{
			// Resets and pauses first; a run still marked as animating is then started over with
			// skip cleared.
			ResetAnimation();
			if (IsAnimating) {
				skipping_ = false;
				StartAnimation ();
			}
		}

		protected void ResetAnimation()
		{
			animator_.ResetTrigger (TRIGGER_SKIP);
			animator_.ResetTrigger (TRIGGER_START);
			animator_.SetTrigger (TRIGGER_PAUSE);
		}

		private void StartAnimation()
		{
			animator_.SetTrigger (TRIGGER_START);
		}
		#endregion


		public void SetUp(System.Action complete, string message, NotifyIconType iconType)
		{
			// Reset comes before start, so calling SetUp during a run restarts it. The previous
			// completion callback is replaced without being run.
			ResetAnimation ();

			skipping_ = false;
			IsAnimating = true;
			StartAnimation ();
			label_.text = message;

			if (iconType == NotifyIconType.Gift) {
				gift_.SetActive (true);
				info_.SetActive (false);
			} else if (iconType == NotifyIconType.Info) {
				gift_.SetActive (false);
				info_.SetActive (true);
			}
			animationCompleteAction_ = complete;
		}

		#region Event
		public virtual void OnHover(bool isOver){}
		public virtual void OnPress(bool pressed){}
		public virtual void OnSelect(bool selected){}
		public virtual void OnClick()
		{
            // A skip is requested once per run; skipping_ is cleared again by SetUp, by the
            // restart in OnEnable or by OnCompleteAction.
            if (skipping_ == false)
			{
				animator_.SetBool (TRIGGER_SKIP, true);
				skipping_ = true;
			}
		}
		public virtual void OnDoubleClick() {}
		public virtual void OnDragOver(GameObject go) {}
		public virtual void OnDragOut(GameObject go) {}

		public virtual void OnDragStart()
		{
			moveValue_ = Vector2.zero;
		}
		public virtual void OnDrag(Vector2 delta)
		{
			moveValue_ += delta;
		}
		public virtual void OnDragEnd()
		{
			// Only a net rightward drag skips. For example, drags of +30 and -10 px sum to +20 and
			// skip, while a net zero or leftward drag does not.
			if (moveValue_.x > 0f && skipping_ == false)
			{
				animator_.SetBool (TRIGGER_SKIP, true);
				skipping_ = true;
			}
		}
        #endregion

        #region Callback
        protected void OnCompleteAction()
        {
			skipping_ = false;
            if (animationCompleteAction_ != null)
            {
                // The field is cleared before invoking. A callback that calls SetUp again keeps
                // its new callback, and a repeated completion does not rerun the old one.
                var tempAction = animationCompleteAction_;
                animationCompleteAction_ = null;

                tempAction ();
            }
            IsAnimating = false;
        }
        #endregion

		public void GameStartButtonAnimation()
		{
		}
	}
}
