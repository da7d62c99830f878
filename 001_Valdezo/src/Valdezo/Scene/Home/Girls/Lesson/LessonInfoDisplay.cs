/*
 * Shows the pending lesson, read from the shared girls data: the base card, one icon per material
 * slot, her current and projected level, and the gal required against the gal held. The lesson
 * button is offered only with at least one material and enough gal. Tapping it records the base
 * girl's current stats into the same data object and sends the upgrade request. The callback
 * stores the answer and the refreshed base girl, then fades to the lesson animation display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Scene.Home.Girls.Lesson
{
    /// <summary>
    /// The lesson to give: the base girl, her partners (the materials), the level she would
    /// reach and the money it takes, and the button that gives it.
    /// </summary>
    public class LessonInfoDisplay : DisplayBase
    {
        [SerializeField]
        private MaterialGirlCard baseGirlCard_;
        [SerializeField]
        private List<MaterialGirlIcon> materialGirlIconList_;
        [SerializeField]
        private UILabel levelLabel_;
        [SerializeField]
        private UILabel resultLevelLabel_;
        [SerializeField]
        private UILabel requireGalLabel_;
        [SerializeField]
        private UILabel haveGalLabel_;
        [SerializeField]
        private UIButton materialSelectButton_;
        [SerializeField]
        private UIButton lessonButton_;

        private readonly GirlsUtility girlsUtility_ = new GirlsUtility();

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.GirlsLessonInfo; }
        }

        public override IEnumerator OnActivateStart()
        {
            GirlLessonData data = GirlsScene.girlsData.GirlLessonData_;
            PlayerCardInfo baseGirl = data.BaseGirl_;
            baseGirlCard_.SetCard(baseGirl);
            baseGirlCard_.SetDepth(20);

            // Slots are filled in order. A slot past the material count is built as empty and is
            // given no new PlayerCardInfo_; for example, with five slots and two materials, slots
            // 2 to 4 show as empty.
            for (int i = 0; i < materialGirlIconList_.Count; i++)
            {
                bool hasMaterial = i < data.MaterialGirlList_.Count;
                if (hasMaterial)
                {
                    materialGirlIconList_[i].PlayerCardInfo_ = data.MaterialGirlList_[i];
                }
                MaterialGirlIconBuilder.SetIconInformation(materialGirlIconList_[i], !hasMaterial, true);
            }

            // The projected level comes from the base girl plus the materials' summed exp, and
            // here it feeds only the result level label.
            int totalExp = girlsUtility_.GetTotalExp(baseGirl, data.MaterialGirlList_);
            levelLabel_.text = baseGirl.CardInfo.Level.ToString();
            resultLevelLabel_.text = girlsUtility_.GetResultLevelOfPowerUp(baseGirl, totalExp).ToString();

            int haveGal = DataManager.PlayerData.PlayerInfo.GalCount;
            requireGalLabel_.text = data.RequireGal_.ToString().AddCommaToString();
            haveGalLabel_.text = haveGal.ToString().AddCommaToString();
            // Both conditions must hold. With 3 materials, RequireGal_ 5000 and 4000 gal held, the
            // button stays disabled.
            lessonButton_.isEnabled = data.MaterialGirlList_.Count > 0 && haveGal >= data.RequireGal_;
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            // Set replaces any earlier handler, so each activation leaves one handler per button.
            EventDelegate.Set(materialSelectButton_.onClick, () =>
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.GirlsLessonMaterialSelect);
            });
            EventDelegate.Set(lessonButton_.onClick, OnLessonButton);
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// Keeps the base girl as she is now for the result screen, then gives the lesson.
        /// </summary>
        private void OnLessonButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GirlLessonData data = GirlsScene.girlsData.GirlLessonData_;
            PlayerCardInfo baseGirl = data.BaseGirl_;
            // These before values must be taken before the request is sent, because the callback
            // replaces BaseGirl_ with the refreshed card.
            data.BeforeLevel_ = baseGirl.CardInfo.Level;
            data.BeforeExp_ = baseGirl.CardInfo.Exp;
            data.BeforeMaxExp_ = baseGirl.MasterCardLevel.Exp_max;
            data.BeforeStageLp_ = baseGirl.CardInfo.StageLp;
            data.BeforePerformance_ = baseGirl.CardInfo.Attack;
            data.BeforeSkillLevel_ = baseGirl.CardInfo.NormalSkillLevel;

            var request = new RequestCardUpgrade();
            request.BasePlayerCardId = baseGirl.CardInfo.PlayerCardId;
            // Material ids are sent in the order the materials were selected.
            request.MaterialPlayerCardList = data.MaterialGirlList_.ConvertAll(card => card.CardInfo.PlayerCardId).ToArray();
            // Kept disabled while the request runs, so a second tap cannot send the same materials
            // again.
            lessonButton_.isEnabled = false;
            Singleton<ApiManager>.Instance.CardUpgrade(request, () =>
            {
                data.UpgradeInfo_ = DataManager.ResponseCardUpgrade.UpgradeInfo;
                // The answer replaced her in the held girls; the result screen reads her as she is now.
                data.BaseGirl_ = DataManager.PlayerData.CardList.Find(card => card.CardInfo.PlayerCardId == baseGirl.CardInfo.PlayerCardId);
                // The transition starts only after UpgradeInfo_ and BaseGirl_ have been stored.
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GirlsLessonAnimation, Color.black);
            });
        }
    }
}
