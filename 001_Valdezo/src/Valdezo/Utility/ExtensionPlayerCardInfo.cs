/*
 * Derives a card's performance from its master data and current state. The evolve level sets a
 * heart count, and Friendly_max is split into that many equal steps. Each step the card's Friendly
 * value fills adds 4% of Attack. GetStandardAdjustedPerformance adds a further 40% of Attack when
 * the card's category matches, and ExtensionDeckInfo sums GetHeartAdjustedPerformance over a deck.
 */
namespace Valdezo.Utility
{
    public static class ExtensionPlayerCardInfo
    {
        public static int GetHeartValue(this PlayerCardInfo info)
        {
            int result = 0;

            // Evolve levels 0 and 1 give 1, level 2 gives 2 and level 3 gives 5; any other level
            // logs an error and gives 0.
            switch (info.MasterCard.Evolve_level)
            {
                case 0:
                    result = 1;
                    break;

                case 1:
                    result = 1;
                    break;

                case 2:
                    result = 2;
                    break;

                case 3:
                    result = 5;
                    break;

                default:
                    Debug.Log.Error("The evolve level exceeds the specified range. : " + info.MasterCard.Evolve_level);
                    break;
            }

            return result;
        }

        public static int GetCurrentFriendlyHeartNum(this PlayerCardInfo info)
        {
            int maxFriendly = info.MasterCard.Friendly_max;
            int partition = GetHeartValue(info);

            // A heart value of 0 short-circuits to 1 heart, which also avoids dividing by zero
            // below.
            if (partition == 0)
            {
                return 1;
            }

            // E.g. Friendly_max 100 at level 3 gives steps of 20, so Friendly 45 means 2 hearts; a
            // Friendly_max below the heart value makes the step 0, and the next division throws.
            int friendlyPartition = maxFriendly / partition;
            return info.CardInfo.Friendly / friendlyPartition;
        }

        public static int GetHeartAdjustedPerformance(this PlayerCardInfo info)
        {
            int result = info.CardInfo.Attack;
            // Each heart adds 400/10000 of Attack, multiplied out before dividing; e.g. Attack
            // 2000 with 2 hearts gives 2000 + 160 = 2160.
            result = result + 400 * GetCurrentFriendlyHeartNum(info) * info.CardInfo.Attack / 10000;

            return result;
        }

        public static int GetStandardAdjustedPerformance(this PlayerCardInfo info, int attribute)
        {
            int performance = GetHeartAdjustedPerformance(info);
            // A matching category adds 40% of the unadjusted Attack; continuing the example, 2160
            // + 800 = 2960.
            performance = performance + ((attribute == info.MasterCard.Category) ? info.CardInfo.Attack * 4000 / 10000 : 0);
            return performance;
        }

        /// <summary>
        /// ノーマルスキル発動可能な楽曲で使用を想定した女の子のボイスをキャッシュへ登録する
        /// </summary>
        public static void RegistGirlsNormalSkillVoiceToHistory(this PlayerCardInfo info)
        {
            // Cards without master data are skipped; otherwise CacheResetBy is called on the
            // CardVoiceLibraryManager singleton with the master card's Group_id.
            if (info == null || info.MasterCard == null)
            {
                return;
            }

            Valdezo.Card.CardVoiceLibraryManager.Instance.CacheResetBy(info.MasterCard.Group_id);
        }
    }
}
