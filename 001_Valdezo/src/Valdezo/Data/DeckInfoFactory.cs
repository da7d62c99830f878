/*
 * Builds a recommended deck for an attribute from the player data held in DataManager. It picks
 * the avatar, sets a localized name, fills card ids through SelectGirl, and then sets head, body
 * and foot costume ids through SelectCostume. Cards and costumes are each ranked by an attack
 * value adjusted for the attribute, with several tie-breakers.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using Valdezo.Utility;

namespace Valdezo.Data
{
	public class DeckInfoFactory
	{
		public DeckInfoFactory()
		{
		}

		public DeckInfo CreateRecommendDeck(ValdezoAttribute attribute, bool setGirl = true, bool setCostume = true)
		{
			DeckInfo deckInfo = new DeckInfo();

			// The favorite avatar is used when one is set, and the active avatar otherwise.
			if (!String.IsNullOrEmpty(DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId))
			{
				deckInfo.PlayerAvatarId = DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId;
			}
			else
			{
				deckInfo.PlayerAvatarId = DataManager.PlayerData.PlayerInfo.ActivePlayerAvatarId;
			}

			deckInfo.Name = Localization.Get("FormUnit_Recommend_DeckName");
			// The list must exist before SelectGirl runs, because SelectGirl appends to it.
			deckInfo.PlayerCardIdList = new List<String>();

			SelectGirl(attribute, ref deckInfo);
			SelectCostume(attribute, ref deckInfo);

			return deckInfo;
		}

		private void SelectGirl(ValdezoAttribute attribute, ref DeckInfo deckInfo)
		{
			int sortAttributeNo = ValdezoAttributeConverter.ConvertIntFromValdezoAttribute(attribute);

			// Consecutive orderby clauses each re-sort the whole sequence with a stable sort, so
			// the last clause (adjusted performance) is the primary key. Earlier clauses act as
			// tie-breakers in reverse order: StageLp, then NormalSkillLevel, Level, Rarity and
			// PlayerCardId.
			var sortedPerformance = 
				from list in DataManager.PlayerData.CardList
				let afterAttack = list.GetStandardAdjustedPerformance(sortAttributeNo)
				orderby list.CardInfo.PlayerCardId descending
				orderby list.MasterCard.Rarity descending
				orderby list.CardInfo.Level descending
				orderby list.CardInfo.NormalSkillLevel descending
				orderby list.CardInfo.StageLp descending
				orderby afterAttack descending
				select list;

			List<PlayerCardInfo> sortedPerformanceList = new List<PlayerCardInfo>(sortedPerformance.ToArray());

			int count = 0;
			// The target card count is copied from the player's first deck, so the recommendation
			// has that deck's size.
			int max = DataManager.PlayerData.DeckList[0].DeckInfo.PlayerCardIdList.Count;

			List<PlayerCardInfo> sortedList = new List<PlayerCardInfo>();
			foreach (PlayerCardInfo info in sortedPerformanceList)
			{
				// A card is skipped when a card of the same Group_id is already chosen, or when
				// its Deck_permit is 0. This keeps at most one card, the best-ranked, from each
				// group.
				if (sortedList.Find(x => x.MasterCard.Group_id.Equals(info.MasterCard.Group_id)) == null
				    && info.MasterCard.Deck_permit != 0)
				{
					sortedList.Add(info);
					deckInfo.PlayerCardIdList.Add(info.CardInfo.PlayerCardId);

					// The count is incremented only for accepted cards, and the loop stops once it
					// reaches max. With max 9, it stops right after the ninth accepted card.
					if (++count > (max -1))
					{
						break;
					}
				}
			}
		}

		private int GetCostumeAdjustedPerformance(int attack, int attribute, int sortAttribute)
		{
			// A matching category adds 40% of attack using integer division, so attack 1234
			// becomes 1234 + 493 = 1727.
			return attack + (attribute == sortAttribute ? attack * 4000 / 10000 : 0);
		}

		private void SelectCostume(ValdezoAttribute attribute, ref DeckInfo deckInfo)
		{
			int sortAttributeNo = ValdezoAttributeConverter.ConvertIntFromValdezoAttribute(attribute);

			// Position 1, 2 and 3 costumes fill the head, body and foot slots. Each query uses the
			// same stable multi-orderby pattern, with the adjusted attack as the primary key.
			var sortedHead =
				from cos in DataManager.PlayerData.CostumeList
				where cos.MasterCostume.Position == 1
				let afterAttack = GetCostumeAdjustedPerformance(cos.CostumeInfo.Attack, cos.MasterCostume.Category, sortAttributeNo)
				orderby cos.CostumeInfo.PlayerCostumeId descending
				orderby cos.MasterCostume.Rarity descending
				orderby cos.CostumeInfo.Level descending
				orderby cos.CostumeInfo.BlowSkillLevel descending
				orderby cos.CostumeInfo.StageLp descending
				orderby afterAttack descending
				select cos;

			var sortedBody =
				from cos in DataManager.PlayerData.CostumeList
				where cos.MasterCostume.Position == 2
				let afterAttack = GetCostumeAdjustedPerformance(cos.CostumeInfo.Attack, cos.MasterCostume.Category, sortAttributeNo)
				orderby cos.CostumeInfo.PlayerCostumeId descending
				orderby cos.MasterCostume.Rarity descending
				orderby cos.CostumeInfo.Level descending
				orderby cos.CostumeInfo.BlowSkillLevel descending
				orderby cos.CostumeInfo.StageLp descending
				orderby afterAttack descending
				select cos;

			var sortedFoot =
				from cos in DataManager.PlayerData.CostumeList
				where cos.MasterCostume.Position == 3
				let afterAttack = GetCostumeAdjustedPerformance(cos.CostumeInfo.Attack, cos.MasterCostume.Category, sortAttributeNo)
				orderby cos.CostumeInfo.PlayerCostumeId descending
				orderby cos.MasterCostume.Rarity descending
				orderby cos.CostumeInfo.Level descending
				orderby cos.CostumeInfo.BlowSkillLevel descending
				orderby cos.CostumeInfo.StageLp descending
				orderby afterAttack descending
				select cos;

			// FirstOrDefault yields null when the player owns no costume for that position, and
			// that slot's id is then left untouched.
			PlayerCostumeInfo head = sortedHead.FirstOrDefault();
			PlayerCostumeInfo body = sortedBody.FirstOrDefault();
			PlayerCostumeInfo foot = sortedFoot.FirstOrDefault();

			if (head != null)
			{
				deckInfo.HeadPlayerCostumeId = head.CostumeInfo.PlayerCostumeId;
			}

			if (body != null)
			{
				deckInfo.BodyPlayerCostumeId = body.CostumeInfo.PlayerCostumeId;
			}

			if (foot != null)
			{
				deckInfo.FootPlayerCostumeId = foot.CostumeInfo.PlayerCostumeId;
			}
		}
	}
}
