/*
 * A scroll row that holds one friend's status and its UI widgets, which are assigned from outside;
 * SetRoundTexture loads the row's icon keyed by that friend's support card id, so FriendStatus_
 * must be set before it is called.
 */
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Friend.ScrollView;

namespace Valdezo.Scene.Friend.Top
{
    /// <summary>
    /// One newly made friend on the friend top; NewFriendListBuilder fills it from FriendStatus_.
    /// </summary>
    public class NewFriendInformationParts : ScrollRowBase
    {
        public FriendStatus FriendStatus_ { get; set; }

        public UISprite iconFrame_;

        public UITextureCacher textureCacher_;

        public UILabel nameLabel_;

        public UILabel levelLabel_;

        public UILabel levelLabelBase_;

        public UILabel supportSkillNameLabel_;

        public UILabel supportSkillDetailLabel_;

        public void SetDepth(int baseDepth)
        {
        }

        public void SetRoundTexture()
        {
            textureCacher_.StopLoad();
            // Any load still running on the cacher is stopped before the new one starts; the key
            // is the support card id as decimal text, so id 1203 loads "1203".
            textureCacher_.LoadTexture(FriendStatus_.SupportCardId_.ToString());
        }
    }
}
