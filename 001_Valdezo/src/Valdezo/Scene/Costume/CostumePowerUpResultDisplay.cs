/*
 * Shows the result of a costume power-up: before and after stats, level, skill text and an
 * experience gauge, all read from the static CostumeScene.targetCostumeData.PowerUpData_. On
 * activation SetResultStatus fills the labels and primes the gauge. Timed invokes then start the
 * success animation at 0.5 s and the gauge at 1.0 s. The gauge calls UpdateProgressBar for each
 * level gained and EndProgressBar when done, which slides the changed stat rows into place.
 * SkipLevelUpAnimation jumps gauge and level label to the final values, and leaving the display
 * cancels pending invokes and stops the looping gauge sound.
 */
using UnityEngine;
using System;
using System.Collections;
using Valdezo.Utility;
using Valdezo.Scene.Home.Girls;
using Valdezo.Scene.Common.UI.ProgressBar;

namespace Valdezo.Scene.Costume
{
	public class CostumePowerUpResultDisplay : CostumeDisplayBase
	{
		/// <summary>
		/// Horizontal gap in local units between a before-value label, its arrow and its result
		/// label, used by the positioning helpers.
		/// </summary>
		private const int ResultSpaceSize = 15;
		private const int AlreadyMaxResultSpaceSize = 25;
		/// <summary>
		/// Result rows are placed this far left of their computed x and moved back to it, so they
		/// appear to slide in from the left.
		/// </summary>
		private const float AnimationOffset = 30f;

		[SerializeField]private Home.Girls.GirlsCharacterName costumeName_ = null;
		[SerializeField]private Valdezo.Common.UITextureCacher cardTexture_ = null;
		[SerializeField]private RollingLabelAnimation levelUpAnimation_ = null;
		[SerializeField]private UILabel maxLevelLabel_ = null;
		[SerializeField]private PowerUpProgressBar powerUpProgressBar_ = null;
		[SerializeField]private UILabel performanceLabel_ = null;
		[SerializeField]private UISprite resultPerformanceArrow_ = null;
		[SerializeField]private UILabel resultPerformanceLabel_ = null;
		[SerializeField]private UILabel hpLabel_ = null;
		[SerializeField]private UISprite resultHpArrow_ = null;
		[SerializeField]private UILabel resultHpLabel_ = null;
		[SerializeField]private GameObject appealObject_ = null;
		[SerializeField]private UILabel skillNameLabel_ = null;
		[SerializeField]private UILabel skillLevelLabel_ = null;
		[SerializeField]private UISprite resultSkillArrow_ = null;
		[SerializeField]private UILabel resultSkillLevelLabel_ = null;
		[SerializeField]private UILabel resultSkillMaxLevelLabel_ = null;
		[SerializeField]private UILabel skillAbilityLabel_ = null;
		[SerializeField]private UILabel skillConditionLabel_ = null;
		[SerializeField]private Valdezo.NGUIExtendTools.NguiTweenButtonEx continueButton_ = null;
		[SerializeField]private Animator successAnim_ = null;
		[SerializeField]private RevolutionStar revolutionStar_ = null;
		[SerializeField]private GameObject maxIcon_ = null;

		/// <summary>
		/// Level the gauge has reached so far; starts at the before level and is raised by
		/// UpdateProgressBar, never past the current max level.
		/// </summary>
		private int levelCounter_ = 0;
		/// <summary>
		/// Last level handed to the rolling level label, so SkipLevelUpAnimation knows which value
		/// to roll from.
		/// </summary>
		private int counterLevel_ = 0;

		protected override GameManager.Displays Displays_{
			get{ return GameManager.Displays.CostumePowerUpResult;}
		}

		/// <summary>
		/// Cancels the timed starts scheduled in OnActivateComplete so they cannot fire after the
		/// display begins to leave.
		/// </summary>
		public override System.Collections.IEnumerator OnDeactivateStart()
		{
			CancelInvoke("StartSuccessAnimation");
			CancelInvoke("StartProgressBar");


			yield break;
		} 
		
		/// <summary>
		/// Stops the looping gauge sound, which would otherwise keep playing if the display closes
		/// before EndProgressBar runs.
		/// </summary>
		public override System.Collections.IEnumerator OnDeactivateComplete()
		{
			MainSoundManager.Instance_.StopSE(SeConst.RiseGauge);
			yield break;
		}

