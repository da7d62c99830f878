/*
 * Runs the friend-point gacha top screen. Activation requests gacha status with InitializeDislay
 * as its callback and fills the point and stone labels from DataManager.PlayerData.
 * InitializeDislay then picks which buttons show and what draw count and cost to advertise. The
 * touch handlers check capacity, then open a one-draw or multi-draw popup sized to the current
 * friend points. Each popup callback sets the animation display's GachaType before fading to the
 * animation screen, and play_num carries the chosen count from popup setup to FreeGachaTenTimes.
 */
using UnityEngine;
using System.Collections;
using UniLinq;

using Valdezo.Common;
using Valdezo.Scene.Common.UI;
using Valdezo.Data;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Scene.Gacha;
using Valdezo.Scene.Gacha.GachaAnimation;
using Valdezo.Scene.CommonUI;
using Valdezo.Debug;

namespace Valdezo.Scene.Gacha.FreeGachaTop
{
	public class FreeGachaTopDisplay : DisplayBase
	{
		protected override GameManager.Displays Displays_ 
		{
			get { return GameManager.Displays.FreeGachaTop; }
		}

		[SerializeField] GameObject AnimationBase;
		[SerializeField] GameObject GachaDisplayObject;
		/// <summary>
		/// Fetched in InitializeDisplayData when the status callback runs, and reset in
		/// OnDeactivateStart when the screen is left.
		/// </summary>
		GachaDisplayObjectController DisplayObjCtl;

		[SerializeField] GameObject FriendPointLabel;
		[SerializeField] GameObject LuckStoneLabel;
		[SerializeField] GameObject use_one_button_obj;
		[SerializeField] GameObject UsePointLabel;
		[SerializeField] GameObject PlayNumberLabel;
		[SerializeField] GameObject FreeButtonSet;

		[SerializeField] GameObject FreeBannerImage;

		[SerializeField] Sprite MainFreeBanner;

		GachaAnimationDisplay gachaMachine;
		/// <summary>
		/// Friend-point cost of one draw, copied from FreeGachaStatus.Cost1 in InitializeDislay;
		/// every cost shown here or passed to a popup is a multiple of it.
		/// </summary>
		int UnitPrice;

		[SerializeField] UIPanel base_panel;	// Dialog 親Panel

		/// <summary>
		/// Reference taken from DataManager.PlayerData on activation; the point balance and the
		/// capacity checks read from it.
		/// </summary>
		PlayerData				PlayerDataOnSever;

		[SerializeField]
		UIButton payTabButton;
		[SerializeField]
		UIButton ticketTabButton;

		
		public override IEnumerator OnDeactivateStart () {
			DisplayObjCtl.InitializeObjects ();
			yield break;
		}
		public override IEnumerator OnDeactivateComplete () {
			yield break;
		}



		/// <summary>
		/// Friend points as read on activation; nothing in this class updates it afterwards, so
		/// cost choices use that value.
		/// </summary>
		int FriendPoint;
		/// <summary>
		/// Draw count chosen in TouchFreeGachaTenTimes; FreeGachaTenTimes reads it later to choose
		/// the animation type.
		/// </summary>
		int play_num;
		public override IEnumerator OnActivateStart () {

			// Kept so the popup callbacks can set GachaType on the animation display before the
			// fade to it.
			gachaMachine = AnimationBase.transform.GetComponent <GachaAnimationDisplay> ();

			// Button layout and cost labels are not set here but in InitializeDislay, which is
			// passed as the status callback.
			Singleton<GachaParameter>.Instance.GetGachaStatus (InitializeDislay);
			PlayerDataOnSever = DataManager.PlayerData;
			Log.Debug( PlayerDataOnSever.PlayerInfo );
			FriendPoint = PlayerDataOnSever.PlayerInfo.GachaPoint;
			FriendPointLabel.GetComponent<UILabel>().text = FriendPoint.ToString();

			int luck_stone = PlayerDataOnSever.StoneInfo.StoneCount;
			LuckStoneLabel.GetComponent<UILabel>().text = luck_stone.ToString();

			yield break;

		}
		public override IEnumerator OnActivateComplete () {
			// EventDelegate.Set replaces the existing handlers, so activating the screen again
			// does not stack duplicate tab handlers.
			EventDelegate.Set (this.payTabButton.onClick, () => {
				MainSoundManager.Instance_.PlaySE ("se_013_selection");
				GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.PayGachaTop, UnityEngine.Color.black);
			});
			EventDelegate.Set (this.ticketTabButton.onClick, () => {
				MainSoundManager.Instance_.PlaySE ("se_013_selection");
				GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.TicketGachaTop, UnityEngine.Color.black);
			});

