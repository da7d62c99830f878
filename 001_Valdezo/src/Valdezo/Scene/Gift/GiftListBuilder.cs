using Valdezo.Scene.Costume;
using Valdezo.Utility;

namespace Valdezo.Scene.Gift
{
    /// <summary>
    /// Fills an unreceived gift's row from its GiftStatus_.
    /// </summary>
    public static class GiftListBuilder
    {
        private const string DATE_FORMAT = "yyyy/MM/dd HH:mm";

        /// <summary>
        /// GiftStatus_ must be set before calling.
        /// </summary>
        public static void SetData(GiftListParts parts)
        {
            GiftStatus status = parts.GiftStatus_;
            parts.giftNameLabel_.text = FindData.GetRewardName(status.Type_, status.ItemId_, status.Count_, true);
            parts.sendTimeLabel_.text = status.SendTime_.ToString(DATE_FORMAT);
            parts.giftCommentLabel_.text = status.Message;
            // A period of 0 means the gift can be received at any time.
            parts.limitLabel_.text = status.Limit_ > 0
                ? "受取期限 " + TimeUtility.GetUnixTimeToDateTime(status.Limit_).ToString(DATE_FORMAT)
                : "受取期限なし";
            parts.lessonOnlySprite_.gameObject.SetActive(IsLessonOnly(status));
            parts.powerUpOnlySprite_.gameObject.SetActive(IsPowerUpOnly(status));
        }

        /// <summary>
        /// A card that cannot join a unit serves only as lesson material.
        /// </summary>
        public static bool IsLessonOnly(GiftStatus status)
        {
            if (GiftItemTypeConverter.ConvertGiftItemTypeFromInt(status.Type_) != GiftItemType.Card)
            {
                return false;
            }
            MasterCard card = FindData.GetMasterCard(status.ItemId_);
            return card != null && card.Deck_permit == 0;
        }

        /// <summary>
        /// A costume that cannot be powered up itself serves only as power-up material.
        /// </summary>
        public static bool IsPowerUpOnly(GiftStatus status)
        {
            if (GiftItemTypeConverter.ConvertGiftItemTypeFromInt(status.Type_) != GiftItemType.Costume)
            {
                return false;
            }
            MasterCostume costume = FindData.GetMasterCostume(status.ItemId_);
            return costume != null && costume.Upgrade_permit == (int)CostumeUpgradeFlag.Disavailable;
        }
    }
}
