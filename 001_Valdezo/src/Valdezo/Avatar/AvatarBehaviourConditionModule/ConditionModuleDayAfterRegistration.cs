/*
 * Picks one registration-milestone script for the Standard avatar, or returns null when no
 * milestone judges true.
 */
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleDayAfterRegistration : ConditionModuleBase<ConditionModuleDayAfterRegistration>
	{
		protected override int[] ScriptIds
		{
			get
			{
				return new int[]
				{
					AvatarBehaviourConst.Script_10,
					AvatarBehaviourConst.Script_11,
					AvatarBehaviourConst.Script_12,
					AvatarBehaviourConst.Script_13
				};
			}
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			// Checks run from the largest milestone down and the first one that passes wins, so
			// Script_13 beats Script_12, Script_12 beats Script_11, and Script_11 beats Script_10.
			if (ConditionDayAfterRegistrationModeMonth.Instance.Judge(12))
			{
				return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_13, GetAvatarId(GetAvatarIdType.Standard));
			}

			if (ConditionDayAfterRegistrationModeDay.Instance.Judge(181))
			{
				return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_12, GetAvatarId(GetAvatarIdType.Standard));
			}

			if (ConditionDayAfterRegistrationModeDay.Instance.Judge(30))
			{
				return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_11, GetAvatarId(GetAvatarIdType.Standard));
			}

			if (ConditionDayAfterRegistrationModeDay.Instance.Judge(7))
			{
				return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_10, GetAvatarId(GetAvatarIdType.Standard));
			}

			return null;
		}

		public override void ResetConditionExecute()
		{

		}
	}
}
