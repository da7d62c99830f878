namespace Valdezo.Scene.Friend.Message
{
    /// <summary>
    /// One message row: the message and the support girl shown beside a friend's message.
    /// </summary>
    public class FriendMessageStatus
    {
        public FriendMessageInfo Info_ { get; private set; }

        /// <summary>
        /// The card shown beside the message; 0 for the player's own message.
        /// </summary>
        public int SupportGirlId_ { get; private set; }

        public FriendMessageStatus(FriendMessageInfo info) : this(info, 0)
        {
        }

        public FriendMessageStatus(FriendMessageInfo info, int supportGirlId)
        {
            Info_ = info;
            SupportGirlId_ = supportGirlId;
        }
    }
}
