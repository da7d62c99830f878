/*
 * Extension methods fill a NewFriendInformationParts row from its FriendStatus_: the level on two
 * labels, the name, the support skill name and detail, and then the frame and level colours from
 * the master card data. SetData is the only public entry point and calls the four private setters
 * in a fixed order. Each setter reads only FriendStatus_, so that field must be assigned before
 * SetData is called.
 */
using Valdezo.Data;
using Valdezo.Scene.Friend.Search;
using Valdezo.Scene.Friend.Top;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Friend.ScrollView
{
    public static class NewFriendListBuilder
    {
        const string blueFrame_ = "GirlIcon_FrameBlue";  // 青
        const string greenFrame_ = "GirlIcon_FrameGreen";  // 緑
        const string orangeFrame_ = "GirlIcon_FrameOrange";  // オレンジ
        const string pinkFrame_ = "GirlIcon_FramePink";  // ピンク
        const string yellowFrame_ = "GirlIcon_FrameYellow";  // 黄色

        public static void SetData(this NewFriendInformationParts parts)
        {
            parts.SetLevel();
            parts.SetName();
            parts.SetSupportSkill();
            parts.SetAttributeFrame();
        }

        private static void SetName(this NewFriendInformationParts parts)
        {
            parts.nameLabel_.text = parts.FriendStatus_.Name_;
        }

        private static void SetLevel(this NewFriendInformationParts parts)
        {
            // Both labels get the same text; for example, a cardLevel_ of 12 gives "Lv:12" on
            // each.
            parts.levelLabel_.text = "Lv:" + parts.FriendStatus_.cardLevel_.ToString();
            parts.levelLabelBase_.text = "Lv:" + parts.FriendStatus_.cardLevel_.ToString();
        }

        private static void SetSupportSkill(this NewFriendInformationParts parts)
        {
            parts.supportSkillNameLabel_.text = parts.FriendStatus_.SupportSkillName_;
            parts.supportSkillDetailLabel_.text = parts.FriendStatus_.SupportSkillDetail_;
        }

        private static void SetAttributeFrame(this NewFriendInformationParts parts)
        {
            // Scans the master card list in order, and the first card whose id equals
            // SupportCardId_ wins because of the break. If no card matches, the frame and level
            // colours keep their previous values and the frame is not activated.
            foreach (var data in DataManager.MasterData.MasterCard)
            {
                if(data.Card_id == parts.FriendStatus_.SupportCardId_)
                {
                    // The card Category is cast straight to ValdezoAttribute, so the two numberings
                    // must agree.
                    parts.iconFrame_.color = ValdezoColor.GetFaintColorByValdezoAttribute((ValdezoAttribute)data.Category);
                    parts.levelLabel_.color = ValdezoColor.GetThinColorByValdezoAttribute((ValdezoAttribute)data.Category);
                    parts.iconFrame_.gameObject.SetActive(true);
                    break;
                }
            }       
        }
    }

}
