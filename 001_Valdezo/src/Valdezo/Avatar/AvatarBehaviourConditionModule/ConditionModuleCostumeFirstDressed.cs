/*
 * Looks for an avatar wearing an SR costume that Script_62 has not yet been read for, keyed by
 * that costume's id. It returns a play of Script_62 for that avatar and costume. The parameterless
 * Execute scans avatars in the manager's standard order. The list overload first tries the first
 * avatar with a positive id from earlier results, then falls back to that scan. Read state is
 * checked per costume id, so each SR costume is judged on its own.
 */
using System.Collections.Generic;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleCostumeFirstDressed : ConditionModuleBase<ConditionModuleCostumeFirstDressed>
	{
		protected override int[] ScriptIds
		{
			get { return new int[] { AvatarBehaviourConst.Script_62 }; }
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			List<PlayerAvatarInfo> playerAvatarInfoList = AvatarBehaviourManager.Instance.GetPlayerAvatarInfoListStandardOrder();

			foreach (PlayerAvatarInfo data in playerAvatarInfoList)
			{
				AvatarBehaviourPlayData playData = ExecuteJudge(data);
				if (playData != null)
				{
					return playData;
				}
			}

			return null;
		}

		private AvatarBehaviourPlayData ExecuteJudge(PlayerAvatarInfo data)
		{
			// Slots are checked head, body, then foot, and the first qualifying slot wins.
			int[] costumeIds = { data.HeadCostumeInfo.CostumeId, data.BodyCostumeInfo.CostumeId, data.FootCostumeInfo.CostumeId, };

			for (int i = 0; i < costumeIds.Length; ++i)
			{
				// A costume id missing from the player's costume list gives null, and that slot is
				// skipped.
				PlayerCostumeInfo costume = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.CostumeId == costumeIds[i]);

				if (costume != null && costume.MasterCostume.Rarity == RarityConverter.ConvertIntFromRarity(Rarity.SR))
				{
					if (!IsAllreadyReadScriptId(AvatarBehaviourConst.Script_62, costume.MasterCostume.Costume_id))
					{
						return new AvatarBehaviourPlayData(AvatarBehaviourConst.Script_62, data.MasterAvatar.Avatar_id, costume.MasterCostume.Costume_id);
					}// end if: ScriptIdJudge
				}// end if: MasterCostume.Rarity
			}// end for: AvatarCostumeIds

			return null;
		}

		public AvatarBehaviourPlayData Execute(List<AvatarBehaviourPlayData> playDataList)
		{
			// Only positive ids count, so null entries and negative markers such as -2 are
			// skipped. Example: [null, id -2, id 5] gives a target of 5.
			int targetAvatarId = 0;
			foreach (AvatarBehaviourPlayData playData in playDataList)
			{
				if (playData == null) continue;
				if (playData.AvatarId > 0)
				{
					targetAvatarId = playData.AvatarId;
					break;
				}
			}

			if (targetAvatarId > 0)
			{
				PlayerAvatarInfo data = DataManager.PlayerData.AvatarList.Find(obj => obj.AvatarInfo.AvatarId == targetAvatarId);
				if (data != null)
				{
					AvatarBehaviourPlayData playData = ExecuteJudge(data);
					if (playData != null)
					{
						return playData;
					}
				}
			}

			// Reached when there is no target, the target avatar is not owned, or it has no
			// qualifying costume.
			return Execute();
		}

		public override void ResetConditionExecute()
		{

		}
	}
}
