/*
 * Shows the costume power-up confirmation screen for the base costume and materials held in
 * CostumeScene.targetCostumeData.PowerUpData_. It previews the level, performance, stage LP and
 * appeal changes, the exp to be gained and the gal cost. On activation the shared material list is
 * copied into the icon slots, and every panel is then recomputed from that shared data; on
 * deactivation the slots are cleared. The recommend button refills the shared material list from
 * the player's costumes within the gal and slot limits, then redraws the screen. The start button
 * sends the upgrade request and, once a response arrives, moves to the power-up animation display;
 * leaving for any display outside a small set discards the shared power-up data.
 */
using UnityEngine;
using System.Collections;
using System;
using Valdezo.Utility;
using Valdezo.Common;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Dialog.Costume;
using UniLinq;
using Valdezo.Scene.Home.Girls;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Debug;

namespace Valdezo.Scene.Costume
{
	/// <summary>
	/// CostumePowerUpInfoDisplay.
	/// </summary>
	public class CostumePowerUpInfoDisplay : CostumeDisplayBase
	{
		/// <summary>
		/// The result space size.
		/// </summary>
		private const int ResultSpaceSize = 15;

		/// <summary>
		/// Loads the base costume's card image, keyed by its master costume id converted to a
		/// string.
		/// </summary>
		[SerializeField] private UITextureCacher costumeCardTexture_;
		[SerializeField] private UILabel levelTempLabel_;
		[SerializeField] private UISprite levelArrow_;
		[SerializeField] private UILabel levelAfterLabel_;
		[SerializeField] private UILabel levelMaxLabel_;
		/// <summary>
		/// Initialized with the base costume's current exp in UpdateTemporaryParameterInformation
		/// and then given the exp to gain in UpdateWillReceiveExp; the preview relies on that
		/// order.
		/// </summary>
		[SerializeField] private PowerUpProgressBar progressBar_;
		[SerializeField] private UILabel performanceBeforeLabel_;
		[SerializeField] private UILabel performanceAfterLabel_;
		[SerializeField] private UIWidget performanceWidget_;
		[SerializeField] private UILabel stageLpBeforeLabel_;
		[SerializeField] private UILabel stageLpAfterLabel_;
		[SerializeField] private UIWidget stageLpWidget_;
		[SerializeField] private UIWidget appealWidget_;
		[SerializeField] private UIWidget appealAfterWidget_;
		[SerializeField] private UIWidget appealRateWidget_;
		[SerializeField] private UILabel appealBeforeLabel_;
		[SerializeField] private UILabel appealAfterLabel_;
		[SerializeField] private UILabel appealUpRateLabel_;
		/// <summary>
		/// One icon per material slot. Its count caps how many materials SetRecommend picks, and
		/// CopyMaterialInfo fills the slots using the same index as the shared material list.
		/// </summary>
		[SerializeField] private List<MaterialCostumeIcon> materialCostumeIconList_;
		[SerializeField] private UILabel moneyNeedLabel_;
		[SerializeField] private UILabel moenyHaveLabel_;
		/// <summary>
		/// Hidden when no material is selected, shown otherwise.
		/// </summary>
		[SerializeField] private GameObject expGroupObject_;
		[SerializeField] private UILabel willReceiveExpLabel_;
		[SerializeField] private UIButton startPowerUpButton_;
		[SerializeField] private UIButton randomSelectButton_;

		/// <summary>
		/// Gets the displays.
		/// </summary>
		/// <value>The displays.</value>
		protected override GameManager.Displays Displays_
		{
			get
			{
				// Identifies this screen to the GameManager as the power-up info display.
				return GameManager.Displays.CostumePowerUpInfo;
			}
		}

		/// <summary>
		/// Raises the deactivate start event.
		/// </summary>
		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}
		
		/// <summary>
		/// Raises the deactivate complete event.
		/// </summary>
		public override IEnumerator OnDeactivateComplete()
		{
			// Clears the icon slots so a later activation starts without stale materials;
			// CopyMaterialInfo only writes non-null entries and would otherwise leave old ones in
			// place.
			ResetMaterialInfo();
			yield break;
		}

