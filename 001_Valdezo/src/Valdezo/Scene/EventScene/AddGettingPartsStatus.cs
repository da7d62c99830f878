/*
 * Holds one reward entry as four plain ints: type, item id, target and count.
 */
namespace Valdezo.Scene.EventScene
{
    public class AddGettingPartsStatus
    {
        public AddGettingPartsStatus(int type, int target, int itemId, int count)
        {
            Type_   = type;
            ItemId_ = itemId;
            Target_ = target;
            Count_  = count;
        }

        /// <summary>
        /// Maps the event reward's RewardPoint into Target_, so Target_ carries a point value
        /// rather than an id.
        /// </summary>
        public AddGettingPartsStatus(EventRewardBase info)
        {
            Type_   = info.RewardType;
            ItemId_ = info.RewardId;
            Target_ = info.RewardPoint;
            Count_  = info.RewardCount;
        }

        // Prop.
        public int Type_    { get; set; }
        public int ItemId_  { get; set; }
        public int Target_  { get; set; }
        public int Count_   { get; set; }
    }
}
