/// <summary>
/// ResponseFriendSendapply.Result: how a friend request ended.
/// </summary>
public enum FriendApplyResult
{
    FailureOther = 0,
    SuccessSent = 1,
    SuccessAlreadySent = 2,
    /// <summary>The other player had already asked; the two are now waiting for each other.</summary>
    SuccessNowWaitOther = 3,
    SuccessAlreadyAccept = 4,
    FailureNoPlayer = 5,
}
