/*
 * A condition that is true for an avatar id once its AvatarPlayMusic browse entry is no longer new
 * in BrowseUtility. ConditionModuleAvatarFirstPlay judges it per avatar to choose script 63.
 */
namespace Valdezo.Avatar.AvatarBehaviourCondition
{
    public class ConditionAvatarFirstPlay : ConditionBase<ConditionAvatarFirstPlay>
    {
        public ConditionAvatarFirstPlay() { }
        public override void Initalize()
        {
        }
        protected override bool Judgment(int conditionOption)
        {
            bool result = false;

            // Because the result is negated, an entry still flagged new gives false.
            result = !Valdezo.Utility.BrowseUtility.IsNew(conditionOption, Valdezo.Utility.Browse.AvatarPlayMusic);
            return result;
        }
        protected override bool Valid(int conditionOption)
        {
            if (conditionOption <= 0)
            {
                Valdezo.Debug.Log.Error("conditionOption <= 0");
                return false;
            }
            return true;
        }
    }
}
