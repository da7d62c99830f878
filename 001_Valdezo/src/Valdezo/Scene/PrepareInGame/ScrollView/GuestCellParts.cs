/*
 * Fills one guest cell from a StageGuestInfo: level, nickname and point text, the support card's
 * leader skill, the card icon, and a friend badge. Each of the four setters also handles null
 * data: it blanks the text, shows the no-skill caption, sets the icon with only its name, or hides
 * the badge.
 */
using UnityEngine;
using Valdezo.Scene.Common;
using Valdezo.Common;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Debug;
using Valdezo.Parts;
using Valdezo.Utility;

namespace Valdezo.Scene.PrepareInGame.ScrollView
{
    public class GuestCellParts : ScrollTweenCellBase
    {
        /// <summary>
        /// Holds the guest last shown in this cell, so tap handlers can read it back.
        /// </summary>
        public StageGuestInfo StageGuestInfo_ { private set; get; }

        [SerializeField]
        private UILabel levelLabel_;
        [SerializeField]
        private GirlIconSetting girlIcon_;
        [SerializeField]
        private UILabel friendName_;
        [SerializeField]
        private UILabel friendPt_;
        [SerializeField]
        private UILabel leadSkillName_;
        [SerializeField]
        private UILabel leadSkillEffect_;
		[SerializeField]
		private UISprite friendSprite_;

        protected override void Awake()
        {
            base.Awake();
        }

        public void SetData(StageGuestInfo data)
        {
            StageGuestInfo_ = data;

            SetUserInfo(data);
            SetLeadSkillInfo(data);
            SetGirlIcon(data);
			SetFriendInfo(data);
        }

        private void SetUserInfo(StageGuestInfo data)
        {
            if (data == null) {
                levelLabel_.text = "Lv:";
                friendName_.text = "";
                friendPt_.text = "";
                return;
            }

            levelLabel_.text = "Lv:" + data.Level.ToString();
            friendName_.text = data.Nickname;
            friendPt_.text = data.GachaPoint.ToString();
        }

        private void SetLeadSkillInfo(StageGuestInfo data)
        {
            // Looks the skill up by the support card's CardId. Null data or a missing skill falls
            // through to the no-skill caption.
            MasterCardSkill cardSkill = data != null ? Utility.FindData.GetMasterCardSkill(data.SupportCardInfo.CardId) : null;
            if (cardSkill == null) {
                leadSkillName_.text = Localization.Get("SupportSkill_Have_Nothing");
                leadSkillEffect_.text = Localization.Get("Caption_Skill_Effect") + Localization.Get("SupportSkill_Have_Nothing");
                return;
            }

            // A Leader_skill_id of 0 means no leader skill and gives the same text as a missing
            // skill.
            if (cardSkill.Leader_skill_id != 0) {
                leadSkillName_.text = cardSkill.Leader_name;
                leadSkillEffect_.text = Localization.Get("Caption_Skill_Effect") + cardSkill.Leader_detail;
            } else {
                leadSkillName_.text = Localization.Get("SupportSkill_Have_Nothing");
                leadSkillEffect_.text = Localization.Get("Caption_Skill_Effect") + Localization.Get("SupportSkill_Have_Nothing");
            }
        }

        private void SetGirlIcon(StageGuestInfo data)
        {
			// Without data, the icon is set only with this cell's name string and no card.
			if (data == null) {
				girlIcon_.SetData("GuestCellParts");
				return;
			}

			PlayerCardInfo card = data != null ? Utility.MasterDataUtility.GetCard(data.SupportCardInfo) : null;
			girlIcon_.SetDataFromPlayerCardInfo(GirlIconMode.Mode02, "GuestCellParts", card);
        }

		private void SetFriendInfo(StageGuestInfo data)
		{
			// The badge shows only when Utility.ConvertBool turns IsFriend into true.
			if (data == null || Utility.Utility.ConvertBool(data.IsFriend) == false) {
				friendSprite_.cachedGameObject.DeactiveObject();
				return;
			}
			friendSprite_.cachedGameObject.ActiveObject();
		}
    }
}
