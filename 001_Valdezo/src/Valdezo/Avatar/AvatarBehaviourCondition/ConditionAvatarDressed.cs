/*
 * A condition that holds for an avatar id once BrowseUtility no longer reports that id's
 * AvatarDressed browse entry as new. Ids of zero or below are logged and rejected as invalid.
 */
namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionAvatarDressed : ConditionBase<ConditionAvatarDressed>
	{
		public ConditionAvatarDressed() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;

			result = !Valdezo.Utility.BrowseUtility.IsNew(conditionOption,Valdezo.Utility.Browse.AvatarDressed);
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
