/*
 * Chooses a login-count milestone script for the Standard avatar. It gives up once the accumulated
 * count is above 14. Otherwise it tests thresholds from 14 downward and takes the first one that
 * ConditionLoginAccumCount judges true.
 */
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleLoginAccumCount : ConditionModuleBase<ConditionModuleLoginAccumCount>
	{
		protected override int[] ScriptIds
		{
			get
			{
				return new int[]
				{
					AvatarBehaviourConst.Script_2,
					AvatarBehaviourConst.Script_3,
					AvatarBehaviourConst.Script_4,
					AvatarBehaviourConst.Script_5,
					AvatarBehaviourConst.Script_6,
					AvatarBehaviourConst.Script_7,
					AvatarBehaviourConst.Script_8,
					AvatarBehaviourConst.Script_9
				};
			}
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			var accumCount = ConditionLoginAccumCount.Instance.GetAccumCount();
			// A count of 15 or more returns null without calling Judge at all.
			if (accumCount > 14)
			{
				return null;
			}

			//数字が大きいものから除外する
			int scriptId = 0;
			// If both Judge(14) and Judge(7) pass, Script_9 is chosen, because the chain stops at
			// the first match.
			if (ConditionLoginAccumCount.Instance.Judge(14))
			{
				scriptId = AvatarBehaviourConst.Script_9;
			}
			else if (ConditionLoginAccumCount.Instance.Judge(7))
			{
				scriptId = AvatarBehaviourConst.Script_8;
			}
			else if (ConditionLoginAccumCount.Instance.Judge(6))
			{
				scriptId = AvatarBehaviourConst.Script_7;
			}
			else if (ConditionLoginAccumCount.Instance.Judge(5))
			{
				scriptId = AvatarBehaviourConst.Script_6;
			}
			else if (ConditionLoginAccumCount.Instance.Judge(4))
			{
				scriptId = AvatarBehaviourConst.Script_5;
			}
			else if (ConditionLoginAccumCount.Instance.Judge(3))
			{
				scriptId = AvatarBehaviourConst.Script_4;
			}
			else if (ConditionLoginAccumCount.Instance.Judge(2))
			{
				scriptId = AvatarBehaviourConst.Script_3;
			}
			else if (ConditionLoginAccumCount.Instance.Judge(1))
			{
				scriptId = AvatarBehaviourConst.Script_2;
			}

			// When no threshold passes, scriptId stays 0 and the method returns null.
			if (scriptId != 0)
			{
				return new AvatarBehaviourPlayData(scriptId, GetAvatarId(GetAvatarIdType.Standard));
			}

			return null;
		}

		public override void ResetConditionExecute()
		{

		}
	}
}
