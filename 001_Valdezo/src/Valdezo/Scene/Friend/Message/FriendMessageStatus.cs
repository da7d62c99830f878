namespace Valdezo.Scene.Friend.Message
{
    public class FriendMessageStatus
    {
    }
}
