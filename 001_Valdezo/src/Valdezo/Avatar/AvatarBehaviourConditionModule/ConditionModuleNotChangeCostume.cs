/*
 * Offers Script_153 for the avatar targeted in the avatar scene when ConditionAvatarDressed does
 * not judge it dressed, and only while that script is unread for that avatar.
 */
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Scene.Avatar;
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// 着替えてくれたか検出
    /// </summary>
    public class ConditionModuleNotChangeCostume : ConditionModuleBase<ConditionModuleNotChangeCostume>
    {
        public ConditionModuleNotChangeCostume() : base()
        {
        }

        protected override int[] ScriptIds
        {
            get
            {
                return new int[] { 
                AvatarBehaviourConst.Script_153
            };
            }
        }

        public override void Initalize()
        {
        }

        public override AvatarBehaviourPlayData Execute()
        {

            // Any missing link in the chain targetAvatarData, targetPlayerAvatarInfo, AvatarInfo
            // logs an error and returns null before an avatar id is read.
            if (AvatarSceneManager.targetAvatarData == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo == null )
            {
                Valdezo.Debug.Log.Error("target avatar if not find..");
                return null;
            }

            //今はターゲットが１種類なので、ターゲット判定はとらない
            int avatarId = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId;

            // The read check comes before the dressed check, so once Script_153 has been read, the
            // dress state is no longer consulted.
            if (IsAllreadyReadScriptId(AvatarBehaviourConst.Script_153, avatarId))
            {
                return null;
            }

            //着替えてくれたか検出
            if (!ConditionAvatarDressed.Instance.Judge(avatarId))
            {
                return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_153, avatarId, -1);
            }

            return null;
        }

        public override void ResetConditionExecute()
        {
        }
    }
}