		/// <summary>
		/// Raises the activate start event.
		/// </summary>
		public override IEnumerator OnActivateStart()
		{
			// Material info must be copied into the icons first, because UpdateMaterialCostumeList
			// inside UpdatePartsInformation reads each icon's PlayerCostumeInfo_ to pick its
			// status.
			CopyMaterialInfo();
			UpdatePartsInformation();
			UpdatePowerUpButton();
			UpdateRandomSelectButton();
			string[] marqueeStrings = new string[] 
			{ 
				Localization.Get("Costume_PowerUpBaseSelectComplete_Marquee") 
			};
			
			// Shows a single localized marquee message with fixed layout settings, then activates
			// the marquee.
			Marquee_.setMarqueeText(marqueeStrings, new Vector4(0, 969, 1920, 112), new Vector3(0.75f, 0.2f, 0.8f), 340, 1266, Valdezo.Scene.CommonUI.Marquee.textType.Text, Valdezo.Scene.CommonUI.Marquee.textAline.Center, Valdezo.Scene.CommonUI.Marquee.actionType.Non, 1, 0, 34);
			Marquee_.setActivate(true);
			yield break;
		}

		/// <summary>
		/// Raises the activate complete event.
		/// </summary>
		public override IEnumerator OnActivateComplete()
		{
			yield break;
		}

		/// <summary>
		/// Checks the before transition.
		/// </summary>
		/// <returns><c>true</c>, if before transition was checked, <c>false</c> otherwise.</returns>
		/// <param name="display">Display.</param>
		public override bool CheckBeforeTransition(GameManager.Displays display)
		{
			// The shared power-up data survives only moves to the animation, material select, tap
			// timing settings or in-game play displays. Any other destination, including going
			// back to base select, resets all of it. The transition itself is never blocked.
			if (display != GameManager.Displays.CostumePowerUpAnimation &
            	display != GameManager.Displays.CostumePowerUpMaterialSelect &
            	display != GameManager.Displays.TapTimingSettingSelecter &
            	display != GameManager.Displays.InGamePlay
			)
			{
				CostumeScene.targetCostumeData.PowerUpData_.ResetAllData();
			}
			
			return true;
		}

		/// <summary>
		/// Resets the material info.
		/// </summary>
		private void ResetMaterialInfo()
		{
			foreach (var materialIconInList in materialCostumeIconList_)
			{
				materialIconInList.PlayerCostumeInfo_ = null;
			}
		}

		/// <summary>
		/// Copies the material info.
		/// </summary>
		private void CopyMaterialInfo()
		{
			// The material list can be shorter than the icon list. Slots beyond its count, and
			// slots whose entry is null, keep whatever they held, which is why SetRecommend clears
			// them with ResetMaterialInfo first.
			List<PlayerCostumeInfo> materialList = CostumeScene.targetCostumeData.PowerUpData_.MaterialCostumeList_;
			
			for (int loopNum = 0; loopNum < materialList.Count; loopNum++)
			{
				if (materialList[loopNum] != null)
				{
					materialCostumeIconList_[loopNum].PlayerCostumeInfo_ = materialList[loopNum];
				}
			}
			
			if (materialList.Count == 0)
			{
				expGroupObject_.SetActive(false);
			}
			else
			{
				expGroupObject_.SetActive(true);
			}
		}
		
		/// <summary>
		/// Updates the parts information.
		/// </summary>
		private void UpdatePartsInformation()
		{
			// UpdateTemporaryParameterInformation must run first. It fills the before-labels that
			// UpdateWillRiseParamterInformation positions the arrow and after-labels against, and
			// it initializes the progress bar that UpdateWillReceiveExp adds to.
			UpdateCardTexture();
			UpdateTemporaryParameterInformation();
			UpdateWillRiseParamterInformation();
			UpdateMaterialCostumeList();
			UpdateWillReceiveExp();
			UpdateMoneyPlate();
		}
		
		/// <summary>
		/// Updates the card texture.
		/// </summary>
		private void UpdateCardTexture()
		{
			int costumeId = CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_.MasterCostume.Costume_id; 
			costumeCardTexture_.LoadTexture(costumeId.ToString());
		}

