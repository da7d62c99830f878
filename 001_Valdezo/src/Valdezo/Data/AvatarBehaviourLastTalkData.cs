/*
 * Records, for one avatar internal id, a long time value marking when its conversation ended,
 * serializable by Unity.
 */
using UnityEngine;

namespace Valdezo.Data
{
    [System.Serializable]
    public class AvatarBehaviourLastTalkData
    {
        [SerializeField] public int  AvatarId;       // 内部Id.
        [SerializeField] public long time;           // 会話終了時.

        public AvatarBehaviourLastTalkData(int avatarId, long time){
            this.AvatarId = avatarId;
            this.time     = time;
       }
    }
}
