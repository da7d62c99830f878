/*
 * Translates between raw integers and the game's enums, and maps attributes to display colors.
 * Most converters pair a FromInt switch, which returns a fallback member (None, INVALID or NONE)
 * for any unlisted integer without logging, with a ToInt switch that returns 0, or -1 for costume
 * positions, for any unlisted member, usually logging an error. ValdezoColor passes integers
 * through ConvertValdezoAttributeFromInt, so both overloads share one lookup. The Rarity-to-string
 * overload routes through ConvertIntFromRarity into the integer overload. LevelUpMaterialConverter
 * instead checks categories with Enum.IsDefined and a plain cast.
 */
using UnityEngine;
using System;
using Valdezo.Debug;

namespace Valdezo.Utility
{
    /// <summary>
    /// ValdezoAttributeConverterクラス：ValdezoAttributeを変換するクラス
    /// </summary>
    public static class ValdezoAttributeConverter
    {
        /// <summary>
        /// 整数値からAltoAttribute型に変換して返す
        /// </summary>
        /// <param name="number">整数値</param>
        /// <returns>ValdezoAttribute型</returns>
        public static ValdezoAttribute ConvertValdezoAttributeFromInt(this int number)
        {
            // Any integer that does not match one of the five listed members returns None without
            // logging, so callers must test for None themselves.
            switch (number)
            {
                // Each case label casts the enum member, so the accepted integers follow whatever
                // values the enum defines; renumbering the enum changes the mapping without
                // touching this code.
                case (int)ValdezoAttribute.Pink:
                    return ValdezoAttribute.Pink;
                case (int)ValdezoAttribute.Orange:
                    return ValdezoAttribute.Orange;
                case (int)ValdezoAttribute.Yellow:
                    return ValdezoAttribute.Yellow;
                case (int)ValdezoAttribute.Green:
                    return ValdezoAttribute.Green;
                case (int)ValdezoAttribute.Blue:
                    return ValdezoAttribute.Blue;
                default:
                    // None is not a case above, so a bad integer and the integer value of None
                    // both come back as None and cannot be told apart afterwards.
                    return ValdezoAttribute.None;
            }
        }

        /// <summary>
        /// ValdezoAttribute型から整数値に変換して返す
        /// </summary>
        /// <param name="attribute">属性</param>
        /// <returns>属性に合わせた整数値</returns>
        public static int ConvertIntFromValdezoAttribute(ValdezoAttribute attribute)
        {
            // Returns the member's own integer for the five listed attributes. None is not listed,
            // so converting an unknown integer with ConvertValdezoAttributeFromInt and then back
            // here yields 0 plus one error log line.
            switch (attribute)
            {
                case ValdezoAttribute.Pink:
                    return (int)ValdezoAttribute.Pink;
                case ValdezoAttribute.Orange:
                    return (int)ValdezoAttribute.Orange;
                case ValdezoAttribute.Yellow:
                    return (int)ValdezoAttribute.Yellow;
                case ValdezoAttribute.Green:
                    return (int)ValdezoAttribute.Green;
                case ValdezoAttribute.Blue:
                    return (int)ValdezoAttribute.Blue;
                default:
                    // Logging happens in this direction only, so bad enum values show up in the
                    // log while bad integers only show up as None.
                    Log.Error("ValdezoAttribute is not defined.");
                    return 0;
            }
        }
    }

