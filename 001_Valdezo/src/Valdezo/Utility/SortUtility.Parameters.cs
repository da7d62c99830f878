/*
 * Holds SortUtility's parameter helpers: an attack boost for matching attributes, attribute-list
 * expansion, and the per-screen sort settings and per-tab gift filters kept in
 * DataManager.UserPreference. Getters search the stored lists by SortDisplay or gift tab and fall
 * back to defaults. Setters update the matching entry in place or append a default one, then save
 * through UserPreferenceUtility.Save. The sort defaults also set SortResetOnceAdvanceBase, which
 * makes the advance-base screen start from its default once.
 */
using System;
using System.Collections.Generic;
using Valdezo.Data;
using UniLinq;

namespace Valdezo.Utility
{
	public static partial class SortUtility
	{
		/// <summary>
		/// Boosts attack by 40% only when attribute equals master and sort is Girls or
		/// GirlsChangeMasterCard; any other case returns attack unchanged. Convert.ToInt32 rounds
		/// to the nearest integer: 1000 gives 1400, and 3 gives 4.2, which becomes 4.
		/// </summary>
		public static int getPerformance(SortModel sort, int attribute, int master, int attack)
		{
			int num = attack;
			if (attribute == master)
			{
				if (sort == SortModel.GirlsChangeMasterCard)
				{
					float num2 = num * 1.4f;
					num = Convert.ToInt32(num2);
				}
				else if (sort == SortModel.Girls)
				{
					float num3 = num * 1.4f;
					num = Convert.ToInt32(num3);
				}
			}
			return num;
		}

		/// <summary>
		/// Converts each attribute to its int code. An All anywhere returns the five colour codes
		/// at once and drops earlier items, so {Pink, All} yields all five.
		/// </summary>
		private static List<int> convertIntFromValdezoAttributeList(List<ValdezoAttribute> attribute)
		{
			List<int> result = new List<int>();
			foreach (ValdezoAttribute item in attribute)
			{
				if (item == ValdezoAttribute.All)
				{
					return new List<int>
					{
						ValdezoAttributeConverter.ConvertIntFromValdezoAttribute(ValdezoAttribute.Pink),
						ValdezoAttributeConverter.ConvertIntFromValdezoAttribute(ValdezoAttribute.Orange),
						ValdezoAttributeConverter.ConvertIntFromValdezoAttribute(ValdezoAttribute.Yellow),
						ValdezoAttributeConverter.ConvertIntFromValdezoAttribute(ValdezoAttribute.Green),
						ValdezoAttributeConverter.ConvertIntFromValdezoAttribute(ValdezoAttribute.Blue)
					};
				}
				result.Add(ValdezoAttributeConverter.ConvertIntFromValdezoAttribute(item));
			}
			return result;
		}

		public static SortParameter GetSortParameter(SortDisplay sortDisplay)
		{
			List<SortParameter> sortParameter = DataManager.UserPreference.SortParameter;
			foreach (SortParameter item2 in sortParameter)
			{
				if (sortDisplay == item2.SortDisplay)
				{
					// On the advance-base screen a stored entry is ignored once: the flag is set
					// and a default is returned, and later calls return the stored entry. The flag
					// change is not saved here.
					if (sortDisplay == SortDisplay.GirlsAdvanceBaseSelect && !DataManager.UserPreference.SortResetOnceAdvanceBase)
					{
						DataManager.UserPreference.SortResetOnceAdvanceBase = true;
						return CreateDefaultSortParameter(sortDisplay);
					}
					return item2;
				}
			}
			return CreateDefaultSortParameter(sortDisplay);
		}

		private static void setSortParameter(SortDisplay sortDisplay, List<ValdezoAttribute> attribute, SortCondition condition, SortOrder order)
		{
			bool flag = false;
			bool flag2 = false;
			List<SortParameter> sortParameter = DataManager.UserPreference.SortParameter;
			if (sortParameter != null)
			{
				foreach (SortParameter item2 in sortParameter)
				{
					if (sortDisplay == item2.SortDisplay)
					{
						flag = true;
						// SequenceEqual compares element by element in order. So {Pink, Blue}
						// against {Blue, Pink} counts as a change, and the caller's list is
						// stored.
						if (!item2.AttributeList.SequenceEqual(attribute))
						{
							item2.AttributeList = attribute;
							flag2 = true;
						}
						if (item2.Condition != condition)
						{
							item2.Condition = condition;
							flag2 = true;
						}
						if (item2.SortOrder != order)
						{
							item2.SortOrder = order;
							flag2 = true;
						}
						break;
					}
				}
			}
			// The entry appended here is CreateDefaultSortParameter's default for the display.
			if (!flag)
			{
				flag2 = true;
				SortParameter item = CreateDefaultSortParameter(sortDisplay);
				sortParameter.Add(item);
			}
			// Saves only when an entry was added or a field changed.
			if (flag2)
			{
				UserPreferenceUtility.Save(DataManager.UserPreference);
			}
		}

