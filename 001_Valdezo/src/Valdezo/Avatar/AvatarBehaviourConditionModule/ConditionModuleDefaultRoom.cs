/*
 * Picks a level-band script for the avatar currently held in AvatarSceneManager.targetAvatarData.
 * After null checks along that chain, one of three scripts is chosen at random from the band. The
 * bands are level 20 or below, 21 to 40, and above 40. The last band has no upper limit, so every
 * level gets a script.
 */
using System;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Avatar;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleDefaultRoom : ConditionModuleBase<ConditionModuleDefaultRoom>
	{
		protected override int[] ScriptIds
		{
			get
			{
				return new int[] {
					AvatarBehaviourConst.Script_154,
					AvatarBehaviourConst.Script_155,
					AvatarBehaviourConst.Script_156,
					AvatarBehaviourConst.Script_157,
					AvatarBehaviourConst.Script_158,
					AvatarBehaviourConst.Script_159,
					AvatarBehaviourConst.Script_160,
					AvatarBehaviourConst.Script_161,
					AvatarBehaviourConst.Script_162,
				};
			}
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			// Any null link in the chain is logged and yields null before any property is read.
			if (AvatarSceneManager.targetAvatarData == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo == null)
			{
				Log.Error("target avatar if not find..");
				return null;
			}

			var targetAvatarId = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId;

			int scriptId = 0;
			// Level 40 gets Script_157 to Script_159; level 41 and any higher level get Script_160
			// to Script_162.
			if (AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level <= 20) {
				int[] scriptIds =
				{
					AvatarBehaviourConst.Script_154,
					AvatarBehaviourConst.Script_155,
					AvatarBehaviourConst.Script_156
				};
				scriptId = scriptIds[UnityEngine.Random.Range(0, scriptIds.Length)];
			} else if (AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.Level <= 40) {
				int[] scriptIds =
				{
					AvatarBehaviourConst.Script_157,
					AvatarBehaviourConst.Script_158,
					AvatarBehaviourConst.Script_159
				};
				scriptId = scriptIds[UnityEngine.Random.Range(0, scriptIds.Length)];
			} else {
				int[] scriptIds =
				{
					AvatarBehaviourConst.Script_160,
					AvatarBehaviourConst.Script_161,
					AvatarBehaviourConst.Script_162
				};
				scriptId = scriptIds[UnityEngine.Random.Range(0, scriptIds.Length)];
			}

			return new AvatarBehaviourPlayData(scriptId, targetAvatarId);
		}

		public override void ResetConditionExecute()
		{

		}
	}
}
