/*
 * Offers the first-visit line Script_76 again for an unvisited avatar when the life-point
 * condition passes for 3, once per arming. isPlayStanding starts true and drops to false when a
 * script is returned. It goes back to true only when OnCheck sees Lp above 3. Unlike
 * ConditionModuleVisited, this module ignores whether Script_76 was already read.
 */
using System.Collections.Generic;
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// ライフポイントが３以下の時に、まだ行っていないキャラクターで部屋に来たの初めて検出
    /// </summary>
    public class ConditionModuleVisitedInfinite : ConditionModuleBase<ConditionModuleVisitedInfinite>
    {
        public ConditionModuleVisitedInfinite() : base()
        {
        }

        /// <summary>
        /// Re-arms the latch; an Lp of 3 or less leaves isPlayStanding as it is, true or false.
        /// </summary>
        public void OnCheck()
        {
            if (DataManager.PlayerData.PlayerInfo.Lp > 3)
            {
                isPlayStanding = true;
            }
        }

        private bool isPlayStanding = true;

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
            if (ConditionLifePointLessThan.Instance.Judge(3))
            {
                if (isPlayStanding)
                {
                    List<PlayerAvatarInfo> infoList = Singleton<AvatarBehaviourManager>.Instance.GetPlayerAvatarInfoListStandardOrder();

                    foreach (PlayerAvatarInfo playerAvatar in infoList)
                    {

                        // If every avatar is already visited, nothing is returned and the latch
                        // stays true, so the next call scans again.
                        if (!ConditionRoomVisited.Instance.Judge(playerAvatar.MasterAvatar.Avatar_id))
                        {
                            isPlayStanding = false;
                            return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_76, playerAvatar.AvatarInfo.AvatarId, -1);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Empty, so resetting conditions does not re-arm isPlayStanding; only OnCheck does.
        /// </summary>
        public override void ResetConditionExecute()
        {
        }
    }
}