		/// <summary>
		/// Labels are filled before the display finishes appearing, so the first visible frame
		/// already shows the before values.
		/// </summary>
		public override System.Collections.IEnumerator OnActivateStart()
		{
			SetResultStatus();

			yield break;
		} 
		
		/// <summary>
		/// Continue-button visibility is set first; the success animation is then scheduled 0.5 s
		/// later and the gauge 1.0 s later, by method name through MonoBehaviour.Invoke.
		/// </summary>
		public override System.Collections.IEnumerator OnActivateComplete()
		{
			CheckContinuable();

			Invoke("StartSuccessAnimation",0.5f);
			Invoke("StartProgressBar",1.0f);
			yield break;
		}

		/// <summary>
		/// Clears the shared power-up data on any transition except to the power-up info, tap
		/// timing settings or in-game play displays, which keep it; the transition itself is always
		/// allowed.
		/// </summary>
		public override bool CheckBeforeTransition(GameManager.Displays display)
		{
			if( display != GameManager.Displays.CostumePowerUpInfo &&
			    display != GameManager.Displays.TapTimingSettingSelecter &&
			    display != GameManager.Displays.InGamePlay )
			{
				CostumeScene.targetCostumeData.PowerUpData_.ResetAllData();
			}
			return true;
		}

		/// <summary>
		/// Fills every label from the before and after values in the shared power-up data and sets
		/// up the gauge; returns without touching anything when there is no base costume.
		/// </summary>
		private void SetResultStatus()
		{
			CostumePowerUpData powerUpData = CostumeScene.targetCostumeData.PowerUpData_;

			PlayerCostumeInfo playerCostumeInfo = powerUpData.BaseCostume_;

			if(playerCostumeInfo == null) { return; }

			CostumeInfo costumeInfo = playerCostumeInfo.CostumeInfo;
			
			MasterCostume masterCostume = playerCostumeInfo.MasterCostume;
			
			MasterCostumeSkill masterCostumeSkill = Valdezo.Utility.FindData.GetMasterCostumeSkill(costumeInfo.CostumeId);

			MasterBlowSkill masterBlowSkill = null;

			if(masterCostumeSkill != null)
			{
				masterBlowSkill = Valdezo.Utility.FindData.GetMasterBlowSkill(masterCostumeSkill.Blow_skill_id,playerCostumeInfo.CostumeInfo.BlowSkillLevel);
			}

			CostumeUtility costumeUtility = new CostumeUtility();

			// Both level counters start at the before level; the gauge callbacks advance them
			// later.
			levelCounter_ = powerUpData.BeforeLevel_;

			cardTexture_.LoadTexture(masterCostume.Costume_id.ToString());

			maxLevelLabel_.text = "/" + costumeUtility.GetMaxLevelTemporary(playerCostumeInfo);

			hpLabel_.text = powerUpData.BeforeStageLp_.ToString();

			performanceLabel_.text = powerUpData.BeforePerformance_.ToString();

			resultHpLabel_.text = powerUpData.AfterStageLp.ToString();

			resultPerformanceLabel_.text = powerUpData.AfterPerformance.ToString();

			levelUpAnimation_.Initialize(levelCounter_.ToString(),true);

			counterLevel_ = levelCounter_;

			costumeName_.SetCostumeName( playerCostumeInfo, true );

			// Result arrows are made fully transparent and result labels a yellow with alpha 0
			// before any slide-in runs.
			Color performanceResultLabelColor = new Color32(255, 253, 69, 0);

			Color resultLabelApha0 = new Color(1, 1, 1, 0);

			resultPerformanceArrow_.color = resultLabelApha0;

			resultPerformanceLabel_.color = performanceResultLabelColor;

			resultHpArrow_.color = resultLabelApha0;

			resultHpLabel_.color = performanceResultLabelColor;

			resultSkillArrow_.color = resultLabelApha0;

			resultSkillLevelLabel_.color = performanceResultLabelColor;

			resultSkillMaxLevelLabel_.color = resultLabelApha0;

			// The skill block is shown only when a blow skill exists at the costume's current
			// skill level and its type id is not 0.
			if( masterBlowSkill != null && masterBlowSkill.Type_id != 0)
			{
				appealObject_.SetActive(true);

				skillLevelLabel_.gameObject.SetActive(true);

				skillAbilityLabel_.gameObject.SetActive(true);
				
				skillConditionLabel_.gameObject.SetActive(true);

				skillNameLabel_.text = masterCostumeSkill.Blow_name;
				
				// The left label keeps the skill level from before the power-up; the result label
				// gets the level after it.
				skillLevelLabel_.text = "Lv:" + powerUpData.BeforeAppealLevel_;
				
				skillAbilityLabel_.text = GetSkillAbilityLabel();
				
				skillConditionLabel_.text = GetSkillConditionLabel();
				
				resultSkillMaxLevelLabel_.text = "/" + masterCostumeSkill.Blow_level_max;
				
				resultSkillLevelLabel_.text = powerUpData.AfterAppealLevel.ToString();

				// When the skill level did not rise, no slide-in will position the max label, so
				// it is placed here 7 units right of the before-level label; otherwise
				// StartAppealLevelAnimation places it after the result label.
				if(powerUpData.UpgradeInfo_.RoseSkillLevel == 0)
				{
					resultSkillMaxLevelLabel_.gameObject.SetActive(true);

					resultSkillMaxLevelLabel_.transform.localPosition = GetLabelPosition(resultSkillMaxLevelLabel_,
					                                                                     skillLevelLabel_,
					                                                                     7);
				}
			}
			else
			{
				appealObject_.SetActive(false);
			}

			int beforeLevelMaxExp = 0;

			bool isMax = false;

			// If the costume was already at its current max level before the power-up, the gauge
			// gets that level's max exp and the max flag.
			if(powerUpData.BeforeLevel_ == costumeUtility.GetMaxLevelTemporary(playerCostumeInfo))
			{
				beforeLevelMaxExp = powerUpProgressBar_.GetBeforeLevelMaxExp(costumeUtility.GetMaxLevelTemporary(playerCostumeInfo),true );
				
				isMax = true;
			}
			
			powerUpProgressBar_.Initialize(powerUpData.BeforeExp_,
			                               powerUpData.BeforeMaxExp_,
			                               beforeLevelMaxExp,
			                               isMax);

			// Builds the max exp for each level reached (RoseLevel levels up to AfterLevel_); the
			// stock gauge uses it to fill level by level, calling UpdateProgressBar per level and
			// EndProgressBar at the end.
			System.Collections.Generic.List<int> maxExpList = powerUpProgressBar_.GetMaxExpList(powerUpData.AfterLevel_,
			                                                                                    powerUpData.UpgradeInfo_.RoseLevel,
			                                                                                    true);

			powerUpProgressBar_.SetStockExpGauge(powerUpData.UpgradeInfo_.TotalExp, 
			                                     powerUpData.AfterLevel_,
			                                     costumeUtility.GetMaxLevelTemporary(playerCostumeInfo),
			                                     maxExpList,
			                                     UpdateProgressBar,
			                                     EndProgressBar);

			revolutionStar_.SetUp( playerCostumeInfo.CostumeInfo.LimitLevel, playerCostumeInfo.MasterCostume.Category );

			// The max icon appears only when the limit level equals the costume's Limit_max.
			if( playerCostumeInfo.CostumeInfo.LimitLevel == playerCostumeInfo.MasterCostume.Limit_max ){
				maxIcon_.SetActive(true);
			}else{
				maxIcon_.SetActive(false);
			}
		}

