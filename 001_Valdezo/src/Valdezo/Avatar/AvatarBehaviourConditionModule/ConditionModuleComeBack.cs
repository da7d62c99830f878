/*
 * Returns Script_1 with the Standard avatar marker when ConditionComeBack judges true for argument
 * 0, and null otherwise.
 */
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleComeBack : ConditionModuleBase<ConditionModuleComeBack>
	{
		protected override int[] ScriptIds
		{
			get { return new int[] { AvatarBehaviourConst.Script_1 }; }
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			if (ConditionComeBack.Instance.Judge(0))
			{
				// ScriptIds holds one element, so GetScriptIdRandom always yields Script_1 here.
				return new AvatarBehaviourPlayData(GetScriptIdRandom(), GetAvatarId(GetAvatarIdType.Standard));
			}

			return null;
		}

		public override void ResetConditionExecute()
		{

		}
	}
}
