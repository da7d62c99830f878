/*
 * Gathers the UI widgets of a deck detail panel so other code can fill them. Each widget is a
 * private field assigned in the Unity inspector through SerializeField, and is read through a
 * get-only property of matching name. The class stores no values and runs no logic of its own.
 * Callers write text and icons straight into the widgets it returns.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Scene.Common.UI.SlidePanel;

namespace Valdezo.Scene.FormUnit
{
    /// <summary>
    /// Deriving from SlidePanelContainer lets this board be used wherever a SlidePanelContainer is
    /// expected, while the fields below only add the deck-specific widgets.
    /// </summary>
    public class DeckDetailSlideBoard : SlidePanelContainer
    {

        /// <summary>
        /// Every property here has only a getter, so callers can change a widget's contents but
        /// cannot replace the widget. The reference stays whatever the inspector assigned, or null
        /// if nothing was set there.
        /// </summary>
        [SerializeField]
        private UILabel deckNameLabel_;
        public UILabel DeckNameLabel_
        {
            get { return deckNameLabel_; }
        }
        [SerializeField]
        private UILabel staminaLabel_;
        public UILabel StaminaLabel_
        {
            get { return staminaLabel_; }
        }
        /// <summary>
        /// Each of the five colours below pairs a label with an adjust label. The two are separate
        /// widgets, so text written to one leaves the other unchanged.
        /// </summary>
        [SerializeField]
        private UILabel performancePinkLabel_;
        public UILabel PerformancePinkLabel_
        {
            get { return performancePinkLabel_; }
        }
        [SerializeField]
        private UILabel performancePinkAdjustLabel_;
        public UILabel PerformancePinkAdjustLabel_
        {
            get { return performancePinkAdjustLabel_; }
        }
        [SerializeField]
        private UILabel performanceBlueLabel_;
        public UILabel PerformanceBlueLabel_
        {
            get { return performanceBlueLabel_; }
        }
        [SerializeField]
        private UILabel performanceBlueAdjustLabel_;
        public UILabel PerformanceBlueAdjustLabel_
        {
            get { return performanceBlueAdjustLabel_; }
        }
        [SerializeField]
        private UILabel performanceOrangeLabel_;
        public UILabel PerformanceOrangeLabel_
        {
            get { return performanceOrangeLabel_; }
        }
        [SerializeField]
        private UILabel performanceOrangeAdjustLabel_;
        public UILabel PerformanceOrangeAdjustLabel_
        {
            get { return performanceOrangeAdjustLabel_; }
        }
        [SerializeField]
        private UILabel performanceGreenLabel_;
        public UILabel PerformanceGreenLabel_
        {
            get { return performanceGreenLabel_; }
        }
        [SerializeField]
        private UILabel performanceGreenAdjustLabel_;
        public UILabel PerformanceGreenAdjustLabel_
        {
            get { return performanceGreenAdjustLabel_; }
        }
        [SerializeField]
        private UILabel performanceYellowLabel_;
        public UILabel PerformanceYellowLabel_
        {
            get { return performanceYellowLabel_; }
        }
        [SerializeField]
        private UILabel performanceYellowAdjustLabel_;
        public UILabel PerformanceYellowAdjustLabel_
        {
            get { return performanceYellowAdjustLabel_; }
        }
        [SerializeField]
        private UILabel leadSkillNameLabel_;
        public UILabel LeadSkillNameLabel_
        {
            get { return leadSkillNameLabel_; }
        }
        [SerializeField]
        private UILabel leadSkillEffectLabel_;
        public UILabel LeadSkillEffectLabel_
        {
            get { return leadSkillEffectLabel_; }
        }
        /// <summary>
        /// The three appeal labels follow the same head, body and lower-body split as the three
        /// costume icons at the end of the class.
        /// </summary>
        [SerializeField]
        private UILabel appealOfHeadLabel_;
        public UILabel AppealOfHeadLabel_
        {
            get { return appealOfHeadLabel_; }
        }
        [SerializeField]
        private UILabel appealOfBodyLabel_;
        public UILabel AppealOfBodyLabel_
        {
            get { return appealOfBodyLabel_; }
        }
        [SerializeField]
        private UILabel appealOfLegsLabel_;
        public UILabel AppealOfLegsLabel_
        {
            get { return appealOfLegsLabel_; }
        }
        /// <summary>
        /// The leader has its own icon field apart from the member list, so code that fills icons
        /// handles the leader and the members separately.
        /// </summary>
        [SerializeField]
        private Valdezo.Scene.Home.Girls.MaterialGirlIcon leaderGirlIcon_;
        public Valdezo.Scene.Home.Girls.MaterialGirlIcon LeaderGirlIcon_
        {
            get { return leaderGirlIcon_; }
        }
        /// <summary>
        /// The number of member icons is set by whatever list the inspector holds. The property
        /// hands out that same list object, so callers can read or change its entries directly.
        /// </summary>
        [SerializeField]
        private List<Valdezo.Scene.Home.Girls.MaterialGirlIcon> memberGirlIcons_;
        public List<Valdezo.Scene.Home.Girls.MaterialGirlIcon> MemberGirlIcons_
        {
            get { return memberGirlIcons_; }
        }
        /// <summary>
        /// These are three separate costume icons, one each for head, body and foot, rather than a
        /// list, so each slot is reached through its own property.
        /// </summary>
        [SerializeField]
        private Valdezo.Scene.Costume.MaterialCostumeIcon costumeHeadIcon_;
        public Valdezo.Scene.Costume.MaterialCostumeIcon CostumeHeadIcon_
        {
            get { return costumeHeadIcon_; }
        }
        [SerializeField]
        private Valdezo.Scene.Costume.MaterialCostumeIcon costumeBodyIcon_;
        public Valdezo.Scene.Costume.MaterialCostumeIcon CostumeBodyIcon_
        {
            get { return costumeBodyIcon_; }
        }
        [SerializeField]
        private Valdezo.Scene.Costume.MaterialCostumeIcon costumeFootIcon_;
        public Valdezo.Scene.Costume.MaterialCostumeIcon CostumeFootIcon_
        {
            get { return costumeFootIcon_; }
        }
    }
}
