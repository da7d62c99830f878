/*
 * Offers Script_152 for the avatar currently targeted in the avatar scene. Script SEARCH_SID must
 * already be read for that avatar, and Script_152 itself must not be. Both read checks are keyed
 * by the avatar id.
 */
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Avatar;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleHomeSayNeverTalk : ConditionModuleBase<ConditionModuleHomeSayNeverTalk>
	{
		/// <summary>
		/// Used only as a script id passed to IsAllreadyReadScriptId, together with the target
		/// avatar id.
		/// </summary>
		private static readonly int SEARCH_SID = 74;

		protected override int[] ScriptIds
		{
			get
			{
				return new int[] {
					AvatarBehaviourConst.Script_152
				};
			}
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			if (AvatarSceneManager.targetAvatarData == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo == null || AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo == null)
			{
				Log.Error("target avatar if not find..");
				return null;
			}

			var targetAvatarId = AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId;
			// Tested first, so once Script_152 is recorded as read for this avatar, this module
			// returns null for it.
			if (IsAllreadyReadScriptId(AvatarBehaviourConst.Script_152, targetAvatarId))
			{
				return null;
			}

			if (IsAllreadyReadScriptId(SEARCH_SID, targetAvatarId))
			{
				return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_152, targetAvatarId);
			}

			return null;
		}

		public override void ResetConditionExecute()
		{

		}
	}
}
