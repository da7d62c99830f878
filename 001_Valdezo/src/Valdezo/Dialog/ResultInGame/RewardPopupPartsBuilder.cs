/*
 * Fills a RewardPopupParts row from its GoalRewardStatus_ through extension methods. SetData first
 * copies the target, rank, count, type and item id from the status into the row's public fields.
 * It then sets the count and caption labels, the target and rank icons and, for cards, the
 * character name, all of which read those copied fields. The sprite-name tables are indexed
 * directly by rank. The target number picks the icons: 0 the all or expert clear icon, 1 the score
 * table, 2 combo, 3 clear, 4 mirror, and 5 the separate full bonus icon.
 */
using Valdezo.Dialog.ResultInGame;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    public static class RewardPopupPartsBuilder
    {
        /// <summary>
        /// Index 0 is never read by SetRewardTargetIcon; ranks 1 to 5 index this table directly, so
        /// rank 3 gives "MusicSelect_Al".
        /// </summary>
        public static readonly string[] RANK_SPRITE_NAME
            = new string[]
            {
                "MusicSelect_OFFl",
                "MusicSelect_Cl",
                "MusicSelect_Bl",
                "MusicSelect_Al",
                "MusicSelect_Sl",
                "MusicSelect_SSl"
            };

        /// <summary>
        /// Only indices 1 to 5 are read, all of them from target 1; index 0 is never used.
        /// </summary>
        public static readonly string[] SCORE_LABEL_SPRITE_NAME
            = new string[]
            {
                "MusicSelect_ScoreAl",
                "MusicSelect_ScoreCl",
                "MusicSelect_ScoreBl",
                "MusicSelect_ScoreAl",
                "MusicSelect_ScoreSl",
                "MusicSelect_ScoreSSl"
            };

        /// <summary>
        /// This table and the clear and mirror tables have five entries each. Their targets (2, 3,
        /// 4) only handle ranks 1 to 4, so index 0 is never read, and rank 5 falls through with
        /// both sprite names left empty.
        /// </summary>
        public static readonly string[] COMBO_LABEL_SPRITE_NAME
            = new string[]
            {
                "MusicSelect_ComboAl",
                "MusicSelect_ComboCl",
                "MusicSelect_ComboBl",
                "MusicSelect_ComboAl",
                "MusicSelect_ComboSl"
            };

        public static readonly string[] CLEAR_LABEL_SPRITE_NAME
            = new string[]
            {
                "MusicSelect_ClearAl",
                "MusicSelect_ClearCl",
                "MusicSelect_ClearBl",
                "MusicSelect_ClearAl",
                "MusicSelect_ClearSl"
            };

        public static readonly string[] MIRROR_LABEL_SPRITE_NAME
            = new string[]
            {
                "MusicSelect_MirrorAl",
                "MusicSelect_MirrorCl",
                "MusicSelect_MirrorBl",
                "MusicSelect_MirrorAl",
                "MusicSelect_MirrorSl"
            };

        /// <summary>
        /// Target 0 icons: the all-difficulty one by default and for rank 1, and the expert one for
        /// rank 2.
        /// </summary>
        private static readonly string allDifficultyPath_ = "MusicSelect_Clear_All";
        private static readonly string expertDifficultyPath_ = "MusicSelect_Clear_Expert";

        public static void SetData(this RewardPopupParts parts)
        {
            // The five copies must come first, because the later steps read type_, target_ and
            // rank_ rather than the status itself.
            SetTarget(parts);
            SetRank(parts);
            SetCount(parts);
            SetType(parts);
            SetId(parts);
            SetItemCountLabel(parts);
            SetRewardTargetIcon(parts);
            SetGirlName(parts);
        }

        public static void SetTarget(this RewardPopupParts parts)
        {
            // GoalRewardStatus_ is not checked for null here or in the other copy methods, so it
            // must be assigned before SetData runs.
            parts.target_ = parts.GoalRewardStatus_.Target_;
        }

        public static void SetRank(this RewardPopupParts parts)
        {
            parts.rank_ = parts.GoalRewardStatus_.Rank_;
        }

        public static void SetId(this RewardPopupParts parts)
        {
            parts.itemId_ = parts.GoalRewardStatus_.ItemId_;
        }

        public static void SetCount(this RewardPopupParts parts)
        {
            parts.count_ = parts.GoalRewardStatus_.Count_;
        }

        public static void SetType(this RewardPopupParts parts)
        {
            parts.type_ = parts.GoalRewardStatus_.Type_;
        }

        public static void SetGirlName(this RewardPopupParts parts)
        {
            // Only card rewards set the name; for any other type girlName_ keeps its earlier text,
            // and SetUp hides it along with girlInfo_.
            if (parts.type_ == (int)GiftItemType.Card)
            {
                // Looks the card up by the status's item id directly, the same value SetId has
                // already copied to itemId_.
                var card = FindData.GetMasterCard(parts.GoalRewardStatus_.ItemId_);
                var chara = FindData.GetMasterCharacter(card.Character_id);
                parts.girlName_.text = chara.Character_name + "|" + RarityConverter.ConvertRarityToString(card.Rarity);
            }
        }

        /// <summary>
        /// Resets the visible state first because rows are reused. Target 5 hides both target icons,
        /// which the reset turns back on for a reused row.
        /// </summary>
        public static void SetRewardTargetIcon(this RewardPopupParts parts)
        {
            // clearImage_ and allClearImage_ are reset to this same state for every target, and no
            // case below changes them.
            parts.clearImage_.gameObject.SetActive(true);
            parts.allClearImage_.gameObject.SetActive(false);
            parts.fullFullIcon_.gameObject.SetActive(false);
            parts.rewardTargetIcon_.gameObject.SetActive(true);
            parts.rewardTargetIconName_.gameObject.SetActive(true);

            // The names are blanked so that a target or rank with no matching case shows no sprite
            // instead of the previous row's.
            parts.rewardTargetIcon_.spriteName = string.Empty;
            parts.rewardTargetIconName_.spriteName = string.Empty;

            switch (parts.target_)
            {
                case 0:
                    // Set before the rank switch so ranks other than 1 and 2 still get the
                    // all-difficulty icon; the name sprite stays empty for target 0.
                    parts.rewardTargetIcon_.spriteName = allDifficultyPath_;
                    switch (parts.rank_)
                    {
                        case 1:
                            parts.rewardTargetIcon_.spriteName = allDifficultyPath_;
                            parts.rewardTargetIconName_.spriteName = string.Empty;
                            break;
                        case 2:
                            parts.rewardTargetIcon_.spriteName = expertDifficultyPath_;
                            parts.rewardTargetIconName_.spriteName = string.Empty;
                            break;
                    }

                    break;

                case 1:
                    switch (parts.rank_)
                    {
                        case 1:
                            // Example: target 1 with rank 4 gives "MusicSelect_Sl" and
                            // "MusicSelect_ScoreSl".
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[1];
                            parts.rewardTargetIconName_.spriteName = SCORE_LABEL_SPRITE_NAME[1];
                            break;
                        case 2:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[2];
                            parts.rewardTargetIconName_.spriteName = SCORE_LABEL_SPRITE_NAME[2];
                            break;
                        case 3:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[3];
                            parts.rewardTargetIconName_.spriteName = SCORE_LABEL_SPRITE_NAME[3];
                            break;
                        case 4:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[4];
                            parts.rewardTargetIconName_.spriteName = SCORE_LABEL_SPRITE_NAME[4];
                            break;
                        case 5:
                            // Only target 1 handles rank 5, which is the last index of both
                            // tables.
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[5];
                            parts.rewardTargetIconName_.spriteName = SCORE_LABEL_SPRITE_NAME[5];
                            break;
                    }

                    break;

                case 2:
                    switch (parts.rank_)
                    {
                        case 1:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[1];
                            parts.rewardTargetIconName_.spriteName = COMBO_LABEL_SPRITE_NAME[1];
                            break;
                        case 2:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[2];
                            parts.rewardTargetIconName_.spriteName = COMBO_LABEL_SPRITE_NAME[2];
                            break;
                        case 3:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[3];
                            parts.rewardTargetIconName_.spriteName = COMBO_LABEL_SPRITE_NAME[3];
                            break;
                        case 4:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[4];
                            parts.rewardTargetIconName_.spriteName = COMBO_LABEL_SPRITE_NAME[4];
                            break;
                    }

                    break;

                case 3:
                    switch (parts.rank_)
                    {
                        case 1:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[1];
                            parts.rewardTargetIconName_.spriteName = CLEAR_LABEL_SPRITE_NAME[1];
                            break;
                        case 2:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[2];
                            parts.rewardTargetIconName_.spriteName = CLEAR_LABEL_SPRITE_NAME[2];
                            break;
                        case 3:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[3];
                            parts.rewardTargetIconName_.spriteName = CLEAR_LABEL_SPRITE_NAME[3];
                            break;
                        case 4:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[4];
                            parts.rewardTargetIconName_.spriteName = CLEAR_LABEL_SPRITE_NAME[4];
                            break;
                    }

                    break;

                case 4:
                    switch (parts.rank_)
                    {
                        case 1:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[1];
                            parts.rewardTargetIconName_.spriteName = MIRROR_LABEL_SPRITE_NAME[1];
                            break;
                        case 2:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[2];
                            parts.rewardTargetIconName_.spriteName = MIRROR_LABEL_SPRITE_NAME[2];
                            break;
                        case 3:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[3];
                            parts.rewardTargetIconName_.spriteName = MIRROR_LABEL_SPRITE_NAME[3];
                            break;
                        case 4:
                            parts.rewardTargetIcon_.spriteName = RANK_SPRITE_NAME[4];
                            parts.rewardTargetIconName_.spriteName = MIRROR_LABEL_SPRITE_NAME[4];
                            break;
                    }

                    break;

                case 5:
                    // Both target icons are hidden and only the full bonus icon is shown; rank_ is
                    // ignored for this target.
                    parts.rewardTargetIcon_.gameObject.SetActive(false);
                    parts.rewardTargetIconName_.gameObject.SetActive(false);
                    parts.fullFullIcon_.gameObject.SetActive(true);
                    break;
            }
        }

        public static void SetItemCountLabel(this RewardPopupParts parts)
        {
            // Cleared first, then written again after the switch for every type, unknown types
            // included.
            parts.itemTextLabel_.text = string.Empty;

            // The int is converted to GiftItemType; the count goes to girlCount_ for cards and to
            // itemCountLabel_ for each listed item type.
            switch (GiftItemTypeConverter.ConvertGiftItemTypeFromInt(parts.type_))
            {
                case GiftItemType.Card:
                    parts.girlCount_.text = parts.GoalRewardStatus_.Count_.ToString();
                    break;

                case GiftItemType.Gal:
                    parts.itemCountLabel_.text = parts.GoalRewardStatus_.Count_.ToString();
                    break;

                case GiftItemType.AvatarMaterial:
                    parts.itemCountLabel_.text = parts.GoalRewardStatus_.Count_.ToString();
                    break;

                case GiftItemType.CostumeOverLimitMaterial:
                    parts.itemCountLabel_.text = parts.GoalRewardStatus_.Count_.ToString();
                    break;

                case GiftItemType.LuckStone:
                    parts.itemCountLabel_.text = parts.GoalRewardStatus_.Count_.ToString();
                    break;

                case GiftItemType.GachaPt:
                    parts.itemCountLabel_.text = parts.GoalRewardStatus_.Count_.ToString();
                    break;

                case GiftItemType.Item:
                    parts.itemCountLabel_.text = parts.GoalRewardStatus_.Count_.ToString();
                    break;

                case GiftItemType.LoveCrystal:
                    parts.itemCountLabel_.text = parts.GoalRewardStatus_.Count_.ToString();
                    break;

                // An unknown type logs an error and leaves both count labels as they were, but the
                // captions below are still written.
                default:
                    Debug.Log.Error("GiftTypeの値がおかしい");
                    break;
            }

            // The caption goes to both the item label and the card label whichever panel is shown,
            // so the panel SetUp picks already has it.
            parts.itemTextLabel_.text =
                GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(
                    GiftItemTypeConverter.ConvertGiftItemTypeFromInt(parts.type_));

            parts.girlType_.text =
                GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(
                    GiftItemTypeConverter.ConvertGiftItemTypeFromInt(parts.type_));
        }
    }
}
