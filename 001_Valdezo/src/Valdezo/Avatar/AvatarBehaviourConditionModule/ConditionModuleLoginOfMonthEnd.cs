/*
 * At a month-end login, picks one of three scripts for the Standard avatar based on
 * ConditionLoginMonthlyCount. Counts are tested as 1, then 2, then 3. It returns null when it is
 * not month end or none of the counts passes.
 */
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleLoginOfMonthEnd : ConditionModuleBase<ConditionModuleLoginOfMonthEnd>
	{
		protected override int[] ScriptIds
		{
			get
			{
				return new int[]
				{
					AvatarBehaviourConst.Script_25,
					AvatarBehaviourConst.Script_26,
					AvatarBehaviourConst.Script_27,
				};
			}
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			if (ConditionLoginOfMonthEnd.Instance.Judge(0))
			{
				// The tests run in ascending order and the first that passes wins, so Judge(1)
				// passing yields Script_25 even if Judge(2) would also pass.
				if (ConditionLoginMonthlyCount.Instance.Judge(1))
				{
					return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_25, GetAvatarId(GetAvatarIdType.Standard));
				}
				else if (ConditionLoginMonthlyCount.Instance.Judge(2))
				{
					return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_26, GetAvatarId(GetAvatarIdType.Standard));
				}
				else if (ConditionLoginMonthlyCount.Instance.Judge(3))
				{
					return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_27, GetAvatarId(GetAvatarIdType.Standard));
				}
			}

			return null;
		}

		public override void ResetConditionExecute()
		{

		}
	}
}
