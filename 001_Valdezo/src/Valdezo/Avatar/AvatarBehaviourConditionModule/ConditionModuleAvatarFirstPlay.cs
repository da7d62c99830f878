/*
 * Finds the first avatar, in the manager's standard order, whose AvatarPlayMusic entry is no
 * longer new and for which script 63 has not been read. It returns play data for script 63 with
 * that avatar, or null when none qualifies.
 */
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    public class ConditionModuleAvatarFirstPlay : ConditionModuleBase<ConditionModuleAvatarFirstPlay>
    {
        protected override int[] ScriptIds { get { return new int[] { AvatarBehaviourConst.Script_63 }; } }
        public override void Initalize()
        {
        }
        public override AvatarBehaviourPlayData Execute()
        {
            List<PlayerAvatarInfo> playerAvatarInfoList = Singleton<AvatarBehaviourManager>.Instance.GetPlayerAvatarInfoListStandardOrder();
            foreach (PlayerAvatarInfo playerAvatarInfo in playerAvatarInfoList)
            {
                // Unlike the dressed module, both lookups use the master avatar id rather than
                // AvatarInfo.AvatarId.
                bool judge = ConditionBase<ConditionAvatarFirstPlay>.Instance.Judge(playerAvatarInfo.MasterAvatar.Avatar_id);
                if (judge && !IsAllreadyReadScriptId(AvatarBehaviourConst.Script_63, playerAvatarInfo.MasterAvatar.Avatar_id))
                {
                    return new AvatarBehaviourPlayData( AvatarBehaviourConst.Script_63 , playerAvatarInfo.MasterAvatar.Avatar_id , -1 );
                }
            }
            return null;
        }
		public override void ResetConditionExecute ()
		{
		}
    }
}
