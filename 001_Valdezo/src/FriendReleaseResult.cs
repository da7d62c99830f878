/// <summary>
/// ResponseFriendRelease.Result: how removing a friend ended.
/// </summary>
public enum FriendReleaseResult
{
    Success = 1,
    /// <summary>The two were no longer friends.</summary>
    FailureAlreadyRelease = 2,
}
