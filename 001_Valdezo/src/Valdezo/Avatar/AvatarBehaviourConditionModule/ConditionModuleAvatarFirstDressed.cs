/*
 * Picks an avatar for script 60. That avatar's AvatarDressed entry must no longer be new, and the
 * script must not already have been read for it. The parameterless Execute scans avatars in the
 * manager's standard order and returns the first match. The list overload first tries the first
 * positive avatar id found in the given play data, then falls back to that scan.
 */
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    public class ConditionModuleAvatarFirstDressed : ConditionModuleBase<ConditionModuleAvatarFirstDressed>
    {
        protected override int[] ScriptIds { get { return new int[] { AvatarBehaviourConst.Script_60 }; } }
        public override void Initalize()
        {
        }
        public override AvatarBehaviourPlayData Execute()
        {
            List<PlayerAvatarInfo> playerAvatarInfoList = Singleton<AvatarBehaviourManager>.Instance.GetPlayerAvatarInfoListStandardOrder();
            foreach (PlayerAvatarInfo playerAvatarInfo in playerAvatarInfoList)
            {
                if ( IsAllreadyReadScriptId(AvatarBehaviourConst.Script_60, playerAvatarInfo.AvatarInfo.AvatarId) )
                {
                    continue;
                }
                if( ConditionBase<ConditionAvatarDressed>.Instance.Judge(playerAvatarInfo.AvatarInfo.AvatarId) )
                {
                    return new AvatarBehaviourPlayData( AvatarBehaviourConst.Script_60 , playerAvatarInfo.MasterAvatar.Avatar_id , -1 );
                }
            }
            return null;
        }
        public AvatarBehaviourPlayData Execute( List<AvatarBehaviourPlayData> playDataList )
		{
			int avatarId = 0;
			foreach( AvatarBehaviourPlayData data in playDataList )
			{
				if ( data == null )
				{
					continue;
				}
				if ( data.AvatarId > 0 )
				{
					avatarId = data.AvatarId;
					break;
				}
			}
			// For example, the list [null, id 0, id 12, id 7] tries avatar 12 only before falling
			// back.
			if ( avatarId > 0 )
			{
				if ( !IsAllreadyReadScriptId(AvatarBehaviourConst.Script_60, avatarId) )
				{
					if ( ConditionBase<ConditionAvatarDressed>.Instance.Judge(avatarId) )
					{
						return new AvatarBehaviourPlayData( AvatarBehaviourConst.Script_60 , avatarId , -1 );
					}
				}
			}
			// Reached when no id was found or that avatar did not qualify, so another avatar may
			// still be chosen.
			return this.Execute();
		}
		public override void ResetConditionExecute ()
		{
		}
    }
}
