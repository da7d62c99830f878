/*
 * Filters a player's costumes to the requested categories and returns them in a new list ordered
 * by the chosen sort condition, then optionally narrows that list by position or drops entries
 * with Position 4. The caller's list, or the player's stored costume list when none is given, is
 * only read: ordering is done with LINQ and collected into a fresh list. Each sort is a chain of
 * stable OrderBy calls in which the last call is the primary key and earlier calls break ties in
 * reverse order. setSortParameter receives the display and sort settings before any sorting
 * starts.
 */
using System.Collections.Generic;
using System.Linq;
using Valdezo.Data;

namespace Valdezo.Utility
{
	public static partial class SortUtility
	{
		/// <summary>
		/// 衣装のソートを行う
		/// </summary>
		/// <returns>The sort costume.</returns>
		/// <param name="display">Display.</param>
		/// <param name="sourceList">Source list.</param>
		/// <param name="attribute">Attribute.</param>
		/// <param name="condition">Condition.</param>
		/// <param name="order">Order.</param>
		/// <param name="costumePosition">Costume position.</param>
		/// <param name="exceptMist">ミストの衣装だけを除きたいときはtrue</param>
		public static List<PlayerCostumeInfo> GetSortCostume(
			SortDisplay display,
			List<PlayerCostumeInfo> sourceList,
			List<ValdezoAttribute> attribute = null,
			SortCondition condition = SortCondition.Rarity,
			SortOrder order = SortOrder.Desc,
			CostumePosition costumePosition = CostumePosition.ALL,
			bool exceptMist = false
		)
		{
			// Every case below filters with categories.Contains on the costume's master category,
			// so a costume reaches the result only if its category is in this converted set. The
			// attribute list is passed here as given, including when it is left at its null
			// default.
			var categories = convertIntFromValdezoAttributeList(attribute);

			// Filled only by the switch case that matches. A SortCondition with no case here
			// leaves it empty, so the method then returns an empty list.
			var costumeList = new List<PlayerCostumeInfo>();
			// A null sourceList falls back to the player's own costume list from DataManager. A
			// non-null but empty list is used as given and yields an empty result.
			var costumeInfoList = (sourceList != null) ? sourceList : DataManager.PlayerData.CostumeList;

			// Called with the caller's raw attribute list rather than the converted categories,
			// and before any ordering is done.
			setSortParameter(display, attribute, condition, order);

			// In every case the Asc branch uses OrderBy and the other branch uses
			// OrderByDescending on every key. Any order other than Asc therefore sorts descending,
			// and even the tie-breakers flip direction.
			switch (condition)
			{
				// The five BeGoodAt cases share one shape. Each costume's Attack is passed to
				// getPerformance together with its category and the numeric form of this
				// condition. The returned afterAttack is the primary key, and Category, Rarity,
				// Costume_id and SortCostumeId break ties in that order.
				case SortCondition.BeGoodAtPink:
					if (order == SortOrder.Asc)
					{
						// Enumerable.OrderBy is stable, so each later OrderBy re-sorts while
						// keeping the previous order among equal keys; the effective priority here
						// is therefore afterAttack first and SortCostumeId last. Moving a call
						// within the chain changes its priority. The anonymous pair lets the final
						// Select hand back the original PlayerCostumeInfo.
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new {
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderBy(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderBy(a => a.data_.MasterCostume.Costume_id)
							.OrderBy(a => a.data_.MasterCostume.Rarity)
							.OrderBy(a => a.data_.MasterCostume.Category)
							.OrderBy(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					else
					{
						// Descending counterpart: the highest afterAttack comes first, and among
						// equal values the larger Category, then Rarity, Costume_id and
						// SortCostumeId come first.
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new
							{
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderByDescending(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(a => a.data_.MasterCostume.Costume_id)
							.OrderByDescending(a => a.data_.MasterCostume.Rarity)
							.OrderByDescending(a => a.data_.MasterCostume.Category)
							.OrderByDescending(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					break;

				// Same pipeline as the pink case, and likewise for the yellow, green and blue
				// cases below. Only the condition value that is converted and passed to
				// getPerformance differs.
				case SortCondition.BeGoodAtOrange:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new
							{
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderBy(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderBy(a => a.data_.MasterCostume.Costume_id)
							.OrderBy(a => a.data_.MasterCostume.Rarity)
							.OrderBy(a => a.data_.MasterCostume.Category)
							.OrderBy(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new
							{
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderByDescending(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(a => a.data_.MasterCostume.Costume_id)
							.OrderByDescending(a => a.data_.MasterCostume.Rarity)
							.OrderByDescending(a => a.data_.MasterCostume.Category)
							.OrderByDescending(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					break;

				case SortCondition.BeGoodAtYellow:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new
							{
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderBy(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderBy(a => a.data_.MasterCostume.Costume_id)
							.OrderBy(a => a.data_.MasterCostume.Rarity)
							.OrderBy(a => a.data_.MasterCostume.Category)
							.OrderBy(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new
							{
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderByDescending(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(a => a.data_.MasterCostume.Costume_id)
							.OrderByDescending(a => a.data_.MasterCostume.Rarity)
							.OrderByDescending(a => a.data_.MasterCostume.Category)
							.OrderByDescending(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					break;

				case SortCondition.BeGoodAtGreen:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new
							{
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderBy(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderBy(a => a.data_.MasterCostume.Costume_id)
							.OrderBy(a => a.data_.MasterCostume.Rarity)
							.OrderBy(a => a.data_.MasterCostume.Category)
							.OrderBy(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new
							{
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderByDescending(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(a => a.data_.MasterCostume.Costume_id)
							.OrderByDescending(a => a.data_.MasterCostume.Rarity)
							.OrderByDescending(a => a.data_.MasterCostume.Category)
							.OrderByDescending(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					break;

				case SortCondition.BeGoodAtBlue:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new
							{
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderBy(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderBy(a => a.data_.MasterCostume.Costume_id)
							.OrderBy(a => a.data_.MasterCostume.Rarity)
							.OrderBy(a => a.data_.MasterCostume.Category)
							.OrderBy(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.Select(data_ => new
							{
								data_,
								afterAttack = getPerformance(
									SortModel.Costume,
									ValdezoSortConditionConverter.ConvertIntFromSortCondition(condition),
									data_.MasterCostume.Category,
									data_.CostumeInfo.Attack
								)
							})
							.OrderByDescending(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(a => a.data_.MasterCostume.Costume_id)
							.OrderByDescending(a => a.data_.MasterCostume.Rarity)
							.OrderByDescending(a => a.data_.MasterCostume.Category)
							.OrderByDescending(a => a.afterAttack)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					break;

				// Sorts on the stored Attack directly, without getPerformance. Attack is the
				// primary key, followed by Category, Rarity, Costume_id and SortCostumeId.
				case SortCondition.Performance:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
							.OrderBy(data_ => data_.MasterCostume.Category)
							.OrderBy(data_ => data_.CostumeInfo.Attack)
						) costumeList.Add(data);
					}
					else
					{
						// Descending: the highest Attack comes first, and equal Attack values keep
						// larger Category, Rarity, Costume_id and SortCostumeId first.
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							.OrderByDescending(data_ => data_.MasterCostume.Rarity)
							.OrderByDescending(data_ => data_.MasterCostume.Category)
							.OrderByDescending(data_ => data_.CostumeInfo.Attack)
						) costumeList.Add(data);
					}
					break;


				// Rarity is the last call here and so the primary key. Ties fall back to Attack,
				// then Category, Costume_id and SortCostumeId. Example: A (Rarity 3, Attack 100),
				// B (Rarity 3, Attack 200) and C (Rarity 4, Attack 50) come out A, B, C ascending
				// and C, B, A descending.
				case SortCondition.Rarity:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Category)
							.OrderBy(data_ => data_.CostumeInfo.Attack)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							.OrderByDescending(data_ => data_.MasterCostume.Category)
							.OrderByDescending(data_ => data_.CostumeInfo.Attack)
							.OrderByDescending(data_ => data_.MasterCostume.Rarity)
						) costumeList.Add(data);
					}
					break;

				// Level is the primary key, and equal levels are ordered by Attack, then Category,
				// Rarity, Costume_id and SortCostumeId. The HitPoint, FashionableRevolution and
				// Unit cases reuse this tie-break chain and only swap the primary key.
				case SortCondition.Level:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
							.OrderBy(data_ => data_.MasterCostume.Category)
							.OrderBy(data_ => data_.CostumeInfo.Attack)
							.OrderBy(data_ => data_.CostumeInfo.Level)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							.OrderByDescending(data_ => data_.MasterCostume.Rarity)
							.OrderByDescending(data_ => data_.MasterCostume.Category)
							.OrderByDescending(data_ => data_.CostumeInfo.Attack)
							.OrderByDescending(data_ => data_.CostumeInfo.Level)
						) costumeList.Add(data);
					}
					break;

				// The primary key is StageLp.
				case SortCondition.HitPoint:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
							.OrderBy(data_ => data_.MasterCostume.Category)
							.OrderBy(data_ => data_.CostumeInfo.Attack)
							.OrderBy(data_ => data_.CostumeInfo.StageLp)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							.OrderByDescending(data_ => data_.MasterCostume.Rarity)
							.OrderByDescending(data_ => data_.MasterCostume.Category)
							.OrderByDescending(data_ => data_.CostumeInfo.Attack)
							.OrderByDescending(data_ => data_.CostumeInfo.StageLp)
						) costumeList.Add(data);
					}
					break;

				// Builds the result in two passes. Costumes whose MasterBlowSkill has a positive
				// Blow_skill_id come first, then those with Blow_skill_id 0. Each pass is ordered
				// by Type_id, then BlowSkillLevel, Attack, Category, Rarity, Costume_id and
				// SortCostumeId. A costume with a negative Blow_skill_id matches neither pass and
				// is left out. Every costume in the chosen categories needs a MasterBlowSkill,
				// because the filter reads it after the category check.
				case SortCondition.Appeal:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category) && data_.MasterBlowSkill.Blow_skill_id > 0)
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
							.OrderBy(data_ => data_.MasterCostume.Category)
							.OrderBy(data_ => data_.CostumeInfo.Attack)
							.OrderBy(data_ => data_.CostumeInfo.BlowSkillLevel)
							.OrderBy(data_ => data_.MasterBlowSkill.Type_id)
						)
							costumeList.Add(data);

						// The second pass is appended after all skilled costumes, so the zero-id
						// group always ends up last whatever its keys.
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category) && data_.MasterBlowSkill.Blow_skill_id == 0)
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
							.OrderBy(data_ => data_.MasterCostume.Category)
							.OrderBy(data_ => data_.CostumeInfo.Attack)
							.OrderBy(data_ => data_.CostumeInfo.BlowSkillLevel)
							.OrderBy(data_ => data_.MasterBlowSkill.Type_id)
						) costumeList.Add(data);
					}
					else
					{
						// The descending branch still lists skilled costumes first and the zero-id
						// group last; only the order inside each group is reversed.
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category) && data_.MasterBlowSkill.Blow_skill_id > 0)
							.OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							.OrderByDescending(data_ => data_.MasterCostume.Rarity)
							.OrderByDescending(data_ => data_.MasterCostume.Category)
							.OrderByDescending(data_ => data_.CostumeInfo.Attack)
							.OrderByDescending(data_ => data_.CostumeInfo.BlowSkillLevel)
							.OrderByDescending(data_ => data_.MasterBlowSkill.Type_id)
						)
							costumeList.Add(data);

						foreach (var data in costumeInfoList
							 .Where(data_ => categories.Contains(data_.MasterCostume.Category) && data_.MasterBlowSkill.Blow_skill_id == 0)
							 .OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
							 .OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							 .OrderByDescending(data_ => data_.MasterCostume.Rarity)
							 .OrderByDescending(data_ => data_.MasterCostume.Category)
							 .OrderByDescending(data_ => data_.CostumeInfo.Attack)
							 .OrderByDescending(data_ => data_.CostumeInfo.BlowSkillLevel)
							 .OrderByDescending(data_ => data_.MasterBlowSkill.Type_id)
						) costumeList.Add(data);
					}
					break;

				// The primary key is LimitLevel.
				case SortCondition.FashionableRevolution:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
							.OrderBy(data_ => data_.MasterCostume.Category)
							.OrderBy(data_ => data_.CostumeInfo.Attack)
							.OrderBy(data_ => data_.CostumeInfo.LimitLevel)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							.OrderByDescending(data_ => data_.MasterCostume.Rarity)
							.OrderByDescending(data_ => data_.MasterCostume.Category)
							.OrderByDescending(data_ => data_.CostumeInfo.Attack)
							.OrderByDescending(data_ => data_.CostumeInfo.LimitLevel)
						) costumeList.Add(data);
					}
					break;

				// The primary key is UseDeck, read from the PlayerCostumeInfo itself rather than
				// from CostumeInfo or MasterCostume.
				case SortCondition.Unit:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
							.OrderBy(data_ => data_.MasterCostume.Category)
							.OrderBy(data_ => data_.CostumeInfo.Attack)
							.OrderBy(data_ => data_.UseDeck)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							.OrderByDescending(data_ => data_.MasterCostume.Rarity)
							.OrderByDescending(data_ => data_.MasterCostume.Category)
							.OrderByDescending(data_ => data_.CostumeInfo.Attack)
							.OrderByDescending(data_ => data_.UseDeck)
						) costumeList.Add(data);
					}
					break;

				// SortCostumeId is the primary key here, whereas every other case uses it as the
				// last tie-breaker. Equal values fall back to Attack, then Category, Rarity and
				// Costume_id.
				case SortCondition.Obtain:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
							.OrderBy(data_ => data_.MasterCostume.Category)
							.OrderBy(data_ => data_.CostumeInfo.Attack)
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
						) costumeList.Add(data);
					}
					else
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category))
							.OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							.OrderByDescending(data_ => data_.MasterCostume.Rarity)
							.OrderByDescending(data_ => data_.MasterCostume.Category)
							.OrderByDescending(data_ => data_.CostumeInfo.Attack)
							.OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
						) costumeList.Add(data);
					}
					break;


				// Splits costumes by MasterCostume.Type. Type 1 forms one group and any Type above
				// 1 forms another; costumes with Type 0 or below are dropped. Ascending puts the
				// Type 1 group first, and descending puts it last. Neither group sorts by Attack;
				// ties fall back to Category, Rarity, Costume_id and SortCostumeId.
				case SortCondition.PowerUpExclusiveUse:
					if (order == SortOrder.Asc)
					{
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category) && data_.MasterCostume.Type == 1)
							.OrderBy(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderBy(data_ => data_.MasterCostume.Costume_id)
							.OrderBy(data_ => data_.MasterCostume.Rarity)
							.OrderBy(data_ => data_.MasterCostume.Category)
						) costumeList.Add(data);

						// Type 2 maps to materialType 0 and higher types map to 1, and
						// materialType is the primary key of this group. For example, Types 3, 2
						// and 5 ascend as 2 first, then 3 and 5 ordered by Category and the
						// remaining keys.
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category) && data_.MasterCostume.Type > 1)
							.Select(data_ =>
							{
								return new
								{
									data_,
									materialType = data_.MasterCostume.Type == 2 ? 0 : 1,
								};
							})
							.OrderBy(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderBy(a => a.data_.MasterCostume.Costume_id)
							.OrderBy(a => a.data_.MasterCostume.Rarity)
							.OrderBy(a => a.data_.MasterCostume.Category)
							.OrderBy(a => a.materialType)
							.Select(a => a.data_)
						) costumeList.Add(data);
					}
					else
					{
						// Descending reverses both the group order and materialType, so Types 3
						// and up come before Type 2. The Type 1 group follows in the next loop.
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category) && data_.MasterCostume.Type > 1)
							.Select(data_ =>
							{
								return new
								{
									data_,
									materialType = data_.MasterCostume.Type == 2 ? 0 : 1,
								};
							})
							.OrderByDescending(a => a.data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(a => a.data_.MasterCostume.Costume_id)
							.OrderByDescending(a => a.data_.MasterCostume.Rarity)
							.OrderByDescending(a => a.data_.MasterCostume.Category)
							.OrderByDescending(a => a.materialType)
							.Select(a => a.data_)
						) costumeList.Add(data);

						// In the descending branch, Type 1 costumes are appended after every
						// costume with a higher Type.
						foreach (var data in costumeInfoList
							.Where(data_ => categories.Contains(data_.MasterCostume.Category) && data_.MasterCostume.Type == 1)
							.OrderByDescending(data_ => data_.CostumeInfo.SortCostumeId)
							.OrderByDescending(data_ => data_.MasterCostume.Costume_id)
							.OrderByDescending(data_ => data_.MasterCostume.Rarity)
							.OrderByDescending(data_ => data_.MasterCostume.Category)
						) costumeList.Add(data);
					}
					break;

			}

			//ポジションで絞り込みかける場合
			if ((int)costumePosition != 0)
			{
				// Filters the already sorted list, so the sort order is kept. Because it returns
				// immediately, exceptMist is not applied whenever a nonzero position is given.
				var list = new List<PlayerCostumeInfo>();
				foreach (var data in costumeList.Where(data => data.MasterCostume.Position == (int)costumePosition)) list.Add(data);
				return list;
			}

			//ミストの衣装だけを除外したい場合
			if (exceptMist)
			{
				// Removes entries whose MasterCostume.Position is 4 and keeps the sort order. This
				// is reached only when no position filter was requested.
				var list = new List<PlayerCostumeInfo>();
				foreach (var data in costumeList.Where(data => data.MasterCostume.Position != 4)) list.Add(data);
				return list;
			}

			// When neither filter applies, the list built by the switch is returned as it stands.
			return costumeList;
		}
	}
}
