/*
 * Checks whether the player can afford the given avatar's level-up. The player needs a gal count
 * of at least the level's money cost and, for each required material, a held count at least the
 * required count. A missing avatar or a missing material yields false.
 */
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionTalkAvailable :ConditionBase<ConditionTalkAvailable>
	{
		public ConditionTalkAvailable() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			PlayerAvatarInfo playerAvatarInfo = DataManager.PlayerData.AvatarList.Find( (PlayerAvatarInfo obj) => obj.AvatarInfo.AvatarId == conditionOption );
			if ( playerAvatarInfo == null )
			{
				Debug.Log.Error( "playerAvatarInfo is not find." );
				return false;
			}
			bool result = false;
			// For example, a cost of 500 with 400 held fails here, before any material is checked.
			if ( playerAvatarInfo.MasterAvatarLevel.Levelup_money <= DataManager.PlayerData.PlayerInfo.GalCount ) 
			{
				result = true;
				foreach (PlayerMasterAvatarLevelup targetData in playerAvatarInfo.MasterAvatarLevelupList) 
				{
					PlayerAvatarLevelupMaterialInfo playerMaterialData = DataManager.PlayerData.AvatarLevelupMaterialList.Find (  (PlayerAvatarLevelupMaterialInfo obj) => obj.AvatarLevelupMaterialId == targetData.MasterAvatarLevelupMaterial.Avatar_levelup_material_id );
					// Owning none of a required material fails the whole check, just as owning too
					// few does.
					if (playerMaterialData == null) 
					{
						Debug.Log.Error( "playerMaterialData is null." );
						result = false;
						break;
					}
					if (targetData.MasterAvatarLevelup.Count <= playerMaterialData.Count) {
					} 
					else 
					{
						result = false;
						break;
					}
				}
			}
			return result;
		}
		protected override bool  Valid (int conditionOption)
		{
			if ( conditionOption <= 0 ) {
				Debug.Log.Error( "conditionOptions less than 0." );
				return false;
			}
			return true;
		}
	}
}
