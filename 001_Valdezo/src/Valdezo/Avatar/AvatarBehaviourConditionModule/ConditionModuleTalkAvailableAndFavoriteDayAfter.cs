/*
 * Resolves the favourite avatar the same way as ConditionModuleTalkAvailableAndFavorite and offers
 * the same Script_75 once per avatar, but only when ConditionAvatarTalkDayAfter also judges true
 * for that avatar.
 */
using System;
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// 会話可能＋お気に入りのキャラクターとまだ会話していない一日後
    /// </summary>
    public class ConditionModuleTalkAvailableAndFavoriteDayAfter : ConditionModuleBase<ConditionModuleTalkAvailableAndFavoriteDayAfter>
    {
        public ConditionModuleTalkAvailableAndFavoriteDayAfter() : base()
        {
        }

        protected override int[] ScriptIds
        {
            get
            {
                return new int[]{
                AvatarBehaviourConst.Script_75
            };
            }
        }

        public override void Initalize()
        {
        }

        public override AvatarBehaviourPlayData Execute()
        {
            // Matching is on PlayerAvatarId. A missing or empty favourite id, or no matching
            // entry, leaves avatarID at 0, and the method returns null.
            int avatarID = 0;
            if (DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId != null && !DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId.Equals(string.Empty))
            {
                PlayerAvatarInfo playerInfo = DataManager.PlayerData.AvatarList.Find(obj => obj.AvatarInfo.PlayerAvatarId.Equals(DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId));
                if (playerInfo != null && !playerInfo.Equals(string.Empty))
                {
                    avatarID = playerInfo.AvatarInfo.AvatarId;
                }
            }

            if (avatarID <= 0)
            {
                return null;
            }

            //すでに会話している
            if (IsAllreadyReadScriptId(AvatarBehaviourConst.Script_75, avatarID))
            {
                return null;
            }

            //一日ほど会話が止まっている
            if (ConditionAvatarTalkDayAfter.Instance.Judge(avatarID))
            {
                return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_75, avatarID, -1);
            }

            return null;
        }

        public override void ResetConditionExecute()
        {
        }
    }
}
