using Valdezo.Utility;

namespace Valdezo.Scene.Friend.ScrollView
{
    /// <summary>
    /// What a friend list row shows of another player: code, name, level and support card with its
    /// skill.
    /// </summary>
    public class FriendStatus
    {
        #region Variable
        /// <summary>
        /// The support card's level.
        /// </summary>
        public int cardLevel_;
        #endregion

        #region Property
        public string UserCode_ { get; set; }
        public string Name_ { get; private set; }
        public int Level_ { get; private set; }
        public int SupportCardId_ { get; set; }
        public string SupportSkillName_ { get; private set; }
        public string SupportSkillDetail_ { get; private set; }

        /// <summary>
        /// Orders friend requests: the position of the request in the server's list.
        /// </summary>
        public long BecomeFriendTime_ { get; private set; }
        #endregion

        public FriendStatus(string userCode, int supportCardId)
        {
            UserCode_ = userCode;
            SetSupportCard(supportCardId);
        }

        public FriendStatus(GuestInfo guest) : this(guest, 0)
        {
        }

        public FriendStatus(GuestInfo guest, int order)
        {
            UserCode_ = guest.PlayerCode;
            Name_ = guest.Nickname;
            Level_ = guest.Level;
            BecomeFriendTime_ = order;
            if (guest.SupportCardInfo != null)
            {
                cardLevel_ = guest.SupportCardInfo.Level;
                SetSupportCard(guest.SupportCardInfo.CardId);
            }
        }

        /// <summary>
        /// Takes the support card and the name and detail of its skill from the master data.
        /// </summary>
        private void SetSupportCard(int supportCardId)
        {
            SupportCardId_ = supportCardId;
            MasterCardSkill skill = FindData.GetMasterCardSkill(supportCardId);
            if (skill != null)
            {
                SupportSkillName_ = skill.Normal_name;
                SupportSkillDetail_ = skill.Normal_detail;
            }
        }
    }
}
