/// <summary>
/// Kinds of new-item notice (NoticeNewItemInfo.NoticeType) the introduction animations tell apart.
/// </summary>
public static class AnimationNoticeType
{
	/// <summary> A limited-time item: the limit badge and its period are shown. </summary>
	public const int Limit = 1;
}