    /// <summary>
    /// 属性ごとの色を管理するクラス
    /// </summary>
    public static class ValdezoColor
    {
        /// <summary>
        /// The colors are given as 0–255 bytes and converted implicitly from Color32 to Color, so
        /// they read as 0–1 floats; for example 255 becomes 1.0 and 140 becomes about 0.549.
        /// </summary>
        public static readonly Color Thin_Blue = new Color32(4, 140, 255, 255);
        public static readonly Color Faint_Blue = new Color32(91, 180, 255, 255);
        /// <summary>
        /// Star_Blue, Star_Pink, Star_Orange and Star_Green hold the same bytes as their Faint
        /// counterparts, while Star_Yellow (238,190,0) differs from Faint_Yellow (255,234,57).
        /// </summary>
        public static readonly Color Star_Blue = new Color32(91, 180, 255, 255);
        public static readonly Color Thin_Pink = new Color32(255, 47, 146, 255);
        public static readonly Color Faint_Pink = new Color32(255, 99, 173, 255);
        public static readonly Color Star_Pink = new Color32(255, 99, 173, 255);
        public static readonly Color Thin_Yellow = new Color32(193, 145, 0, 255);
        public static readonly Color Faint_Yellow = new Color32(255, 234, 57, 255);
        public static readonly Color Star_Yellow = new Color32(238, 190, 0, 255);
        public static readonly Color Thin_Orange = new Color32(255, 89, 31, 255);
        public static readonly Color Faint_Orange = new Color32(255, 135, 69, 255);
        public static readonly Color Star_Orange = new Color32(255, 135, 69, 255);
        public static readonly Color Thin_Grean = new Color32(34, 182, 0, 255);
        public static readonly Color Faint_Grean = new Color32(90, 220, 59, 255);
        public static readonly Color Star_Green = new Color32(90, 220, 59, 255);
        /// <summary>
        /// Faint_Gray is the shared fallback of both color lookups, so None or any unknown
        /// attribute is shown gray instead of raising an error.
        /// </summary>
        public static readonly Color Faint_Gray = new Color32(189, 189, 189, 255);

        /// <summary>
        /// 属性から濃い色を取得する
        /// </summary>
        /// <param name="attribute">属性</param>
        /// <returns>属性に合わせた色</returns>
        public static Color GetThinColorByValdezoAttribute(int attribute)
        {
            // Unlike the faint int overload, this one is not an extension method. The integer
            // first goes through ConvertValdezoAttributeFromInt, so an unknown value becomes None
            // and falls through to gray.
            return GetThinColorByValdezoAttribute(ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(attribute));
        }

        /// <summary>
        /// 属性から濃い色を取得する
        /// </summary>
        /// <param name="attribute">属性</param>
        /// <returns>属性に合わせた色</returns>
        public static Color GetThinColorByValdezoAttribute(ValdezoAttribute attribute)
        {
            // The case order differs from the converter's order, but this has no effect because
            // each case matches exactly one member.
            switch (attribute)
            {
                case ValdezoAttribute.Pink:
                    return Thin_Pink;
                case ValdezoAttribute.Blue:
                    return Thin_Blue;
                case ValdezoAttribute.Orange:
                    return Thin_Orange;
                case ValdezoAttribute.Green:
                    return Thin_Grean;
                case ValdezoAttribute.Yellow:
                    return Thin_Yellow;
                default:
                    return Faint_Gray;
            }
        }

        /// <summary>
        /// 属性から淡い色を取得する
        /// </summary>
        /// <param name="attribute">属性</param>
        /// <returns>属性に合わせた色</returns>
        public static Color GetFaintColorByValdezoAttribute(this int attribute)
        {
            // Declared with this, so it can be called as value.GetFaintColorByValdezoAttribute()
            // on an int; unknown integers resolve to gray exactly as in the thin lookup.
            return GetFaintColorByValdezoAttribute(ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(attribute));
        }

        /// <summary>
        /// 属性から淡い色を取得する
        /// </summary>
        /// <param name="attribute">属性</param>
        /// <returns>属性に合わせた色</returns>
        public static Color GetFaintColorByValdezoAttribute(this ValdezoAttribute attribute)
        {
            // Same five-way mapping as the thin lookup but returning the lighter tint. When
            // attributes are added, both switches need the new case, or the new attribute is
            // colored in one lookup and gray in the other.
            switch (attribute)
            {
                case ValdezoAttribute.Pink:
                    return Faint_Pink;
                case ValdezoAttribute.Blue:
                    return Faint_Blue;
                case ValdezoAttribute.Orange:
                    return Faint_Orange;
                case ValdezoAttribute.Green:
                    return Faint_Grean;
                case ValdezoAttribute.Yellow:
                    return Faint_Yellow;
                default:
                    return Faint_Gray;
            }
        }
    }