		/// <summary>
		/// Builds the skill effect text from the localized template for the skill type, replacing
		/// %d2 with the effect value and %d1 with End_value divided by 10, e.g. End_value 25
		/// becomes "2.5"; with no costume skill the localized Appeal_Have_Nothing text is returned.
		/// </summary>
		private string GetSkillAbilityLabel()
		{
			string effectString = string.Format(Localization.Get("Appeal_Have_Nothing"));

			PlayerCostumeInfo playerCostumeInfo = CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_;

			MasterCostumeSkill masterCostumeSkill = Valdezo.Utility.FindData.GetMasterCostumeSkill(playerCostumeInfo.CostumeInfo.CostumeId);
			
			MasterBlowSkill blowSkill = null;
			
			MasterBlowSkill beforeBlowSkill = null;
			
			if(masterCostumeSkill != null)
			{
				blowSkill =	Valdezo.Utility.FindData.GetMasterBlowSkill(
					masterCostumeSkill.Blow_skill_id,
					playerCostumeInfo.CostumeInfo.BlowSkillLevel);

				if(blowSkill.Type_id != 0)
				{
					string skillEffectLabel = Localization.Get("BlowSkill_Effect_" + blowSkill.Type_id);
					
					string blowSkillTypeValue = blowSkill.GetEffectTypeValue().ToString();
					
					string blowSkillEndValue = (blowSkill.End_value/10f).ToString();
					
					string afterEffectString = blowSkillTypeValue;
					
					string afterBlowSkillEndValue = blowSkillEndValue;
					
					// When the skill level rose, the skill row at the earlier level is looked up,
					// e.g. level 5 after a rise of 2 compares against level 3; values that differ
					// are wrapped in NGUI color tags [ffff00]...[-] so they show in yellow.
					if(CostumeScene.targetCostumeData.PowerUpData_.UpgradeInfo_.RoseSkillLevel != 0)
					{
						beforeBlowSkill =	Valdezo.Utility.FindData.GetMasterBlowSkill(
							masterCostumeSkill.Blow_skill_id,
							playerCostumeInfo.CostumeInfo.BlowSkillLevel - CostumeScene.targetCostumeData.PowerUpData_.UpgradeInfo_.RoseSkillLevel);

						if(blowSkill.Type_value != beforeBlowSkill.Type_value)
						{
							afterEffectString = "[ffff00]"+blowSkillTypeValue+"[-]";
						}

						if(blowSkill.End_value != beforeBlowSkill.End_value)
						{
							afterBlowSkillEndValue = "[ffff00]"+ blowSkillEndValue +"[-]";
						}
					}
					
					effectString = skillEffectLabel.Replace("%d2",afterEffectString);
					effectString = effectString.Replace("%d1",afterBlowSkillEndValue);
				}
			}

			return effectString;
		}

