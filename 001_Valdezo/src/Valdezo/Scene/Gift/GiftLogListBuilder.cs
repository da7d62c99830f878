using Valdezo.Utility;

namespace Valdezo.Scene.Gift
{
    /// <summary>
    /// Fills a received gift's row of the gift log from its GiftStatus_.
    /// </summary>
    public static class GiftLogListBuilder
    {
        /// <summary>
        /// GiftStatus_ must be set before calling.
        /// </summary>
        public static void SetData(GiftLogListParts parts)
        {
            GiftStatus status = parts.GiftStatus_;
            parts.giftNameLabel_.text = FindData.GetRewardName(status.Type_, status.ItemId_, status.Count_, true);
            parts.getTimeLabel_.text = status.GetTime_.ToString("yyyy/MM/dd HH:mm");
            parts.giftCommentLabel_.text = status.Message;
            parts.lessonOnlySprite_.gameObject.SetActive(GiftListBuilder.IsLessonOnly(status));
            parts.powerUpOnlySprite_.gameObject.SetActive(GiftListBuilder.IsPowerUpOnly(status));
        }
    }
}
