/*
 * True when the current date at the daily base offset is the end of its month, as IsEndOfMonth
 * judges it. The option is ignored, and every value is valid.
 */
using System;
using Valdezo.Utility;

namespace Valdezo.Avatar.AvatarBehaviourCondition
{
    public class ConditionLoginOfMonthEnd : ConditionBase<ConditionLoginOfMonthEnd>
    {
        public ConditionLoginOfMonthEnd() { }
        public override void Initalize()
        {
        }
        protected override bool Judgment(int conditionOption)
        {
			bool result = false;
			DateTimeOffset date = TimeUtility.GetValdezoDailyBaseDateTimeOffset();
			result = date.IsEndOfMonth();
			return result;
		}
        protected override bool Valid(int conditionOption)
        {
            return true;
        }
    }
}
