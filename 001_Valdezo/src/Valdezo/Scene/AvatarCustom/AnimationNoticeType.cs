namespace Valdezo.Scene.AvatarCustom
{
    /// <summary>
    /// The kind of a new-item notice an introduce animation shows (NoticeNewItemInfo.NoticeType).
    /// </summary>
    public enum AnimationNoticeType : int
    {
        /// <summary>A limited item.</summary>
        Limit = 1,
    }
}
