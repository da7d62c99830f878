using UnityEngine;

namespace Valdezo.Scene.InGame
{
	/// <summary>
	/// インゲームで使用する（アセットから起動されない）Animatorの制御クラス
	/// </summary>
	public class InGameAnimator : MonoBehaviour
	{
		#region public

		/// <summary>
		/// アニメーター
		/// </summary>
		private Animator Animator_
		{
			get
			{
				// The Animator is looked up lazily, so the methods work even before Awake.
				if (animator_ == null)
				{
					animator_ = GetComponent<Animator>();
				}
				return animator_;
			}
		}

		/// <summary>
		/// アニメーションが再生状態かどうか
		/// </summary>
		public bool IsPlayAnimation_
		{
			get
			{
				// Enabled stands for the playing state; it is set by Play and cleared by
				// Deactivate.
				return Animator_.enabled;
			}
		}

		/// <summary>
		/// 再生
		/// </summary>
		/// <param name="key">再生するステート名</param>
		/// <param name="layer">アニメーションレイヤー番号</param>
		/// <param name="normalizedTime">再生ステートの開始時間</param>
		public void Play(string key, int layer, float normalizedTime)
		{
			Animator_.enabled = true;
			Animator_.Play(key, layer, normalizedTime);
		}

		/// <summary>
		/// Animator を機能させなくする。
		/// </summary>
		public void Deactivate()
		{
			Animator_.enabled = false;
		}

		/// <summary>
		/// このクラスが使用するComponent（Animator）とこのクラス自身を削除する。
		/// </summary>
		public void DestroyComponent()
		{
			// DestroyImmediate takes effect at once, so this object must not be used after the
			// call.
			DestroyImmediate(Animator_);
			DestroyImmediate(this);
		}
		#endregion

		#region private

		/// <summary>
		/// インゲームで使用する「アセットに含まれず」「リソースから取り出す」アニメーション
		/// </summary>
		Animator animator_;

		#endregion
	}
}
