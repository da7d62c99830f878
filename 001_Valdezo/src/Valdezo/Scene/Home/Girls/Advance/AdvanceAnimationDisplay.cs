/*
 * Plays the evolution animation screen. On activation, the cards are filled from the shared
 * advance data in GirlsScene: the base card, either a material card or an evolve item image, and
 * the result card. A tap skips the opening part of the animation, and a tap during its final
 * states fades to the result display. On deactivation, the evolve item textures cached under this
 * screen's key are cleared.
 */
using Valdezo.Common;
using Valdezo.Scene.Home.Girls.Advance;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Advance
{
	/// <summary>
	/// 進化アニメーションディスプレイ
	/// </summary>
	public class AdvanceAnimationDisplay : DisplayBase
	{
		/// <summary>
		/// NGUIレンダリングキュー
		/// </summary>
		const int NGUIRenderQ = 3000;
		// ========================================
		// Define

		/// <summary>
		/// 進化アイテム画像のキー
		/// </summary>
		private const string EvolveItemTextureKey = "MaterialEvolveItem";



		// ========================================
		// Field

		// UI ----------
		[SerializeField]
		private Animator advanceAnimator_;
		[SerializeField]
		private MaterialGirlCard beforeGirlCard_;
		[SerializeField]
		private MaterialGirlCard materialGirlCard_;
		[SerializeField]
		private UITextureCacher materialEvolveItemTexture_;
		[SerializeField]
		private MaterialGirlCard resultGirlCard_;
		[SerializeField]
		private GameObject particle_;


		
		// ========================================
		// Properties

		/// <summary>
		/// このディスプレイ
		/// </summary>
		protected override GameManager.Displays Displays_
		{
			get { return GameManager.Displays.GirlsAdvanceAnimation; }
		}



		// ========================================
		// Function

		/// <summary>
		/// ディスプレイ破棄開始
		/// </summary>
		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}

		/// <summary>
		/// ディスプレイ破棄完了
		/// </summary>
		public override IEnumerator OnDeactivateComplete()
		{
			// Frees the item texture that SetCard loaded under this key, so it is not held after
			// the screen closes.
			TextureCacher.ClearByKey(EvolveItemTextureKey);
			yield break;
		}

		/// <summary>
		/// ディスプレイ起動開始
		/// </summary>
		public override IEnumerator OnActivateStart()
		{
			// Cards are filled at activation start, before the animation becomes visible.
			SetCard();
			yield break;
		}

		/// <summary>
		/// ディスプレイ起動完了
		/// </summary>
		public override IEnumerator OnActivateComplete()
		{
			// The particle renderer is given queue 3001, one above the NGUI queue constant, so it
			// draws after the NGUI widgets in queue 3000.
			particle_.GetComponent<Renderer>().material.renderQueue = NGUIRenderQ + 1;
			yield break;
		}

		/// <summary>
		/// 取得したデータを元にカードに情報をセットする
		/// </summary>
		private void SetCard()
		{
			// This reads data that the base and material selection screens filled in before this
			// screen was shown.
			var advanceData = GirlsScene.girlsData.GirlAdvanceData_;
			// 強化ベースカード設定
			beforeGirlCard_.SetCard(advanceData.BaseGirl_);
			// The depths go 10, 20 and 30 for base, material and result, so each later card draws
			// above the earlier one.
			beforeGirlCard_.SetDepth(10);

			// 強化素材カード設定
			if (advanceData.MaterialGirl_ != null)
			{
				// The material card and the item texture are mutually exclusive: a material girl
				// takes priority over an item.
				materialGirlCard_.gameObject.SetActive(true);
				materialEvolveItemTexture_.cachedGameObject.SetActive(false);
				materialGirlCard_.SetCard(advanceData.MaterialGirl_);
				materialGirlCard_.SetDepth(20);
			}
			else if (advanceData.MaterialItem_ != null)
			{
				materialGirlCard_.gameObject.SetActive(false);
				materialEvolveItemTexture_.cachedGameObject.SetActive(true);
				// The key must be set before LoadTexture so that OnDeactivateComplete's ClearByKey
				// removes this texture.
				materialEvolveItemTexture_.ContainerKey_ = EvolveItemTextureKey;
				materialEvolveItemTexture_.LoadTexture(
					26.ToString(),
					advanceData.MaterialItem_.masterItem_.Card_evolve_item_id.ToString());
			}
			else
			{
				// When neither material is present, both material objects keep their previous
				// active state.
				Debug.Log.Error("materialData is null.");
			}

			// 出力先強化カード設定
			resultGirlCard_.SetCard(advanceData.ResultGirl_);
			resultGirlCard_.SetDepth(30);
		}

		/// <summary>
		/// 画面タップ
		/// </summary>
		public void OnScreenTap()
		{
			// Layer 0 of the animator is checked for the flip and end-loop states.
			var currentAnimationState = advanceAnimator_.GetCurrentAnimatorStateInfo(0);
			// カードがめくれてからが当たり判定が出る
			if (!(currentAnimationState.IsName("card_evo_3") || advanceAnimator_.GetCurrentAnimatorStateInfo(0).IsName("card_evo_endloop")))
			{
				// スタンバイからひっくり返るまでをスキップ
				advanceAnimator_.Play("card_evo_3");
				// A tap before the card flips jumps to card_evo_3 and plays the skip sound, and
				// returns without leaving the screen.
				MainSoundManager.Instance_.PlaySE(SeConst.Skip);
				return;
			}

			// Only taps during card_evo_3 or card_evo_endloop reach the result screen.
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GirlsAdvanceResult, Color.black);
		}
	}
}
