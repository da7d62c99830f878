/*
 * True when the player's current life points are at or below conditionOption, so an equal value
 * also matches. Every option value is accepted.
 */
namespace Valdezo.Avatar.AvatarBehaviourCondition {
	using Valdezo.Data;

	public class ConditionLifePointLessThan :  ConditionBase<ConditionLifePointLessThan>
	{
		public ConditionLifePointLessThan() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;
			if ( DataManager.PlayerData.PlayerInfo.Lp <= conditionOption )
			{
				result = true;
			}
			return result;
		}
        protected override bool Valid(int conditionOption)
        {
            return true;
        }
    }
}
