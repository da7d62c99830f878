/*
 * Drives a filter popup for costume gifts that shows three groups of check-mark sprites: attribute
 * colour, rarity and power-up kind. In each group the All mark excludes the group's other marks,
 * while the other marks toggle one by one and can be combined. Turning off the last shown mark
 * brings All back through the matching Check…Empty helper. Two CheckMarkSet overloads load the
 * marks from outside: one from a single FilterState_Costume value, which it also copies into the
 * three condition fields, and one from a GiftParameter whose lists can select several marks per
 * group. The button handlers only change which sprites are active and never write the condition
 * fields.
 */
using Valdezo.Scene.Gift;
using UnityEngine;

namespace Valdezo.Dialog.Gift {
	public class GiftCostumeFilterPopup : BaseDialog {

		#region システム

		/// -------------------------------------------
		/// 初期化
		/// -------------------------------------------
		public void OpenDialog(System.Action complete) {
			// Wrapping complete in a lambda lets callers pass null, and the null check skips the
			// call in that case.
			base.OpenDialog(() => {
				if (complete != null) {
					complete();
				}
			}, null, false);
		}

		/// -------------------------------------------
		/// Closeボタン
		/// -------------------------------------------
		public void OnCloseButton() {

			// The close sound is requested before CloseDialog runs.
			MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);

			CloseDialog(null);
		}

