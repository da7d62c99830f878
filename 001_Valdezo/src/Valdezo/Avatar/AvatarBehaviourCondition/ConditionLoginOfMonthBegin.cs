/*
 * True when the current date at the daily base offset is the start of its month, as IsBeginOfMonth
 * judges it. The option is ignored, and every value is valid.
 */
namespace Valdezo.Avatar.AvatarBehaviourCondition {
	using System;
	using Valdezo.Utility;
    public class ConditionLoginOfMonthBegin : ConditionBase<ConditionLoginOfMonthBegin>
    {
        public ConditionLoginOfMonthBegin() { }
        public override void Initalize()
        {
        }
        protected override bool Judgment(int conditionOption)
        {
			bool result = false;
			DateTimeOffset date = TimeUtility.GetValdezoDailyBaseDateTimeOffset();
			result = date.IsBeginOfMonth();
            return result;
        }
        protected override bool Valid(int conditionOption)
        {
            return true;
        }
    }
}
