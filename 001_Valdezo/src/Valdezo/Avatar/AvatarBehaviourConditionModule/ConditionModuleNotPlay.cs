/*
 * Offers Script_29 to the standard avatar when ConditionAvatarFirstPlay judges false for every
 * avatar in the player's list, guarded by the read check that takes no avatar id.
 */
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// この着せ替えを見るのは始めて検出
    /// </summary>
    public class ConditionModuleNotPlay : ConditionModuleBase<ConditionModuleNotPlay>
    {
        public ConditionModuleNotPlay() : base()
        {
        }

        protected override int[] ScriptIds
        {
            get
            {
                return new int[] { 
                AvatarBehaviourConst.Script_29
            };
            }
        }

        public override void Initalize()
        {
        }

        public override AvatarBehaviourPlayData Execute()
        {
            // The read check gates the whole scan. flag turns true on the first avatar that
            // ConditionAvatarFirstPlay accepts, and the loop stops there. An empty AvatarList
            // leaves flag false, so Script_29 is still returned.
            if (!IsAllreadyReadScriptId(AvatarBehaviourConst.Script_29))
            {
                bool flag = false;
                foreach (PlayerAvatarInfo playerAvatar in DataManager.PlayerData.AvatarList) {

                    if (ConditionAvatarFirstPlay.Instance.Judge(playerAvatar.MasterAvatar.Avatar_id)){
                        flag = true;
                        break;
                    }
                }


                if (!flag)
                {
                    return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_29, GetAvatarId(GetAvatarIdType.Standard), -1);
                }
            }

            return null;
        }

        public override void ResetConditionExecute()
        {
        }
    }
}
