using Valdezo.Utility;
using Valdezo.Data;
using System;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionHomeFirstAccessOfDay : ConditionBase<ConditionHomeFirstAccessOfDay>
	{
		/// <summary>
		/// An access of day.
		/// </summary>
		private static bool isAccesed = false;
		public ConditionHomeFirstAccessOfDay() {}
		public override void Initalize ()
		{
		}
		/// <summary>
		/// Judgment the specified conditionOption.
		/// </summary>
		/// <param name="conditionOption">Condition mode.</param>
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;
			if ( !isAccesed )
			{
				DateTimeOffset accessDate = new DateTimeOffset();
				// Compares the stored home-in day with today's day in the daily base offset, so
				// only the date matters.
				accessDate = accessDate.SetUnixTime( DataManager.UserPreference.AvatarBehaviourHomeIn );
				accessDate = accessDate.ToGetValdezoDailyBaseTimeOffset();
				DateTimeOffset date = TimeUtility.GetValdezoDailyBaseDateTimeOffset();
				if ( ! date.EqualYMD( accessDate ) )
				{
					result = true;
				}
			}
			// Option 1 inverts the result, so it means "not the first access today".
			if ( conditionOption == 1 )
			{
				result = !result;
			}
			return result;
		}
		/// <summary>
		/// Valid the specified conditionOption.
		/// </summary>
		/// <param name="conditionOption">Condition mode.</param>
		protected override bool Valid (int conditionOption)
		{
			// Only 0 and 1 are accepted, and a rejected value is not logged.
			if ( conditionOption != 0 && conditionOption != 1 )
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Homes the access.
		/// </summary>
		public static void HomeAccess()
		{
			// Set before saving so a later check in this session returns false even if the day
			// changes without DayChange.
			isAccesed = true;
			DateTimeOffset date = TimeUtility.GetValdezoDailyBaseDateTimeOffset();
			DataManager.UserPreference.AvatarBehaviourHomeIn = date.GetUnixTime();
			UserPreferenceUtility.Save( DataManager.UserPreference );
		}
		/// <summary>
		/// Days the change.
		/// </summary>
		public static void DayChange()
		{
			isAccesed = false;
		}
	}
}
