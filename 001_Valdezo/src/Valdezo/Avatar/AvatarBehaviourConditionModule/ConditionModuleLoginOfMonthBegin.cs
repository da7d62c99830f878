/*
 * Returns Script_28 with the Standard avatar marker when ConditionLoginOfMonthBegin judges true
 * for argument 0, and null otherwise.
 */
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleLoginOfMonthBegin : ConditionModuleBase<ConditionModuleLoginOfMonthBegin>
	{
		protected override int[] ScriptIds
		{
			get { return new int[] { AvatarBehaviourConst.Script_28 }; }
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			if (ConditionLoginOfMonthBegin.Instance.Judge(0))
			{
				return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_28, GetAvatarId(GetAvatarIdType.Standard));
			}

			return null;
		}

		public override void ResetConditionExecute()
		{

		}
	}
}