		/// <summary>
		/// Updates the temporary parameter information.
		/// </summary>
		private void UpdateTemporaryParameterInformation()
		{
			var costumeUtility = new CostumeUtility();
			var costumePowerUpData = CostumeScene.targetCostumeData.PowerUpData_;
			
			// 進化素材以外のレベルを計算
			levelTempLabel_.text = "Lv:" + costumePowerUpData.BaseCostume_.CostumeInfo.Level.ToString();
			levelMaxLabel_.text = "/" + costumeUtility.GetMaxLevelTemporary(costumePowerUpData.BaseCostume_, -1).ToString();
			
			performanceBeforeLabel_.text = costumePowerUpData.BaseCostume_.CostumeInfo.Attack.ToString();
			
			stageLpBeforeLabel_.text = costumePowerUpData.BaseCostume_.CostumeInfo.StageLp.ToString();
			
			// Blow_skill_idが0の場合は、appeal表示を行わない
			if (costumePowerUpData.BaseCostume_.MasterCostumeSkill.Blow_skill_id != 0)
			{
				appealBeforeLabel_.text = costumePowerUpData.BaseCostume_.CostumeInfo.BlowSkillLevel.ToString();
				appealWidget_.gameObject.SetActive(true);
			}
			else
			{
				appealWidget_.gameObject.SetActive(false);
			}
			
			// 現在の総経験値を計算する
			int maxExpBeforeMaxLevel = 0;
			bool isMaxLevel = false;

			// レベルがマックスレベルなら上がる前の経験値のことは考慮しない
			if (costumePowerUpData.BaseCostume_.CostumeInfo.Level == 
				costumeUtility.GetMaxLevelTemporary(costumePowerUpData.BaseCostume_, -1))
			{
				// At the maximum level, the progress bar is told so and is given the exp reported
				// by GetBeforeLevelMaxExp for that level; below it, zero and false are passed.
				maxExpBeforeMaxLevel = progressBar_.GetBeforeLevelMaxExp(
					costumeUtility.GetMaxLevelTemporary(costumePowerUpData.BaseCostume_, -1)
				, true);
				isMaxLevel = true;
			}
			

			
			// プログレスバーを動かす
			progressBar_.Initialize(costumePowerUpData.BaseCostume_.CostumeInfo.Exp, 
			                        costumePowerUpData.BaseCostume_.MasterCostumeLevel.Exp_max,
			                        maxExpBeforeMaxLevel, isMaxLevel);
		}

		/// <summary>
		/// Computes how many appeal (blow skill) levels the selected materials would add and the
		/// percentage shown with them. Both are written through the ref arguments only when the
		/// master skill and blow skill rows exist; otherwise the caller's values stay untouched.
		/// Each material with the same costume id as the base adds one level, capped at the levels
		/// left. Other materials add exp, and any exp adds one more level with a rate equal to that
		/// exp over the current level's requirement.
		/// </summary>
		private void CalcurateAppealLevelUpRate(ref int riseSkillLevel, ref int riseSkillRate)
		{
			// カテゴリと、表示されているスキルが初期状態でいくつ付与されるのか どのくらいのexpを必要とするかを取得
			CostumePowerUpData targetData = CostumeScene.targetCostumeData.PowerUpData_;

			// ベースの衣装の現在のスキルレベルが、最大スキルレベルいかなければ、演算する
			// 選択前の衣装の最大スキルレベルを取得	
			PlayerCostumeInfo selectedCostume = targetData.BaseCostume_;
			// 衣装IDからマスタースキルを取得
			MasterCostumeSkill valueTable = FindData.GetMasterCostumeSkill(selectedCostume.CostumeInfo.CostumeId);

			if (valueTable != null)
			{
				// 現在のレベルのデータを取得(スキルIDが同じならどのレベルでもいい)
				MasterBlowSkill masterBlowSkill = FindData.GetMasterBlowSkill(valueTable.Blow_skill_id, targetData.BaseCostume_.CostumeInfo.BlowSkillLevel);

				if (masterBlowSkill != null)
				{
					int allExp = 0;

					//追加する経験値を保存する変数
					int addTotalExp = 0;

					//仮レベルアップ数
					int tempAddLevel = 0;

					//仮上昇率
					int tempRiseRate = 0;

					// 上昇可能なスキルレベル数
					int maxLevel = valueTable.Blow_level_max - selectedCostume.CostumeInfo.BlowSkillLevel;

					MasterCostumeRarity useCostumeRarity = FindData.GetMasterCostumeRarity(selectedCostume.MasterCostume.Rarity);

					// leveが１以上である前提で上昇値を出すので、上昇可能なレベルがあれば計算を行う
					if (useCostumeRarity != null && maxLevel > 0)
					{
						// 現在のスキルレベルで必要な経験値を取得
						allExp = useCostumeRarity.Base_skill_base + 
							useCostumeRarity.Base_skill_add * (selectedCostume.CostumeInfo.BlowSkillLevel - 1);

						// Example: Base_skill_base 100 and Base_skill_add 50 at skill level 3 give
						// allExp = 100 + 50 × 2 = 200. A zero or negative requirement skips the
						// material loop, leaving both level and rate at zero.
						if (allExp > 0)
						{
							foreach (PlayerCostumeInfo materialCos in targetData.MaterialCostumeList_)
							{
								// 選択している必要が素材として選んでいたら継続
								if (materialCos.CostumeInfo.CostumeId == selectedCostume.CostumeInfo.CostumeId)
								{
									// 最大レベルを足すとOver
									if ((++tempAddLevel) >= maxLevel)
									{
										// Example: with two levels left, the second same-id
										// material reaches the cap and the loop stops, so later
										// materials are not counted. The exp branch below is then
										// skipped, and the rate falls to 100.
										tempAddLevel = maxLevel;
										break;
									}
								}
								// 極技経験値上昇素材のとき 極技経験値上昇の加算を行う
								else if (materialCos.MasterCostume.Type == (int)Constant.CostumeCharacterType.Skill &&
								         materialCos.MasterCostume.Material_blow_levelup_ratio > 0)
								{
									//  経験値を貯める
									addTotalExp += materialCos.MasterCostume.Material_blow_levelup_ratio;
								}
								else
								{
									// 素材の経験値を取得
									MasterCostumeRarity materialCostumeRarity = FindData.GetMasterCostumeRarity(materialCos.MasterCostume.Rarity);

									// Non-skill materials add exp from their own rarity row,
									// growing with their skill level; a material whose rarity row
									// is missing adds nothing.
									if (materialCostumeRarity != null)
									{
										// 経験値を貯める
										addTotalExp += materialCostumeRarity.Material_skill_base +
												materialCostumeRarity.Material_skill_add * (materialCos.CostumeInfo.BlowSkillLevel - 1);
									}
								}
							}
							//追加経験値数が０より大きく、追加レベルが最大レベルを超えていなければ
							if (addTotalExp > 0 && tempAddLevel < maxLevel) {
								// 取得可能経験値からパーセンテージを出す
								float temp = ((float)addTotalExp / (float)allExp) * 100;

								// 上昇率が100%を超えるなら100%

								tempRiseRate = (int)(temp > 100 ? 100 : Mathf.Round(temp));
	
								// 極技レベルが上昇するので 上昇数に加算
								tempAddLevel++;
							}
							
							// 1回でも加算対象なら
							else if ((tempAddLevel >= 1) && tempRiseRate == 0) {

								// 素材の経験値がなかった時用に100%にしておく
								tempRiseRate = 100;
							}
						}
					}
					// Example: with allExp 200, gathered exp of 150 rounds to a 75% rate with one
					// extra level, while 300 exp caps at 100% but still adds only one level. With
					// same-id levels and no exp, the rate is set to 100.
					riseSkillLevel = tempAddLevel;
					riseSkillRate = tempRiseRate;
				}
			}
		}
		
