/*
 * Holds only on the day that is exactly conditionOption months after the player's registration
 * date. Both the registration date and now are moved to the daily base offset and truncated to
 * midnight, so the comparison is by calendar day.
 */
using System;
using Valdezo.Utility;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionDayAfterRegistrationModeMonth : ConditionBase<ConditionDayAfterRegistrationModeMonth>
    {
        public ConditionDayAfterRegistrationModeMonth() {}
		public override void Initalize ()
		{
		}
		/// <summary>
		/// Judgment the specified conditionOption.
		/// </summary>
		/// <param name="conditionOption">Day after registration month.</param>
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;

			DateTime registDateTime = Data.DataManager.UserPreference.ResistDate;
			DateTimeOffset offsetDate = registDateTime.ToDateTimeOffset();
			offsetDate = offsetDate.ToGetValdezoDailyBaseTimeOffset();
			offsetDate = offsetDate.TruncationTime();
			DateTimeOffset nowDaysDate = TimeUtility.GetValdezoNowDateTimeOffset();
			nowDaysDate = nowDaysDate.ToGetValdezoDailyBaseTimeOffset();
			nowDaysDate = nowDaysDate.TruncationTime();
			// AddMonths clamps to the last day of a shorter month. For example, registration on
			// January 31 with option 1 matches February 28, or February 29 in a leap year.
			if ( offsetDate.AddMonths( conditionOption ).EqualYMD( nowDaysDate ) )
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Valid the specified conditionOption.
		/// </summary>
		/// <param name="conditionOption">Day after registration month</param>
		protected override bool Valid (int conditionOptions)
		{
			if ( conditionOptions <= 0 )
			{
				Valdezo.Debug.Log.Error( "conditionOptions less than 0." );
				return false;
			}
			return true;
		}
	}
}