		/// <summary>
		/// Builds the skill condition text from the localized term template, replacing %d with
		/// Term_value, highlighted yellow when it differs from the value at the earlier skill
		/// level; returns an empty string when there is no costume skill or its type id is 0.
		/// </summary>
		private string GetSkillConditionLabel()
		{
			string conditionString = string.Empty;

			PlayerCostumeInfo playerCostumeInfo = CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_;

			MasterCostumeSkill masterCostumeSkill = Valdezo.Utility.FindData.GetMasterCostumeSkill(playerCostumeInfo.CostumeInfo.CostumeId);
			
			MasterBlowSkill blowSkill = null;
			
			MasterBlowSkill beforeBlowSkill = null;

			if(masterCostumeSkill != null)
			{
				blowSkill =	Valdezo.Utility.FindData.GetMasterBlowSkill(
					masterCostumeSkill.Blow_skill_id,
					playerCostumeInfo.CostumeInfo.BlowSkillLevel);

				if(blowSkill.Type_id != 0)
				{
					string skillTermLabel = Localization.Get("BlowSkill_Term_" + blowSkill.Term_id);
					
					string blowSkillTermValue = blowSkill.Term_value.ToString();
					
					string afterBlowSkillTermValue = blowSkillTermValue;

					if(CostumeScene.targetCostumeData.PowerUpData_.UpgradeInfo_.RoseSkillLevel != 0)
					{
						beforeBlowSkill =	Valdezo.Utility.FindData.GetMasterBlowSkill(
							masterCostumeSkill.Blow_skill_id,
							playerCostumeInfo.CostumeInfo.BlowSkillLevel - CostumeScene.targetCostumeData.PowerUpData_.UpgradeInfo_.RoseSkillLevel);

						if(blowSkill.Term_value != beforeBlowSkill.Term_value)
						{
							afterBlowSkillTermValue = "[ffff00]"+blowSkillTermValue+"[-]";
						}
					}
					
					conditionString = skillTermLabel.Replace("%d",afterBlowSkillTermValue);
				}

			}

			return conditionString;
		}

		/// <summary>
		/// Checks the continuable.
		/// </summary>
		private void CheckContinuable()
		{
			// The continue button is shown only when the power-up data reports the base costume
			// can be powered up again.
			CostumePowerUpData powerUpData = CostumeScene.targetCostumeData.PowerUpData_;
			continueButton_.gameObject.SetActive( powerUpData.CheckBasePowerUpContinually() );
		}


