/*
 * A condition that is true for an id once BrowseUtility no longer reports its CostumeDressed
 * browse entry as new. Zero or negative ids are logged as errors and fail validation.
 */
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionCostumeDressed : ConditionBase<ConditionCostumeDressed>
	{
		public ConditionCostumeDressed() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;

			result = !Valdezo.Utility.BrowseUtility.IsNew(conditionOption,Valdezo.Utility.Browse.CostumeDressed);

			return result;
		}
		protected override bool  Valid ( int conditionOption  )
		{
			if ( conditionOption <= 0 ) {
				Valdezo.Debug.Log.Error( "conditionOption <= 0" );
				return false;
			}
			return true;
		}
	}
}
