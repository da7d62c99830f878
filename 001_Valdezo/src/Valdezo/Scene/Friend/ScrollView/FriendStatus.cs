namespace Valdezo.Scene.Friend.ScrollView
{
    public class FriendStatus
    {
    }
}
