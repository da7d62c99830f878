/*
 * Lets the player reorder the cards of the deck currently targeted in the scene's shared temporary
 * deck data. On activation it copies that deck's DeckInfo into changeOrderDeckInfo_ with its own
 * card list, passes the temporary deck to the touch widget, and shows the lead skill of the card
 * at index 0. Each move the widget reports swaps two entries in the copy, then compares the whole
 * order with the temporary deck's order to set edited_ and enable the decide button. Deciding
 * writes the copy into the temporary data, sends a deck update request, and on success writes the
 * same values into the player's deck list before sliding back to the top display. Leaving with
 * unsaved edits is held back by a dialog that remembers the requested display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Dialog;
using Valdezo.Dialog.FormUnit;
using Valdezo.Scene.FormUnit.ChangeOrder;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.FormUnit
{
	public class FormUnitChangeOrderDisplay : FormUnitDisplayBase
	{
		#region Private Variables

		[SerializeField]
		private UILabel leadSkillNameLabel_;

		[SerializeField]
		private UILabel leadSkillEffectLabel_;

		[SerializeField]
		private ChangeOrderTouchWidget touchWidget_;

		[SerializeField]
		private UIButton decideButton_;

		[SerializeField]
		private SkillBoardAnimationController skillBoardAnimationController_;

		/// <summary>
		/// True while the working order differs from the temporary deck's order; it enables the
		/// decide button and makes CheckBeforeTransition open the unsaved-changes dialog.
		/// </summary>
		private bool edited_ = false;

		/// <summary>
		/// The display requested while edits were pending, kept so CloseHaventSaveDialogAction can
		/// finish that transition after the dialog closes.
		/// </summary>
		private GameManager.Displays reserveTransitionDisplay_;

		/// <summary>
		/// Working copy built in OnActivateStart and set to null in OnDeactivateComplete, so
		/// reading it between those points has no deck to work on.
		/// </summary>
		private DeckInfo changeOrderDeckInfo_;

		// API
		private RequestDeckUpdate param_ = null;

		#endregion

		#region Properties

		public DeckInfo ChangeOrderDeckInfo_ {
			get {
				return changeOrderDeckInfo_;
			}
		}

		#endregion

		#region Private Method

		/// <summary>
		/// Checks the serialized references in order and logs only the first one that is missing
		/// before returning false.
		/// </summary>
		private bool Valid()
		{
			if (leadSkillEffectLabel_ == null) {
				Debug.Log.WithStack("leadSkillEffectLabel_ have not been set");
				return false;
			}

			if (leadSkillNameLabel_ == null) {
				Debug.Log.WithStack("leadSkillNameLabel_ have not been set");
				return false;
			}

			if (touchWidget_ == null) {
				Debug.Log.WithStack("touchWidget_ have not been set");
				return false;
			}

			if (decideButton_ == null) {
				Debug.Log.WithStack("decideButton_ have not been set");
				return false;
			}

			if (skillBoardAnimationController_ == null) {
				Debug.Log.WithStack("skillBoardAnimationController_ have not been set");
				return false;
			}

			return true;
		}

		/// <summary>
		/// Runs the check only in the editor while not playing and only when this component is
		/// active.
		/// </summary>
		void OnValidate()
		{
			if (!Application.isPlaying && NGUITools.GetActive(this)) {
				Valid();
			}
		}

		#endregion

		#region Override Method

		protected override void OnAwake()
		{

		}

		protected override GameManager.Displays Displays_ {
			get {
				return GameManager.Displays.FormUnitChangeOrder;
			}
		}

		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}

		public override IEnumerator OnDeactivateComplete()
		{
			// オーダーチェンジ編集データのnull
			changeOrderDeckInfo_ = null;

			if (touchWidget_ != null) {
				touchWidget_.Deactivate();
			}

			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			// Every activation starts unedited with the decide button disabled, even when the
			// previous visit left edits behind.
			edited_ = false;
			decideButton_.isEnabled = edited_;

			// データまとめ
			var tempDeckInfo = FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo;

			// Copies field by field, and the card list goes into a new List, so swaps in the
			// working copy do not write into the temporary deck before saving.
			changeOrderDeckInfo_ = new DeckInfo();
			changeOrderDeckInfo_.PlayerDeckId = tempDeckInfo.PlayerDeckId;
			changeOrderDeckInfo_.DeckIndex = tempDeckInfo.DeckIndex;
			changeOrderDeckInfo_.Name = tempDeckInfo.Name;
			changeOrderDeckInfo_.PlayerAvatarId = tempDeckInfo.PlayerAvatarId;
			changeOrderDeckInfo_.HeadPlayerCostumeId = tempDeckInfo.HeadPlayerCostumeId;
			changeOrderDeckInfo_.BodyPlayerCostumeId = tempDeckInfo.BodyPlayerCostumeId;
			changeOrderDeckInfo_.FootPlayerCostumeId = tempDeckInfo.FootPlayerCostumeId;
			changeOrderDeckInfo_.PlayerCardIdList = new List<string>(tempDeckInfo.PlayerCardIdList);

			// UpdateLeaderSkillLabels is handed over as a callback and reads changeOrderDeckInfo_,
			// which is already built at this point.
			skillBoardAnimationController_.SetUp(UpdateLeaderSkillLabels);

			if (touchWidget_ != null) {
				// The widget receives the temporary deck, not the working copy; each move it
				// accepts comes back through UpdateOrderCallback.
				touchWidget_.SetUp(tempDeckInfo, UpdateOrderCallback);
			}

			string[] marqueeStrings = new string[] { 	Localization.Get("FormUnit_ChangeOrder_Marquee") };
			Marquee_.setMarqueeText(marqueeStrings, new Vector4(399, 311, 1120, 112), new Vector3(0.75f, 0.2f, 0.8f), 30, 1100, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 1, 0, 34);
			Marquee_.setActivate(true);

			// Fills the lead skill labels for the card at index 0 right away, before any move has
			// been made.
			UpdateLeaderSkillLabels();

			yield break;
		}

		public override IEnumerator OnActivateComplete()
		{
			yield break;
		}

		/// <summary>
		/// Returns false to stop the transition while edits are pending, opening the dialog and
		/// storing the requested display for its close callback; with no edits the transition goes
		/// ahead.
		/// </summary>
		public override bool CheckBeforeTransition(GameManager.Displays display)
		{
			// 編集中かどうか
			if (edited_) {
				OpenDialog<FormUnitHaventSaveChangeOrderDialog>(
					FormUnitHaventSaveChangeOrderDialog.PREFAB_PATH,
					CloseHaventSaveDialogAction);
				reserveTransitionDisplay_ = display;

				return false;
			}

			return true;
		}

		// 端末のバックボタン
		private void OnBackButton()
		{
			// Sends the device back button through the same handler as the on-screen back button.
			OnBackSceneButton();	
		}
	
		#endregion

		#region UI Handler

		// シーン戻るボタン
		public void OnBackSceneButton()
		{
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FormUnitTop);
		}

		// 決定ボタン
		public void OnDecisionButton()
		{
			// Without edits a press does nothing; the button is also disabled in that state.
			if (edited_) {

				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				ApiCallDeckUpdate();
			}
		}

		#endregion

		#region Protected Method

		// 保存せずに戻るダイアログのクローズコールバック
		private void CloseHaventSaveDialogAction()
		{
			// Clears edited_ so the pending edits are dropped; a return to FormUnitTop slides, and
			// any other display fades through black.
			edited_ = false;
			if (reserveTransitionDisplay_ == GameManager.Displays.FormUnitTop) {
				GameManager.Instance_.SlideTransitionDisplay(reserveTransitionDisplay_);
			}
			else {
				GameManager.Instance_.FadeTransitionDisplay(reserveTransitionDisplay_,
					UnityEngine.Color.black);
			}
		}

		#endregion

		#region API　Method
		// API-WEB デッキ情報の保存
		private void ApiCallDeckUpdate()
		{
			// Builds the request from the working copy; when the name is empty, the localized
			// default name format is filled with DeckIndex, so a nameless deck at index 2 is sent
			// with 2 placed in that format.
			param_ = new RequestDeckUpdate();
			param_.DeckIndex = changeOrderDeckInfo_.DeckIndex;
			param_.PlayerAvatarId = changeOrderDeckInfo_.PlayerAvatarId;
			param_.Name = changeOrderDeckInfo_.Name;
			// デフォルト名
			if (string.IsNullOrEmpty(param_.Name)) {
				param_.Name = string.Format(Localization.Get("FormUnit_Default_DeckName"), param_.DeckIndex);
			}
			// The array is sized to the card list, and the loop below fills it in the same order.
			param_.PlayerCardIdList = new string[changeOrderDeckInfo_.PlayerCardIdList.Count];
		
			param_.HeadPlayerCostumeId = changeOrderDeckInfo_.HeadPlayerCostumeId;
			param_.BodyPlayerCostumeId = changeOrderDeckInfo_.BodyPlayerCostumeId;
			param_.FootPlayerCostumeId = changeOrderDeckInfo_.FootPlayerCostumeId;

			int count = 0;
			foreach (var card in changeOrderDeckInfo_.PlayerCardIdList) {
				param_.PlayerCardIdList[count] = card;
				count++;
			}
				
			// The temporary deck takes the new values before the request is sent, so it holds them
			// whether or not the request succeeds.
			FormUnitScene.tempDeckData.SetTargetDeckData(param_);
			ApiManager.Instance.DeckUpdate(param_, ApiDeckUpdateSucceeded);
		}

		// API-WEB デッキをの保存の成功時処理
		private void ApiDeckUpdateSucceeded()
		{
			string message = string.Format(Localization.Get("Common_Notification_ChangeOrder"));
			CommonNotification_.SendNotification(message, Notifier.NotifyIconType.Info);

			// デッキ情報を更新
			foreach (var deck in DataManager.PlayerData.DeckList) {
				if (deck.DeckInfo.DeckIndex == param_.DeckIndex) {
					deck.DeckInfo.Name = param_.Name;
					deck.DeckDetail.DeckIndex = param_.DeckIndex;
					deck.DeckInfo.DeckIndex = param_.DeckIndex;
					deck.DeckInfo.PlayerAvatarId = param_.PlayerAvatarId;
					deck.DeckInfo.HeadPlayerCostumeId = param_.HeadPlayerCostumeId;
					deck.DeckInfo.BodyPlayerCostumeId = param_.BodyPlayerCostumeId;
					deck.DeckInfo.FootPlayerCostumeId = param_.FootPlayerCostumeId;

					deck.DeckInfo.PlayerCardIdList = new List<string>(param_.PlayerCardIdList);

				}
			}

			// Cleared before leaving, because CheckBeforeTransition opens the unsaved-changes
			// dialog whenever edited_ is set.
			edited_ = false;
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.FormUnitTop);
		}

		#endregion
		#region Private Method

		/// <summary>
		/// Swaps two card ids in the working copy and ignores any index outside 0 to 7; for
		/// example, indices 0 and 3 trade the leader with the fourth card.
		/// </summary>
		private void SwitchOrderData(int index1, int index2)
		{
			// 入れ替え時テンポラリを更新
			if (index1 < 0 || index1 > 7 || 
			    index2 < 0 || index2 > 7) {
				return;
			}

			string buf = string.Copy(changeOrderDeckInfo_.PlayerCardIdList[index1]);
			changeOrderDeckInfo_.PlayerCardIdList[index1] = string.Copy(changeOrderDeckInfo_.PlayerCardIdList[index2]);
			changeOrderDeckInfo_.PlayerCardIdList[index2] = buf;
		}

		#endregion

		#region Callback

		/// <summary>
		/// The widget decides which moves are allowed; this swaps the two cells' indices in the
		/// working copy and refreshes the leader view only when the leader changed. It then
		/// rechecks the whole order, so swapping A,B,C into B,A,C sets edited_, and swapping back
		/// to A,B,C clears it again.
		/// </summary>
		private void UpdateOrderCallback(OrderCellBase dragCell, OrderCellBase targetCell, bool changedLeader)
		{
			// 移動の許可はWidgetが持っているので
			// Listの入れ替えをしてラベルとかの更新
			MainSoundManager.Instance_.PlaySE(SeConst.Selection);
			edited_ = true;

			int dragIndex = dragCell.OrderIndex_;
			int targetIndex = targetCell.OrderIndex_;

			// DataListの再構成
			SwitchOrderData(dragIndex, targetIndex);

			if (changedLeader) {
				// リーダースキルボードの切り替えアニメーションを開始
				skillBoardAnimationController_.StartAnimation();
				// リーダーのスキルラベルを更新
				UpdateLeaderSkillLabels();
			}
				
			var orderList = new List<string>(changeOrderDeckInfo_.PlayerCardIdList);
			var sourceList = new List<string>(FormUnitScene.tempDeckData.GetTargetDeckData().DeckInfo.PlayerCardIdList);

			// 順番に変更があるかチェック
			int count = orderList.Count;

			for (int i = 0; i < count; i++) {
				if (orderList[i] != sourceList[i]) {
					edited_ = true;
					break;
				}
				else {
					edited_ = false;
				}
			}

			// The decide button follows the result of the order comparison.
			decideButton_.isEnabled = edited_;
		}
			
		/// <summary>
		/// Shows the lead skill of the card at index 0; when no card info is found, or its leader
		/// name is empty, the name label gets the localized nothing text and the effect label is
		/// cleared.
		/// </summary>
		private void UpdateLeaderSkillLabels()
		{
			Debug.Log.DebugFJ("leaderCellPlayerCardId = " + changeOrderDeckInfo_.PlayerCardIdList[0]);

			// リーダースキル情報は変わっている
			var playerCardInfo_ = FindData.GetPlayerCardInfo(changeOrderDeckInfo_.PlayerCardIdList[0]);

			if (playerCardInfo_ != null) {

				if (string.IsNullOrEmpty(playerCardInfo_.MasterCardSkill.Leader_name)) {
					leadSkillNameLabel_.text = string.Format(Localization.Get("Appeal_Have_Nothing"));
					leadSkillEffectLabel_.text = (string.Empty);
				}
				else {
					Debug.Log.DebugFJ("Update To New Skill");
					Debug.Log.DebugFJ("New Skill Name = " + playerCardInfo_.MasterCardSkill.Leader_name);
					Debug.Log.DebugFJ("New Skill Effect = " + playerCardInfo_.MasterCardSkill.Leader_detail);

					leadSkillNameLabel_.text = 	(playerCardInfo_.MasterCardSkill.Leader_name);
					leadSkillEffectLabel_.text = playerCardInfo_.MasterCardSkill.Leader_detail;					
				}
			}
			else {
				leadSkillNameLabel_.text = string.Format(Localization.Get("Appeal_Have_Nothing"));
				leadSkillEffectLabel_.text = (string.Empty);
			}
		}
		#endregion
	}

}
