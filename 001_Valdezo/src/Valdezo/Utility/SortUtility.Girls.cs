/*
 * Filters a card list by the chosen categories and orders it for one display by one SortCondition.
 * GetSortGirls resolves its source list, falling back to the player data's card list, and turns
 * the attributes into category ints through convertIntFromValdezoAttributeList. It then passes the
 * display, attributes, condition and order to setSortParameter, and only after that runs the query
 * of the matching case. Each query projects every card into an anonymous item that holds its
 * precomputed keys, orders the items with a stable OrderBy chain and appends the cards to a fresh
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
using Valdezo.Data;
using Valdezo.Scene.Home.Girls;

namespace Valdezo.Utility
{
    /**
    <summary>
        ソートを行うUtility
    </summary>
    */
    public static partial class SortUtility
    {
        /// <summary>
        /// Returns a new list of the cards whose category is among the chosen attributes, sorted by
        /// the given condition. A null sourceList means the player's whole card list is sorted. Any
        /// order value other than SortOrder.Asc sorts descending. A condition with no case below
        /// returns an empty list. Every branch chains OrderBy calls instead of ThenBy. LINQ's
        /// OrderBy is a stable sort, so each later call becomes the primary key and the earlier
        /// calls act as tie-breakers in reverse order. The last OrderBy in a chain is the main
        /// criterion and the first one is the final tie-breaker. Reordering the calls changes the
        /// displayed order.
        /// </summary>
        public static List<PlayerCardInfo> GetSortGirls(SortDisplay display, List<PlayerCardInfo> sourceList, List<ValdezoAttribute> attribute = null, SortCondition condition = SortCondition.Rarity, SortOrder order = SortOrder.Desc)
        {
            // The category list drives every Where filter below, so a card whose category is not
            // in it never appears in the result.
            List<int> category = SortUtility.convertIntFromValdezoAttributeList(attribute);
            // Starts empty and is filled only inside the matching case. None, Appeal,
            // FashionableRevolution and PowerUpExclusiveUse have no case, so for them this list is
            // returned still empty.
            List<PlayerCardInfo> sortedList = new List<PlayerCardInfo>();
            // Holds a reference to the caller's list rather than a copy; the queries below
            // enumerate it directly.
            List<PlayerCardInfo> list = sourceList;
            // The caller's list is only read, never modified; results go into sortedList.
            if (list == null)
            {
                // Only null is replaced. An empty sourceList stays empty and so yields an empty
                // result, not the whole card list.
                list = DataManager.PlayerData.CardList;
            }
            // The chosen display, attributes, condition and order are recorded before any sorting.
            SortUtility.setSortParameter(display, attribute, condition, order);
            // Each case has a descending branch that breaks early and an ascending branch with the
            // same keys, so a change to one branch's keys should be mirrored in the other.
            switch (condition)
            {
                // The colour cases rank by a score from GetStandardAdjustedPerformance, with the
                // condition converted to an int to select the colour. The resulting priority is
                // score, then category, then rarity, then Card_id, then SortCardId. For example,
                // in descending order two cards that both score 500 are separated by category, so
                // category 2 comes before category 1.
                case SortCondition.BeGoodAtPink:
                    // Only SortOrder.Asc skips this block. Desc, or any other value cast to
                    // SortOrder, runs it, and the break at its end stops the ascending query from
                    // running as well.
                    if (order != SortOrder.Asc)
                    {
                        // The score is computed once per card in the Select, so the sort keys do
                        // not call it repeatedly.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .Select(item => item.data_))
                        {
                            // The query is lazy, so the filtering, scoring and every sort happen
                            // when this foreach starts. Cards are then appended in their final
                            // order.
                            sortedList.Add(card);
                        }
                        // Without this break the ascending query below would also run, and every
                        // card would be added to sortedList a second time.
                        break;
                    }
                    // This is reached only for SortOrder.Asc. It uses the same keys as the
                    // descending chain, with OrderBy in place of OrderByDescending. For example,
                    // cards scoring 300 and 500 come out with 300 first, and two cards that both
                    // score 500 put category 1 before category 2.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .Select(item => item.data_))
                    {
                        // Cards that tie on score, category, rarity, Card_id and SortCardId keep
                        // their source-list order in both directions because each OrderBy is
                        // stable. So the descending result is not simply this one reversed.
                        sortedList.Add(card);
                    }
                    break;
                // Same keys and priority as the pink case; only the converted condition passed to
                // the score differs.
                case SortCondition.BeGoodAtOrange:
                    if (order != SortOrder.Asc)
                    {
                        // The condition passed to ConvertIntFromSortCondition is this case's own
                        // label, so every card in the pass is scored for the same colour.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending example: an orange score of 120 comes before 480. If two cards
                    // score 480 and share a category, the lower rarity comes first.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Same keys and priority as the pink case; only the converted condition passed to
                // the score differs.
                case SortCondition.BeGoodAtYellow:
                    // As in the other colour cases, the descending branch ends with its own break
                    // before the ascending query.
                    if (order != SortOrder.Asc)
                    {
                        // Category is compared as a number. So in descending order, among cards
                        // with equal scores, the higher category id comes first, then the higher
                        // rarity.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending example: a yellow score of 90 precedes 300. Among cards scoring
                    // 300 with equal category, rarity 3 precedes rarity 5.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Same keys and priority as the pink case; only the converted condition passed to
                // the score differs.
                case SortCondition.BeGoodAtGreen:
                    if (order != SortOrder.Asc)
                    {
                        // The Where runs before the Select, so the colour score is computed only
                        // for cards whose category passed the filter.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending order puts the lowest green score first. Equal scores then rise by
                    // category, rarity, Card_id and finally SortCardId.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Same keys and priority as the pink case; only the converted condition passed to
                // the score differs.
                case SortCondition.BeGoodAtBlue:
                    if (order != SortOrder.Asc)
                    {
                        // SortCardId is the first OrderByDescending, so it only decides between
                        // cards equal in score, category, rarity and Card_id, such as two cards
                        // with the same Card_id.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // The last OrderBy, on afterAttack, decides first. A card scoring 90 therefore
                    // precedes one scoring 140, whatever their categories.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetStandardAdjustedPerformance(data_, ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition))
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Ranks by GetHeartAdjustedPerformance. Ties fall back to category, then rarity,
                // then Card_id, then SortCardId.
                case SortCondition.Performance:
                    // This case and every later one except LessonExclusiveUse score cards with
                    // GetHeartAdjustedPerformance, which takes only the card and no colour.
                    if (order != SortOrder.Asc)
                    {
                        // Descending example: a card of 800 precedes one of 650. Two cards of 800
                        // in categories 3 and 4 put category 4 first.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending mirrors the descending chain: 650 comes before 800, and on a tie
                    // category 3 comes before category 4.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Rarity is the last OrderBy and so the primary key. Within one rarity, cards rank
                // by performance, then category, then Card_id, then SortCardId. Rarity is also the
                // default condition.
                case SortCondition.Rarity:
                    if (order != SortOrder.Asc)
                    {
                        // Descending example: a rarity 7 card with performance 400 precedes a
                        // rarity 5 card with performance 900. Among rarity 7 cards, the one with
                        // higher performance comes first.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending puts the lowest rarity first and, within one rarity, the lowest
                    // performance first. Category, Card_id and SortCardId then break any remaining
                    // ties.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Cards with GirlIconSpecialType.EvolveItem pass the filter even when their
                // category is not selected.
                case SortCondition.Level:
                    // Both branches widen the filter with the EvolveItem check, so for the same
                    // categories this case can return more cards than the others.
                    if (order != SortOrder.Asc)
                    {
                        // In both directions the flag is sorted ascending as the outermost key, so
                        // evolve items (flag 1) always come after ordinary cards (flag 0). Within
                        // each group the order is level, then performance, category, rarity,
                        // Card_id and SortCardId.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category) || data_.GirlIconSpecialType_ == GirlIconSpecialType.EvolveItem)
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .Select(item => new
                            {
                                item,
                                evolveItemFlag = Utility.ConvertInt(item.data_.GirlIconSpecialType_ == GirlIconSpecialType.EvolveItem)
                            })
                            .OrderByDescending(flagged => flagged.item.data_.CardInfo.SortCardId)
                            .OrderByDescending(flagged => flagged.item.data_.MasterCard.Card_id)
                            .OrderByDescending(flagged => flagged.item.data_.MasterCard.Rarity)
                            .OrderByDescending(flagged => flagged.item.data_.MasterCard.Category)
                            .OrderByDescending(flagged => flagged.item.afterAttack)
                            .OrderByDescending(flagged => flagged.item.data_.CardInfo.Level)
                            .OrderBy(flagged => flagged.evolveItemFlag)
                            .Select(flagged => flagged.item.data_))
                        {
                            // Descending example: an ordinary card at level 50 precedes an evolve
                            // item at level 80, and ordinary cards at levels 50 and 40 come out in
                            // that order.
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // The flag stays ascending here too, so evolve items remain at the end in
                    // ascending order.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category) || data_.GirlIconSpecialType_ == GirlIconSpecialType.EvolveItem)
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .Select(item => new
                        {
                            item,
                            evolveItemFlag = Utility.ConvertInt(item.data_.GirlIconSpecialType_ == GirlIconSpecialType.EvolveItem)
                        })
                        .OrderBy(flagged => flagged.item.data_.CardInfo.SortCardId)
                        .OrderBy(flagged => flagged.item.data_.MasterCard.Card_id)
                        .OrderBy(flagged => flagged.item.data_.MasterCard.Rarity)
                        .OrderBy(flagged => flagged.item.data_.MasterCard.Category)
                        .OrderBy(flagged => flagged.item.afterAttack)
                        .OrderBy(flagged => flagged.item.data_.CardInfo.Level)
                        .OrderBy(flagged => flagged.evolveItemFlag)
                        .Select(flagged => flagged.item.data_))
                    {
                        // Ascending example: ordinary cards at levels 40 then 50 come first,
                        // followed by the evolve items, lowest level first.
                        sortedList.Add(card);
                    }
                    break;
                // StageLp is the primary key; ties fall back to performance and then the common
                // keys.
                case SortCondition.HitPoint:
                    if (order != SortOrder.Asc)
                    {
                        // Descending example: StageLp 30 precedes StageLp 25 even when the second
                        // card has the higher performance. Two cards at 30 are then ordered by
                        // performance.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .OrderByDescending(item => item.data_.CardInfo.StageLp)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending puts the lowest StageLp first. Equal StageLp falls back to the
                    // lower performance, then category, rarity, Card_id and SortCardId.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .OrderBy(item => item.data_.CardInfo.StageLp)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Cards with a Normal_skill_id above 0 are added first and cards with id 0 after
                // them, in both directions, so cards without a skill always sit at the end.
                case SortCondition.Skill:
                    // Each direction runs two queries over the same list and appends their results
                    // in turn. The switch breaks only after the second query.
                    if (order != SortOrder.Asc)
                    {
                        // The primary key is the skill's Type_id, then NormalSkillLevel, then
                        // performance and the common keys.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category) && data_.MasterNormalSkill.Normal_skill_id > 0)
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .OrderByDescending(item => item.data_.CardInfo.NormalSkillLevel)
                            .OrderByDescending(item => item.data_.MasterNormalSkill.Type_id)
                            .Select(item => item.data_))
                        {
                            // Every card from the first pass is already in sortedList before the
                            // second pass starts, so the two groups never interleave.
                            sortedList.Add(card);
                        }
                        // In this descending pass the Type_id key is sorted ascending while the
                        // other keys are descending.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category) && data_.MasterNormalSkill.Normal_skill_id == 0)
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .OrderByDescending(item => item.data_.CardInfo.NormalSkillLevel)
                            .OrderBy(item => item.data_.MasterNormalSkill.Type_id)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending order keeps the same two-pass split, so cards with a skill still
                    // come first.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category) && data_.MasterNormalSkill.Normal_skill_id > 0)
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .OrderBy(item => item.data_.CardInfo.NormalSkillLevel)
                        .OrderBy(item => item.data_.MasterNormalSkill.Type_id)
                        .Select(item => item.data_))
                    {
                        // Ascending example: skill Type_id 1 precedes Type_id 5, and within one
                        // type the lower NormalSkillLevel comes first.
                        sortedList.Add(card);
                    }
                    // This second query takes only id 0. Together with the first it covers ids of
                    // 0 and above, so a card with a negative Normal_skill_id matches neither
                    // filter and is left out.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category) && data_.MasterNormalSkill.Normal_skill_id == 0)
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .OrderBy(item => item.data_.CardInfo.NormalSkillLevel)
                        .OrderBy(item => item.data_.MasterNormalSkill.Type_id)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Sorts on the master card's Evolve_level, with performance and the common keys as
                // tie-breakers.
                case SortCondition.Advance:
                    if (order != SortOrder.Asc)
                    {
                        // Evolve_level is read from the master card, not the owned card info.
                        // Cards sharing one master card therefore share it and fall through to
                        // performance.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .OrderByDescending(item => item.data_.MasterCard.Evolve_level)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending example: Evolve_level 0 precedes Evolve_level 2, and cards at
                    // equal levels rise by performance.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .OrderBy(item => item.data_.MasterCard.Evolve_level)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Sorts on UseDeck, with performance and the common keys as tie-breakers.
                case SortCondition.Unit:
                    if (order != SortOrder.Asc)
                    {
                        // UseDeck is read from the player card itself, not from CardInfo or
                        // MasterCard. Descending puts the larger value first.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .OrderByDescending(item => item.data_.UseDeck)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending puts the smallest UseDeck first, with performance and then the
                    // common keys breaking ties.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .OrderBy(item => item.data_.UseDeck)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // SortCardId is the last OrderBy here and so the primary key, so it is not a
                // tie-breaker as it is in the other cases. Ties fall back to performance,
                // category, rarity, then Card_id.
                case SortCondition.Obtain:
                    if (order != SortOrder.Asc)
                    {
                        // The first OrderByDescending here is on Card_id, the final tie-breaker,
                        // applied only to cards equal in SortCardId, performance, category and
                        // rarity. For example, SortCardId 120 precedes 45.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending puts the smallest SortCardId first, so 45 comes before 120
                    // whatever their performance.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Sorts on CardInfo.Friendly, with performance and the common keys as
                // tie-breakers.
                case SortCondition.Favorite:
                    if (order != SortOrder.Asc)
                    {
                        // Descending example: Friendly 5 precedes Friendly 2, and cards with equal
                        // Friendly are ordered by performance, highest first.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.afterAttack)
                            .OrderByDescending(item => item.data_.CardInfo.Friendly)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending puts the lowest Friendly first, with the same tie-breakers in
                    // rising order.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.afterAttack)
                        .OrderBy(item => item.data_.CardInfo.Friendly)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Only cards with a master Type above 0 are sorted in the first pass, and cards
                // with Type 0 are appended afterwards in both directions. Type is the primary key.
                // The lesson value is 1 for Type 2 and 0 otherwise. No performance score is
                // computed in this case.
                case SortCondition.LessonExclusiveUse:
                    if (order != SortOrder.Asc)
                    {
                        // Descending example: a Type 3 card precedes Type 2 and Type 1 cards, and
                        // within one Type the higher category comes first.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category) && data_.MasterCard.Type > 0)
                            .Select(data_ => new
                            {
                                data_,
                                lesson = ((data_.MasterCard.Type == 2) ? 1 : 0)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.lesson)
                            .OrderByDescending(item => item.data_.MasterCard.Type)
                            .Select(item => item.data_))
                        {
                            sortedList.Add(card);
                        }
                        // These Type 0 cards always follow the cards added above, whatever the
                        // direction.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category) && data_.MasterCard.Type == 0)
                            .Select(data_ => new
                            {
                                data_,
                                lesson = ((data_.MasterCard.Type == 2) ? 1 : 0)
                            })
                            .OrderByDescending(item => item.data_.CardInfo.SortCardId)
                            .OrderByDescending(item => item.data_.MasterCard.Card_id)
                            .OrderByDescending(item => item.data_.MasterCard.Rarity)
                            .OrderByDescending(item => item.data_.MasterCard.Category)
                            .OrderByDescending(item => item.lesson)
                            .OrderByDescending(item => item.data_.MasterCard.Type)
                            .Select(item => item.data_))
                        {
                            // Every card in this pass has Type 0, so its order is decided by
                            // category, then rarity, Card_id and SortCardId.
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // In ascending order the Type 0 cards are still appended last, not placed
                    // first.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category) && data_.MasterCard.Type > 0)
                        .Select(data_ => new
                        {
                            data_,
                            lesson = ((data_.MasterCard.Type == 2) ? 1 : 0)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.lesson)
                        .OrderBy(item => item.data_.MasterCard.Type)
                        .Select(item => item.data_))
                    {
                        // Ascending example: Type 1 cards precede Type 2, which precede Type 3.
                        sortedList.Add(card);
                    }
                    // Only Type 0 is taken here. Together with the first query this covers Type
                    // values of 0 and above, so a card with a negative Type is left out.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category) && data_.MasterCard.Type == 0)
                        .Select(data_ => new
                        {
                            data_,
                            lesson = ((data_.MasterCard.Type == 2) ? 1 : 0)
                        })
                        .OrderBy(item => item.data_.CardInfo.SortCardId)
                        .OrderBy(item => item.data_.MasterCard.Card_id)
                        .OrderBy(item => item.data_.MasterCard.Rarity)
                        .OrderBy(item => item.data_.MasterCard.Category)
                        .OrderBy(item => item.lesson)
                        .OrderBy(item => item.data_.MasterCard.Type)
                        .Select(item => item.data_))
                    {
                        sortedList.Add(card);
                    }
                    break;
                // Sorts on the value returned by CheckAllEvolvePermit for each card, computed once
                // per card. Ties fall back to performance and the common keys.
                case SortCondition.EvolvePermit:
                    if (order != SortOrder.Asc)
                    {
                        // A second Select over the scored items adds the permit value. Each card
                        // therefore gets one performance call and one CheckAllEvolvePermit call
                        // before any sorting.
                        foreach (PlayerCardInfo card in list
                            .Where(data_ => category.Contains(data_.MasterCard.Category))
                            .Select(data_ => new
                            {
                                data_,
                                afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                            })
                            .Select(item => new
                            {
                                item,
                                evolvePermit = SortUtility.CheckAllEvolvePermit(item.data_)
                            })
                            .OrderByDescending(permitted => permitted.item.data_.CardInfo.SortCardId)
                            .OrderByDescending(permitted => permitted.item.data_.MasterCard.Card_id)
                            .OrderByDescending(permitted => permitted.item.data_.MasterCard.Rarity)
                            .OrderByDescending(permitted => permitted.item.data_.MasterCard.Category)
                            .OrderByDescending(permitted => permitted.item.afterAttack)
                            .OrderByDescending(permitted => permitted.evolvePermit)
                            .Select(permitted => permitted.item.data_))
                        {
                            // Descending puts the larger permit value first, compared with the
                            // default comparer of the type that CheckAllEvolvePermit returns.
                            sortedList.Add(card);
                        }
                        break;
                    }
                    // Ascending puts the smaller permit value first, with performance and the
                    // common keys rising on ties.
                    foreach (PlayerCardInfo card in list
                        .Where(data_ => category.Contains(data_.MasterCard.Category))
                        .Select(data_ => new
                        {
                            data_,
                            afterAttack = ExtensionPlayerCardInfo.GetHeartAdjustedPerformance(data_)
                        })
                        .Select(item => new
                        {
                            item,
                            evolvePermit = SortUtility.CheckAllEvolvePermit(item.data_)
                        })
                        .OrderBy(permitted => permitted.item.data_.CardInfo.SortCardId)
                        .OrderBy(permitted => permitted.item.data_.MasterCard.Card_id)
                        .OrderBy(permitted => permitted.item.data_.MasterCard.Rarity)
                        .OrderBy(permitted => permitted.item.data_.MasterCard.Category)
                        .OrderBy(permitted => permitted.item.afterAttack)
                        .OrderBy(permitted => permitted.evolvePermit)
                        .Select(permitted => permitted.item.data_))
                    {
                        sortedList.Add(card);
                    }
                    // After the last case, control leaves the switch and returns sortedList. By
                    // then setSortParameter has already run, even when the result is empty.
                    break;
            }
            // A new list is always returned. It is empty when no card passes the filter or when
            // the condition has no case.
            return sortedList;
        }

    }
}
