/*
 * GirlAdvanceData holds the state of one card evolution: the chosen base card, the material card
 * or material item, the resulting card, the gal cost and the pre-evolution values. The two reset
 * methods clear different parts of that state. The check methods read the player's data from
 * DataManager.PlayerData to decide whether a card can evolve, has a material partner, and can be
 * paid for. The item path runs CheckUseEvolveItem into IsEvolveItemPublicTime and then
 * IsEnoughEvolveItemNum, which uses GetNeedEvolveItemCount to look up the required count for each
 * item's rarity.
 */
using System;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Debug;

namespace Valdezo.Scene.Home.Girls.Advance
{
    public class GirlAdvanceData
    {
        /// <summary>
        /// Groups the player's owned item, its master record and its usage terms into one unit, so
        /// they can be stored together as MaterialItem_.
        /// </summary>
        public class PlayerEvolveItemInfo
        {
            /// <summary>
            /// 所持アイテム.
            /// </summary>
            public CardEvolveItemInfo itemInfo_;

            /// <summary>
            /// マスターアイテム.
            /// </summary>
            public MasterCardEvolveItem masterItem_;

            /// <summary>
            /// マスターアイテム条件.
            /// </summary>
            public MasterCardEvolveItemTerms masterItemTerms_;
        }

        /// <summary>
        /// Only ResetAllData clears the base card; ResetMaterialData leaves it selected.
        /// </summary>
        public PlayerCardInfo BaseGirl_
        {
            get;
            set;
        }

        public PlayerCardInfo MaterialGirl_
        {
            get;
            set;
        }

        public PlayerEvolveItemInfo MaterialItem_
        {
            get;
            set;
        }

        public PlayerCardInfo ResultGirl_
        {
            get;
            set;
        }

        /// <summary>
        /// Both reset methods set this back to 0; no method in this class computes it.
        /// </summary>
        public int RequireGal_
        {
            get;
            set;
        }

        /// <summary>
        /// 進化前の最大レベル.
        /// </summary>
        public int beforeMaxLevel
        {
            // None of the before values, nor EvolveInfo_, is touched by either reset method, so
            // each keeps its last assigned value until it is set again.
            get;
            set;
        }

        /// <summary>
        /// 進化前の定義.
        /// </summary>
        public int beforeFavorite
        {
            get;
            set;
        }

        /// <summary>
        /// 進化前の最大定義値.
        /// </summary>
        public int beforeMaxFavorite
        {
            get;
            set;
        }

        /// <summary>
        /// 進化用データ.
        /// </summary>
        public EvolveInfo EvolveInfo_
        {
            get;
            set;
        }

        /// <summary>
        /// 素材キャラ データの初期化
        /// </summary>
        public void ResetMaterialData()
        {
            // Clears the material choice together with ResultGirl_ and RequireGal_, which come
            // after that choice, and leaves BaseGirl_ in place.
            MaterialGirl_ = null;
            MaterialItem_ = null;
            ResultGirl_ = null;
            RequireGal_ = 0;
        }

        /// <summary>
        /// 進化系データの初期化。
        /// </summary>
        public void ResetAllData()
        {
            // Does the same as ResetMaterialData and also drops BaseGirl_.
            BaseGirl_ = null;
            MaterialGirl_ = null;
            MaterialItem_ = null;
            ResultGirl_ = null;
            RequireGal_ = 0;
        }

