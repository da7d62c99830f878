/*
 * TouchWidget caches a UIWidget's GameObject and Transform, works out the widget's rectangle
 * corners from its pivot, and draws them as scene gizmos. AnimationScrollRow places a row by
 * sampling a looping Animation clip held at speed 0: SetAnimationTime picks the time, so the
 * clip's pose at that time becomes the row's position in the scroll. Setting IsFakeActive to false
 * stops the clip and moves the row far away instead of deactivating it; setting it back to true
 * reapplies the stored time.
 */
namespace Valdezo.Scene.Common.UI.ScrollView {
	using UnityEngine;

	public abstract class TouchWidget : MonoBehaviour {

		private GameObject mGo_;
		private Transform mTrans_;
		private UIWidget mWidget_;

		protected TouchWidget() { }

		protected virtual void Awake() {
			mWidget_ = GetComponent<UIWidget>();
			mGo_ = this.CachedUIWidget_.cachedGameObject;
			mTrans_ = this.CachedUIWidget_.cachedTransform;
		}

		public GameObject CachedGameObject_ {
			get {
				// Unity's overloaded null check also catches a destroyed object, which makes the
				// getter fetch it again.
				if (!mGo_) mGo_ = this.CachedUIWidget_.cachedGameObject;
				return mGo_;
			}
		}

		public Transform CachedTransform_ {
			get {
				if (!mTrans_) mTrans_ = this.CachedUIWidget_.cachedTransform;
				return mTrans_;
			}
		}

		public Vector2 Size_ {
			get { return new Vector2(CachedUIWidget_.width, CachedUIWidget_.height); }
		}

		/// <summary>
		/// Gets the local space corners ignoring the rotation.
		/// </summary>
		public virtual Vector3[] LocalCorners_ {
			get {
				float ox = 0f;
				float oy = 0f;

				switch (this.CachedUIWidget_.pivot) {
					case UIWidget.Pivot.TopLeft:
						ox = -0.5f;
						oy = -0.5f;
						break;
					case UIWidget.Pivot.Top:
						ox = 0f;
						oy = -0.5f;
						break;
					case UIWidget.Pivot.TopRight:
						ox = 0.5f;
						oy = -0.5f;
						break;
					case UIWidget.Pivot.Left:
						ox = -0.5f;
						oy = 0f;
						break;
					case UIWidget.Pivot.Center:
						ox = 0f;
						oy = 0f;
						break;
					case UIWidget.Pivot.Right:
						// This is 0.5, the same as the other right-side pivots, so the
						// Right pivot's corners move half a width.
						ox = 0.5f;
						oy = 0f;
						break;
					case UIWidget.Pivot.BottomLeft:
						ox = -0.5f;
						oy = 0.5f;
						break;
					case UIWidget.Pivot.Bottom:
						ox = 0f;
						oy = 0.5f;
						break;
					case UIWidget.Pivot.BottomRight:
						ox = 0.5f;
						oy = 0.5f;
						break;
				}

				// Corners sit at offPivot plus or minus half the size. A 100x50 Center widget
				// gives (-50,-25), (-50,25), (50,25), (50,-25).
				var offPivot = new Vector2((float)((0f) + (Size_.x * ox)), (float)((0f) + (Size_.y * oy)));
				var a = (offPivot + new Vector2(-Size_.x * 0.5f, -Size_.y * 0.5f));
				var b = (offPivot + new Vector2(-Size_.x * 0.5f, Size_.y * 0.5f));
				var c = (offPivot + new Vector2(Size_.x * 0.5f, Size_.y * 0.5f));
				var d = (offPivot + new Vector2(Size_.x * 0.5f, -Size_.y * 0.5f));

				Vector3[] points = new Vector3[4];
				points[0] = a;
				points[1] = b;
				points[2] = c;
				points[3] = d;
				return points;
			}
		}

		/// <summary>
		/// アイテム上のどこをタッチしたか表す
		/// </summary>
		public Vector3 TouchPosOnCell_ { get; set; }

		public UIWidget CachedUIWidget_ {
			get {
				if (mWidget_ == null) mWidget_ = GetComponent<UIWidget>();
				return mWidget_;
			}
		}

		void OnDrawGizmos() {
			Gizmos.color = Color.blue;
			var localCorners = LocalCorners_;
			for (int i = 0; i < localCorners.Length; i++) {
				var fromLocalPos = localCorners[i];
				Vector3 toLocalPos;
				// Wraps the last corner back to the first so the outline is closed.
				if ((i + 1) >= localCorners.Length) {
					toLocalPos = localCorners[0];
				}
				else {
					toLocalPos = localCorners[i + 1];
				}
				Gizmos.DrawLine(CachedTransform_.TransformPoint(fromLocalPos), CachedTransform_.TransformPoint(toLocalPos));
			}
		}
	}

	[RequireComponent(typeof(Animation))]
	public class AnimationScrollRow : TouchWidget {

		[SerializeField]
		private int index_;

		public GameObject ParentScrollViewGo;

		private Animation anim;
		private string currentAnimationName;
		[SerializeField]
		private float currentAnimationTime;
		/// <summary>
		/// -1 means not yet known; CurrentAnimationLength reads it again from the clip while it is
		/// 0 or less.
		/// </summary>
		private float currentAnimationLength = -1;

		[SerializeField, Header("疑似アクティブフラグ")]
		private bool isFakeActive = true;

		public int Index_
		{
			get { return index_; }
			set { index_ = value; }
		}

		protected override void Awake() {
			base.Awake();
			// Anim is evaluated before the argument, so the getter sets currentAnimationName
			// before Play reads it.
			this.Anim.Play(this.currentAnimationName);
		}

		Animation Anim {
			get {
				if (anim == null) {
					this.anim = CachedGameObject_.GetComponent<Animation>();
					// Uses the component's default clip. Speed 0 keeps the clip frozen at whatever
					// time is set, and Loop wraps times beyond the clip's length.
					this.currentAnimationName = anim.clip.name;
					this.anim[currentAnimationName].time = 0;
					this.anim[currentAnimationName].speed = 0;
					this.anim[currentAnimationName].wrapMode = WrapMode.Loop;
					this.currentAnimationLength = anim[currentAnimationName].length;
					this.anim.Play(this.currentAnimationName);
				}
				return this.anim;
			}
		}

		float CurrentAnimationLength {
			get {
				if (this.currentAnimationLength <= 0) {
					this.currentAnimationLength = this.Anim[this.currentAnimationName].length;
				}
				return this.currentAnimationLength;
			}
		}

		public bool IsFakeActive {
			get {
				return this.isFakeActive;
			}
			set {
				this.isFakeActive = value;
				if (this.isFakeActive) {
					this.SetAnimationTime(this.currentAnimationTime);
				}
				else {
					this.Anim.Stop();
					// Moved out of view while staying active; currentAnimationTime is kept so
					// setting true again restores the position.
					this.CachedTransform_.localPosition = new Vector3(10000f, 10000f, 0);
				}
			}
		}

		/// <summary>
		/// Hook for subclasses, called from OnValidate in the editor only.
		/// </summary>
		protected virtual bool Valid() {

			return true;
		}

		protected virtual void OnValidate() {
			if (!Application.isPlaying && NGUITools.GetActive(this)) {
				Valid();
			}
		}

		public float GetAnimationLength() {
			return this.CurrentAnimationLength;
		}

		public void SetAnimationTime(float time) {
			// Stored so that IsFakeActive = true can put back the same pose.
			this.currentAnimationTime = time;
			this.Anim[currentAnimationName].time = time;
			this.Anim.Play(this.currentAnimationName);
		}

	}
}