    /// <summary>
    /// Rarityクラス：レアリティを変換するクラス
    /// </summary>
    public class RarityConverter
    {
        /// <summary>
        /// All members are static, so an instance made with this constructor carries no state and
        /// calls go through the class name.
        /// </summary>
        public RarityConverter () {}

        /// <summary>
        /// 整数値からRarity型に変換して返す
        /// </summary>
        /// <param name="number">整数値</param>
        /// <returns>Rarity型</returns>
        public static Rarity ConvertRarityFromInt(int number)
        {
            // Nine rarity members are recognized; any other integer returns Rarity.None and
            // nothing is logged.
            switch (number)
            {
                case (int)Rarity.N:
                    return Rarity.N;
                case (int)Rarity.NPlus:
                    return Rarity.NPlus;
                case (int)Rarity.R:
                    return Rarity.R;
                case (int)Rarity.RPlus:
                    return Rarity.RPlus;
                case (int)Rarity.SR:
                    return Rarity.SR;
                case (int)Rarity.SRPlus:
                    return Rarity.SRPlus;
                case (int)Rarity.SSR:
                    return Rarity.SSR;
                case (int)Rarity.SSRPlus:
                    return Rarity.SSRPlus;
                case (int)Rarity.UR:
                    return Rarity.UR;
                default:
                    // Because None is the fallback, an out-of-range value and a genuine None are
                    // indistinguishable to the caller.
                    return Rarity.None;
            }
        }