		/// <summary>
		/// Updates the will rise paramter information.
		/// </summary>
		private void UpdateWillRiseParamterInformation()
		{
			var costumeUtility = new CostumeUtility();
			var girlsUtility = new GirlsUtility();
			var costumePowerUpData = CostumeScene.targetCostumeData.PowerUpData_;

			// ベースPlayerCostumeがnullの場合はエラー
			if (costumePowerUpData.BaseCostume_ == null)
			{
				// With no base costume nothing below runs, so the level, performance, stage LP and
				// appeal labels keep their previous values.
				Debug.Log.DebugFJ("Base PlayerCostume is not set");
				return;
			}
			
			// レベルを計算
			// 変化後の経験値を計算	
			int costumeTotalExp = costumeUtility.GetTotalExp(
				costumePowerUpData.BaseCostume_, costumePowerUpData.MaterialCostumeList_);

			// The resulting level comes from the total returned by GetTotalExp for the base and
			// its materials; UpdateWillReceiveExp uses the same total.
			int levelResult = costumeUtility.GetResultLevelOfPowerUp(
				costumePowerUpData.BaseCostume_, costumeTotalExp);
			
			// 変化後のレベルが現在のレベルより上なら
			if (costumePowerUpData.BaseCostume_.CostumeInfo.Level < levelResult)
			{
				levelAfterLabel_.text = levelResult.ToString();
				// The arrow is placed ResultSpaceSize units after the current-level label, the new
				// level the same distance after the arrow, and the max-level label 7 units after
				// the new level. Each position therefore depends on the one placed before it.
				levelArrow_.transform.localPosition = 
					girlsUtility.GetSpritePositionFromLabel(levelArrow_, levelTempLabel_, ResultSpaceSize);
				
				levelAfterLabel_.transform.localPosition = 
					girlsUtility.GetLabelPositionFromSprite(levelAfterLabel_, levelArrow_, ResultSpaceSize);
				
				levelMaxLabel_.transform.localPosition = 
					girlsUtility.GetLabelPosition(levelMaxLabel_, levelAfterLabel_, 7 );

				levelArrow_.gameObject.SetActive(true);
				levelAfterLabel_.gameObject.SetActive(true);
			}
			// 変化がないなら
			else
			{
				levelArrow_.gameObject.SetActive(false);
				levelAfterLabel_.gameObject.SetActive(false);
				
				// Without a level gain, the max-level label follows the current-level label
				// directly.
				levelMaxLabel_.transform.localPosition = 
					girlsUtility.GetLabelPosition(levelMaxLabel_, levelTempLabel_, 7 );
			}
			
			// 奇跡のパフォーマンスを計算
			// 変化後のアタックを計算
			int attackResult = costumeUtility.GetAttackTemporaryLevel(costumePowerUpData.BaseCostume_, levelResult);
			
			// 変化後のアタックが現在のアタックより上なら
			if (costumePowerUpData.BaseCostume_.CostumeInfo.Attack < attackResult)
			{
				performanceAfterLabel_.text = attackResult.ToString();
				performanceWidget_.gameObject.SetActive(true);
				performanceWidget_.transform.localPosition = 
					girlsUtility.GetWidgetPositionFromLabel(performanceWidget_, performanceBeforeLabel_, ResultSpaceSize);
			}
			else
			{
				performanceWidget_.gameObject.SetActive(false);
			}
			
			// スタミナを計算
			// 変化後のスタミナを計算s
			int stageLpResult = costumeUtility.GetStageLpTemporaryLevel(costumePowerUpData.BaseCostume_, levelResult);
			
			// 変化後のスタミナが現在のスタミナより上なら
			if (costumePowerUpData.BaseCostume_.CostumeInfo.StageLp < stageLpResult)
			{
				stageLpAfterLabel_.text = stageLpResult.ToString();
				stageLpWidget_.gameObject.SetActive(true);
				stageLpWidget_.transform.localPosition = 
					girlsUtility.GetWidgetPositionFromLabel(stageLpWidget_, stageLpBeforeLabel_, ResultSpaceSize);
			}
			else
			{
				stageLpWidget_.gameObject.SetActive(false);
			}
			
			// アピールを計算
			
			// 変化後のアピールレベルを取得
			// カテゴリと、表示されているスキルが初期状態でいくつ付与されるのか どのくらいのexpを必要とするかを取得
			// 上昇するレベルと上昇率を演算
			int potentialSkillLevel = 0;
			int riseSkillRate = 0;
			// Both values start at zero, so when the skill data rows are missing the appeal
			// increase stays hidden.
			CalcurateAppealLevelUpRate(ref potentialSkillLevel, ref riseSkillRate);
			
			// アピール増加が有効状態ではないなら
			if (potentialSkillLevel == 0 && riseSkillRate == 0)
			{
				appealAfterLabel_.transform.parent.gameObject.SetActive(false);
				appealUpRateLabel_.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				appealAfterLabel_.transform.parent.gameObject.SetActive(true);
				appealUpRateLabel_.transform.parent.gameObject.SetActive(true);
				// Shows the current blow skill level plus the computed rise; for example, level 3
				// with a rise of 1 shows 4.
				appealAfterLabel_.text = (potentialSkillLevel + costumePowerUpData.BaseCostume_.CostumeInfo.BlowSkillLevel).ToString();
				appealUpRateLabel_.text = riseSkillRate.ToString() + "%";
			}
		}
		