		private static SortParameter CreateDefaultSortParameter(SortDisplay sortDisplay)
		{
			SortParameter sortParameter = new SortParameter();
			sortParameter.SortDisplay = sortDisplay;
			// Both branches select All attributes in descending order. Only the condition differs:
			// EvolvePermit for the advance-base screen and Rarity otherwise. The advance-base
			// branch also sets SortResetOnceAdvanceBase, so GetSortParameter does not reset that
			// screen again afterwards.
			switch (sortDisplay)
			{
				case SortDisplay.GirlsAdvanceBaseSelect:
					sortParameter.AttributeList = new List<ValdezoAttribute>
                {
                    ValdezoAttribute.All
                };
					sortParameter.Condition = SortCondition.EvolvePermit;
					sortParameter.SortOrder = SortOrder.Desc;
					DataManager.UserPreference.SortResetOnceAdvanceBase = true;
					break;
				default:
					sortParameter.AttributeList = new List<ValdezoAttribute>
                {
                    ValdezoAttribute.All
                };
					sortParameter.Condition = SortCondition.Rarity;
					sortParameter.SortOrder = SortOrder.Desc;
					break;
			}
			return sortParameter;
		}

		public static GiftParameter GetGiftParameter(global::Valdezo.Scene.Gift.GiftTopDisplay.GiftTabMode tab)
		{
			List<GiftParameter> gitParameter = DataManager.UserPreference.GiftParameter;
			foreach (GiftParameter item2 in gitParameter)
			{
				if (tab == item2.Tab)
				{
					return item2;
				}
			}
			// A missing tab gets a fresh GiftParameter that is not added to the stored list.
			return new GiftParameter();
		}

		public static void SetGiftParameter(global::Valdezo.Scene.Gift.GiftTopDisplay.GiftTabMode tab, List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Attribute> attributeList = null, List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Rarity> rarityList = null, List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsLessonOnly> lessonList = null, List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsPowerUpOnly> powerupList = null, List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Other> otherList = null)
		{
			bool flag = false;
			List<GiftParameter> gitParameter = DataManager.UserPreference.GiftParameter;
			if (gitParameter != null)
			{
				foreach (GiftParameter item in gitParameter)
				{
					if (tab == item.Tab)
					{
						// Every list is overwritten, so an omitted argument stores null on the
						// existing entry.
						item.AttributeList = attributeList;
						item.RarityList = rarityList;
						item.LessonList = lessonList;
						item.PowerupList = powerupList;
						item.OtherList = otherList;
						flag = true;
						break;
					}
				}
			}
			// A new tab entry gets All in each of its five filter lists; the arguments are not
			// used in this branch.
			if (!flag)
			{
				GiftParameter giftParameter = new GiftParameter();
				giftParameter.Tab = tab;
				giftParameter.AttributeList = new List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Attribute>
				{
					global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Attribute.All
				};
				giftParameter.RarityList = new List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Rarity>
				{
					global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Rarity.All
				};
				giftParameter.LessonList = new List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsLessonOnly>
				{
					global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsLessonOnly.All
				};
				giftParameter.PowerupList = new List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsPowerUpOnly>
				{
					global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsPowerUpOnly.All
				};
				giftParameter.OtherList = new List<global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Other>
				{
					global::Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Other.All
				};
				gitParameter.Add(giftParameter);
			}
			// Saves on every call, whether or not anything changed.
			UserPreferenceUtility.Save(DataManager.UserPreference);
		}

		private static int CheckAllEvolvePermit(PlayerCardInfo data)
		{
			MasterCardEvolveItemTerms masterCardEvolveItemTerms = FindData.GetMasterCardEvolveItemTerms(data.CardInfo.CardId);
			// True when SearchMaterialCard finds material for the card. If it does not,
			// CheckUseEvolveItem is tried on the card's evolve item terms. The result is converted
			// by Utility.ConvertInt.
			bool arg = Scene.Home.Girls.GirlsScene.girlsData.GirlAdvanceData_.SearchMaterialCard(data) || (Scene.Home.Girls.GirlsScene.girlsData.GirlAdvanceData_.CheckUseEvolveItem(masterCardEvolveItemTerms) ? true : false);
			return Utility.ConvertInt(arg);
		}
	}
}