			yield break;

		}

		void InitializeDisplayData() {
			DisplayObjCtl = GachaDisplayObject.GetComponent<GachaDisplayObjectController>();
			DisplayObjCtl.Initialize (GachaDisplayObjectController.ViewType.PayAndFree);
		}

		//--------------------------------------------------
		// 戻るボタン
		//--------------------------------------------------
		void OnBackButton () {
			GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PayGachaTop, Color.black);
		}

		//----------- Touch Functions ------------//

		void InitializeDislay() {
			InitializeDisplayData();

			UnitPrice = Singleton<GachaParameter>.Instance.FreeGachaStatus.Cost1;

			GameObject first_button = FreeButtonSet.transform.Find ("FreeFirstButton").gameObject;
			GameObject free_button = FreeButtonSet.transform.Find ("FreeOnceButton").gameObject;
			GameObject free11_button = FreeButtonSet.transform.Find ("Free11TimesButton").gameObject;

			// A FreeChance of 1 shows only the first-time button; any other value hides it and
			// shows the single and multi-draw buttons.
			if (Singleton<GachaParameter>.Instance.FreeGachaStatus.FreeChance == 1) {
				first_button.SetActive(true);
				free_button.SetActive(false);
				free11_button.SetActive(false);
			}else {
				first_button.SetActive(false);
				free_button.SetActive(true);
				free11_button.SetActive(true);
			}

			// The multi-draw button and its labels are reset to white and enabled on every call,
			// whatever the point balance.
			UIButton _button = free11_button.transform.GetComponent<UIButton> ();
			UsePointLabel.GetComponent<UILabel>().color = Color.white;
			PlayNumberLabel.GetComponent<UILabel>().color = Color.white;
			_button.defaultColor = Color.white;
			_button.isEnabled = true;

			use_one_button_obj.GetComponent<UILabel>().text = (Singleton<GachaParameter>.Instance.FreeGachaStatus.Cost1).ToString();
			
			// 11連可能
			if (FriendPoint >= UnitPrice){
				// Example: UnitPrice 200 and 1,300 points give 6; 2,500 points give 12, which is
				// capped to 10.
				int unit_num = FriendPoint / UnitPrice;						// 連数算出
				if(unit_num > 10) {
					unit_num = 10;
				}
				// A balance covering only one draw still advertises a two-draw; for example 250
				// points at 200 each shows 400.
				if(unit_num <= 1) {			// 1の場合は2連
					UsePointLabel.GetComponent<UILabel>().text = (UnitPrice * 2).ToString();
					PlayNumberLabel.GetComponent<UILabel>().text = "2連勧誘!!";
				}
				else {
					UsePointLabel.GetComponent<UILabel>().text = (UnitPrice * unit_num).ToString();
					PlayNumberLabel.GetComponent<UILabel>().text = unit_num.ToString() + "連勧誘!!";
				}
				return;
			}

			// Below one unit price the labels fall back to the two-draw cost as well.
			UsePointLabel.GetComponent<UILabel>().text = (UnitPrice * 2).ToString();
			PlayNumberLabel.GetComponent<UILabel>().text = "2連勧誘!!";
		}

		/// <summary>
		/// Ballの上のボタン（フリーガチャ）
		/// </summary>
		public void TouchFreeOnFreeGacha() {
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			// Skips the popup and the capacity check, requesting one card directly with
			// FreeGachaOnOnce as the callback.
			Singleton<GachaParameter>.Instance.GetFreeGachaCard (1, FreeGachaOnOnce);
		}

		public void TouchFreeGachaOne() {
			if (!CheckGirlNumAndCostumeNum ()) {
				return;
			}

			FreeGachaOnePopup dialog = DialogsManager.CreateDialog<FreeGachaOnePopup>(FreeGachaOnePopup.PREFAB_PATH, base_panel.cachedGameObject);

			dialog.setCallback (FreeGachaOnOnce);
			// With too few points the popup still opens, only in the NothingFriendPoint type.
			if (FriendPoint >= UnitPrice) {
				dialog.SetPopupType (GachaPopupBase.PopupType.PlayGacha);
			} else {
				dialog.SetPopupType (GachaPopupBase.PopupType.NothingFriendPoint);
			}
			dialog.CostNum = UnitPrice;

			dialog.SetUp ();
			dialog.OpenDialog (null, null, true);
		}

		public void TouchFreeGachaTenTimes() {
			if (!CheckGirlNumAndCostumeNum ()) {
				return;
			}

			FreeGachaTenPopup dialog = DialogsManager.CreateDialog<FreeGachaTenPopup>(FreeGachaTenPopup.PREFAB_PATH, base_panel.cachedGameObject);

			dialog.setCallback (FreeGachaTenTimes);
			// Ten draws if points cover ten, otherwise as many as they cover when that is at least
			// two, else two in the not-enough-points type. Example: UnitPrice 200 and 900 points
			// give play_num 4 and cost 800.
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
			dialog.OpenDialog (null, null, true);
		}

		/// <summary>
		/// Girlsの数、スタンプの数
		/// </summary>
		/// <returns><c>true</c>, if girls not overd <c>false</c> otherwise.</returns>
		bool CheckGirlNumAndCostumeNum(){
			// Costume capacity is checked before card capacity; the first one found full opens its
			// own popup and blocks the draw.
			if (PlayerDataOnSever.PlayerInfo.CostumeLimit <= PlayerDataOnSever.PlayerInfo.CostumeCount) {
				Log.Debug ("--------------------------- GachaCostumeNumOverPopup");
				GachaCostumeNumOverPopup dialog = DialogsManager.CreateDialog<GachaCostumeNumOverPopup>(GachaCostumeNumOverPopup.PREFAB_PATH, base_panel.cachedGameObject);
				dialog.OpenDialog (null, null, true);
				return false;
			}
			if (PlayerDataOnSever.PlayerInfo.CardLimit <= PlayerDataOnSever.PlayerInfo.CardCount) {
				Log.Debug ("--------------------------- GachaGirlsNumOverPopup");
				GachaGirlsNumOverPopup dialog = DialogsManager.CreateDialog<GachaGirlsNumOverPopup>(GachaGirlsNumOverPopup.PREFAB_PATH, base_panel.cachedGameObject);
				dialog.OpenDialog (null, null, true);
				return false;
			}

			return true;
		}

		/// <summary>
		/// 1回ガチャボタン
		/// </summary>
		void FreeGachaOnOnce() {
			gachaMachine.GachaType = GachaAnimationDisplay.GType.FreeAny;
			StartGachaAnimation ();
		}

		/// <summary>
		/// 10回ガチャボタン
		/// </summary>
		void FreeGachaTenTimes() {
			// Only a draw count of exactly 10 uses FreeTen; counts 2 to 9 use FreeAny.
			if(play_num != 10) {
				gachaMachine.GachaType = GachaAnimationDisplay.GType.FreeAny;
			}else {
				gachaMachine.GachaType = GachaAnimationDisplay.GType.FreeTen;
			}
			StartGachaAnimation ();
		}

		void StartGachaAnimation() {
			Log.Debug (" ------------------> To Free Gacha Animation ------>");
			// GachaType must already be set when this fade starts, because the animation display
			// reads it on touch to choose the result screen.
			GameManager.Instance_.FadeTransitionDisplay (GameManager.Displays.GachaAnimation, Color.black, true);
		}


	}
}
