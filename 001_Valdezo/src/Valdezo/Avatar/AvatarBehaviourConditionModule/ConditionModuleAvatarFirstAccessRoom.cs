/*
 * Offers script 151 the first time the targeted avatar's room is visited. Execute reads the avatar
 * chosen in AvatarSceneManager and asks ConditionRoomVisited about it. If the room is not yet
 * visited, it returns play data whose end callback reports script 151 to GameManager for the
 * Avatar_Detail display. Otherwise it returns null.
 */
using System;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Scene.Avatar;
using Valdezo.Scene;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    public class ConditionModuleAvatarFirstAccessRoom : ConditionModuleBase<ConditionModuleAvatarFirstAccessRoom>
    {
        protected override int[] ScriptIds { get { return new int[] { AvatarBehaviourConst.Script_151 }; } }
        public override void Initalize()
        {
        }
        public override AvatarBehaviourPlayData Execute()
        {
			// Any missing link in the target chain returns null instead of throwing.
			if ( AvatarSceneManager.targetAvatarData == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo == null )
			{
				Debug.Log.Error( "target avatar if not find.." );
				return null;
			}
			int avatarId = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId;
			bool result = ConditionBase<ConditionRoomVisited>.Instance.Judge( avatarId );
			if( !result )
			{
				AvatarBehaviourPlayData answer = new AvatarBehaviourPlayData( AvatarBehaviourConst.Script_151 , avatarId,-1);
				answer.playEndCallBack = (Action)delegate ()
				{
					GameManager.Instance_.ScriptEndCallback( AvatarBehaviourConst.Script_151 , GameManager.Displays.Avatar_Detail );
				};
				
				return answer;
			}
			return null;
        }
		public override void ResetConditionExecute ()
		{
		}
    }
}
