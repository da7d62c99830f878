/*
 * Wraps a legacy Animation component that Awake fetches and disables at once. Play re-enables and
 * starts it, and DestroyComponent removes the component and then this wrapper immediately.
 */
using UnityEngine;

namespace Valdezo.Scene.InGame
{
	/// <summary>
	/// インゲームで使用する（アセットから起動されない）Animationの制御クラス
	/// </summary>
	public class InGameAnimation : MonoBehaviour
	{
		#region public

		private void Awake()
		{
			animation_ = GetComponent<Animation>();
			Deactivate();
		}

		/// <summary>
		/// 再生
		/// </summary>
		public void Play()
		{
			animation_.enabled = true;
			animation_.Play();
		}

		/// <summary>
		/// アニメーションが再生状態かどうか
		/// </summary>
		public bool IsPlayingAnimation()
		{
			// Reports the enabled flag only; it stays true after playback ends until Deactivate.
			return animation_.enabled;
		}

		/// <summary>
		/// 停止
		/// </summary>
		public void Deactivate()
		{
			animation_.enabled = false;
		}

		/// <summary>
		/// このクラスが使用するComponent（UnityEngine.Animation）とこのクラス自身を削除する。
		/// </summary>
		public void DestroyComponent()
		{
			DestroyImmediate(animation_);
			DestroyImmediate(this);
		}
		#endregion

		#region private

		/// <summary>
		/// インゲームで使用する「アセットに含まれず」「リソースから取り出す」アニメーション
		/// </summary>
		private Animation animation_;

		#endregion
	}
}
