/*
 * True when the player's level is at or below conditionOption, so option 10 matches level 10 and
 * any lower level. Options of zero or less fail validation.
 */
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionUserLevelOrLess : ConditionBase<ConditionUserLevelOrLess>
	{
		public ConditionUserLevelOrLess() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;
			int level = DataManager.PlayerData.PlayerInfo.Level;
			if ( level <= conditionOption )
			{
				result = true;
			}
			return result;
		}
		protected override bool  Valid ( int conditionOption  )
		{
			if ( conditionOption <= 0 )
			{
				Debug.Log.Error( "conditionOptions less than 0." );
				return false;
			}
			return true;
		}
	}
}