		/// <summary>
		/// 属性ALLボタン
		/// </summary>
		public void OnAllAttributeButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// All resets the attribute group by showing itself and hiding all five colour marks.
			// Pressing it while it is already shown keeps it shown, because this handler does not
			// toggle.
			allAttributeCheck_.gameObject.SetActive(true);
			pinkAttributeCheck_.gameObject.SetActive(false);
			orangeAttributeCheck_.gameObject.SetActive(false);
			yellowAttributeCheck_.gameObject.SetActive(false);
			greenAttributeCheck_.gameObject.SetActive(false);
			blueAttributeCheck_.gameObject.SetActive(false);
		}

		/// <summary>
		/// 属性赤ボタン
		/// </summary>
		public void OnPinkButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Each colour mark is a toggle read from its own activeSelf. Turning a colour on hides
			// All but leaves the other colours as they are, so pressing Pink and then Blue leaves
			// both shown.
			if (pinkAttributeCheck_.gameObject.activeSelf) {
				pinkAttributeCheck_.gameObject.SetActive(false);

				// Example: with only Pink shown, pressing Pink hides it, no attribute mark is
				// left, and CheckAttributeEmpty shows All again.
				CheckAttributeEmpty();
			} else {
				allAttributeCheck_.gameObject.SetActive(false);
				pinkAttributeCheck_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// 属性橙ボタン
		/// </summary>
		public void OnOrangeButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Same toggle rule as OnPinkButton, applied to the orange mark.
			if (orangeAttributeCheck_.gameObject.activeSelf) {
				orangeAttributeCheck_.gameObject.SetActive(false);

				CheckAttributeEmpty();
			} else {
				allAttributeCheck_.gameObject.SetActive(false);
				orangeAttributeCheck_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// 属性黄ボタン
		/// </summary>
		public void OnYellowButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Same toggle rule as OnPinkButton, applied to the yellow mark.
			if (yellowAttributeCheck_.gameObject.activeSelf) {
				yellowAttributeCheck_.gameObject.SetActive(false);

				CheckAttributeEmpty();
			} else {
				allAttributeCheck_.gameObject.SetActive(false);
				yellowAttributeCheck_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// 属性緑ボタン
		/// </summary>
		public void OnGreenButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Same toggle rule as OnPinkButton, applied to the green mark.
			if (greenAttributeCheck_.gameObject.activeSelf) {
				greenAttributeCheck_.gameObject.SetActive(false);

				CheckAttributeEmpty();
			} else {
				allAttributeCheck_.gameObject.SetActive(false);
				greenAttributeCheck_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// 属性青ボタン
		/// </summary>
		public void OnBlueButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Same toggle rule as OnPinkButton, applied to the blue mark.
			if (blueAttributeCheck_.gameObject.activeSelf) {
				blueAttributeCheck_.gameObject.SetActive(false);

				CheckAttributeEmpty();
			} else {
				allAttributeCheck_.gameObject.SetActive(false);
				blueAttributeCheck_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// レアリティALLボタン
		/// </summary>
		public void OnAllRarityButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Resets the rarity group to All by hiding both the R and the SR mark.
			allRarityCheck_.gameObject.SetActive(true);
			rareCheck_.gameObject.SetActive(false);
			srareCheck_.gameObject.SetActive(false);

		}

		/// <summary>
		/// レアリティR以上ボタン
		/// </summary>
		public void OnRButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Toggles the R mark. R and SR can be shown together, and hiding the last one of them
			// brings All back through CheckRarityEmpty.
			if (rareCheck_.gameObject.activeSelf) {

				rareCheck_.gameObject.SetActive(false);

				CheckRarityEmpty();

			} else {

				// These two calls touch different sprites, so their order does not change the
				// result.
				rareCheck_.gameObject.SetActive(true);
				allRarityCheck_.gameObject.SetActive(false);

			}


		}

		/// <summary>
		/// レアリティSR以上ボタン
		/// </summary>
		public void OnSRButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Same toggle rule as OnRButton, applied to the SR mark.
			if (srareCheck_.gameObject.activeSelf) {

				srareCheck_.gameObject.SetActive(false);

				CheckRarityEmpty();

			} else {

				srareCheck_.gameObject.SetActive(true);

				allRarityCheck_.gameObject.SetActive(false);
			}


		}

		/// <summary>
		/// ALLボタン
		/// </summary>
		public void OnAllKindButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Resets the kind group to All by hiding both the power-up-only mark and the
			// not-power-up-only mark.
			allKindCheck_.gameObject.SetActive(true);
			powerUpOnlyCheck_.gameObject.SetActive(false);
			notPowerUpOnlyCheck_.gameObject.SetActive(false);
		}

		/// <summary>
		/// 強化専用ボタン
		/// </summary>
		public void OnPowerUpOnlyButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Toggles the power-up-only mark. It can be shown together with the not-power-up-only
			// mark, and hiding the last one of them brings All back through CheckPowerUpEmpty.
			if (powerUpOnlyCheck_.gameObject.activeSelf) {
				powerUpOnlyCheck_.gameObject.SetActive(false);

				CheckPowerUpEmpty();
			} else {
				allKindCheck_.gameObject.SetActive(false);
				powerUpOnlyCheck_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// 強化専用除くボタン
		/// </summary>
		public void OnNotPowerUpOnlyButton() {

			MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);

			// Same toggle rule as OnPowerUpOnlyButton, applied to the not-power-up-only mark.
			if (notPowerUpOnlyCheck_.gameObject.activeSelf) {
				notPowerUpOnlyCheck_.gameObject.SetActive(false);

				CheckPowerUpEmpty();
			} else {
				allKindCheck_.gameObject.SetActive(false);
				notPowerUpOnlyCheck_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// フィルター条件に合わせたチェックマークの設定
		/// </summary>
		/// <param name="condition">フィルターの条件</param>
		public void CheckMarkSet(GiftTopDisplay.FilterState_Costume condition) {
			// The condition is copied into the fields before the marks are set. This overload is
			// the only code here that writes these three fields.
			this.attribute_ = condition.attribute;
			this.rarity_ = condition.rarity;
			this.isPowerUpOnly_ = condition.isPowerUpOnly;

			// Each case sets every mark in the group explicitly, so marks left over from earlier
			// button presses are cleared. A value that matches no case leaves the attribute marks
			// as they were.
			switch (condition.attribute) {
				case GiftTopDisplay.FilterCondition_Attribute.All:
					allAttributeCheck_.gameObject.SetActive(true);
					pinkAttributeCheck_.gameObject.SetActive(false);
					orangeAttributeCheck_.gameObject.SetActive(false);
					yellowAttributeCheck_.gameObject.SetActive(false);
					greenAttributeCheck_.gameObject.SetActive(false);
					blueAttributeCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_Attribute.Pink:
					allAttributeCheck_.gameObject.SetActive(false);
					pinkAttributeCheck_.gameObject.SetActive(true);
					orangeAttributeCheck_.gameObject.SetActive(false);
					yellowAttributeCheck_.gameObject.SetActive(false);
					greenAttributeCheck_.gameObject.SetActive(false);
					blueAttributeCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_Attribute.Orange:
					allAttributeCheck_.gameObject.SetActive(false);
					pinkAttributeCheck_.gameObject.SetActive(false);
					orangeAttributeCheck_.gameObject.SetActive(true);
					yellowAttributeCheck_.gameObject.SetActive(false);
					greenAttributeCheck_.gameObject.SetActive(false);
					blueAttributeCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_Attribute.Yellow:
					allAttributeCheck_.gameObject.SetActive(false);
					pinkAttributeCheck_.gameObject.SetActive(false);
					orangeAttributeCheck_.gameObject.SetActive(false);
					yellowAttributeCheck_.gameObject.SetActive(true);
					greenAttributeCheck_.gameObject.SetActive(false);
					blueAttributeCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_Attribute.Green:
					allAttributeCheck_.gameObject.SetActive(false);
					pinkAttributeCheck_.gameObject.SetActive(false);
					orangeAttributeCheck_.gameObject.SetActive(false);
					yellowAttributeCheck_.gameObject.SetActive(false);
					greenAttributeCheck_.gameObject.SetActive(true);
					blueAttributeCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_Attribute.Blue:
					allAttributeCheck_.gameObject.SetActive(false);
					pinkAttributeCheck_.gameObject.SetActive(false);
					orangeAttributeCheck_.gameObject.SetActive(false);
					yellowAttributeCheck_.gameObject.SetActive(false);
					greenAttributeCheck_.gameObject.SetActive(false);
					blueAttributeCheck_.gameObject.SetActive(true);
					break;
			}

			// Only Rare and SRare have marks of their own. The SSRare and Normal cases hide all
			// three rarity marks.
			switch (condition.rarity) {
				case GiftTopDisplay.FilterCondition_Rarity.All:
					allRarityCheck_.gameObject.SetActive(true);
					rareCheck_.gameObject.SetActive(false);
					srareCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_Rarity.SSRare:
					allRarityCheck_.gameObject.SetActive(false);
					rareCheck_.gameObject.SetActive(false);
					srareCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_Rarity.SRare:
					allRarityCheck_.gameObject.SetActive(false);
					rareCheck_.gameObject.SetActive(false);
					srareCheck_.gameObject.SetActive(true);
					break;

				case GiftTopDisplay.FilterCondition_Rarity.Rare:
					allRarityCheck_.gameObject.SetActive(false);
					rareCheck_.gameObject.SetActive(true);
					srareCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_Rarity.Normal:
					allRarityCheck_.gameObject.SetActive(false);
					rareCheck_.gameObject.SetActive(false);
					srareCheck_.gameObject.SetActive(false);
					break;
			}

			// Each of the three cases shows exactly one kind mark and hides the other two.
			switch (condition.isPowerUpOnly) {

				case GiftTopDisplay.FilterCondition_IsPowerUpOnly.All:
					allKindCheck_.gameObject.SetActive(true);
					powerUpOnlyCheck_.gameObject.SetActive(false);
					notPowerUpOnlyCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_IsPowerUpOnly.Only:
					allKindCheck_.gameObject.SetActive(false);
					powerUpOnlyCheck_.gameObject.SetActive(true);
					notPowerUpOnlyCheck_.gameObject.SetActive(false);
					break;

				case GiftTopDisplay.FilterCondition_IsPowerUpOnly.NotOnly:
					allKindCheck_.gameObject.SetActive(false);
					powerUpOnlyCheck_.gameObject.SetActive(false);
					notPowerUpOnlyCheck_.gameObject.SetActive(true);
					break;
			}
		}

		/// <summary>
		/// Loads the marks from a GiftParameter whose three lists can each hold several values, so
		/// a group can end with more than one mark shown.
		/// </summary>
		public void CheckMarkSet(GiftParameter parameter) {

			// Every mark starts hidden, so only values found in the lists are shown. An empty list
			// leaves its whole group without a mark, because no empty check runs in this method.
			allAttributeCheck_.gameObject.SetActive(false);
			pinkAttributeCheck_.gameObject.SetActive(false);
			orangeAttributeCheck_.gameObject.SetActive(false);
			yellowAttributeCheck_.gameObject.SetActive(false);
			greenAttributeCheck_.gameObject.SetActive(false);
			blueAttributeCheck_.gameObject.SetActive(false);

			allRarityCheck_.gameObject.SetActive(false);
			rareCheck_.gameObject.SetActive(false);
			srareCheck_.gameObject.SetActive(false);

			allKindCheck_.gameObject.SetActive(false);
			powerUpOnlyCheck_.gameObject.SetActive(false);
			notPowerUpOnlyCheck_.gameObject.SetActive(false);

			// List order matters for All, since it hides only the colours shown before it. For
			// example, [Pink, All] ends with only All shown, while [All, Pink] ends with both All
			// and Pink shown.
			parameter.AttributeList.ForEach((attribute) => {
				switch (attribute) {
					case GiftTopDisplay.FilterCondition_Attribute.All:
						allAttributeCheck_.gameObject.SetActive(true);
						pinkAttributeCheck_.gameObject.SetActive(false);
						orangeAttributeCheck_.gameObject.SetActive(false);
						yellowAttributeCheck_.gameObject.SetActive(false);
						greenAttributeCheck_.gameObject.SetActive(false);
						blueAttributeCheck_.gameObject.SetActive(false);
						break;

					case GiftTopDisplay.FilterCondition_Attribute.Blue:
						blueAttributeCheck_.gameObject.SetActive(true);
						break;

					case GiftTopDisplay.FilterCondition_Attribute.Green:
						greenAttributeCheck_.gameObject.SetActive(true);
						break;

					case GiftTopDisplay.FilterCondition_Attribute.Orange:
						orangeAttributeCheck_.gameObject.SetActive(true);
						break;

					case GiftTopDisplay.FilterCondition_Attribute.Pink:
						pinkAttributeCheck_.gameObject.SetActive(true);
						break;

					case GiftTopDisplay.FilterCondition_Attribute.Yellow:
						yellowAttributeCheck_.gameObject.SetActive(true);
						break;
				}
			});

			// Rarity values other than All, Rare and SRare match no case and show nothing. As with
			// attributes, All clears only the marks set before it in the list.
			parameter.RarityList.ForEach((rarity) => {
				switch (rarity) {
					case GiftTopDisplay.FilterCondition_Rarity.All:
						allRarityCheck_.gameObject.SetActive(true);
						rareCheck_.gameObject.SetActive(false);
						srareCheck_.gameObject.SetActive(false);
						break;

					case GiftTopDisplay.FilterCondition_Rarity.Rare:
						rareCheck_.gameObject.SetActive(true);
						break;

					case GiftTopDisplay.FilterCondition_Rarity.SRare:
						srareCheck_.gameObject.SetActive(true);
						break;
				}
			});

			// Same order rule as the attribute list: an All entry hides Only and NotOnly marks set
			// earlier, but not marks set by entries after it.
			parameter.PowerupList.ForEach((power) => {
				switch (power) {
					case GiftTopDisplay.FilterCondition_IsPowerUpOnly.All:
						allKindCheck_.gameObject.SetActive(true);
						powerUpOnlyCheck_.gameObject.SetActive(false);
						notPowerUpOnlyCheck_.gameObject.SetActive(false);
						break;

					case GiftTopDisplay.FilterCondition_IsPowerUpOnly.NotOnly:
						notPowerUpOnlyCheck_.gameObject.SetActive(true);
						break;

					case GiftTopDisplay.FilterCondition_IsPowerUpOnly.Only:
						powerUpOnlyCheck_.gameObject.SetActive(true);
						break;
				}
			});
		}

		/// <summary>
		/// Called after a colour mark is hidden. When none of the six attribute marks is shown, All
		/// is shown, so the button handlers never leave the group empty.
		/// </summary>
		void CheckAttributeEmpty() {

			if (!blueAttributeCheck_.gameObject.activeSelf && !greenAttributeCheck_.gameObject.activeSelf && !yellowAttributeCheck_.gameObject.activeSelf && !orangeAttributeCheck_.gameObject.activeSelf && !pinkAttributeCheck_.gameObject.activeSelf && !allAttributeCheck_.gameObject.activeSelf) {

				allAttributeCheck_.gameObject.SetActive(true);
			}

		}

		/// <summary>
		/// Called after R or SR is hidden. It shows All when none of the three rarity marks remains
		/// shown.
		/// </summary>
		void CheckRarityEmpty() {
			if (!rareCheck_.gameObject.activeSelf && !srareCheck_.gameObject.activeSelf && !allRarityCheck_.gameObject.activeSelf) {
				allRarityCheck_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Called after a kind mark is hidden. It shows All when neither kind mark nor All remains
		/// shown.
		/// </summary>
		void CheckPowerUpEmpty() {

			if (!powerUpOnlyCheck_.gameObject.activeSelf && !notPowerUpOnlyCheck_.gameObject.activeSelf && !allKindCheck_.gameObject.activeSelf) {
				allKindCheck_.gameObject.SetActive(true);
			}
		}
		#endregion システム

		#region インスペクタ
		//OKボタン
		public UIButton okButton_;

		//アトリビュートすべて
		public UISprite allAttributeCheck_;

		//アトリビュート赤
		public UISprite pinkAttributeCheck_;

		//アトリビュート橙
		public UISprite orangeAttributeCheck_;

		//アトリビュート黄
		public UISprite yellowAttributeCheck_;

		//アトリビュート緑
		public UISprite greenAttributeCheck_;

		//アトリビュート青
		public UISprite blueAttributeCheck_;

		//レアリティすべて
		public UISprite allRarityCheck_;

		//レアリティR以上
		public UISprite rareCheck_;

		//レアリティSR以上
		public UISprite srareCheck_;

		//指定なし
		public UISprite allKindCheck_;

		//強化専用
		public UISprite powerUpOnlyCheck_;

		//強化以外
		public UISprite notPowerUpOnlyCheck_;

		//条件：属性
		public GiftTopDisplay.FilterCondition_Attribute attribute_;

		//条件：レアリティ
		public GiftTopDisplay.FilterCondition_Rarity rarity_;

		//条件：強化
		public GiftTopDisplay.FilterCondition_IsPowerUpOnly isPowerUpOnly_;

		#endregion インスペクタ

	}
}
