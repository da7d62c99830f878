/*
 * Extensions that map a MasterNormalSkill's integer Type_id to a CardSkillType and its Term_id to
 * a CardSkillTermType; ExtensionMasterNormalSkill uses both to choose its display templates.
 */
namespace Valdezo.Utility
{
    public static class ConvertMasterNormalSkill
    {
        public static CardSkillType ConvertNormalSkillType(this MasterNormalSkill masterNormalSkill)
        {
            // Both methods log and return the None member on null rather than throwing.
            if (masterNormalSkill == null)
            {
                Debug.Log.Error("Not Found MasterNormalSkill");
                return CardSkillType.None;
            }

            return CardSkillTypeConverter.ConvertCardSkillTypeFromInt(masterNormalSkill.Type_id);
        }

        public static CardSkillTermType ConvertSkillTermsType(this MasterNormalSkill masterNormalSkill)
        {
            if (masterNormalSkill == null)
            {
                Debug.Log.Error("Not Found MasterNormalSkill");
                return CardSkillTermType.None;
            }

            return CardSkillTermTypeConverter.ConvertCardSkillTermTypeFromInt(masterNormalSkill.Term_id);
        }
    }
}
