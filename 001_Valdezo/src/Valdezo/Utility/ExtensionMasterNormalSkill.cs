/*
 * Builds the localized effect and trigger-condition texts for a card's normal skill. Each method
 * starts from the localized no-skill text and returns it on null. Otherwise it formats the stored
 * values for display, with an optional yellow colour tag. It then replaces the text with the
 * template chosen by the skill type or term type that ConvertMasterNormalSkill derives.
 */
using UnityEngine;

namespace Valdezo.Utility
{
    public static class ExtensionMasterNormalSkill
    {
        public static string GetNormalSkillEffectText(this MasterNormalSkill masterNormalSkill, bool isYellowSkillTypeValue = false)
        {
            string result = Localization.Get("GirlsNormalSkill_Have_Nothing");

            if (masterNormalSkill == null)
            {
                // Debug.Log.Error here is not UnityEngine.Debug.Log, which is a method and has no
                // Error member.
                Debug.Log.Error("Not Found MasterCardSkill");
                return result;
            }

            string skillValue = masterNormalSkill.Type_value.ToString();

            // For raw Type_id 2 to 4 a point goes before the last digit; e.g. 125 becomes 12.5 and
            // 5 becomes .5. The check reads Type_id directly, not the converted type.
            if (2 <= masterNormalSkill.Type_id && masterNormalSkill.Type_id <= 4)
            {
                skillValue = skillValue.Insert(skillValue.Length - 1, ".");
            }

            string skillText = skillValue;

            if (isYellowSkillTypeValue)
            {
                skillText = "[ffff00]" + skillValue + "[-]";
            }

            // Types without a case here keep the no-skill text and log nothing.
            switch (ConvertMasterNormalSkill.ConvertNormalSkillType(masterNormalSkill))
            {
                case CardSkillType.ScoreUp:
                    result = string.Format(Localization.Get("GirlsNomalSkill_Ability_1"), skillText);
                    break;

                case CardSkillType.RecognizeUpSmall:
                    result = string.Format(Localization.Get("GirlsNomalSkill_Ability_2"), skillText);
                    break;

                case CardSkillType.RecognizeUpMiddle:
                    result = string.Format(Localization.Get("GirlsNomalSkill_Ability_3"), skillText);
                    break;

                case CardSkillType.RecognizeUpLarge:
                    result = string.Format(Localization.Get("GirlsNomalSkill_Ability_4"), skillText);
                    break;

                case CardSkillType.Heal:
                    result = string.Format(Localization.Get("GirlsNomalSkill_Ability_5"), skillText);
                    break;
            }

            return result;
        }

        public static string GetNormalSkillTermsText(this MasterNormalSkill masterNormalSkill, bool isYellowSkillTermValue = false, bool isYellowSkillRate = false)
        {
            string result = Localization.Get("GirlsNormalSkill_Have_Nothing");

            if (masterNormalSkill == null)
            {
                Debug.Log.Error("Not Found MasterCardSkill");
                return result;
            }

            string skillTermValue = masterNormalSkill.Term_value.ToString();

            if (isYellowSkillTermValue)
            {
                skillTermValue = "[ffff00]" + masterNormalSkill.Term_value.ToString() + "[-]";
            }

            // Rate / 100 is evaluated in Rate's own type before it becomes a float, so if Rate is
            // an integer the fraction is dropped, e.g. 4550 gives 45.
            float skillRate = masterNormalSkill.Rate / 100;
            string skillRateText = skillRate.ToString();

            if (isYellowSkillRate)
            {
                skillRateText = "[ffff00]" + skillRate.ToString() + "[-]";
            }

            switch (ConvertMasterNormalSkill.ConvertSkillTermsType(masterNormalSkill))
            {
                case CardSkillTermType.Note:
                    // In every condition template, argument 0 is the term value and 1 the rate.
                    result = string.Format(Localization.Get("GirlsNomalSkill_Condition_1"), skillTermValue, skillRateText);
                    break;

                case CardSkillTermType.Combo:
                    result = string.Format(Localization.Get("GirlsNomalSkill_Condition_2"), skillTermValue, skillRateText);
                    break;

                case CardSkillTermType.Perfect:
                    result = string.Format(Localization.Get("GirlsNomalSkill_Condition_3"), skillTermValue, skillRateText);
                    break;

                case CardSkillTermType.Score:
                    result = string.Format(Localization.Get("GirlsNomalSkill_Condition_4"), skillTermValue, skillRateText);
                    break;

                case CardSkillTermType.Second:
                    result = string.Format(Localization.Get("GirlsNomalSkill_Condition_5"), skillTermValue, skillRateText);
                    break;

                default:
                    // An unknown term type logs with a stack trace, and the no-skill text is
                    // returned.
                    Debug.Log.WithStack("Unknown SkillTermsType is specified", true);
                    break;
            }

            return result;
        }
    }
}
