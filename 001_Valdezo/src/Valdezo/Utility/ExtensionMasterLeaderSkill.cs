/*
 * Formats a leader skill's effect text from its converted type. Attack and Heal get fixed Japanese
 * phrases with Type_value; any other type gets the localized no-skill text.
 */
namespace Valdezo.Utility
{
    public static class ExtensionMasterLeaderSkill
    {
        /// <summary>
        /// Obsolete with error set to true, so any call is a compile error; the effect text has to
        /// come from MasterCardSkill.Leader_detail instead.
        /// </summary>
        [System.Obsolete("When want to get LeadSkill Effect strings, you have to use MasterCardSkill.Leader_detail", true)]
        public static string GetLeaderSkillEffectText(this MasterLeaderSkill masterLeaderSkill)
        {
            string result = string.Format(Localization.Get("LeadSkill_Have_Nothing"));

            if (masterLeaderSkill == null)
            {
                Debug.Log.Error("Not Found MasterLeaderSkill");
                return result;
            }

            switch (ConvertMasterLeaderSkill.ConvertLeaderSkillType(masterLeaderSkill))
            {
                case CardLeaderSkillType.Attack:
                    result = string.Format("パフォーマンス力UP +{0}", masterLeaderSkill.Type_value);
                    break;

                case CardLeaderSkillType.Heal:
                    result = string.Format("体力UP +{0}", masterLeaderSkill.Type_value);
                    break;
            }

            return result;
        }
    }
}
