/*
 * Offers Script_75 once per avatar for the player's favourite avatar, found by matching
 * FavoritePlayerAvatarId against each list entry's PlayerAvatarId.
 */
using System;
using UnityEngine;

using Valdezo;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
    /// <summary>
    /// 会話可能＋お気に入りのキャラクターの場合
    /// </summary>
    public class ConditionModuleTalkAvailableAndFavorite : ConditionModuleBase<ConditionModuleTalkAvailableAndFavorite>
    {
        public ConditionModuleTalkAvailableAndFavorite() : base()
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
            // avatarID stays 0 when the favourite id is null or empty, when no list entry matches,
            // or when the match has no AvatarInfo. The check below then returns null, so ids of 0
            // or less never produce a script.
            int avatarID = 0;
            if (DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId != null && !DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId.Equals(string.Empty))
            {
                PlayerAvatarInfo playerInfo = DataManager.PlayerData.AvatarList.Find(obj => obj.AvatarInfo.PlayerAvatarId.Equals(DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId));
                if (playerInfo != null && playerInfo.AvatarInfo != null)
                {
                    avatarID = playerInfo.AvatarInfo.AvatarId;
                }
            }

            if (avatarID <= 0)
            {
                return null;
            }

            // ConditionModuleTalkAvailableAndFavoriteDayAfter asks about the same Script_75 and
            // avatar pair, so a read recorded for that pair ends both modules.
            if (!IsAllreadyReadScriptId(AvatarBehaviourConst.Script_75, avatarID))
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
