/*
 * Extensions that inspect a deck: whether it holds any card or costume, and totals of stage LP and
 * performance over its cards and its head, body and foot costumes. Card and costume data come from
 * the shared DataManager.PlayerData lists, not from the deck, so each total counts only owned
 * items whose ids the deck references. GetTotalExtraPerformanceByAttribute starts from
 * GetTotalPerformanceByAttribute and adds a 40% Attack bonus for items in the requested category.
 * GetDiffExtraPerformanceByAttribute subtracts the two to isolate that bonus.
 */
using UniLinq;
using System.Collections.Generic;
using Valdezo.Data;

namespace Valdezo.Utility
{
    /// <summary>
    /// デッキ情報の拡張クラス
    /// </summary>
    public static class ExtensionDeckInfo
    {
        /// <summary>
        /// デッキ情報にカードや衣装が含まれているかを検索する
        /// </summary>
        /// <param name="deckInfo"></param>
        /// <param name="checkCard"></param>
        /// <param name="checkCos"></param>
        /// <returns></returns>
        public static bool IsContain(this DeckInfo deckInfo, bool checkCard = true, bool checkCos = true)
        {
            bool isContainCard = false;
            bool isContainCostume = false;

            // A card counts as present as soon as any entry is non-empty; null and empty entries
            // are ignored.
            foreach (string cardId in deckInfo.PlayerCardIdList)
            {
                if (!string.IsNullOrEmpty(cardId))
                {
                    isContainCard = true;
                    break;
                }
            }

            if (!string.IsNullOrEmpty(deckInfo.HeadPlayerCostumeId) ||
                !string.IsNullOrEmpty(deckInfo.BodyPlayerCostumeId) ||
                !string.IsNullOrEmpty(deckInfo.FootPlayerCostumeId))
            {
                isContainCostume = true;
            }

            // The flags pick which kind of presence counts: both set means either, one set means
            // just that kind, and neither set means false; e.g. a deck with only a head costume
            // returns true by default but false with checkCos off.
            if (checkCard)
            {
                if (checkCos)
                {
                    return isContainCard || isContainCostume;
                }
                else
                {
                    return isContainCard;
                }
            }
            else
            {
                if (checkCos)
                {
                    return isContainCostume;
                }
            }

            return false;
        }

        public static int GetTotalStageLp(this DeckInfo deckInfo)
        {
            int totalLp = 0;

            // Iterating the player's card list rather than the deck's id list means an id listed
            // twice in the deck is counted once, and ids with no owned card add nothing.
            IEnumerable<PlayerCardInfo> cardList = DataManager.PlayerData.CardList.Where(card => CheckId(deckInfo, card.CardInfo.PlayerCardId));

            foreach (PlayerCardInfo card in cardList)
            {
                totalLp += card.CardInfo.StageLp;
            }

            // Find returns the first owned costume whose id matches, or null when none does, in
            // which case that slot adds nothing.
            PlayerCostumeInfo cosHead = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.PlayerCostumeId == deckInfo.HeadPlayerCostumeId);

            if (cosHead != null)
            {
                totalLp += cosHead.CostumeInfo.StageLp;
            }

            PlayerCostumeInfo cosBody = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.PlayerCostumeId == deckInfo.BodyPlayerCostumeId);

            if (cosBody != null)
            {
                totalLp += cosBody.CostumeInfo.StageLp;
            }