        /// <summary>
        /// キャラを選択出来るかどうかをチェック
        /// 素材キャラ候補を検索し、ベースキャラに一致して、
        /// なおかつ、進化レベルがベースキャラ以下であるものが、
        /// 一人でも存在していればreturn true、いなければreturn falseを返す　</summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public bool SearchMaterialCard(PlayerCardInfo card)
        {
            // Returns on the first card that qualifies, so the result is true when at least one
            // other owned card qualifies, and false for an empty list.
            List<PlayerCardInfo> list = DataManager.PlayerData.CardList;
            for (int i = 0; i < list.Count; i++)
            {
                // A candidate is skipped if its group differs, if its evolve level is higher than
                // the base card's, or if it is the base card itself. For example, with a base at
                // level 1, a same-group card at level 2 is skipped, while a different card at
                // level 1 returns true.
                if (card.MasterCard.Group_id != list[i].MasterCard.Group_id   //元と異なるグループID
                    || card.MasterCard.Evolve_level < list[i].MasterCard.Evolve_level //進化済みは素材キャラとして表示しない
                    || card.CardInfo.PlayerCardId == list[i].CardInfo.PlayerCardId)
                {
                    continue;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 進化可能かチェック.
        /// </summary>
        /// <param name="card"></param>
        /// <returns></returns>
        public bool CheckEvolve(PlayerCardInfo card)
        {
            // Only these two master values are checked. A zero permit, or level 3 as the cap,
            // blocks evolution; any other combination passes.
            if (card.MasterCard.Evolve_permit == 0 ||
                card.MasterCard.Evolve_level == 3) // カンストは進化不可
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 進化に必要なガルで対応できるか.
        /// </summary>
        /// <param name="cardInfo"></param>
        /// <returns></returns>
        public bool IsEnoughEvolveGal(PlayerCardInfo cardInfo)
        {
            int ownGal = DataManager.PlayerData.PlayerInfo.GalCount;
            int evolveGal = cardInfo.MasterCardRarity.Evolve_money;
            // Owning zero gal fails even when the cost is 0. Otherwise the check passes when the
            // cost is no more than what is owned: owning 500 passes a cost of 500 and owning 499
            // fails it.
            if (ownGal == 0 || evolveGal > ownGal)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 進化アイテムの使用可能をチェック.
        /// </summary>
        /// <param name="masterTerms"></param>
        /// <returns></returns>
        public bool CheckUseEvolveItem(MasterCardEvolveItemTerms masterTerms)
        {
            // Null terms and terms whose start time has not been reached both return false before
            // the owned items are scanned.
            if (null == masterTerms)
            {
                return false;
            }

            // アイテム進化の期間外ならfalse.
            if (!IsEvolveItemPublicTime(masterTerms))
            {
                return false;
            }

            // Null entries are skipped. Each item's own rarity selects which count from the terms
            // it must meet, and the first item that meets it ends the scan with true.
            foreach (var itemInfo in DataManager.PlayerData.CardEvolveItemList)
            {
                if (null == itemInfo)
                {
                    continue;
                }

                MasterCardEvolveItem masterItem = FindData.GetMasterCardEvolveItem(itemInfo.CardEvolveItemId);
                
                // 一つでも条件の必要数を上回るアイテムが存在していたら進化可能.
                if (IsEnoughEvolveItemNum(itemInfo, masterItem, masterTerms))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// アイテムが存在しているかどうかのチェック.
        /// </summary>
        /// <param name="masterTerms"></param>
        /// <returns></returns>
        public bool IsAvailableEvolveItem(MasterCardEvolveItemTerms masterTerms)
        {
            if (null == masterTerms)
            {
                return false;
            }
            // Looks only at the terms, not at owned items. It is true when any rarity requires one
            // or more items, so counts 0, 0 and 2 give true.
            return masterTerms.Item_r_count >= 1 || masterTerms.Item_sr_count >= 1 || masterTerms.Item_ssr_count >= 1;
        }

        /// <summary>
        /// 指定のアイテムが条件を満たしているかどうか.
        /// </summary>
        /// <param name="itemInfo"></param>
        /// <param name="masterItem"></param>
        /// <param name="masterTerms"></param>
        /// <returns></returns>
        public bool IsEnoughEvolveItemNum(CardEvolveItemInfo itemInfo, MasterCardEvolveItem masterItem, MasterCardEvolveItemTerms masterTerms)
        {
            // The need is looked up before the null check on itemInfo. A need of 0, whether the
            // rarity is not required or is unknown, always yields false. With a need of 3, an
            // owned count of 3 passes and 2 fails.
            int needNum = GetNeedEvolveItemCount(masterTerms, (Rarity)masterItem.Rarity);

            if (null == itemInfo ||
                needNum <= 0 ||
                needNum > itemInfo.Count)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 指定のアイテムが進化期間内かどうか.
        /// </summary>
        /// <param name="masterTerms"></param>
        /// <returns></returns>
        public bool IsEvolveItemPublicTime(MasterCardEvolveItemTerms masterTerms)
        {
            if (null == masterTerms)
            {
                Log.WithStack("masterTerms is null", false);
                return false;
            }
            // Only the start date is compared with game time, and a start equal to the current
            // time counts as open.
            return masterTerms.Start_date <= DataManager.Instance.GetGameTime();
        }

        /// <summary>
        /// 指定レアリティの必要数を返す.
        /// </summary>
        /// <param name="masterTerms"></param>
        /// <param name="rarity"></param>
        /// <returns></returns>
        public int GetNeedEvolveItemCount(MasterCardEvolveItemTerms masterTerms, Rarity rarity)
        {
            if (null == masterTerms)
            {
                // Returning 0 here makes IsEnoughEvolveItemNum report false for any item.
                Log.WithStack("MasterCardEvolveItemTerms is null.", false);
                return 0;
            }

            switch (rarity)
            {
                case Rarity.R:
                    return masterTerms.Item_r_count;
                case Rarity.SR:
                    return masterTerms.Item_sr_count;
                case Rarity.SSR:
                    return masterTerms.Item_ssr_count;
                // Any rarity other than R, SR or SSR is logged and falls through to return 0.
                default:
                    Log.WithStack("rarity is out range.", true);
                    break;
            }
            return 0;
        }
    }
}
