using System;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Avatar;
using Valdezo.Utility;


namespace Valdezo.Scene.Avatar.AvatarDetail
{
	///	<summary>
	///	Avatar talk motion analyzer.
	///	</summary>
	public sealed class AvatarTalkMotionAnalyzer
	{
		///	<summary>
		///	Initializes a new instance of the AvatarTalkMotionAnalyzer class.
		///	</summary>
		private AvatarTalkMotionAnalyzer()
		{
		}

		///	<summary>
		///	Gets the rank up script identifier.
		///	</summary>
		///	<returns>
		///	The rank up script identifier.
		///	</returns>
		///	<param name='targetPlayerAvatarInfo'>
		///	Target player avatar info.
		///	</param>
		public static int GetRankUpScriptId(PlayerAvatarInfo targetPlayerAvatarInfo)
		{
			// The same script id is returned for every avatar; the argument is not read.
			return AvatarBehaviourConst.Script_194;
		}

		///	<summary>
		///	Gets the level up script identifier.
		///	</summary>
		///	<returns>
		///	The level up script identifier.
		///	</returns>
		///	<param name='targetPlayerAvatarInfo'>
		///	Target player avatar info.
		///	</param>
		public static int GetFriendlyLevelUpScriptId(PlayerAvatarInfo targetPlayerAvatarInfo)
		{
			// A return of 0 means no script was chosen.
			if (targetPlayerAvatarInfo == null) {
				Valdezo.Debug.Log.Error ("targetPlayerAvatarInfo is null, Invalid!");
				return 0;
			}

			int avatarId = targetPlayerAvatarInfo.AvatarInfo.AvatarId;
			int level = targetPlayerAvatarInfo.AvatarInfo.Level;

			if (avatarId <= 0) {
				Valdezo.Debug.Log.Error ("avatarId <= 0, Invalid.");
				return 0;
			}

			// Levels are grouped in bands of 20 (81+, 61-80, 41-60, 21-40, 6-20). Within each band
			// the later script id is tried first.
			if( level >= 81)
			{
				var targetScriptIds = new int[]
				{
					AvatarBehaviourConst.Script_191
					,AvatarBehaviourConst.Script_190
				};
				
				return GetLevelScriptbyReadFlag(avatarId, targetScriptIds);
			}
			
			else if( level >= 61)
			{
				var targetScriptIds = new int[]
				{
					AvatarBehaviourConst.Script_189
					,AvatarBehaviourConst.Script_188
				};
				
				return GetLevelScriptbyReadFlag(avatarId, targetScriptIds);
			}
			
			else if( level >= 41)
			{
				var targetScriptIds = new int[]
				{
					AvatarBehaviourConst.Script_187
					,AvatarBehaviourConst.Script_186
				};
				
				return GetLevelScriptbyReadFlag(avatarId, targetScriptIds);
			}
			
			else if( level >= 21)
			{
				var targetScriptIds = new int[]
				{
					AvatarBehaviourConst.Script_185
					,AvatarBehaviourConst.Script_184
				};
				
				return GetLevelScriptbyReadFlag(avatarId, targetScriptIds);
			}
			
			else if( level >= 6)
			{
				var targetScriptIds = new int[]
				{
					AvatarBehaviourConst.Script_183
					,AvatarBehaviourConst.Script_182
				};
				
				return GetLevelScriptbyReadFlag(avatarId, targetScriptIds);
			}
			
			else if(level == 5)
			{
				return AvatarBehaviourConst.Script_181;
			}
			
			else if(level == 4)
			{
				return AvatarBehaviourConst.Script_180;
			}
			
			else if(level == 3)
			{
				return AvatarBehaviourConst.Script_179;
			}
			
			else if(level == 2)
			{
				return AvatarBehaviourConst.Script_178;
			}
			
			else
			{
				return 0;
			}
		}

		///	<summary>
		///	Gets the level script identifier.
		///	</summary>
		///	<returns>
		///	The level script identifier.
		///	</returns>
		///	<param name='avatarId'>
		///	Avatar identifier.
		///	</param>
		///	<param name='targetScriptIds'>
		///	Target script identifiers.
		///	</param>
		public static int GetLevelScriptbyReadFlag(int avatarId, int[] targetScriptIds)
		{
			// If targetScriptIds is null this throws, because only the length is checked.
			if (targetScriptIds.Length <= 0) {
				Valdezo.Debug.Log.Error ("targetScriptIds.Length <= 0, Invalid.");
				return 0;
			}

			if (avatarId <= 0) {
				Valdezo.Debug.Log.Error ("avatarId <= 0, Invalid.");
				return 0;
			}

			// Returns the first script in the array order that this avatar has not read yet, so an
			// unread script always plays before a repeat.
			for (int i = 0; i < targetScriptIds.Length; i++) {
				bool isRead = Singleton<AvatarBehaviourManager>.Instance.IsAllreadyReadScriptId (targetScriptIds[i], avatarId);
				if (isRead == false) {
					return targetScriptIds [i];
				}
			}

			// Once all scripts are read, one is picked at random; Random.Range with ints excludes
			// the upper bound, so any index from 0 to Length-1 can come up.
			return targetScriptIds[UnityEngine.Random.Range (0, targetScriptIds.Length)];
		}

		///	<summary>
		///	Gets the costume bonus up script identifier.
		///	</summary>
		///	<returns>
		///	The costume bonus up script identifier.
		///	</returns>
		///	<param name='targetPlayerAvatarInfo'>
		///	Target player avatar info.
		///	</param>
		public static int GetCostumeBonusUpScriptId(PlayerAvatarInfo targetPlayerAvatarInfo)
		{
			if (targetPlayerAvatarInfo == null) {
				Valdezo.Debug.Log.Error ("targetPlayerAvatarInfo is null, Invalid!");
				return 0;
			}

			// Checks head, body and foot costumes. A costume the player does not own in
			// CostumeList gives null and is skipped.
			PlayerCostumeInfo[] playerCostumeInfos = new PlayerCostumeInfo[3];
			playerCostumeInfos[0] = DataManager.PlayerData.CostumeList.Find((PlayerCostumeInfo obj) => 
			                                                        obj.CostumeInfo.CostumeId == targetPlayerAvatarInfo.HeadCostumeInfo.CostumeId);

			playerCostumeInfos[1] = DataManager.PlayerData.CostumeList.Find((PlayerCostumeInfo obj) =>
			                                                        obj.CostumeInfo.CostumeId == targetPlayerAvatarInfo.BodyCostumeInfo.CostumeId);

			playerCostumeInfos[2] = DataManager.PlayerData.CostumeList.Find((PlayerCostumeInfo obj) =>
			                                                        obj.CostumeInfo.CostumeId == targetPlayerAvatarInfo.FootCostumeInfo.CostumeId);

			bool hasSR = false;

			// A single SR piece is enough for the SR line.
			for (int i = 0; i < playerCostumeInfos.Length; i++) {
				if(playerCostumeInfos[i] != null)
				{
					if(RarityConverter.ConvertIntFromRarity(Rarity.SR) == playerCostumeInfos[i].MasterCostume.Rarity)
					{
						hasSR = true;
						break;
					}
				}
			}


			if (hasSR) {
				return AvatarBehaviourConst.Script_193;
			} else {
				return AvatarBehaviourConst.Script_192;
			}
		}

		///	<summary>
		///	Script data.
		///	</summary>
		private class ScriptData {
			public int ScriptId;
			public int AvatarId;

			public ScriptData(int scriptId, int avatarId) {
				this.ScriptId = scriptId;
				this.AvatarId = avatarId;
			}
		}

	}
}
