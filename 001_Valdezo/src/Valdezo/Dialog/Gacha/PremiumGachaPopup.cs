/*
 * Shows the confirmation popup for a premium gacha draw, then starts the paid draw or a stone
 * purchase. SetGachaStatus must run first: it fills the labels, sets CostNum and keeps the
 * GachaStatus and page display time that the draw later reads. PlayPayGachaElevenTimes hands the
 * draw to CloseDialog, and the request reports back through the base class's OnCallbackToParent.
 * BuyLuckStone fetches the shop list before deciding between the purchase flow and a popup saying
 * nothing can be bought.
 */
using System;
using UnityEngine;

using Valdezo.Common;
using Valdezo.Data;
using Valdezo.NGUIExtendTools;
using Valdezo.Scene.Avatar.Episode;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Gacha.GachaAnimation;
using Valdezo.Scene.Shop;
using Valdezo.Scene.Title;

namespace Valdezo.Dialog.Gacha {
	/// <summary>
	/// プレミアムガチャ専用の「本当に引きますか？」ポップアップ
	/// </summary>
	[DisallowMultipleComponent]
	public class PremiumGachaPopup : GachaPopupBase {
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Gacha/Gacha_Premium_ConfirmationPopup";

		/// <summary>
		/// 所持石数
		/// </summary>
		[SerializeField]
		private UILabel haveLabel;

		/// <summary>
		/// 詳細
		/// </summary>
		[SerializeField]
		private UILabel description;

		/// <summary>
		/// 回数
		/// </summary>
		[SerializeField]
		private UILabel numSpinLabel;

		/// <summary>
		/// タイトル
		/// </summary>
		[SerializeField]
		private UILabel title;

		/// <summary>
		/// アイテム
		/// </summary>
		[SerializeField]
		private UILabel detail;

		/// <summary>
		/// ガチャ情報
		/// </summary>
		private GachaStatus status;

		/// <summary>
		/// 強制表示時間
		/// </summary>
		private int pageDisplayTime;

		/// <summary>
		/// 所持石数とガチャステータスをセット
		/// </summary>
		/// <param name="status">Status.</param>
		public void SetGachaStatus(GachaStatus status, int pageDisplayTime) {
			StoneInfo info = DataManager.PlayerData.StoneInfo;
			// The shown balance is the sum of paid and additional stones, so 100 paid plus 50
			// additional is displayed as "150".
			haveLabel.text = (info.PaidBalance + info.AdditionalBalance).ToString();
			this.status = status;
			this.pageDisplayTime = pageDisplayTime;

			// Only a LimitType of exactly 3 selects the Beginner title and detail keys. Every
			// other value uses the standard premium texts.
			if(status.LimitType == 3) {
				title.text = Localization.Get("Gacha_Premium_Beginner_Popup_Title");
				detail.text = Localization.Get("Gacha_Premium_Beginner_Popup_Detail");
			} else {
				title.text = Localization.Get("Gacha_Premium_Popup_Title");
				detail.text = Localization.Get("Gacha_Premium_Popup_Detail");
			}

			// 11回引けるなら11回が表示される
			if (status.Cost11 > 0) {
				numSpinLabel.text = string.Format(Localization.Get("Gacga_Lot_Count_Many"), "11");
				CostNum = status.Cost11;
				description.text = MessageConverter.ConvertSpecialTag(status.Description11);
			} else {
				// The single-draw key is formatted with no arguments, unlike the many-draw key,
				// which receives "11".
				numSpinLabel.text = string.Format(Localization.Get("Gacga_Lot_Count"));
				CostNum = status.Cost1;
				description.text = MessageConverter.ConvertSpecialTag(status.Description);
			}
		}

		/// <summary>
		/// 11回引くボタン
		/// </summary>
		public void PlayPayGachaElevenTimes() {
			// The draw is passed to CloseDialog as a callback rather than being requested here.
			CloseDialog(null, () => {
				ExecPayGachaElevenTimes();
			}, false);
		}

		/// <summary>
		/// ガチャを引く
		/// </summary>
		private void ExecPayGachaElevenTimes() {
			MainSoundManager.Instance_.PlaySE("se_001_ok", null);
			// Despite the method name, this requests 1 draw whenever Cost11 is 0. This mirrors the
			// label chosen in SetGachaStatus.
			int times = 1;
			if (status.Cost11 > 0) {
				times = 11;
			}
			Singleton<GachaParameter>.Instance.GetPayGachaCard(status.GachaId, times, false, OnCallbackToParent, pageDisplayTime);
		}

		/// <summary>
		/// 石数不足した時の購入
		/// </summary>
		public void BuyLuckStone() {
			Singleton<ApiManager>.Instance.ShopList(() => {
				ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
				// When the shop has products, this popup closes into the purchase callback. With
				// zero products, a separate end popup opens on top and this dialog stays open.
				if (DataManager.ResponseShopList.ProductCount != 0) {
					CloseDialog(null, () => {
						CallbackPurchase();
					}, false);
				} else {
					BuyLuckStoneEndPopup dialog = DialogsManager.CreateDialog<BuyLuckStoneEndPopup>("Prefab/Dialog/Dialogs/BuyLuckStoneEndPopup");
                    dialog.OpenPopup (null);
				}
			});
		}

		/// <summary>
		/// ポップタイプ登録
		/// </summary>
		/// <param name="type">Type.</param>
		public override void SetPopupType(PopupType type) {
			base.SetPopupType (type);
			// Applies the base type handling first, then places the back button at a fixed offset
			// of 265 units below centre.
			SetbackButtonPosition (new Vector3 (0, -265, 0), type);
		}
	}
}
