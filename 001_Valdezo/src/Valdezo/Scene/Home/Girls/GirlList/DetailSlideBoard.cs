/*
 * GirlDetailData carries a sorted list of player cards and a card number between screens.
 * DetailSlideBoard is a SlidePanelContainer that exposes its serialized child widgets through
 * getter-only properties and has no behaviour of its own. Code outside this file fills the labels,
 * progress bar, heart, marquee, voice button and card maximiser through these properties. The
 * fields are set in the Unity inspector. Code can change each widget's state but cannot replace
 * the widget references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Object = UnityEngine.Object;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.Common;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Common.UI.SlidePanel;
using Valdezo.Scene.Common.UI.ProgressBar;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Home.MyPage;

namespace Valdezo.Scene.Home.Girls.GirlList
{
    public class GirlDetailData
    {
        /// <summary>
        /// A plain public field with no null guard; whoever builds this object supplies the list.
        /// </summary>
        public List<PlayerCardInfo> girlSortList_;

        /// <summary>
        /// An auto-property with no range check, so any integer can be stored.
        /// </summary>
        public int characterCardNumber_
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Every exposed member below follows the same pattern: a private serialized field and a
    /// read-only property that returns it unchanged.
    /// </summary>
    public class DetailSlideBoard : SlidePanelContainer
    {
        #region MaterialGirlCard

        /// <summary>
        /// Each serialized field here stays null unless it is assigned in the inspector; the
        /// properties return whatever is stored, including null.
        /// </summary>
        [SerializeField]
        private MaterialGirlCard materialGirlCard_;

        public MaterialGirlCard MaterialGirlCard
        {
            get
            {
                return materialGirlCard_;
            }
        }
        
        #endregion

        #region CurrentLevelLabel

        [SerializeField]
        private UILabel currentLevelLabel_;

        public UILabel CurrentLevelLabel_
        {
            get
            {
                return currentLevelLabel_;
            }
        }

        #endregion

        #region MaxLevelLabel

        [SerializeField]
        private UILabel maxLevelLabel_;

        public UILabel MaxLevelLabel_
        {
            get
            {
                return maxLevelLabel_;
            }
        }

        #endregion

        #region PowerUpProgressBar

        /// <summary>
        /// PowerUpProgressBar is a component type and not a plain label.
        /// </summary>
        [SerializeField]
        private PowerUpProgressBar powerUpProgressBar_;

        public PowerUpProgressBar PowerUpProgressBar_
        {
            get
            {
                return powerUpProgressBar_;
            }
        }

        #endregion

        #region CardFavoriteHeart

        /// <summary>
        /// GirlsFavoriteHeart is likewise a component, exposed beside the favourite value labels.
        /// </summary>
        [SerializeField]
        private GirlsFavoriteHeart girlsFavoriteHeart_;

        public GirlsFavoriteHeart GirlsFavoriteHeart_
        {
            get
            {
                return girlsFavoriteHeart_;
            }
        }
        #endregion

        #region FavriteLabel

        [SerializeField]
        private UILabel favoriteLabel_;

        public UILabel FavoriteLabel_
        {
            get
            {
                return favoriteLabel_;
            }
        }

        #endregion

        #region MaxFavoriteLabel

        [SerializeField]
        private UILabel maxFavoriteLabel_;

        public UILabel MaxFavoriteLabel_
        {
            get
            {
                return maxFavoriteLabel_;
            }
        }

        #endregion

        #region PerformanceLabel

        [SerializeField]
        private UILabel performanceLabel_;

        public UILabel PerformanceLabel_
        {
            get
            {
                return performanceLabel_;
            }
        }

        #endregion

        #region HpLabel

        [SerializeField]
        private UILabel hpLabel_;

        public UILabel HpLabel_
        {
            get
            {
                return hpLabel_;
            }
        }

        #endregion

        #region SkillNameLabel

        [SerializeField]
        private UILabel skillNameLabel_;

        public UILabel SkillNameLabel_
        {
            get
            {
                return skillNameLabel_;
            }
        }

        #endregion

        #region SkillLevelLabel

        [SerializeField]
        private UILabel skillLevelLabel_;

        public UILabel SkillLevelLabel_
        {
            get
            {
                return skillLevelLabel_;
            }
        }

        #endregion

        #region MaxSkillLevelLabel

        [SerializeField]
        private UILabel maxSkillLevelLabel_;

        public UILabel MaxSkillLevelLabel_
        {
            get
            {
                return maxSkillLevelLabel_;
            }
        }

        #endregion

        #region SkillAbilityLabel

        [SerializeField]
        private UILabel skillAbilityLabel_;

        public UILabel SkillAbilityLabel_
        {
            get
            {
                return skillAbilityLabel_;
            }
        }

        #endregion

        #region SkillConditionLabel

        [SerializeField]
        private UILabel skillConditionLabel_;

        public UILabel SkillConditionLabel_
        {
            get
            {
                return skillConditionLabel_;
            }
        }

        #endregion

        #region LeaderSkillNameLabel

        [SerializeField]
        private UILabel leaderSkillNameLabel_;

        public UILabel LeaderSkillNameLabel_
        {
            get
            {
                return leaderSkillNameLabel_;
            }
        }

        #endregion

        #region LeaderSkillLabel

        [SerializeField]
        private UILabel leaderSkillLabel_;

        public UILabel LeaderSkillLabel_
        {
            get
            {
                return leaderSkillLabel_;
            }
        }

        #endregion

        #region LessonTextLabel

        [SerializeField]
        private UILabel lessonTextLabel_;

        public UILabel LessonTextLabel_
        {
            get
            {
                return lessonTextLabel_;
            }
        }

        #endregion

        #region VoiceButton

        /// <summary>
        /// Exposed as a UIButton rather than a label, so callers can reach its button state
        /// directly.
        /// </summary>
        [SerializeField]
        private UIButton voiceButton_;

        public UIButton VoiceButton_
        {
            get
            {
                return voiceButton_;
            }
        }

        #endregion

        #region CvNameLabel

        [SerializeField]
        private UILabel cvNameLabel_;

        public UILabel CvNameLabel_
        {
            get
            {
                return cvNameLabel_;
            }
        }
        #endregion

        #region UnreadyMessageLabel

        /// <summary>
        /// The property name matches the field rather than the region title.
        /// </summary>
        [SerializeField]
        private UILabel unreadyMessage_;

        public UILabel UnreadyMessage_
        {
            get
            {
                return unreadyMessage_;
            }
        }
        #endregion

        #region Marquee

        /// <summary>
        /// The Marquee component is handed out as-is for callers to drive.
        /// </summary>
        [SerializeField]
        private Marquee marquee_;
        
        public Marquee Marquee_
        {
            get
            {
                return marquee_;
            }
        }

        #endregion

        #region CardMaximiser

        /// <summary>
        /// The CardMaximiser held here offers public SetUp, CheckBackButton and tap handlers, which
        /// outside code reaches through this property.
        /// </summary>
        [SerializeField]
        private CardMaximiser cardMaximiser_;
        
        /// <summary>
        /// Getter only, like every other property in this class.
        /// </summary>
        public CardMaximiser CardMaximiser_
        {
            get
            {
                return cardMaximiser_;
            }
        }

        #endregion
    }
}
