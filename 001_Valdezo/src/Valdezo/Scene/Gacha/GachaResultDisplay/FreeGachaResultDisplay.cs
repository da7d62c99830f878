/*
 * Shows the cards from the latest friend-point draw and offers to draw again. Activation reads the
 * player's points and lays out one card image per entry in GachaParameter.GachaResultList. It also
 * resets a FreeChance of 1 to 0 and fills the repeat-draw cost labels. The repeat buttons run the
 * capacity check and open a one-draw or multi-draw popup. The popup callback clears the cards,
 * sets the animation display's GachaType and starts the animation; CardList and card_image_obj
 * track the same instances and are emptied together in ClearCardInstanse.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

using Valdezo.Scene.Gacha.GachaAnimation;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Common;
using Valdezo.Debug;

namespace Valdezo.Scene.Gacha.GachaResultDisplay {
	//--------------------------------------------------
	// For FreeGachaResult Display
	//--------------------------------------------------
	public class FreeGachaResultDisplay : GachaResultBase
	{
		//--------------------------------------------------
		// GachaResult 全体表示用の Base となる GameObject
		// Prefab 側で Card の親子関係のために用意しておくこと
		//--------------------------------------------------
		[SerializeField]
		GameObject ResultBase;
		/// <summary>
		/// Ten slots, filled in result order by SetCardResult; slots past the current result count
		/// stay null.
		/// </summary>
		GachaResultImageBase[] CardList = new GachaResultImageBase[10];
		/// <summary>
		/// Same instances as CardList, kept as a list so ClearCardInstanse can destroy every one of
		/// them regardless of slot.
		/// </summary>
		List<GameObject> card_image_obj = new List<GameObject>();

		// Use Point Label表示
		[SerializeField]
		GameObject FriendPointLabel;
		[SerializeField]
		GameObject UsePointLabel;
		[SerializeField]
		GameObject NumOfTimeLabel;

		[SerializeField]
		GameObject use_one_button_obj;

		int FriendPoint;
		/// <summary>
		/// Draw count the repeat labels are based on: 10 when points reach Cost11, otherwise points
		/// divided by the unit price; FreeGachaOnAny sets it to 1.
		/// </summary>
		int UnitNum;
		/// <summary>
		/// Draw count chosen in FreeGachaTen.
		/// </summary>
		int play_num;

		//--------------------------------------------------
		// Property Values..
		//--------------------------------------------------
		protected override GameManager.Displays Displays_ {
			get {
				return GameManager.Displays.FreeGachaResult;
			}
		}


		//--------------------------------------------------
		// Behavior for Activate...
		//--------------------------------------------------
		protected override void OnActivateStart_Add ()
		{
			PlayerDataOnSever = DataManager.PlayerData;
			FriendPoint = PlayerDataOnSever.PlayerInfo.GachaPoint;
			// 保持フレンド表示
			FriendPointLabel.GetComponent<UILabel>().text = FriendPoint.ToString ();

			// SetUp GachaResult
			SetCardResult ();

			// Marks the first-time free chance as used in the shared status once a result has been
			// shown.
			if (Singleton<GachaParameter>.Instance.FreeGachaStatus.FreeChance == 1) {
				Singleton<GachaParameter>.Instance.FreeGachaStatus.FreeChance = 0;
			}

			SetActiveButton ();

			int unit_price = Singleton<GachaParameter>.Instance.FreeGachaStatus.Cost1;
			use_one_button_obj.GetComponent<UILabel>().text = unit_price.ToString ()+"pt";
		
			// 使用Points表示
			if (FriendPoint >= Singleton<GachaParameter>.Instance.FreeGachaStatus.Cost11) {		// 11連可能
				UnitNum = 10;
			} else {
				UnitNum = FriendPoint / unit_price;					// 連数算出
				int num = UnitNum <= 1 ? 2 : UnitNum;

				UsePointLabel.GetComponent<UILabel>().text = (num * unit_price).ToString () + "pt";
				NumOfTimeLabel.GetComponent<UILabel>().text = "続けて" + num + "連勧誘!";
			}
		}

		// カードの表示
		void SetCardResult() {
			ClearCardInstanse ();
			int idx = 0;
			int yoko_idx = 0;

			// One prefab instance is loaded from Resources for each result and recorded in both
			// CardList and card_image_obj.
			foreach (GachaResult result in Singleton<GachaParameter>.Instance.GachaResultList) {
				GameObject obj = GameObject.Instantiate (Resources.Load ("Prefab/GachaScene/ResultsCardImage"), Vector3.zero, Quaternion.identity) as GameObject;
				GachaResultImageBase _base = obj.GetComponent<GachaResultImageBase> ();

				CardList [idx] = _base;
				_base.CachedTransform.parent = ResultBase.transform;
				_base.CachedTransform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				// The first five cards form a row 309 units apart starting at x 0; the next five
				// form a second row at y -317 starting at x 190. Example: idx 7 has yoko_idx 2,
				// giving x 190 + 618 = 808.
				if(idx < 5) {
					_base.CachedTransform.localPosition = new Vector3 ((idx) * 309, 0, 0);
				}
				else {
					if(idx == 5) {
						yoko_idx = 0;
					}
					_base.CachedTransform.localPosition = new Vector3 ((190 + (yoko_idx * 309)), -317, 0);
					yoko_idx++;
				}
				idx++;
				// CardDialogAction is handed to each card so that opening its detail dialog can
				// toggle the effects on every card.
				_base.SetUp (result, CardDialogAction);
				card_image_obj.Add(obj);
			}
		}

		// CardDialog表示時に非表示にする
		void CardDialogAction( bool isShow ) {
			// Inverted: a shown dialog hides the card effects, and closing it shows them again.
			SetCardListEffectVisible (!isShow);
		}

		// カードにかかるエフェクトの表示/非表示
		void SetCardListEffectVisible(bool isShow) {
			for(int i=0;i<CardList.Count();i++) {
				// Null slots are skipped, whether they are unused or already cleared.
				if(CardList[i] != null) {
					CardList[i].SetEffectVisible(isShow);
				}
			}
		}

		// Card 表示のリセット
		void ResetCardResultDisplay() {

			for(int i=0;i<CardList.Count();i++) {
				CardList[i].CachedGameObject.SetActive(false);
			}
		}

		//--------------------------------------------------
		// 1回ガチャボタン
		//--------------------------------------------------
		public void FreeGachaOnAny () {
			MainSoundManager.Instance_.PlaySE ("se_012_popupopen");

			if (!CheckGirlNumAndCostumeNum ()) {
				return;
			}

			FreeGachaOnePopup dialog = DialogsManager.CreateDialog<FreeGachaOnePopup>(FreeGachaOnePopup.PREFAB_PATH, popupBasePanel.cachedGameObject);

			// Marks a single draw; its cost is one UnitPrice.
			UnitNum = 1;
			dialog.setCallback (ActionFreeGachaAny);
			// With too few points this popup uses the BuyLackStone type.
			if (FriendPoint >= UnitPrice) {
				dialog.SetPopupType (GachaPopupBase.PopupType.PlayGacha);
			} else {
				dialog.SetPopupType (GachaPopupBase.PopupType.BuyLackStone);
			}
			dialog.CostNum = UnitPrice;

			dialog.SetUp ();
			dialog.OpenDialog ();
		}
		public void ActionFreeGachaAny() {
			// CardInstanse Clear
			ClearCardInstanse();
			gachaAnimDisplay.GachaType = GachaAnimationDisplay.GType.FreeAny;
			StartGachaAnimation ();
		}
		//--------------------------------------------------
		// 11連ガチャボタン
		//--------------------------------------------------
		public void FreeGachaTen() {
			MainSoundManager.Instance_.PlaySE ("se_012_popupopen");

			if (!CheckGirlNumAndCostumeNum ()) {
				return;
			}

			FreeGachaTenPopup dialog = DialogsManager.CreateDialog<FreeGachaTenPopup> (FreeGachaTenPopup.PREFAB_PATH, popupBasePanel.cachedGameObject);
			dialog.setCallback (ActionFreeGachaTen);
			// Same count rule as the top screen: ten, else as many as the points cover when at
			// least two, else two; for example 1,100 points at 200 each give 5 draws costing
			// 1,000.
			if (FriendPoint >= (UnitPrice * 10)) {
				dialog.SetPopupType(GachaPopupBase.PopupType.PlayGacha);
				dialog.PlayNum = 10;
				play_num = 10;
				dialog.CostNum = UnitPrice * play_num;
			}
			else if (FriendPoint >= (UnitPrice * 2)) {
				dialog.SetPopupType(GachaPopupBase.PopupType.PlayGacha);
				play_num = FriendPoint / UnitPrice;
				dialog.PlayNum = play_num;
				dialog.CostNum = UnitPrice * play_num;
			}
			else {
				dialog.SetPopupType(GachaPopupBase.PopupType.NothingFriendPoint);
				dialog.PlayNum = 2;
				play_num = 2;
				dialog.CostNum = UnitPrice * 2;
			}

			dialog.SetUp ();
			dialog.OpenDialog ();
		}
		public void ActionFreeGachaTen () {
			// CardInstanse Clear
			ClearCardInstanse();
			// The animation type here is FreeTen for any play_num.
			gachaAnimDisplay.GachaType = GachaAnimationDisplay.GType.FreeTen;
			StartGachaAnimation ();
		}

		void ClearCardInstanse() {
			// Releases the cached textures under these two keys before the card objects are
			// destroyed.
			Valdezo.Common.TextureCacher.ClearByKey ("PayGachaResultCard0");
			Valdezo.Common.TextureCacher.ClearByKey ("PayGachaResultCos0");
			// Walks the slots from last to first, destroying each non-null card's object and
			// nulling its slot.
			for(int i=CardList.Count();i>0;i--) {
				if (CardList [i - 1] != null) {
					Destroy (CardList [i - 1].CachedGameObject);
					CardList [i - 1] = null;
				}
			}

			// The same instances are then destroyed immediately through the list, and clearing the
			// list lets a repeated call find nothing to remove.
			for (int i = 0; i < card_image_obj.Count; i++) {
				Object.DestroyImmediate( card_image_obj[i] );
			}
			card_image_obj.Clear();
		}

		//--------------------------------------------------
		// 戻るボタン
		//--------------------------------------------------
		void OnBackButton () {
			// Back leads to the pay gacha top screen, not the free one.
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PayGachaTop, Color.black);
		}
    }
}
