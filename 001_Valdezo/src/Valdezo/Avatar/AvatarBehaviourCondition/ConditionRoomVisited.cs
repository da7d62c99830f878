/*
 * True for an id once its Avatar browse entry is no longer new in BrowseUtility. Every option
 * passes validation, including zero and negative values.
 */
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionRoomVisited : ConditionBase<ConditionRoomVisited>
	{
		public ConditionRoomVisited() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;
			result = !Valdezo.Utility.BrowseUtility.IsNew(conditionOption,Valdezo.Utility.Browse.Avatar);
			return result;

		}
		protected override bool  Valid ( int conditionOption  )
		{
			return true;
		}
	}
}
