/*
 * Judges whether the player is coming back after a long absence. It is true when the daily base
 * date is at least seven days after the last login date from the home login response. Both dates
 * are truncated to whole days before they are compared, and the option value is ignored.
 */
using System;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Avatar.AvatarBehaviourCondition
{
    public class ConditionComeBack : ConditionBase<ConditionComeBack>
    {
        public ConditionComeBack()
        {
        }
        public override void Initalize()
        {
        }
        /// <summary>
        /// Judgment the specified conditionOption.
        /// </summary>
        /// <param name="conditionOption">Condition mode.</param>
        protected override bool Judgment(int conditionOption)
        {
            DateTime lastLoginDate = TimeUtility.GetDateTimeFromString(DataManager.ResponseHomeLogin.LastLoginDate);
            // Rebuilds the parsed login time with the project daily offset, so both sides of the
            // later comparison share one offset.
            DateTimeOffset lastLoginOffsetDate = new DateTimeOffset(lastLoginDate.Year, lastLoginDate.Month, lastLoginDate.Day, lastLoginDate.Hour, lastLoginDate.Minute, lastLoginDate.Second, TimeUtility.GetProjectDailyTimeOffset());
            lastLoginOffsetDate = lastLoginOffsetDate.TruncationTime();
            // A fixed Unix-time floor. A last login at least one day before it is replaced just
            // below.
            DateTimeOffset minimumDate = new DateTimeOffset().SetUnixTime(946652400L).ToOffset(TimeUtility.GetProjectDailyTimeOffset()); ;
            if (minimumDate.IsOrMoreBeforeDayNowOffset(lastLoginOffsetDate, 1))//初期ユーザーの場合は、ダミーの日を最終ログイン日として扱う
            {
                // Substituting today makes the seven-day check below false for such users, because
                // today minus today is zero days.
                lastLoginOffsetDate = TimeUtility.GetValdezoDailyBaseDateTimeOffset();
                lastLoginOffsetDate = lastLoginOffsetDate.TruncationTime();
            }
            DateTimeOffset date = TimeUtility.GetValdezoDailyBaseDateTimeOffset();
            date = date.TruncationTime();
            bool answer = false;
            if (date.IsOrMoreBeforeDayNowOffset(lastLoginOffsetDate, 7))
            {
                answer = true;
            }
            return answer;
        }
        /// <summary>
        /// Valid the specified conditionOption.
        /// </summary>
        /// <param name="conditionOption">No conditionOption.</param>
        protected override bool Valid(int conditionOption)
        {
            return true;
        }
    }
}
