// 名前空間
namespace Valdezo.Utility
{	
	/// <summary>
	/// Transformを固定する
	/// </summary>
	public class FreezeTransform : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		public	bool					IsFreezePosition;	//!< Transformの位置が常に固定される

		private	UnityEngine.Transform	cachedTransform;	//!< キャッシュされたTransform
		private	UnityEngine.Vector3		freezePosition;		//!< 固定される最初のTransform.position


		/// <summary>
		/// キャッシュされたTransform
		/// </summary>
		public UnityEngine.Transform CachedTransform
		{
			get
			{
				// Lazily caches the transform on first access, so Awake can use it before any
				// other setup.
				if ( this.cachedTransform == null )		{ this.cachedTransform = this.transform; }
				return this.cachedTransform;
			}
		}

		/// <summary>
		/// Transformの開始状態を記録
		/// </summary>
		void Awake()
		{
			// Captured in Awake so the pinned position is the world position before any Start or
			// Update moves it.
			this.freezePosition = this.CachedTransform.position;
		}

		/// <summary>
		/// 指定したTransformを固定する
		/// </summary>
		void Start()
		{
			this.UpdateFreeze();
		}

		/// <summary>
		/// 指定したTransformを固定する
		/// </summary>
		void Update()
		{
			this.UpdateFreeze();
		}

		/// <summary>
		/// 指定したTransformを固定する
		/// </summary>
		private void UpdateFreeze()
		{
			// Reapplied every frame, so a parent or other script moving this object is undone each
			// frame while the flag is set.
			if ( this.IsFreezePosition == true )
			{
				this.CachedTransform.position = this.freezePosition;
			}
		}
	}
}
