/*
 * Holds only on the day that is exactly conditionOption days after the player's registration date.
 * Both the stored registration date and the current project time are shifted to the daily base
 * offset and truncated to midnight. The match is therefore by calendar day in that offset, not by
 * elapsed hours.
 */
using System;
using Valdezo.Utility;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionDayAfterRegistrationModeDay : ConditionBase<ConditionDayAfterRegistrationModeDay>
	{
		public ConditionDayAfterRegistrationModeDay() {}
		public override void Initalize ()
		{
		}
		/// <summary>
		/// Judgment the specified conditionOption.
		/// </summary>
		/// <param name="conditionOption">Day after registration date.</param>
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
			// For example, with registration on the 10th and option 3, this is true only on the
			// 13th and false on the 12th or the 14th.
			if ( offsetDate.AddDays( conditionOption ).EqualYMD( nowDaysDate ) )
			{
				result = true;
			}
			return result;
		}
		/// <summary>
		/// Valid the specified conditionOption.
		/// </summary>
		/// <param name="conditionOption">Day after registration date.</param>
		protected override bool Valid (int conditionOption)
		{
			if(conditionOption <= 0) {
				Valdezo.Debug.Log.Error( "conditionOptions less than 0." );
				return false;
			}
			return true;
		}
	}
}
