/// <summary>
/// ResponseFriendRelease.Result: how a friend release ended.
/// </summary>
public enum FriendReleaseResult
{
    Success = 0,
    FailureAlreadyRelease = 1,
}
