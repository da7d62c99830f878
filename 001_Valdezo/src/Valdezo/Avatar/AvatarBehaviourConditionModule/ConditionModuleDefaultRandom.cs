/*
 * Chooses a general line for the avatar returned by GetAvatarIdStandardOrOther. The id is looked
 * up in the player's avatar list, and then one of three scripts is picked at random from a band
 * chosen by that avatar's level. Read state is not consulted, so the same script can repeat.
 * ScriptIds lists the union of all bands for use by the base helpers.
 */
using System;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;
using Valdezo.Debug;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleDefaultRandom : ConditionModuleBase<ConditionModuleDefaultRandom>
	{
		protected override int[] ScriptIds
		{
			get
			{
				return new int[] {
					AvatarBehaviourConst.Script_38,
					AvatarBehaviourConst.Script_39,
					AvatarBehaviourConst.Script_40,
					AvatarBehaviourConst.Script_42,
					AvatarBehaviourConst.Script_43,
					AvatarBehaviourConst.Script_44,
					AvatarBehaviourConst.Script_46,
					AvatarBehaviourConst.Script_47,
					AvatarBehaviourConst.Script_48,
					AvatarBehaviourConst.Script_50,
					AvatarBehaviourConst.Script_51,
					AvatarBehaviourConst.Script_52,
					AvatarBehaviourConst.Script_54,
					AvatarBehaviourConst.Script_55,
					AvatarBehaviourConst.Script_56,
				};
			}
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			var targetAvatarId = AvatarBehaviourManager.Instance.GetAvatarIdStandardOrOther();

			var targetPlayerAvatarInfo = DataManager.PlayerData.AvatarList.Find(obj => obj.AvatarInfo.AvatarId == targetAvatarId);
			// An id not found in the player's avatar list is logged and yields null.
			if (targetPlayerAvatarInfo == null)
			{
				Log.Error("targetPlayerAvatarInfo is null.");
				return null;
			}

			// Stays 0 for a level above 100, so a play with script id 0 is returned in that case.
			int scriptId = 0;
			// Upper bounds are inclusive: level 20 is in the first band, 21 in the second, and 100
			// in the last; a level of 0 or below also lands in the first band.
			if (targetPlayerAvatarInfo.AvatarInfo.Level <= 20)
			{
				int[] scriptIds =
				{
					AvatarBehaviourConst.Script_38,
					AvatarBehaviourConst.Script_39,
					AvatarBehaviourConst.Script_40
				};
				// Range excludes its maximum, so indices 0, 1 and 2 are equally likely.
				scriptId = scriptIds[UnityEngine.Random.Range(0, scriptIds.Length)];
			}
			else if (targetPlayerAvatarInfo.AvatarInfo.Level <= 40)
			{
				int[] scriptIds =
				{
					AvatarBehaviourConst.Script_42,
					AvatarBehaviourConst.Script_43,
					AvatarBehaviourConst.Script_44
				};
				scriptId = scriptIds[UnityEngine.Random.Range(0, scriptIds.Length)];
			}
			else if (targetPlayerAvatarInfo.AvatarInfo.Level <= 60)
			{
				int[] scriptIds =
				{
					AvatarBehaviourConst.Script_46,
					AvatarBehaviourConst.Script_47,
					AvatarBehaviourConst.Script_48
				};
				scriptId = scriptIds[UnityEngine.Random.Range(0, scriptIds.Length)];
			}
			else if (targetPlayerAvatarInfo.AvatarInfo.Level <= 80)
			{
				int[] scriptIds =
				{
					AvatarBehaviourConst.Script_50,
					AvatarBehaviourConst.Script_51,
					AvatarBehaviourConst.Script_52
				};
				scriptId = scriptIds[UnityEngine.Random.Range(0, scriptIds.Length)];
			}
			else if (targetPlayerAvatarInfo.AvatarInfo.Level <= 100)
			{
				int[] scriptIds =
				{
					AvatarBehaviourConst.Script_54,
					AvatarBehaviourConst.Script_55,
					AvatarBehaviourConst.Script_56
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
