/*
 * Walks the player's avatars in standard order and returns Script_74 for the first one that meets
 * all three tests: it has not read Script_74, it counts as visited, and it passes both the
 * still-talk and talk-available conditions. If no avatar qualifies, the result is null.
 */
using System.Collections.Generic;
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// 部屋に一度でも入っていて、かつ会話可能な場合の会話設定
    /// </summary>
    public class ConditionModuleTalkAvailable : ConditionModuleBase<ConditionModuleTalkAvailable>
    {
        public ConditionModuleTalkAvailable() : base()
        {
        }

        /// <summary>
        /// Script_76 is the line ConditionModuleVisited offers on a first room visit; having read
        /// it counts as visited even when ConditionRoomVisited judges false.
        /// </summary>
        private static readonly int flagScriptId = AvatarBehaviourConst.Script_76;

        protected override int[] ScriptIds{
            get{
                return new int[]{
                AvatarBehaviourConst.Script_74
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
                if (!IsAllreadyReadScriptId(AvatarBehaviourConst.Script_74, playerAvatar.MasterAvatar.Avatar_id))
                {
                    if (ConditionRoomVisited.Instance.Judge(playerAvatar.MasterAvatar.Avatar_id) || IsAllreadyReadScriptId(flagScriptId, playerAvatar.MasterAvatar.Avatar_id))
                    {
                        // Both conditions must hold; an avatar that fails either is skipped, and
                        // the scan moves on to the next one.
                        if (ConditionAvatarStillTalk.Instance.Judge(playerAvatar.MasterAvatar.Avatar_id) && ConditionTalkAvailable.Instance.Judge(playerAvatar.MasterAvatar.Avatar_id))
                        {
                            return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_74, playerAvatar.MasterAvatar.Avatar_id, -1);
                        }
                    }
                }
            }

            return null;
        }

        public override void ResetConditionExecute()
        {
        }
    }
}
