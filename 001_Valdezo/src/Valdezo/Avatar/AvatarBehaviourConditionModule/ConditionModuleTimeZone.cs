/*
 * Always returns a time-of-day line. ConditionTimeZone is asked about zones 1, 2 and 3 in that
 * order; the first match picks its pair of scripts, and a fallback pair covers every other case.
 * The line goes to the standard-or-other avatar. Nothing here checks whether a script was already
 * read, so a line can come back on every call.
 */
using System;
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// 時間帯検出
    /// </summary>
    public class ConditionModuleTimeZone : ConditionModuleBase<ConditionModuleTimeZone>
    {
        public ConditionModuleTimeZone() : base()
        {
        }

        protected override int[] ScriptIds
        {
            get
            {
                return new int[]{
                    AvatarBehaviourConst.Script_30  //朝
                    ,AvatarBehaviourConst.Script_31 //朝

                    ,AvatarBehaviourConst.Script_32 //昼
                    ,AvatarBehaviourConst.Script_33 //昼

                    ,AvatarBehaviourConst.Script_34 //夜
                    ,AvatarBehaviourConst.Script_35 //夜

                    ,AvatarBehaviourConst.Script_36 //深夜
                    ,AvatarBehaviourConst.Script_37 //深夜
            };
            }
        }

        public override void Initalize()
        {
        }

        public override AvatarBehaviourPlayData Execute()
        {

            // The 0 never survives, because the final else assigns whenever no zone judges true.
            int scriptId = 0;

            // The earliest zone number that judges true wins. Each branch picks one of its two ids
            // with equal chance, since Range(0, 2) yields 0 or 1.
            if (ConditionTimeZone.Instance.Judge(1))
            {
                int[] timeZoneScript = { AvatarBehaviourConst.Script_30, AvatarBehaviourConst.Script_31 };
                scriptId = timeZoneScript[UnityEngine.Random.Range(0, timeZoneScript.Length)];
            }
            else if (ConditionTimeZone.Instance.Judge(2))
            {
                int[] timeZoneScript = { AvatarBehaviourConst.Script_32, AvatarBehaviourConst.Script_33 };
                scriptId = timeZoneScript[UnityEngine.Random.Range(0, timeZoneScript.Length)];
            }
            else if (ConditionTimeZone.Instance.Judge(3))
            {
                int[] timeZoneScript = { AvatarBehaviourConst.Script_34, AvatarBehaviourConst.Script_35 };
                scriptId = timeZoneScript[UnityEngine.Random.Range(0, timeZoneScript.Length)];
            }
            else
            {//深夜
                int[] timeZoneScript = { AvatarBehaviourConst.Script_36, AvatarBehaviourConst.Script_37 };
                scriptId = timeZoneScript[UnityEngine.Random.Range(0, timeZoneScript.Length)];
            }

            int avatarId = GetAvatarId(GetAvatarIdType.StandardOrOther);
            return new AvatarBehaviourPlayData(scriptId, avatarId, -1);
        }

        public override void ResetConditionExecute()
        {
        }
    }
}