		/// <summary>
		/// Starts the success animation.
		/// </summary>
		private void StartSuccessAnimation()
		{
			// Sets the animator integer "isNext" to 2 for a big success (BigSuccessFlg 1) or 1
			// otherwise, with the matching sound; without upgrade info it returns before pausing
			// the BGM.
			int isNext = 0;
			
			UpgradeInfo info = CostumeScene.targetCostumeData.PowerUpData_.UpgradeInfo_;
			
			if(info == null) return;

			MainSoundManager.Instance_.PauseBGM(true);
			
			if(info.BigSuccessFlg == 1)
			{
				MainSoundManager.Instance_.PlaySE(SeConst.GreatSucceedStrengthen);
				isNext = 2;
			}
			else
			{
				MainSoundManager.Instance_.PlaySE(SeConst.SucceedStrengthen);
				isNext = 1;
			}
			
			successAnim_.SetInteger("isNext", isNext);
		}

		/// <summary>
		/// Starts the stock gauge with a looping rise sound unless the bar reports a max-level
		/// animation, in which case only the BGM pause happens.
		/// </summary>
		private void StartProgressBar()
		{
			MainSoundManager.Instance_.PauseBGM();
			
			if(!powerUpProgressBar_.IsMaxLevelAnimation_)
			{
				MainSoundManager.Instance_.PlaySELoop(SeConst.RiseGauge);
				powerUpProgressBar_.StartStockAnimation();
			}
		}

		/// <summary>
		/// Updates the progress bar.(Call while stockgauge) 
		/// </summary>
		private void UpdateProgressBar()
		{
			// Gauge callback for each level step: raises levelCounter_ by one and rolls the level
			// label, stopping at the current max level. E.g. before level 10 and max 12: calls
			// give 11, then 12, then further calls do nothing.
			if(CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_ == null) return;

			CostumeUtility costumeUtility = new CostumeUtility();

			int globalMaxLevel = costumeUtility.GetMaxLevelTemporary( CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_ );

			if(levelCounter_ == globalMaxLevel) return;

			levelCounter_ ++;

			StartLevelUpAniimation(levelCounter_);
			
			if(levelCounter_ == globalMaxLevel)
			{
				Valdezo.Debug.Log.WithStack(" - - - - - - - - - - - ■ LevelMax ■");
			}
		}

		/// <summary>
		/// Ends the progress bar.
		/// </summary>
		private void EndProgressBar()
		{
			// Runs when the gauge finishes: stops the looping rise sound, then slides in the
			// changed stat rows.
			MainSoundManager.Instance_.StopSE(SeConst.RiseGauge);
			
			StartResultStatusAnimation();
		}

		/// <summary>
		/// Starts the level up aniimation.
		/// </summary>
		/// <param name="nextLevel">Next level.</param>
		private void StartLevelUpAniimation(int nextLevel)
		{
			// Rolls the label from the level below to nextLevel, e.g. "11" to "12", and records it
			// for SkipLevelUpAnimation.
			counterLevel_ = nextLevel;

			levelUpAnimation_.PlayRolling((nextLevel - 1).ToString(),nextLevel.ToString(),null);
		}

		/// <summary>
		/// Starts the performance animation.
		/// </summary>
		/// <param name="info">Info.</param>
		private void StartPerformanceAnimation(UpgradeInfo info)
		{
			// Only a risen performance value gets its arrow and result label positioned after the
			// before label and slid in; otherwise both are left as SetResultStatus set them.
			if(info.RoseAttack != 0)
			{
				resultPerformanceArrow_.transform.localPosition = GetArrowPosition(resultPerformanceArrow_,
				                                                                   performanceLabel_,
				                                                                   ResultSpaceSize);
				
				resultPerformanceLabel_.transform.localPosition = GetResultLabelPosition(resultPerformanceLabel_,
				                                                                         resultPerformanceArrow_,
				                                                                         ResultSpaceSize);

				
				// The computed final positions are saved, each element is shifted AnimationOffset
				// to the left, then moved back to the saved x; the last argument rises per element
				// (0, then 0.2), staggering arrow and label.
				Vector3 arrowVector = resultPerformanceArrow_.transform.localPosition;
				Vector3 labelVector = resultPerformanceLabel_.transform.localPosition;
				
				resultPerformanceArrow_.transform.localPosition = new Vector3(arrowVector.x-AnimationOffset,arrowVector.y,arrowVector.z);
				resultPerformanceLabel_.transform.localPosition = new Vector3(labelVector.x-AnimationOffset,labelVector.y,labelVector.z);
				
				GirlsUtility girlsUtility = new GirlsUtility();
				
				girlsUtility.moveXAnimation(resultPerformanceArrow_,arrowVector.x,1,0);
				girlsUtility.moveXAnimation(resultPerformanceLabel_,labelVector.x,1,0.2f);
			}
		}