		/// <summary>
		/// Initializes the material.
		/// </summary>
		private void UpdateMaterialCostumeList()
		{
			Valdezo.Debug.Log.WithStack("");

			foreach (var materialIconInList in materialCostumeIconList_)
			{
				// DeckUse takes precedence over Use when a costume is both in a deck and set as
				// avatar; empty slots stay NothingSpecial.
				MaterialCostumeIcon.MaterialCostumeIconStatus status = MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial;
				
				if (materialIconInList.PlayerCostumeInfo_ != null)
				{
					if (materialIconInList.PlayerCostumeInfo_.UseDeck)
					{
						status = MaterialCostumeIcon.MaterialCostumeIconStatus.DeckUse;
					}
					else if (materialIconInList.PlayerCostumeInfo_.UseAvatar)
					{
						status = MaterialCostumeIcon.MaterialCostumeIconStatus.Use;
					}
				}
				
				MaterialCostumeIconBuilder.SetIconInformation(
					materialIconInList, status, false, false, null, null, null, false);

				// タップイベント設定
				materialIconInList.SetTapActions(
					(arg) => 
					{
						// A normal tap on any slot, filled or empty, plays the OK sound and slides
						// to the material select display, which keeps the shared power-up data.
						MainSoundManager.Instance_.PlaySE(SeConst.Ok);
						GameManager.Instance_.SlideTransitionDisplay(
							GameManager.Displays.CostumePowerUpMaterialSelect);
					},
					(arg) =>
					{
						// ロングタップされたときに詳細ポップアップを開く
						CommonUIManager.Instance_.DetailPopUp_.OpenCostumeDetailPopup(arg.PlayerCostumeInfo_, null, false);					
					},
					null);	
			}				
		}
		