            PlayerCostumeInfo cosFoot = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.PlayerCostumeId == deckInfo.FootPlayerCostumeId);

            if (cosFoot != null)
            {
                totalLp += cosFoot.CostumeInfo.StageLp;
            }

            return totalLp;
        }

        public static int GetTotalPerformanceByAttribute(this DeckInfo deckInfo, ValdezoAttribute attribute)
        {
            int totalPerformance = 0;

            IEnumerable<PlayerCardInfo> cardList = DataManager.PlayerData.CardList.Where(card => CheckId(deckInfo, card.CardInfo.PlayerCardId));

            foreach (PlayerCardInfo card in cardList)
            {
                // Cards contribute their heart-adjusted performance (Attack plus 4% per friendship
                // heart), while the costumes below add their plain Attack.
                totalPerformance += card.GetHeartAdjustedPerformance();
            }

            PlayerCostumeInfo cosHead = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.PlayerCostumeId == deckInfo.HeadPlayerCostumeId);

            if (cosHead != null)
            {
                totalPerformance += cosHead.CostumeInfo.Attack;
            }

            PlayerCostumeInfo cosBody = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.PlayerCostumeId == deckInfo.BodyPlayerCostumeId);

            if (cosBody != null)
            {
                totalPerformance += cosBody.CostumeInfo.Attack;
            }

            PlayerCostumeInfo cosFoot = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.PlayerCostumeId == deckInfo.FootPlayerCostumeId);

            if (cosFoot != null)
            {
                totalPerformance += cosFoot.CostumeInfo.Attack;
            }

            return totalPerformance;
        }

        public static int GetTotalExtraPerformanceByAttribute(this DeckInfo deckInfo, ValdezoAttribute attribute)
        {
            // Categories are compared as integers, so the attribute is converted once to the
            // number stored in MasterCard.Category and MasterCostume.Category.
            int attributeNo = ValdezoAttributeConverter.ConvertIntFromValdezoAttribute(attribute);

            int totalPerformance = deckInfo.GetTotalPerformanceByAttribute(attribute);

            IEnumerable<PlayerCardInfo> cardList = DataManager.PlayerData.CardList
                .Where(card => CheckId(deckInfo, card.CardInfo.PlayerCardId))
                .Where(card => card.MasterCard.Category == attributeNo);

            foreach (PlayerCardInfo card in cardList)
            {
                // Each card in the category adds Attack × 4000 / 10000 on top of the base total;
                // e.g. Attack 2500 adds 1000, and 2501 also adds 1000 because integer division
                // truncates.
                totalPerformance += GetExtraPerformance(card.CardInfo.Attack);
            }

            PlayerCostumeInfo cosHead = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.PlayerCostumeId == deckInfo.HeadPlayerCostumeId);

            if (cosHead != null && cosHead.MasterCostume.Category == attributeNo)
            {
                totalPerformance += GetExtraPerformance(cosHead.CostumeInfo.Attack, false);
            }

            PlayerCostumeInfo cosBody = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.PlayerCostumeId == deckInfo.BodyPlayerCostumeId);

            if (cosBody != null && cosBody.MasterCostume.Category == attributeNo)
            {
                totalPerformance += GetExtraPerformance(cosBody.CostumeInfo.Attack, false);
            }

            PlayerCostumeInfo cosFoot = DataManager.PlayerData.CostumeList.Find(obj => obj.CostumeInfo.PlayerCostumeId == deckInfo.FootPlayerCostumeId);

            if (cosFoot != null && cosFoot.MasterCostume.Category == attributeNo)
            {
                totalPerformance += GetExtraPerformance(cosFoot.CostumeInfo.Attack, false);
            }

            return totalPerformance;
        }

        public static int GetDiffExtraPerformanceByAttribute(this DeckInfo deckInfo, ValdezoAttribute attribute)
        {
            // Both totals are rebuilt from the player lists, so the difference is just the
            // category bonus; e.g. one matching card with Attack 2500 and nothing else matching
            // gives 1000.
            return deckInfo.GetTotalExtraPerformanceByAttribute(attribute) - deckInfo.GetTotalPerformanceByAttribute(attribute);
        }

        /// <summary>
        /// カードと衣装で乗算値が違うので分けて計算する
        /// </summary>
        /// <param name="attack"></param>
        /// <param name="isCard"></param>
        /// <returns></returns>
        private static int GetExtraPerformance(int attack, bool isCard = true)
        {
            // Both branches apply 40%, truncated; the int product stays exact only while attack is
            // at most 536,870, above which attack × 4000 exceeds int.MaxValue.
            if (isCard)
            {
                return attack * 4000 / 10000;
            }
            else
            {
                return attack * 4000 / 10000;
            }
        }

        private static bool CheckId(this DeckInfo deckInfo, string cardId)
        {
            // Find returns the element itself, so a null cardId yields null whether or not the
            // list holds a null, and a null id never counts as contained.
            string result = deckInfo.PlayerCardIdList.Find(x => x == cardId);

            return !(result == null);
        }
    }
}
