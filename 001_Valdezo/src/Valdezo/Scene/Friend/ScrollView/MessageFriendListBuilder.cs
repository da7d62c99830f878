/*
 * Copies a friend's code, name, level and support card level into a message-screen row. It then
 * colors the icon frame and the card level label by the support card's attribute, found in the
 * master card list.
 */
using Valdezo.Data;
using Valdezo.Scene.Friend.Message;
using Valdezo.Utility;

namespace Valdezo.Scene.Friend.ScrollView
{
    /// <summary>
    /// Extension methods that fill a friend row of the message screen from its FriendStatus_.
    /// </summary>
    public static class MessageFriendListBuilder
    {
        /// <summary>
        /// FriendStatus_ must be set before calling.
        /// </summary>
        public static void SetData(this MessageFriendListParts parts)
        {
            parts.userCode_ = parts.FriendStatus_.UserCode_;
            parts.userNameLabel_.text = parts.FriendStatus_.Name_;
            parts.userLevelLabel_.text = "Lv:" + parts.FriendStatus_.Level_;
            parts.readGirlLevelLabel_.text = "Lv:" + parts.FriendStatus_.cardLevel_;
            // The base label gets the same text as the colored level label set just above.
            parts.readGirlLevelLabelBase_.text = parts.readGirlLevelLabel_.text;
            // A linear search over the master cards: the first card whose id matches decides both
            // colors. If no card matches, the colors stay as they were.
            foreach (var data in DataManager.MasterData.MasterCard)
            {
                if (data.Card_id == parts.FriendStatus_.SupportCardId_)
                {
                    parts.iconFrame_.color = ValdezoColor.GetFaintColorByValdezoAttribute((ValdezoAttribute)data.Category);
                    parts.readGirlLevelLabel_.color = ValdezoColor.GetThinColorByValdezoAttribute((ValdezoAttribute)data.Category);
                    break;
                }
            }
        }
    }
}
