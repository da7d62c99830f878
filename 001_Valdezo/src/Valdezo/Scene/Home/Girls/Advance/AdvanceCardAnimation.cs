/*
 * Plays the sound effects of the evolution card animation, one fixed effect per method through
 * MainSoundManager. The methods hold no state and take no arguments, so they can be called in any
 * order and any number of times.
 */
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Advance
{
	/// <summary>
	/// 進化シーンカードアニメーション用クラス.
	/// </summary>
	public class AdvanceCardAnimation : MonoBehaviour
	{
		/// <summary>
		/// 強化カードを表示する時の効果音を鳴らす
		/// </summary>
		public void ShowCardSound()
		{
			// Sound for showing the card being evolved.
			MainSoundManager.Instance_.PlaySE(SeConst.EvolveCardUp);
		}

		/// <summary>
		/// 素材カードを表示する時の効果音を鳴らす
		/// </summary>
		public void ShowMaterialCardSound()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.EvolveMaterialCardUp);
		}

		/// <summary>
		/// カードを回転させる時の効果音を鳴らす
		/// </summary>
		public void RollingCardSound()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.EvolveTurnCard);
		}

		/// <summary>
		/// カードを回転させ終えた時の効果音を鳴らす
		/// </summary>
		public void RollEndCardSound()
		{
			MainSoundManager.Instance_.PlaySE(SeConst.EvolveResultCard);
		}
	}
}
