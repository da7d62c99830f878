/*
 * Shows a card's favorability as a heart gauge and a text ratio. SetHeart passes the current
 * value, the maximum and the evolve level to GirlsFavoriteHeart, then writes the same values into
 * the label.
 */
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Advance
{
	/// <summary>
	/// 進化シーンキスメーターをまとめたコンテナクラス.
	/// </summary>
	public class AdvanceFavoriteContainer : MonoBehaviour
	{
		// ========================================
		// フィールド

		[SerializeField]
		private GirlsFavoriteHeart girlsFavoriteHeart_;
		[SerializeField]
		private UILabel favoriteLabel_;


		/// <summary>
		/// 好感度のハートを設定する
		/// </summary>
		/// <param name="currentFavorite">選択したカードの現在の好感度</param>
		/// <param name="maxFavorite">選択したカードの最大好感度</param>
		/// <param name="evolveLevel">進化段階</param>
		public void SetHeart(int currentFavorite, int maxFavorite, int evolveLevel)
		{
			// The last argument is passed as 0 on every call from this container.
			girlsFavoriteHeart_.SetFavoriteParameter(currentFavorite, maxFavorite, evolveLevel, 0);
			// The label shows current over maximum, for example 45 and 100 show as "45/100", with
			// no clamping.
			favoriteLabel_.text = currentFavorite.ToString() + "/" + maxFavorite.ToString();
		}
	}
}