		/// <summary>
		/// Starts the stage lp animation.
		/// </summary>
		/// <param name="info">Info.</param>
		private void StartStageLpAnimation(UpgradeInfo info)
		{
			// Same slide-in as the performance row, for stage LP, continuing the stagger with 0.4
			// and 0.6.
			if(info.RoseStageLp != 0)
			{
				resultHpArrow_.transform.localPosition = GetArrowPosition(resultHpArrow_,hpLabel_,ResultSpaceSize);
				
				resultHpLabel_.transform.localPosition = GetResultLabelPosition(resultHpLabel_,resultHpArrow_,ResultSpaceSize);
				
				Vector3 arrowVector = resultHpArrow_.transform.localPosition;
				Vector3 labelVector = resultHpLabel_.transform.localPosition;
				
				resultHpArrow_.transform.localPosition = new Vector3(arrowVector.x-AnimationOffset,arrowVector.y,arrowVector.z);
				resultHpLabel_.transform.localPosition = new Vector3(labelVector.x-AnimationOffset,labelVector.y,labelVector.z);
				
				GirlsUtility girlsUtility = new GirlsUtility();
				
				girlsUtility.moveXAnimation(resultHpArrow_,arrowVector.x,1,0.4f);
				girlsUtility.moveXAnimation(resultHpLabel_,labelVector.x,1,0.6f);
			}
		}

		/// <summary>
		/// Starts the appeal level animation.
		/// </summary>
		/// <param name="info">Info.</param>
		private void StartAppealLevelAnimation(UpgradeInfo info)
		{
			// Same slide-in for skill level, also moving the max-level label 7 units after the
			// result label; 0.8 and 1.0 continue the stagger after the performance and stage LP
			// rows.
			if(info.RoseSkillLevel != 0)
			{
				resultSkillArrow_.transform.localPosition = GetArrowPosition(resultSkillArrow_,
				                                                             skillLevelLabel_,
				                                                             ResultSpaceSize);
				
				resultSkillLevelLabel_.transform.localPosition = GetResultLabelPosition(resultSkillLevelLabel_,
				                                                                        resultSkillArrow_,
				                                                                        ResultSpaceSize);
				
				resultSkillMaxLevelLabel_.transform.localPosition = GetLabelPosition(resultSkillMaxLevelLabel_,
				                                                                     resultSkillLevelLabel_,
				                                                                     7);
				
				Vector3 arrowVector = resultSkillArrow_.transform.localPosition;
				Vector3 labelVector = resultSkillLevelLabel_.transform.localPosition;
				Vector3 maxLabelVector = resultSkillMaxLevelLabel_.transform.localPosition;
				
				resultSkillArrow_.transform.localPosition = new Vector3(arrowVector.x-AnimationOffset,arrowVector.y,arrowVector.z);
				resultSkillLevelLabel_.transform.localPosition = new Vector3(labelVector.x-AnimationOffset,labelVector.y,labelVector.z);
				resultSkillMaxLevelLabel_.transform.localPosition = new Vector3(maxLabelVector.x-AnimationOffset,maxLabelVector.y,maxLabelVector.z);
				
				GirlsUtility girlsUtility = new GirlsUtility();
				
				girlsUtility.moveXAnimation(resultSkillArrow_,arrowVector.x,1,0.8f);
				girlsUtility.moveXAnimation(resultSkillLevelLabel_,labelVector.x,1,1.0f);
				girlsUtility.moveXAnimation(resultSkillMaxLevelLabel_,maxLabelVector.x,1,1.0f);
			}
		}

		/// <summary>
		/// Starts the result status animation.
		/// </summary>
		private void StartResultStatusAnimation()
		{
			// All three rows are started together; each one is skipped when its value did not
			// rise.
			UpgradeInfo info = CostumeScene.targetCostumeData.PowerUpData_.UpgradeInfo_;
			
			StartPerformanceAnimation(info);
			
			StartStageLpAnimation(info);
			
			StartAppealLevelAnimation(info);
		}

