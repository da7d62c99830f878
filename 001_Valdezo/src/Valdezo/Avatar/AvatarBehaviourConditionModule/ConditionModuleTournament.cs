/*
 * Offers Script_72 to the standard avatar once ConditionUserLevelOrMore judges true for 42 and the
 * script is unread, using the read check that takes no avatar id.
 */
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// トーナメント紹介演出検出
    /// </summary>
    public class ConditionModuleTournament : ConditionModuleBase<ConditionModuleTournament>
    {
        public ConditionModuleTournament() : base()
        {
        }

        protected override int[] ScriptIds
        {
            get
            {
                return new int[]{
                AvatarBehaviourConst.Script_72
            };
            }
        }

        public override void Initalize()
        {
        }

        public override AvatarBehaviourPlayData Execute()
        {
            // && short-circuits left to right, so the read state is looked up only after the level
            // condition passes.
            if (ConditionUserLevelOrMore.Instance.Judge(42) && !IsAllreadyReadScriptId(AvatarBehaviourConst.Script_72)) {
                return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_72, GetAvatarId(GetAvatarIdType.Standard), -1);
            }

            return null;
        }

        public override void ResetConditionExecute()
        {
        }
    }
}
