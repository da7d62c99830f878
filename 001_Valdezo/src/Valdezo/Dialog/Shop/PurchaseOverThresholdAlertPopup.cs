/*
 * Popup that puts a threshold string into a localized caption and keeps a success action. Continue
 * closes it and hands that action to CloseDialog, while cancel closes it with none, so the action
 * is dropped.
 */
using System;
using UnityEngine;
using Valdezo.Scene;

namespace Valdezo.Dialog.Shop {
	/// <summary>
	/// 石の購入アカウント残高判定
	/// 
	/// </summary>
	/// 本ファイルに記載したクラス関連処理 -> ShopStoneList.cs
	/// 本処理を呼び出す、本ダイアログ表示のファイルは Canvas_Shop
	[DisallowMultipleComponent]
	public class PurchaseOverThresholdAlertPopup : BaseDialog {
		public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Purchase/PurchaseOverThresholdAlertPopup";

		[SerializeField] private UILabel alertLabel_;

		private Action successCallback_;

		/// <summary>
		/// The threshold fills the caption's format placeholder exactly as given, with no
		/// formatting applied here.
		/// </summary>
		public void OpenDialog(String threshold, Action success) {
			alertLabel_.text = string.Format(Localization.Get("PurchaseCaption_OverThresholdComfirmation"), threshold);
			successCallback_ = success;
			base.OpenDialog(null, null, true);
		}
		public void OnContinueButton() {
			CloseDialog(successCallback_, null, true);
		}

		public void OnCancelButton() {
			CloseDialog(null, null, true);
		}
	}
}
