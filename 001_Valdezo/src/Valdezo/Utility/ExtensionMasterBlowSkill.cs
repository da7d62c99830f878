/*
 * Builds the localized effect and trigger-condition texts for a blow skill and returns its effect
 * value. The template is chosen by the skill's converted BlowType or BlowTermType. Stored values
 * are scaled for display: End_value by 0.1, and Type_value by 0.01 for Protect, ScoreUp and
 * PerfectScoreUp. Heal shows Type_value raw. Optional flags wrap each inserted value in a yellow
 * [ffff00]…[-] colour tag.
 */
namespace Valdezo.Utility
{
    public static class ExtensionMasterBlowSkill
    {
        public static string GetEffectText(this MasterBlowSkill masterBlowSkill, bool isYellowBlowSkillEndValue = false, bool isYellowBlowSkillTypeValue = false)
        {
            if (masterBlowSkill != null)
            {
                string endTextHead = string.Empty;
                string endTextFoot = string.Empty;

                // The head and foot tags stay empty unless the flag is set, so concatenating them
                // leaves the value unchanged.
                if (isYellowBlowSkillEndValue)
                {
                    endTextHead = "[ffff00]";
                    endTextFoot = "[-]";
                }

                string typeTextHead = string.Empty;
                string typeTextFoot = string.Empty;

                if (isYellowBlowSkillTypeValue)
                {
                    typeTextHead = "[ffff00]";
                    typeTextFoot = "[-]";
                }

                BlowType blowType = BlowTypeConverter.ConvertBlowTypeFromInt(masterBlowSkill.Type_id);

                switch (blowType)
                {
                    case BlowType.Protect:
                        // Template argument 0 is the end value and 1 the type value; e.g.
                        // End_value 50 and Type_value 150 insert 5 and 1.5, written with the
                        // current culture's decimal separator.
                        return string.Format(Localization.Get("BlowSkill_Effect_Protect"), endTextHead + (masterBlowSkill.End_value * 0.1) + endTextFoot, typeTextHead + (masterBlowSkill.Type_value * 0.01) + typeTextFoot);

                    case BlowType.Heal:
                        // Heal passes the raw Type_value as its only argument.
                        return string.Format(Localization.Get("BlowSkill_Effect_Heal"), typeTextHead + masterBlowSkill.Type_value + typeTextFoot);

                    case BlowType.ScoreUp:
                        return string.Format(Localization.Get("BlowSkill_Effect_ScoreUp"), endTextHead + (masterBlowSkill.End_value * 0.1) + endTextFoot, typeTextHead + (masterBlowSkill.Type_value * 0.01) + typeTextFoot);

                    case BlowType.PerfectScoreUp:
                        return string.Format(Localization.Get("BlowSkill_Effect_PerfectScoreUp"), endTextHead + (masterBlowSkill.End_value * 0.1) + endTextFoot, typeTextHead + (masterBlowSkill.Type_value * 0.01) + typeTextFoot);

                    case BlowType.RecognizeUpSmall:
                        // The RecognizeUp variants take only the scaled end value.
                        return string.Format(Localization.Get("BlowSkill_Effect_RecognizeUpSmall"), endTextHead + (masterBlowSkill.End_value * 0.1) + endTextFoot);

                    case BlowType.RecognizeUpMiddle:
                        return string.Format(Localization.Get("BlowSkill_Effect_RecognizeUpMiddle"), endTextHead + (masterBlowSkill.End_value * 0.1) + endTextFoot);

                    case BlowType.RecognizeUpLarge:
                        return string.Format(Localization.Get("BlowSkill_Effect_RecognizeUpLarge"), endTextHead + (masterBlowSkill.End_value * 0.1) + endTextFoot);
                }
            }

            // Reached for a null skill or a BlowType with no case above.
            return string.Empty;
        }

        public static int GetEffectTypeValue(this MasterBlowSkill masterBlowSkill)
        {
            if (masterBlowSkill != null)
            {
                BlowType blowType = BlowTypeConverter.ConvertBlowTypeFromInt(masterBlowSkill.Type_id);

                switch (blowType)
                {
                    case BlowType.Protect:
                        // Multiplying by 0.01 and casting truncates toward zero; e.g. Type_value
                        // 150 returns 1, while GetEffectText shows 1.5.
                        return (int)(masterBlowSkill.Type_value * 0.01);

                    case BlowType.ScoreUp:
                        return (int)(masterBlowSkill.Type_value * 0.01);

                    case BlowType.PerfectScoreUp:
                        return (int)(masterBlowSkill.Type_value * 0.01);
                }

                // Every other type, Heal included, returns Type_value unscaled; a null skill gives
                // 0.
                return masterBlowSkill.Type_value;
            }

            return 0;
        }

        public static string GetTermText(this MasterBlowSkill masterBlowSkill, bool isYellowBlowSkillTermValue = false)
        {
            if (masterBlowSkill != null)
            {
                // Term_value is inserted unscaled; the flag only wraps it in the colour tag.
                string termText = masterBlowSkill.Term_value.ToString();

                if (isYellowBlowSkillTermValue)
                {
                    termText = "[ffff00]" + masterBlowSkill.Term_value + "[-]";
                }

                BlowTermType blowTermType = BlowTermTypeConverter.ConvertBlowTermTypeFromInt(masterBlowSkill.Term_id);

                switch (blowTermType)
                {
                    case BlowTermType.Note:
                        return string.Format(Localization.Get("BlowSkill_Term_Note"), termText);

                    case BlowTermType.Combo:
                        return string.Format(Localization.Get("BlowSkill_Term_Combo"), termText);

                    case BlowTermType.Perfect:
                        return string.Format(Localization.Get("BlowSkill_Term_Perfect"), termText);

                    case BlowTermType.Score:
                        return string.Format(Localization.Get("BlowSkill_Term_Score"), termText);

                    case BlowTermType.Second:
                        return string.Format(Localization.Get("BlowSkill_Term_Second"), termText);
                }
            }

            // A null skill or an unmatched term type gives an empty string.
            return string.Empty;
        }
    }
}
