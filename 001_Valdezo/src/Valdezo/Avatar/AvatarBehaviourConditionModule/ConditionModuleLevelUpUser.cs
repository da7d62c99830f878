/*
 * Plays a level-up reaction for an avatar recorded by PlayerLevelUp, which stores the avatar id
 * and saves preferences. Execute requires a player level above 1, a non-zero stored id, and a
 * level that differs from the last viewed level. The last viewed level must be 1 or below, or the
 * current level must be 21 or above. It prefers an unread script at random and, once all four are
 * read, any of them. SetLastViewLevel then stores the level, clears the id and saves.
 */
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleLevelUpUser : ConditionModuleBase<ConditionModuleLevelUpUser>
	{
		protected override int[] ScriptIds
		{
			get { return new int[] { AvatarBehaviourConst.Script_68, AvatarBehaviourConst.Script_69, AvatarBehaviourConst.Script_70, AvatarBehaviourConst.Script_71 }; }
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			//レベル1で条件を満たしても意味ないので、条件チェックを行わない
			if (DataManager.PlayerData.PlayerInfo.Level > 1 && DataManager.UserPreference.AvatarBehaviourConditionModuleLevelUpUserAvatarId != 0)
			{
				// Example: last viewed 1 and level 5 passes; last viewed 5 and level 10 is skipped
				// until the level reaches 21; from level 21 on, any level change passes.
				if (DataManager.UserPreference.AvatarBehaviourConditionModuleLevelUpUser <= 1 || DataManager.PlayerData.PlayerInfo.Level >= 21)
				{
					if (DataManager.UserPreference.AvatarBehaviourConditionModuleLevelUpUser != DataManager.PlayerData.PlayerInfo.Level)
					{
						var targetAvatarId = DataManager.UserPreference.AvatarBehaviourConditionModuleLevelUpUserAvatarId;

						if (!IsReadAllScriptId())
						{
							var scriptId = GetScriptIdNotReadRandom();
							// When not all ids are read, at least one unread id exists, so this
							// guard only filters out an ERROR (-1) result.
							if (scriptId > 0)
							{
								SetLastViewLevel();
								return new AvatarBehaviourPlayData(scriptId, targetAvatarId);
							}
						}
						else
						{
							SetLastViewLevel();
							return new AvatarBehaviourPlayData(GetScriptIdRandom(), targetAvatarId);
						}
					}
				}// end if: DataManager.UserPreference.AvatarBehaviourConditionModuleLevelUpUser <= 1, Level >= 21
			}

			return null;
		}

		private void SetLastViewLevel()
		{
			DataManager.UserPreference.AvatarBehaviourConditionModuleLevelUpUser = DataManager.PlayerData.PlayerInfo.Level;
			// Resetting the id to 0 makes the outer check fail until PlayerLevelUp is called
			// again.
			DataManager.UserPreference.AvatarBehaviourConditionModuleLevelUpUserAvatarId = 0;
			UserPreferenceUtility.Save(DataManager.UserPreference);
		}

		public void PlayerLevelUp(int avatarId)
		{
			DataManager.UserPreference.AvatarBehaviourConditionModuleLevelUpUserAvatarId = avatarId;
			UserPreferenceUtility.Save(DataManager.UserPreference);
		}

		public override void ResetConditionExecute()
		{

		}
	}
}
