/*
 * A condition that is true for an avatar id while its AvatarTalk browse entry is still new. Ids of
 * zero or below fail validation.
 */
namespace Valdezo.Avatar.AvatarBehaviourCondition
{
    public class ConditionAvatarStillTalk : ConditionBase<ConditionAvatarStillTalk>
    {

        public ConditionAvatarStillTalk() { }
        public override void Initalize ()
        {
        }
        protected override bool Judgment (int conditionOption)
        {
            // Unlike the dressed and play conditions, the result is not negated, so it turns false
            // once the entry is browsed.
            bool result = Valdezo.Utility.BrowseUtility.IsNew(conditionOption , Valdezo.Utility.Browse.AvatarTalk);
            return result;
        }
        protected override bool  Valid (int conditionOption)
        {
            if ( conditionOption <= 0 ) {
                Valdezo.Debug.Log.Error( "conditionOptions less than 0." );
                return false;
            }
            return true;
        }
    }
}
