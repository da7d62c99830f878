/*
 * Extension that maps a MasterLeaderSkill's integer Type_id to a CardLeaderSkillType, returning
 * None after logging an error when the skill is null.
 */
namespace Valdezo.Utility
{
    public static class ConvertMasterLeaderSkill
    {
        public static CardLeaderSkillType ConvertLeaderSkillType(this MasterLeaderSkill masterLeaderSkill)
        {
            if (masterLeaderSkill == null)
            {
                Debug.Log.Error("Not Found MasterLeaderSkill");
                return CardLeaderSkillType.None;
            }

            return CardLeaderSkillTypeConverter.ConvertCardLeaderSkillTypeFromInt(masterLeaderSkill.Type_id);
        }
    }
}
