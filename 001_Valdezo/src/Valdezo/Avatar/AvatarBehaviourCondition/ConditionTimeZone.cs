/*
 * Maps the current project hour to one of four bands chosen by conditionOption: 1 covers 5 to 10
 * o'clock, 2 covers 11 to 15, 3 covers 16 to 19, and 4 covers 20 through 4. Each hour falls in
 * exactly one band.
 */
using System;
using Valdezo.Utility;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionTimeZone : ConditionBase<ConditionTimeZone>
	{
		public ConditionTimeZone() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;
            DateTimeOffset date = TimeUtility.GetValdezoNowDateTimeOffset();
			int hour = date.Hour;
			if ( conditionOption == 1 )
			{
				if ( 5 <= hour && hour < 11 )
				{
					result = true;	//Morning judgment
				}
			}
			else if ( conditionOption == 2 )
			{
				if ( 11 <= hour && hour < 16)
				{
					result = true; 	//Noon judgment
				}
			}
			else if ( conditionOption == 3 )
			{
				if ( 16 <= hour && hour < 20 )
				{
					result = true;	//Evening judgment
				}
			}
			else
			{
				// For example, hour 2 satisfies hour < 5 and matches option 4.
				if ( 20 <= hour || hour < 5 )
				{
					result = true;	//midnight judgment　
				}
			}
			return result;
		}
		protected override bool Valid ( int conditionOption )
		{
			if ( conditionOption != 1 &&
			    conditionOption != 2 &&
			    conditionOption != 3 &&
			    conditionOption != 4  )
			{
				Debug.Log.Error( "conditionOptions is not valid." );
				return false;
			}
			return true;
		}
	}
}
