/*
 * Plays the lesson animation. On activation it fills the base card and material icons from
 * GirlLessonData_. Once activation completes, it derives level-up, skill-up and big-success flags
 * from UpgradeInfo_ and starts LessonCardAnimation with the material count. Screen taps first skip
 * the animation, then move to the lesson result display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Lesson
{
	public class LessonAnimationDisplay : DisplayBase
	{
		//-----------------------------------------------------------------
		[SerializeField]
		private LessonCardAnimation lessonCardAnimation_;

		[SerializeField]
		private MaterialGirlCard baseGirlCard_;
		[SerializeField]
		private List<MaterialGirlIcon> materialGirlIconList_;
		//-----------------------------------------------------------------

		#region Display's Property

		protected override  GameManager.Displays Displays_ {
			get {
				return GameManager.Displays.GirlsLessonAnimation ;
			}
		}

		#endregion

		#region Activate
		public override IEnumerator OnDeactivateStart()
		{
			yield break;
		}
		public override IEnumerator OnDeactivateComplete()
		{
			lessonCardAnimation_.Reset();
			yield break;
		}

		public override IEnumerator OnActivateStart()
		{
			SetBaseCard();
			SetMaterialIconList();
			yield break;
		}
		public override IEnumerator OnActivateComplete()
		{
			GirlLessonData data = GirlsScene.girlsData.GirlLessonData_;
			bool isLevelUp = false;
			bool isSkillLevelUp = false;
			bool isBigSuccess = false;
			// A missing UpgradeInfo_ leaves all three flags false. Otherwise a non-zero RoseLevel
			// or RoseSkillLevel counts as a rise, and BigSuccessFlg is true for any non-zero
			// value.
			if(data.UpgradeInfo_ != null && data.UpgradeInfo_.RoseLevel != 0){
				isLevelUp = true;
			}
			if(data.UpgradeInfo_ != null && data.UpgradeInfo_.RoseSkillLevel != 0){
				isSkillLevelUp = true;
			}
			if(data.UpgradeInfo_ != null){
				isBigSuccess = System.Convert.ToBoolean(data.UpgradeInfo_.BigSuccessFlg);
			}
			// Reset runs before Initialize, so no state from an earlier play is left when the new
			// one starts.
			lessonCardAnimation_.Reset();
			lessonCardAnimation_.Initialize(data.MaterialGirlList_.Count, isLevelUp, isSkillLevelUp, isBigSuccess);
			yield break;
		}
		#endregion

		#region Functions
		private void SetBaseCard()
		{
			baseGirlCard_.SetCard(GirlsScene.girlsData.GirlLessonData_.BaseGirl_);
			baseGirlCard_.SetDepth(20);
		}

		private void SetMaterialIconList()
		{
			List<MaterialGirlIcon> iconList = materialGirlIconList_;
			List<PlayerCardInfo> materialgirlList = GirlsScene.girlsData.GirlLessonData_.MaterialGirlList_;
			int count = materialgirlList.Count;

			// The first MaterialGirlList_.Count icons get a card assigned, and the rest are
			// refreshed with whatever card they already hold; with five icons and three materials,
			// icons 0 to 2 take materials 0 to 2.
			for(int i = 0; i < iconList.Count; i++){
				if(0 < count){
					iconList[i].PlayerCardInfo_ = materialgirlList[i];
					MaterialGirlIconBuilder.SetIconInformation(iconList[i]);
					count--;
				}else{
					MaterialGirlIconBuilder.SetIconInformation(iconList[i]);
				}
			}
		}
		#endregion

		#region Events

		public void OnScreenTap()
		{
			// Taps before the animation starts are ignored. The first tap after that skips with
			// its sound, and any later tap fades to the result display.
			if(!lessonCardAnimation_.GetStartAnimationFlag()) return;

			if(lessonCardAnimation_.GetFirstTap()){
				lessonCardAnimation_.FirestTapEvent();
				MainSoundManager.Instance_.PlaySE(SeConst.Skip, null);
			}else{
				GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GirlsLessonResult, Color.black);
			}
		}
		#endregion
	}
}