		/// <summary>
		/// Updates the will receive EXP.
		/// </summary>
		private void UpdateWillReceiveExp()
		{
			var costumeUtility = new CostumeUtility();
			var costumePowerUpData = CostumeScene.targetCostumeData.PowerUpData_;
			
			// Uses the same total as the level preview, so the exp figure and the predicted level
			// stay consistent.
			int costumeTotalExp = costumeUtility.GetTotalExp(
				costumePowerUpData.BaseCostume_, costumePowerUpData.MaterialCostumeList_);
			
			progressBar_.SetResultAmount(costumeTotalExp);
			willReceiveExpLabel_.text = costumeTotalExp.ToString();
		}
		
		/// <summary>
		/// Updates the money plate.
		/// </summary>
		private void UpdateMoneyPlate()
		{
			// 必要金額表示
			moneyNeedLabel_.text = StringUtility.AddCommaToString(
				CostumeScene.targetCostumeData.PowerUpData_.RequireGal_.ToString());

			// 所持金額表示
			moenyHaveLabel_.text = StringUtility.AddCommaToString(
				DataManager.PlayerData.PlayerInfo.GalCount.ToString());
		}

		/// <summary>
		/// Selects the recommend costume.
		/// </summary>
		/// <param name="list">List.</param>
		private void SelectRecommendCostume(ref List<PlayerCostumeInfo> list)
		{
			// Appends candidates to the given list. A costume is skipped if it is the base itself,
			// is protected, is of SSR rarity or higher, is used in a deck or as an avatar, has any
			// exp, is not at level 1, or is a Skill type.
			List<PlayerCostumeInfo> hadCostumeList = DataManager.PlayerData.CostumeList;
			
			for (int loopNum = 0; loopNum < hadCostumeList.Count; loopNum++)
			{
				if (hadCostumeList[loopNum].CostumeInfo.PlayerCostumeId == CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_.CostumeInfo.PlayerCostumeId ||
					hadCostumeList[loopNum].CostumeInfo.ProtectFlg == 1 ||
				    hadCostumeList[loopNum].MasterCostume.Rarity >= (int)Rarity.SSR ||
				    hadCostumeList[loopNum].UseDeck || hadCostumeList[loopNum].UseAvatar ||
				    hadCostumeList[loopNum].CostumeInfo.Exp != 0 ||
				    hadCostumeList[loopNum].CostumeInfo.Level != 1 ||
					hadCostumeList[loopNum].MasterCostume.Type == (int)Constant.CostumeCharacterType.Skill
					)
				{
					continue;
				}
				
				list.Add(hadCostumeList[loopNum]);
			}
		}

