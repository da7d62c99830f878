/*
 * Buckets the player's monthly login count from user preferences. Option 1 covers 1 to 10 logins,
 * option 2 covers 11 to 20, and any other value covers 21 or more. Valid admits only 1, 2 and 3.
 */
using Valdezo.Data;


namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionLoginMonthlyCount : ConditionBase<ConditionLoginMonthlyCount>
	{
		public ConditionLoginMonthlyCount() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			int monthlyLoginCount = DataManager.UserPreference.MonthlyLoginCount;
			bool result = false;
			if ( conditionOption == 1 )
			{
				if ( 1 <= monthlyLoginCount && monthlyLoginCount <= 10 )
				{
					result = true;
				}
			}
			else if ( conditionOption == 2 )
			{
				if ( 11 <= monthlyLoginCount && monthlyLoginCount <= 20 )
				{
					result = true;
				}
			}
			else
			{
				// A count of 0 matches no bucket, so every option is false for it.
				if( 21 <= monthlyLoginCount )
				{
					result = true;
				}
			}
			return result;
		}
		protected override bool Valid (int conditionOption)
		{
			if ( conditionOption != 1 && conditionOption != 2 && conditionOption != 3)
			{
				return false;
			}
			return true;
		}	
	}
}