        /// <summary>
        /// Rarity型から整数値に変換して返す
        /// </summary>
        /// <param name="rarity">レアリティ</param>
        /// <returns>レアリティに合わせた整数値</returns>
        public static int ConvertIntFromRarity(Rarity rarity)
        {
            // Unlisted members, None included, return 0 silently; only the string conversion below
            // logs an unknown rarity.
            switch (rarity)
            {
                case Rarity.N:
                    return (int)Rarity.N;
                case Rarity.NPlus:
                    return (int)Rarity.NPlus;
                case Rarity.R:
                    return (int)Rarity.R;
                case Rarity.RPlus:
                    return (int)Rarity.RPlus;
                case Rarity.SR:
                    return (int)Rarity.SR;
                case Rarity.SRPlus:
                    return (int)Rarity.SRPlus;
                case Rarity.SSR:
                    return (int)Rarity.SSR;
                case Rarity.SSRPlus:
                    return (int)Rarity.SSRPlus;
                case Rarity.UR:
                    return (int)Rarity.UR;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// レアリティを文字列に変換します
        /// </summary>
        /// <returns>レアリティ文字列</returns>
        /// <param name="rarityCategory">レアリティカテゴリ</param>
        public static string ConvertRarityToString(int rarityCategory)
        {
            // Switches on integers rather than on Rarity, so raw values can be formatted without
            // converting first; the Plus tiers add a trailing "+", for example the value of
            // Rarity.SRPlus gives "SR+".
            switch (rarityCategory)
            {
                case (int)Rarity.N:
                    return "N";

                case (int)Rarity.NPlus:
                    return "N+";

                case (int)Rarity.R:
                    return "R";

                case (int)Rarity.RPlus:
                    return "R+";

                case (int)Rarity.SR:
                    return "SR";

                case (int)Rarity.SRPlus:
                    return "SR+";

                case (int)Rarity.SSR:
                    return "SSR";

                case (int)Rarity.SSRPlus:
                    return "SSR+";

                case (int)Rarity.UR:
                    return "UR";

                default:
                    // The fallback is an empty string rather than null, so string operations on
                    // the result stay valid.
                    Log.Error("Unknown RarityCategory");
                    return string.Empty;
            }
        }

        /// <summary>
        /// レアリティを文字列に変換します
        /// </summary>
        /// <returns>レアリティ文字列</returns>
        /// <param name="rarity">レアリティ</param>
        public static string ConvertRarityToString(Rarity rarity)
        {
            // Routes through ConvertIntFromRarity so both overloads share one table. Rarity.None
            // becomes 0 there, and unless 0 is the value of a listed rarity, it lands in the
            // error-logging default and returns an empty string.
            return ConvertRarityToString(ConvertIntFromRarity(rarity));
        }
    }

    /// <summary>
    /// DifficultyConverterクラス：難度を変換するクラス
    /// </summary>
    public static class DifficultyConverter
    {

        /// <summary>
        /// 整数値からDifficulty型に変換して返す
        /// </summary>
        /// <param name="number">整数値</param>
        /// <returns>Difficulty型</returns>
        public static Difficulty ConvertDifficultyFromInt(this int number)
        {
            // Called as an extension on int. Unlisted integers give Difficulty.INVALID, since this
            // enum's fallback is INVALID rather than None.
            switch (number)
            {
                case (int)Difficulty.Easy:
                    return Difficulty.Easy;
                case (int)Difficulty.Normal:
                    return Difficulty.Normal;
                case (int)Difficulty.Hard:
                    return Difficulty.Hard;
                case (int)Difficulty.Expert:
                    return Difficulty.Expert;
                default:
                    // INVALID is not a case above, so the integer value of INVALID itself also
                    // arrives here and maps back to INVALID.
                    return Difficulty.INVALID;
            }
        }

        /// <summary>
        /// Difficulty型から整数値に変換して返す
        /// </summary>
        /// <param name="difficulty">難度</param>
        /// <returns>難度に合わせた整数値</returns>
        public static int ConvertIntFromDifficulty(Difficulty difficulty)
        {
            // INVALID and any unlisted value return 0 without logging, unlike most other ToInt
            // conversions in this file.
            switch (difficulty)
            {
                case Difficulty.Easy:
                    return (int)Difficulty.Easy;
                case Difficulty.Normal:
                    return (int)Difficulty.Normal;
                case Difficulty.Hard:
                    return (int)Difficulty.Hard;
                case Difficulty.Expert:
                    return (int)Difficulty.Expert;
                default:
                    return 0;
            }
        }

    }

    /// <summary>
    /// LevelUpMaterialクラス：LevelUpMaterial用のEnumを変換するクラス
    /// </summary>
    public static class LevelUpMaterialConverter
    {

        /// <summary>
        /// 整数値からLevelUpMaterialCategory型に変換して返す
        /// </summary>
        /// <param name="categoryNumber">整数値</param>
        /// <returns>LevelUpMaterialCategory型</returns>
        public static LevelUpMaterialCategory ConvertIntToLevelUpMaterialCategory(this int categoryNumber)
        {
            // Unlike the switch-based converters, Enum.IsDefined accepts every named member, so an
            // integer equal to INVALID's own value passes, and a member added later is accepted
            // without editing this method. Enum.IsDefined throws if the enum's underlying type is
            // not int.
            if (Enum.IsDefined(typeof(LevelUpMaterialCategory), categoryNumber))
            {
                return (LevelUpMaterialCategory)categoryNumber;
            }

            // Reached only for undefined integers. Since INVALID is both this fallback and a value
            // IsDefined accepts, the result cannot tell the two cases apart.
            return LevelUpMaterialCategory.INVALID;
        }

        /// <summary>
        /// LevelUpMaterialCategory型から整数値に変換して返す
        /// </summary>
        /// <param name="category">LevelUpMaterialのカテゴリー</param>
        /// <returns>int</returns>
        public static int ConvertLevelUpMaterialCategoryToInt(LevelUpMaterialCategory category)
        {
            // A plain cast with no check, so INVALID or an out-of-range value cast into the enum
            // comes back unchanged rather than as 0.
            return (int)category;
        }

        /// <summary>
        /// レアリティのナンバーからLevelUpMaterialRarityに変換して返す
        /// </summary>
        /// <param name="rarityNumber">レアリティのナンバー</param>
        /// <returns>LevelUpMaterialRarity型</returns>
        public static LevelUpMaterialRarity ConvertIntToLevelUpMaterialRarity(this int rarityNumber)
        {
            // Three material rarities are recognized; other integers become INVALID.
            switch (rarityNumber)
            {
                case (int)LevelUpMaterialRarity.NORMAL:
                    return LevelUpMaterialRarity.NORMAL;
                
                case (int)LevelUpMaterialRarity.RARE:
                    return LevelUpMaterialRarity.RARE;
                
                case (int)LevelUpMaterialRarity.SUPER_RARE:
                    return LevelUpMaterialRarity.SUPER_RARE;
                
                default:
                    // No log is written, so an unexpected rarity number shows up only as INVALID.
                    return LevelUpMaterialRarity.INVALID;
            }
        }

        /// <summary>
        /// LevelUpMaterialRarityから整数値に変換して返す
        /// </summary>
        /// <param name="rarity">LevelUpMaterialのレアリティ</param>
        /// <returns>レアリティに合わせた整数値</returns>
        public static int ConvertLevelUpMaterialRarityToInt(LevelUpMaterialRarity rarity)
        {
            // Returns 0 silently for INVALID or any unknown member.
            switch (rarity)
            {
                case LevelUpMaterialRarity.NORMAL:
                    return (int)LevelUpMaterialRarity.NORMAL;
                case LevelUpMaterialRarity.RARE:
                    return (int)LevelUpMaterialRarity.RARE;
                case LevelUpMaterialRarity.SUPER_RARE:
                    return (int)LevelUpMaterialRarity.SUPER_RARE;
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// CostumePositionクラス：衣装の位置を変換するクラス
    /// </summary>
    public class CostumePositionConverter
    {
        public CostumePositionConverter () {}

        /// <summary>
        /// 整数値からCostumePosition型に変換して返す
        /// </summary>
        /// <param name="number">整数値</param>
        /// <returns>CostumePosition型</returns>
        public static CostumePosition ConvertIntToCostumePosition(int number)
        {
            // ALL is accepted as well as the three body parts; unlisted integers map to NONE.
            switch (number)
            {
                case (int)CostumePosition.ALL:
                    return CostumePosition.ALL;
                case (int)CostumePosition.HEAD:
                    return CostumePosition.HEAD;
                case (int)CostumePosition.BODY:
                    return CostumePosition.BODY;
                case (int)CostumePosition.LEG:
                    return CostumePosition.LEG;
                default:
                    // The fallback here is NONE in capitals, a different member name from the None
                    // used by most other enums in this file.
                    return CostumePosition.NONE;
            }
        }

        /// <summary>
        /// CostumePosition型から整数値に変換して返す
        /// </summary>
        /// <param name="costumePosition">衣装の位置</param>
        /// <returns>位置に合わせた整数値</returns>
        public static int ConvertCostumePositionToInt(CostumePosition costumePosition)
        {
            // ALL round-trips to its own integer like the three parts, so code that stores ALL
            // gets back the same number.
            switch (costumePosition)
            {
                case CostumePosition.ALL:
                    return (int)CostumePosition.ALL;
                case CostumePosition.HEAD:
                    return (int)CostumePosition.HEAD;
                case CostumePosition.BODY:
                    return (int)CostumePosition.BODY;
                case CostumePosition.LEG:
                    return (int)CostumePosition.LEG;
                default:
                    // The fallback is -1, not the 0 used by the other switch-based ToInt methods,
                    // so a caller testing for 0 to detect an unknown position will not catch it.
                    return -1;
            }
        }
    }

    /// <summary>
    /// CardLeaderSkillTypeクラス：カードのリーダースキルを変換するクラス
    /// </summary>
    public class CardLeaderSkillTypeConverter
    {
        public CardLeaderSkillTypeConverter () {}
        
        /// <summary>
        /// IdからCardLeaderSkillType型に変換して返す
        /// </summary>
        /// <param name="id">整数値</param>
        /// <returns>CardLeaderSkillType型</returns>
        public static CardLeaderSkillType ConvertCardLeaderSkillTypeFromInt(int id)
        {
            // Only Attack and Heal are recognized; anything else becomes None.
            switch( id )
            {
                case (int)CardLeaderSkillType.Attack:
                    return CardLeaderSkillType.Attack;
                case (int)CardLeaderSkillType.Heal:
                    return CardLeaderSkillType.Heal;
                default:
                    return CardLeaderSkillType.None;
            }
        }

        /// <summary>
        /// ジャンル型から整数値に変換して返す
        /// </summary>
        /// <param name="cardLeaderSkillType">ジャンル</param>
        /// <returns>ジャンルに合わせた整数値</returns>
        public static int ConvertIntFromCardLeaderSkillType( CardLeaderSkillType cardLeaderSkillType )
        {
            // None or any unlisted member logs an error and returns 0.
            switch( cardLeaderSkillType )
            {
                case CardLeaderSkillType.Attack:
                    return (int)CardLeaderSkillType.Attack;
                case CardLeaderSkillType.Heal:
                    return (int)CardLeaderSkillType.Heal;
                default:
                    Log.Error("EnumConverter Error : CardLeaderSkillType is not defined.");
                    return 0;
            }
        }
    }

    /// <summary>
    /// CardSkillTermTypeクラス：カードスキルのスキル発動条件を変換するクラス
    /// </summary>
    public class CardSkillTermTypeConverter
    {
        public CardSkillTermTypeConverter () {}
        
        /// <summary>
        /// IdからCardSkillTermType型に変換して返す
        /// </summary>
        /// <param name="id">整数値</param>
        /// <returns>CardSkillTermType型</returns>
        public static CardSkillTermType ConvertCardSkillTermTypeFromInt(int id)
        {
            // Lists the same five trigger kinds as BlowTermTypeConverter, but CardSkillTermType is
            // a separate enum type, so each has its own converter. Unlisted integers become None
            // without logging.
            switch( id )
            {
                case (int)CardSkillTermType.Note:
                    return CardSkillTermType.Note;
                case (int)CardSkillTermType.Combo:
                    return CardSkillTermType.Combo;
                case (int)CardSkillTermType.Perfect:
                    return CardSkillTermType.Perfect;
                case (int)CardSkillTermType.Score:
                    return CardSkillTermType.Score;
                case (int)CardSkillTermType.Second:
                    return CardSkillTermType.Second;
                default:
                    return CardSkillTermType.None;
            }
        }

        /// <summary>
        /// ジャンル型から整数値に変換して返す
        /// </summary>
        /// <param name="cardSkillTermType">ジャンル</param>
        /// <returns>ジャンルに合わせた整数値</returns>
        public static int ConvertIntFromCardSkillTermType(CardSkillTermType cardSkillTermType)
        {
            // None or any unlisted member logs an error and returns 0.
            switch( cardSkillTermType )
            {
                case CardSkillTermType.Note:
                    return (int)CardSkillTermType.Note;
                case CardSkillTermType.Combo:
                    return (int)CardSkillTermType.Combo;
                case CardSkillTermType.Perfect:
                    return (int)CardSkillTermType.Perfect;
                case CardSkillTermType.Score:
                    return (int)CardSkillTermType.Score;
                case CardSkillTermType.Second:
                    return (int)CardSkillTermType.Second;
                default:
                    Log.Error("EnumConverter Error : CardSkillTermType is not defined.");
                    return 0;
            }
        }
    }

    /// <summary>
    /// CardSkillTypeクラス：カードスキルの効果を変換するクラス
    /// </summary>
    public class CardSkillTypeConverter
    {
        public CardSkillTypeConverter () {}
        
        /// <summary>
        /// IdからCardSkillType型に変換して返す
        /// </summary>
        /// <param name="id">整数値</param>
        /// <returns>CardSkillType型</returns>
        public static CardSkillType ConvertCardSkillTypeFromInt(int id)
        {
            // Five effects are recognized, with RecognizeUp split into three sizes, each its own
            // member; unlisted integers become None.
            switch( id )
            {
                case (int)CardSkillType.ScoreUp:
                    return CardSkillType.ScoreUp;
                case (int)CardSkillType.RecognizeUpSmall:
                    return CardSkillType.RecognizeUpSmall;
                case (int)CardSkillType.RecognizeUpMiddle:
                    return CardSkillType.RecognizeUpMiddle;
                case (int)CardSkillType.RecognizeUpLarge:
                    return CardSkillType.RecognizeUpLarge;
                case (int)CardSkillType.Heal:
                    return CardSkillType.Heal;
                default:
                    return CardSkillType.None;
            }
        }

        /// <summary>
        /// ジャンル型から整数値に変換して返す
        /// </summary>
        /// <param name="cardSkillType">ジャンル</param>
        /// <returns>ジャンルに合わせた整数値</returns>
        public static int ConvertIntFromBlowType(CardSkillType cardSkillType)
        {
            // Takes a CardSkillType. None or any unlisted member logs an error and returns 0.
            switch( cardSkillType )
            {
                case CardSkillType.ScoreUp:
                    return (int)CardSkillType.ScoreUp;
                case CardSkillType.RecognizeUpSmall:
                    return (int)CardSkillType.RecognizeUpSmall;
                case CardSkillType.RecognizeUpMiddle:
                    return (int)CardSkillType.RecognizeUpMiddle;
                case CardSkillType.RecognizeUpLarge:
                    return (int)CardSkillType.RecognizeUpLarge;
                case CardSkillType.Heal:
                    return (int)CardSkillType.Heal;
                default:
                    Log.Error("EnumConverter Error : CardSkillType is not defined.");
                    return 0;
            }
        }
    }

    /// <summary>
    /// BlowTermTypeクラス：ブロー発動条件を変換するクラス
    /// </summary>
    public class BlowTermTypeConverter
    {
        public BlowTermTypeConverter () {}
        
        /// <summary>
        /// IdからBlowTermType型に変換して返す
        /// </summary>
        /// <param name="id">整数値</param>
        /// <returns>BlowTermType型</returns>
        public static BlowTermType ConvertBlowTermTypeFromInt(int id)
        {
            // Same trigger kinds and fallback as the card skill term conversion, but applied to
            // BlowTermType.
            switch( id )
            {
                case (int)BlowTermType.Note:
                    return BlowTermType.Note;
                case (int)BlowTermType.Combo:
                    return BlowTermType.Combo;
                case (int)BlowTermType.Perfect:
                    return BlowTermType.Perfect;
                case (int)BlowTermType.Score:
                    return BlowTermType.Score;
                case (int)BlowTermType.Second:
                    return BlowTermType.Second;
                default:
                    return BlowTermType.None;
            }
        }

        /// <summary>
        /// ジャンル型から整数値に変換して返す
        /// </summary>
        /// <param name="blowTermType">ジャンル</param>
        /// <returns>ジャンルに合わせた整数値</returns>
        public static int ConvertIntFromBlowTermType(BlowTermType blowTermType)
        {
            // None or any unlisted member logs an error and returns 0.
            switch( blowTermType )
            {
                case BlowTermType.Note:
                    return (int)BlowTermType.Note;
                case BlowTermType.Combo:
                    return (int)BlowTermType.Combo;
                case BlowTermType.Perfect:
                    return (int)BlowTermType.Perfect;
                case BlowTermType.Score:
                    return (int)BlowTermType.Score;
                case BlowTermType.Second:
                    return (int)BlowTermType.Second;
                default:
                    Log.Error("EnumConverter Error : blowTermType is not defined.");
                    return 0;
            }
        }
    }

    /// <summary>
    /// BlowTypeクラス：ブローの効果を変換するクラス
    /// </summary>
    public class BlowTypeConverter
    {
        public BlowTypeConverter () {}
        
        /// <summary>
        /// IdからBlowType型に変換して返す
        /// </summary>
        /// <param name="id">整数値</param>
        /// <returns>BlowType型</returns>
        public static BlowType ConvertBlowTypeFromInt(int id)
        {
            // Seven effects are recognized, including Protect and PerfectScoreUp, which
            // CardSkillType does not list. Unlisted integers become None.
            switch( id )
            {
                case (int)BlowType.Protect:
                    return BlowType.Protect;
                case (int)BlowType.Heal:
                    return BlowType.Heal;
                case (int)BlowType.ScoreUp:
                    return BlowType.ScoreUp;
                case (int)BlowType.PerfectScoreUp:
                    return BlowType.PerfectScoreUp;
                case (int)BlowType.RecognizeUpSmall:
                    return BlowType.RecognizeUpSmall;
                case (int)BlowType.RecognizeUpMiddle:
                    return BlowType.RecognizeUpMiddle;
                case (int)BlowType.RecognizeUpLarge:
                    return BlowType.RecognizeUpLarge;
                default:
                    return BlowType.None;
            }
        }

        /// <summary>
        /// ジャンル型から整数値に変換して返す
        /// </summary>
        /// <param name="blowType">ジャンル</param>
        /// <returns>ジャンルに合わせた整数値</returns>
        public static int ConvertIntFromBlowType(BlowType blowType)
        {
            // None or any unlisted member logs an error and returns 0.
            switch( blowType )
            {
                case BlowType.Protect:
                    return (int)BlowType.Protect;
                case BlowType.Heal:
                    return (int)BlowType.Heal;
                case BlowType.ScoreUp:
                    return (int)BlowType.ScoreUp;
                case BlowType.PerfectScoreUp:
                    return (int)BlowType.PerfectScoreUp;
                case BlowType.RecognizeUpSmall:
                    return (int)BlowType.RecognizeUpSmall;
                case BlowType.RecognizeUpMiddle:
                    return (int)BlowType.RecognizeUpMiddle;
                case BlowType.RecognizeUpLarge:
                    return (int)BlowType.RecognizeUpLarge;
                default:
                    Log.Error("EnumConverter Error : BlowType is not defined.");
                    return 0;
            }
        }
    }

    /// <summary>
    /// MissionStatusTypeクラス：Mission情報。該当MissionのStatusの種類を変換するクラス
    /// </summary>
    public class MissionStatusTypeConverter
    {
        public MissionStatusTypeConverter () {}
    
        /// <summary>
        /// IdからMissionStatusType型に変換して返す
        /// </summary>
        /// <param name="id">整数値</param>
        /// <returns>MissionStatusType型</returns>
        public static MissionStatusType ConvertMissionStatusTypeFromInt(int id)
        {
            // Four mission statuses are recognized; any other integer becomes None without
            // logging.
            switch( id )
            {
                case (int)MissionStatusType.Display:
                    return MissionStatusType.Display;
                case (int)MissionStatusType.Clear:
                    return MissionStatusType.Clear;
                case (int)MissionStatusType.RewardReceived:
                    return MissionStatusType.RewardReceived;
                case (int)MissionStatusType.Hide:
                    return MissionStatusType.Hide;
                default:
                    return MissionStatusType.None;
            }
        }

        /// <summary>
        /// ステータス型から整数値に変換して返す
        /// </summary>
        /// <param name="missionStatusType">ステータス</param>
        /// <returns>ステータスに合わせた整数値</returns>
        public static int ConvertIntFromMissionStatusType(MissionStatusType missionStatusType)
        {
            // None or any unlisted status logs an error and returns 0, so an unknown integer
            // converted in and back out becomes 0.
            switch( missionStatusType )
            {
                case MissionStatusType.Display:
                    return (int)MissionStatusType.Display;
                case MissionStatusType.Clear:
                    return (int)MissionStatusType.Clear;
                case MissionStatusType.RewardReceived:
                    return (int)MissionStatusType.RewardReceived;
                case MissionStatusType.Hide:
                    return (int)MissionStatusType.Hide;
                default:
                    Log.Error("EnumConverter Error : MissionStatusType is not defined.");
                    return 0;
            }
        }
    }
}