		/// <summary>
		/// Sets the recommend.
		/// </summary>
		private void SetRecommend()
		{

			// Both flags start true. lackMaterial clears when there is any candidate, and
			// lackMoney clears once at least one material is affordable; the dialog at the end is
			// chosen from them in that order.
			bool lackMaterial = true;
			bool lackMoney = true;
			CostumePowerUpData powerUpData = CostumeScene.targetCostumeData.PowerUpData_;
			// Clears the current materials so the recommendation replaces the selection rather
			// than extending it.
			powerUpData.ResetMaterialData();
			// 選べる衣装一覧を作る
			List<PlayerCostumeInfo> canUseMaterialList = new List<PlayerCostumeInfo>();
			SelectRecommendCostume(ref canUseMaterialList);
			
			// 同じカテゴリを探す
			int baseCategory = powerUpData.BaseCostume_.MasterCostume.Category;
			
			// Candidates that share the base costume's category come first, and each group is
			// ordered by master Type; Union also drops any costume that appears twice.
			IEnumerable<PlayerCostumeInfo> mixiedArray =
				UniLinq.Enumerable.Union(
					from mat in canUseMaterialList
						where mat.MasterCostume.Category == baseCategory
						orderby mat.MasterCostume.Type
						select mat,
					from mat in canUseMaterialList
						where mat.MasterCostume.Category != baseCategory
						orderby mat.MasterCostume.Type
						select mat);

			List<PlayerCostumeInfo> canUseMaterialCategoryList = new List<PlayerCostumeInfo>(mixiedArray.ToArray());

			// 選ぶ最大数を決める
			int maxSelectLoop = canUseMaterialCategoryList.Count;
			int userGal = DataManager.PlayerData.PlayerInfo.GalCount;
			int setCount = 0;
			int galCalc = 0;
			if (maxSelectLoop > 0)
			{
				lackMaterial = false;
				for (int loopNum = 0; loopNum < maxSelectLoop; loopNum++)
				{
					// Asks GetRequireGalForPowerUp for the cost of one more material than already
					// chosen. Example: with 3000 gal and costs of 1000, 2000 and 3500 for one, two
					// and three materials, two are chosen and the third attempt stops the loop.
					galCalc = powerUpData.GetRequireGalForPowerUp(setCount + 1);
					
					if (galCalc > userGal)
					{
						break;
					}
					
					lackMoney = false;
					// Stops once every icon slot is filled, keeping the material list no longer
					// than the icon list that CopyMaterialInfo indexes into.
					if (setCount >= materialCostumeIconList_.Count)
					{
						break;
					}
					
					powerUpData.MaterialCostumeList_.Add(canUseMaterialCategoryList[loopNum]);
					
					setCount++;
				}
			}
			
			// 金額更新
			CostumeScene.targetCostumeData.PowerUpData_.RequireGal_ = 
				powerUpData.GetRequireGalForPowerUp(CostumeScene.targetCostumeData.PowerUpData_.MaterialCostumeList_.Count);
			
			// おすすめ素材セットを反映
			ResetMaterialInfo();
			// The slots were cleared just before this, because CopyMaterialInfo only overwrites
			// filled entries; the redraw then reflects the new selection and the updated
			// RequireGal_.
			CopyMaterialInfo();
			UpdatePartsInformation();
			UpdatePowerUpButton();
			
			// 素材が足りず周りに置けなかった場合はダイアログ表示
			if (lackMaterial)
			{
				// 足りないダイアログを開く
				string message = string.Format(Localization.Get("Costume_Shortage_PowerUpMaterial"));
				// No candidates at all shows the material shortage warning; otherwise an
				// unaffordable first material shows the money warning. The OK sound plays only
				// when neither applies.
				OpenDialog<CostumeSimpleWarningDialog>(CostumeSimpleWarningDialog.PREFAB_PATH, null, true).SetUp(message);	
			}
			// 金額が足りず、このままでは進化に失敗してしまう場合はその旨を通知
			else if (lackMoney)
			{
				// 足りないダイアログを開く
				string message = string.Format(Localization.Get("Costume_Shortage_PowerUpMoney"));
				OpenDialog<CostumeSimpleWarningDialog>(CostumeSimpleWarningDialog.PREFAB_PATH, null, true).SetUp(message);
			}
			else
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			}
		}

		/// <summary>
		/// Updates the power up button.
		/// </summary>
		private void UpdatePowerUpButton()
		{
			// The start button is enabled only while at least one material is selected.
			if (CostumeScene.targetCostumeData.PowerUpData_.MaterialCostumeList_.Count != 0)
			{
				startPowerUpButton_.isEnabled = true;
			}
			else
			{
				startPowerUpButton_.isEnabled = false;
			}	
		}

		/// <summary>
		/// Updates the random select button.
		/// </summary>
		private void UpdateRandomSelectButton()
		{
			var costumeUtility = new CostumeUtility();
			var selectedCostume = CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_;
			
			// 現在のレベルが最大レベルでなければおすすめ素材セットボタンを有効化
			if (selectedCostume.CostumeInfo.Level != costumeUtility.GetMaxLevelTemporary(selectedCostume, -1))
			{
				// The recommend button is enabled only while the base costume is below its maximum
				// level.
				randomSelectButton_.isEnabled = true;
			}
			// マックスレベルならボタンを無効化
			else
			{
				randomSelectButton_.isEnabled = false;
			}
		}

		/// <summary>
		/// Ons the recommend button.
		/// </summary>
		public void OnRecommendButton()
		{
			SetRecommend();
		}

		/// <summary>
		/// Ons the start power up button.
		/// </summary>
		public void OnStartPowerUpButton()
		{
			// If CheckContainRareCostume reports a rare material, a confirmation dialog lists the
			// materials and calls OnDecidePowerUp when confirmed; otherwise the request is sent
			// immediately.
			if (CostumeScene.targetCostumeData.PowerUpData_.CheckContainRareCostume())
			{
				OpenDialog<CostumePowerUpIncludeRareDialog>(CostumePowerUpIncludeRareDialog.PREFAB_PATH,
				                                            OnDecidePowerUp, true).SetUp(
					CostumeScene.targetCostumeData.PowerUpData_.MaterialCostumeList_);
			}
			else
			{
				MainSoundManager.Instance_.PlaySE(SeConst.Ok);
				ApiCostumePowerUp();
			}			
		}

		/// <summary>
		/// Raises the decide power up event.
		/// </summary>
		private void OnDecidePowerUp()
		{
			ApiCostumePowerUp();
		}
		
		/// <summary>
		/// Apis the costume power up.
		/// </summary>
		private void ApiCostumePowerUp()
		{
			CostumePowerUpData costumePowerUpData = CostumeScene.targetCostumeData.PowerUpData_;
			// Called before the request is built and sent, while the shared data still holds the
			// pre-upgrade base costume and materials.
			costumePowerUpData.SetBeforeData();
			
			RequestCostumeUpgrade request = new RequestCostumeUpgrade();
			
			//ベース衣装のID
			request.BasePlayerCostumeId = costumePowerUpData.BaseCostume_.CostumeInfo.PlayerCostumeId;
			
			//素材衣装を取得
			int mCostumeCount = costumePowerUpData.MaterialCostumeList_.Count;
			// The request carries the player costume ids of the base and of each material, in the
			// order of the material list.
			request.MaterialPlayerCostumeList = new string[mCostumeCount];
			for (int idx = 0; idx < mCostumeCount; idx++) {
				request.MaterialPlayerCostumeList[idx] = costumePowerUpData.MaterialCostumeList_[idx].CostumeInfo.PlayerCostumeId;
			}

			// レスポンスを初期化
			DataManager.ResponseCostumeUpgrade = null;

			// API呼び出し
			ApiManager.Instance.CostumeUpgrade(request, () =>
			{
				// The response field was cleared before the call, so null here means no upgrade
				// info arrived, and the screen stays as it is. On success, the info is stored in
				// the shared data before fading to the animation display, which is exempt from the
				// reset in CheckBeforeTransition.
				if ((DataManager.ResponseCostumeUpgrade != null) &&
				    (DataManager.ResponseCostumeUpgrade.UpgradeInfo != null))
				{
					CostumeScene.targetCostumeData.PowerUpData_.UpgradeInfo_ = DataManager.ResponseCostumeUpgrade.UpgradeInfo;
					
					GameManager.Instance_.FadeTransitionDisplay(
						GameManager.Displays.CostumePowerUpAnimation, Color.black);
				}

			});
		}
		
		/// <summary>
		/// Ons the normal tap costume.
		/// </summary>
		public void OnNormalTapCostume()
		{
			// Returns to base selection; CheckBeforeTransition resets the shared power-up data for
			// that destination.
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			
			GameManager.Instance_.SlideTransitionDisplay(
				GameManager.Displays.CostumePowerUpBaseSelect);
		}
		
		/// <summary>
		/// Ons the long tap costume.
		/// </summary>
		public void OnLongTapCostume()
		{
			//ポップアップを開く
			OpenDialog<CostumeDetailDialog>(CostumeDetailDialog.PREFAB_PATH, null, true).SetUp(
				CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_, true);
		}

		/// <summary>
		/// Touchs the back button on hard.
		/// </summary>
		public override void TouchBackButtonOnHard(GameManager.Displays Display)
		{
			// The hardware back button fades to base selection, which also resets the shared
			// power-up data.
			GameManager.Instance_.FadeTransitionDisplay(
				GameManager.Displays.CostumePowerUpBaseSelect, Color.black);
		}

		/// <summary>
		/// ONs the material costume button.
		/// </summary>
		public void OnMaterialCostumeButotn()
		{
			// Material selection is exempt from the reset, so the current base and materials carry
			// over.
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			
			GameManager.Instance_.SlideTransitionDisplay(
				GameManager.Displays.CostumePowerUpMaterialSelect, null);
		}
	}
}