		/// <summary>
		/// Gets the label position.
		/// </summary>
		/// <returns>The label position.</returns>
		/// <param name="label">Label.</param>
		/// <param name="target">Target.</param>
		/// <param name="spaceSize">Space size.</param>
		private Vector3 GetLabelPosition(UILabel label,UILabel target,int spaceSize)
		{
			// Places label just right of target: target x plus target width plus the gap, keeping
			// the label's own y and z. E.g. target at x 100, width 40, gap 15 gives x 155.
			float x = target.transform.localPosition.x + target.localSize.x + spaceSize;
			float y = label.transform.localPosition.y;
			float z = label.transform.localPosition.z;
			return new Vector3(x,y,z);
		}

		/// <summary>
		/// Gets the arrow position.
		/// </summary>
		/// <returns>The arrow position.</returns>
		/// <param name="arrow">Arrow.</param>
		/// <param name="target">Target.</param>
		/// <param name="spaceSize">Space size.</param>
		private Vector3 GetArrowPosition(UISprite arrow,UILabel target,int spaceSize)
		{
			// Same rule for an arrow placed after a before-value label.
			float x = target.transform.localPosition.x + target.localSize.x + spaceSize;
			float y = arrow.transform.localPosition.y;
			float z = arrow.transform.localPosition.z;
			return new Vector3(x,y,z);
		}

		/// <summary>
		/// Gets the result label position.
		/// </summary>
		/// <returns>The result label position.</returns>
		/// <param name="label">Label.</param>
		/// <param name="arrow">Arrow.</param>
		/// <param name="spaceSize">Space size.</param>
		private Vector3 GetResultLabelPosition(UILabel label,UISprite arrow,int spaceSize)
		{
			// Same rule for a result label placed after its arrow, using the arrow's width.
			float x = arrow.transform.localPosition.x + arrow.localSize.x + spaceSize;
			float y = label.transform.localPosition.y;
			float z = label.transform.localPosition.z;
			return new Vector3(x,y,z);
		}

		/// <summary>
		/// Raises the back button event.
		/// </summary>
		public void OnBackButton()
		{ 
		}

		/// <summary>
		/// Raises the continue button event.
		/// </summary>
		public void OnContinueButton()
		{
			// Marks the power-up data as continuing, then switches to the info display, a target
			// for which CheckBeforeTransition keeps the data.
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			CostumeScene.targetCostumeData.PowerUpData_.SetContinue();
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.CostumePowerUpInfo);
		}
		
		public void OnBackToPowerUpTopButton()
		{
			// Goes back to base selection; CheckBeforeTransition resets the shared power-up data
			// for this target.
			MainSoundManager.Instance_.PlaySE(SeConst.Ok);
			GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.CostumePowerUpBaseSelect);
		}
		
		/// <summary>
		/// Skips the level up animation.
		/// </summary>
		public void SkipLevelUpAnimation()
		{
			// Acts only while the stock gauge is animating; jumps the gauge to the costume's
			// current exp and level max, then rolls the level label from the last shown level to
			// the current level if they differ.
			if(!powerUpProgressBar_.IsStockAnim_) return;
			
			PlayerCostumeInfo playerCostumeInfo = CostumeScene.targetCostumeData.PowerUpData_.BaseCostume_;
			
			CostumeUtility costumeUtility = new CostumeUtility();
			
			int beforeLevelMaxExp = 0;
			
			bool isMax = false;
			
			// Same max-level check as in SetResultStatus, but against the costume's current level
			// and exp instead of the before values.
			if(playerCostumeInfo.CostumeInfo.Level == costumeUtility.GetMaxLevelTemporary(playerCostumeInfo))
			{
				beforeLevelMaxExp = powerUpProgressBar_.GetBeforeLevelMaxExp(costumeUtility.GetMaxLevelTemporary(playerCostumeInfo)
				                                                             ,true);
				isMax = true;
			}
			
			powerUpProgressBar_.SkipAnimation(playerCostumeInfo.CostumeInfo.Exp,
			                                  playerCostumeInfo.MasterCostumeLevel.Exp_max,
			                                  beforeLevelMaxExp,
			                                  isMax);

			if(counterLevel_ != playerCostumeInfo.CostumeInfo.Level)
			{
				levelUpAnimation_.PlayRolling(counterLevel_.ToString(), playerCostumeInfo.CostumeInfo.Level.ToString(), null);
			}
		}
	}
}
