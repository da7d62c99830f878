/*
 * True only when the player's cumulative login count equals conditionOption exactly. Options of
 * zero or less are rejected.
 */
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionLoginAccumCount : ConditionBase<ConditionLoginAccumCount>
	{
		public ConditionLoginAccumCount() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;

			if ( GetAccumCount() == conditionOption )
			{
				result = true;
			}
			return result;
		}
		protected override bool Valid ( int conditionOption )
		{
			if ( conditionOption <= 0 )
			{
				Debug.Log.Error( "conditionOptions less than 0." );
				return false;
			}
			return true;
		}
		public int GetAccumCount()
		{
			// A stored count of 0 is reported as 1, so option 1 also matches a player with no
			// recorded logins.
			if ( DataManager.PlayerData.PlayerInfo.LoginAccumCount == 0 )
			{
				return 1;
			}else{
				return DataManager.PlayerData.PlayerInfo.LoginAccumCount;
			}
		}
	}
}
