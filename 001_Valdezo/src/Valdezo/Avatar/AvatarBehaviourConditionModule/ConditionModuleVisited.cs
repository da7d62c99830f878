/*
 * Returns Script_76 for the first avatar in standard order that ConditionRoomVisited does not
 * judge visited and that has not read Script_76. If every avatar is visited or has read it, the
 * result is null.
 */
using System.Collections.Generic;
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// 部屋に来たの初めて検出
    /// </summary>
    public class ConditionModuleVisited : ConditionModuleBase<ConditionModuleVisited>
    {
        public ConditionModuleVisited() : base()
        {
        }

        protected override int[] ScriptIds
        {
            get
            {
                return new int[]{
                    AvatarBehaviourConst.Script_76
                };
            }
        }

        public override void Initalize()
        {
        }

        public override AvatarBehaviourPlayData Execute()
        {
            List<PlayerAvatarInfo> infoList = Singleton<AvatarBehaviourManager>.Instance.GetPlayerAvatarInfoListStandardOrder();

            foreach (PlayerAvatarInfo playerAvatar in infoList)
            {

                // The condition and read checks use MasterAvatar.Avatar_id, while the returned
                // play data carries AvatarInfo.AvatarId.
                if (!ConditionRoomVisited.Instance.Judge(playerAvatar.MasterAvatar.Avatar_id)
                    && !IsAllreadyReadScriptId(AvatarBehaviourConst.Script_76, playerAvatar.MasterAvatar.Avatar_id))
                {
                    return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_76, playerAvatar.AvatarInfo.AvatarId, -1);
                }
            }

            return null;
        }

        public override void ResetConditionExecute()
        {
        }
    }
}
