// A stand-in for the game's server: gacha, shop and purchases (a purchase is never paid here), and the tutorial.
using System;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Utility;

namespace GameServer
{
    using Map = Dictionary<string, object>;

    public partial class Api
    {
        /// <summary>The stones of an LP full recovery: master_config 200, as the game's no-LP pop-ups read it.</summary>
        private int LpRecoveryStone
        {
            get { return configParam(ValdezoConfig.MasterConfigId_LpFullRecoveryCost); }
        }

        /// <summary>A master_config row's param (100: a continue's stones, 200: an LP full recovery's).</summary>
        private int configParam(int configId)
        {
            return int.Parse(files_.Table("master_config").First(c => c["config_id"] == configId.ToString())["param"]);
        }
        /// <summary>The month's purchases in yen: none, as the store never charges here.</summary>
        private const int MonthPurchaseTotal = 0;
        private const int LimitStone = 10;
        private const int LimitUnit = 5;
        /// <summary>The type of the free gacha in data/gacha.tsv, drawn with friend points.</summary>
        private const string FreeType = "2";
        /// <summary>The type of a ticket gacha in data/gacha.tsv, drawn with the tickets of its ticket item id (its last column).</summary>
        private const string TicketType = "3";

        private void addShopHandlers()
        {
            var h = handlers_;
            h["gacha/getstatus"] = (p, r) =>
            {
                List<Map> list = files_.Lines("gacha.tsv").Where(c => c[0] == "gacha").Select(c => new Map {
                    { "GachaId", int.Parse(c[1]) }, { "Type", int.Parse(c[2]) }, { "Cost1", int.Parse(c[3]) }, { "Cost11", int.Parse(c[4]) },
                    { "DailyCost", 0 }, { "DailyOpenFlag", p.DailyGachaUsed == 0 }, { "Description", c[5] }, { "Description11", c[5] },
                    { "StartDate", Now() - 86400 }, { "EndDate", Now() + 30 * 86400 }, { "FreeChance", c[2] == FreeType && p.FreeGachaUsed == 0 ? 1 : 0 },
                    { "TicketItemId", c[2] == TicketType ? int.Parse(c[6]) : 0 }, { "DescriptionUrl", "/gacha/" + c[1] + ".html" },
                    { "IsTicketGacha11Flag", c[2] == TicketType && int.Parse(c[4]) > 0 },
                }).ToList();
                return new Map { { "GachaStatusCount", list.Count }, { "GachaStatusList", list }, { "Gacha11", 1 }, { "TicketInfoList", p.List("ticket") } };
            };
            h["gacha/lot"] = (p, r) =>
            {
                string[] gacha = files_.Lines("gacha.tsv").FirstOrDefault(c => c[0] == "gacha" && c[1] == r.Str("GachaId"));
                if (gacha == null)
                {
                    throw new Refusal(1200, "no gacha " + r.Str("GachaId"));
                }
                int count = Math.Max(1, r.Int("LotCount"));
                bool daily = r.Int("DailyFlag") == 1;
                if (daily && p.DailyGachaUsed != 0)
                {
                    throw new Refusal(1201, "the free draw of today is used");
                }
                // The free gacha's first draw of the day is free, the others cost friend points.
                bool free = gacha[2] == FreeType;
                bool freeChance = free && count == 1 && p.FreeGachaUsed == 0;
                if (free && !freeChance)
                {
                    payPoints(p, int.Parse(gacha[3]) * count);
                }
                else if (gacha[2] == TicketType)
                {
                    payTickets(p, int.Parse(gacha[6]), count >= 11 ? int.Parse(gacha[4]) : int.Parse(gacha[3]) * count);
                }
                else if (!free && !daily)
                {
                    pay(p, count >= 11 ? int.Parse(gacha[4]) : int.Parse(gacha[3]) * count);
                }
                p.DailyGachaUsed = daily ? 1 : p.DailyGachaUsed;
                p.FreeGachaUsed = freeChance ? 1 : p.FreeGachaUsed;
                Map answer = draw(p, gacha[1], count);
                answer["PlayerInfo"] = p.Info;
                answer["DailyFlag"] = daily;
                answer["DailyOpenFlag"] = p.DailyGachaUsed == 0;
                answer["ConnectionTime"] = Now();
                answer["TicketInfoList"] = p.List("ticket");
                return answer;
            };
            h["tutorial/gachalots"] = (p, r) => p.TutorialDraw ?? (p.TutorialDraw = draw(p, files_.Lines("gacha.tsv").First(c => c[0] == "gacha")[1], 1, "1"));
            h["tutorial/setstatus"] = (p, r) =>
            {
                p.TutorialState = r.Int("Status");
                return new Map();
            };
            h["tutorial/close"] = (p, r) =>
            {
                p.TutorialState = (int)TutorialData.tutorialStatusType.TutorialFinished;
                return new Map();
            };

            h["shop/list"] = (p, r) =>
            {
                List<Map> products = Products().Select(c => new Map {
                    { "ProductId", c[0] }, { "ProductName", c[1] }, { "PriceJpy", int.Parse(c[2]) }, { "PaidAmount", int.Parse(c[3]) }, { "StockId", int.Parse(c[4]) }, { "AdditionalAmount", int.Parse(c[5]) },
                }).ToList();
                return new Map {
                    { "PlayerInfo", p.Info }, { "IsBirthdayRegist", p.Profile.ContainsKey("Birthday") ? 1 : 0 }, { "LpFullRecoveryStone", LpRecoveryStone }, { "CardLimitUnit", LimitUnit },
                    { "CardLimitStone", LimitStone }, { "CardLimitPurchaseRoof", 100 }, { "CardLimitPurchased", p.LimitPurchased.GetValueOrDefault("CardLimit") }, { "CostumeLimitUnit", LimitUnit }, { "CostumeLimitStone", LimitStone },
                    { "CostumeLimitPurchaseRoof", 100 }, { "CostumeLimitPurchased", p.LimitPurchased.GetValueOrDefault("CostumeLimit") }, { "ProductCount", products.Count }, { "ProductList", products },
                };
            };
            // The platform never has a purchase as charged, so no stones are registered.
            h["shop/buystoneregist"] = (p, r) => { throw new Refusal(1100, "the purchase is not paid"); };
            h["shop/lpfullrecovery"] = (p, r) =>
            {
                pay(p, LpRecoveryStone);
                // The full recovery adds LpMax to the LP below the full (PlayerStatusBar.GetLpWhenRecovered).
                p.Info["Lp"] = Math.Min(p.Int("Lp"), p.Int("LpMax") - 1) + p.Int("LpMax");
                return new Map { { "PlayerInfo", p.Info }, { "IsStoneUpdate", 1 } };
            };
            h["shop/buycardlimit"] = (p, r) => buyLimit(p, "CardLimit");
            h["shop/buycostumelimit"] = (p, r) => buyLimit(p, "CostumeLimit");
            h["purchase/getstone"] = (p, r) => new Map { { "StoneInfo", p.Stone } };
            h["purchase/getinfo"] = (p, r) => new Map { { "RequestUserId", p.Code }, { "StoneCount", p.Stone["StoneCount"] } };
            h["purchase/getpurchasemonth"] = (p, r) => new Map { { "Birthday", p.Profile.ContainsKey("Birthday") ? p.Profile["Birthday"] : string.Empty }, { "PurchaseTotal", MonthPurchaseTotal.ToString() } };
            // The spending alert: when the month's purchases and this price pass the threshold in yen of data/purchase_threshold.tsv (none by default).
            h["purchase/checkalert"] = (p, r) =>
            {
                string[] threshold = files_.Setting("purchase_threshold.tsv");
                bool over = threshold != null && MonthPurchaseTotal + r.Int("PurchasePrice") > int.Parse(threshold[0]);
                return new Map { { "AlertDisp", over ? 1 : 0 }, { "PurchaseThreshold", over ? threshold[0] : string.Empty } };
            };
            h["purchase/setbirthday"] = (p, r) => new Map { { "BirthDay", p.Profile["Birthday"] = r.Int("BirthYear") + "/" + r.Int("BirthMonth") + "/" + r.Int("BirthDay") } };
        }

        /// <summary>The store's products (id, name, price in yen, stones, stock id, bonus stones), from data/shop.tsv.</summary>
        public List<string[]> Products()
        {
            return files_.Lines("shop.tsv");
        }

        /// <summary>Takes stones, the earned ones first; refuses when they don't reach.</summary>
        private static void pay(Player p, int stones)
        {
            int earned = Convert.ToInt32(p.Stone["EarnedBalance"]);
            int paid = Convert.ToInt32(p.Stone["PaidBalance"]);
            if (earned + paid < stones)
            {
                throw new Refusal(1202, "not enough stones");
            }
            int fromEarned = Math.Min(earned, stones);
            p.Stone["EarnedBalance"] = earned - fromEarned;
            p.Stone["PaidBalance"] = paid - (stones - fromEarned);
            p.Stone["StoneCount"] = earned + paid - stones;
        }

        /// <summary>Takes friend points; refuses when they don't reach.</summary>
        private static void payPoints(Player p, int points)
        {
            if (p.Int("GachaPoint") < points)
            {
                throw new Refusal(1203, "not enough friend points");
            }
            p.Add("GachaPoint", -points);
        }

        /// <summary>Takes a ticket item's tickets; refuses when they don't reach.</summary>
        private static void payTickets(Player p, int ticketItemId, int tickets)
        {
            Map ticket = p.Find("ticket", "TicketItemId", ticketItemId);
            if (ticket == null || Convert.ToInt32(ticket["TicketCount"]) < tickets)
            {
                throw new Refusal(1204, "not enough tickets");
            }
            ticket["TicketCount"] = Convert.ToInt32(ticket["TicketCount"]) - tickets;
        }

        private static Map buyLimit(Player p, string key)
        {
            pay(p, LimitStone);
            p.Add(key, LimitUnit);
            p.LimitPurchased[key] = p.LimitPurchased.GetValueOrDefault(key) + LimitUnit;
            return new Map { { "PlayerInfo", p.Info }, { "IsStoneUpdate", 1 } };
        }

        /// <summary>Draws count lots of a gacha from master_gacha by lottery_value (category 1 card, 2 costume), of the category given if one is (the tutorial's free draw brings a girl).</summary>
        private Map draw(Player p, string gachaId, int count, string lotCategory = null)
        {
            List<Dictionary<string, string>> lots = files_.Table("master_gacha").Where(c => c["gacha_id"] == gachaId && (lotCategory == null || c["category"] == lotCategory)).ToList();
            int total = lots.Sum(c => int.Parse(c["lottery_value"]));
            var results = new List<Map>();
            var cards = new List<Map>();
            var costumes = new List<Map>();
            for (int i = 0; i < count && total > 0; i++)
            {
                int roll = random_.Next(total);
                Dictionary<string, string> lot = lots.First(c => (roll -= int.Parse(c["lottery_value"])) < 0);
                int category = int.Parse(lot["category"]);
                int id = int.Parse(lot["master_id"]);
                results.Add(new Map { { "Category", category }, { "MasterId", id } });
                if (category == 1)
                {
                    cards.Add(AddCard(p, id));
                }
                else
                {
                    costumes.Add(AddCostume(p, id));
                }
            }
            return new Map {
                { "GachaResultCount", results.Count }, { "GachaResultList", results }, { "AddCardCount", cards.Count }, { "AddCardList", cards },
                { "AddCostumeCount", costumes.Count }, { "AddCostumeList", costumes },
            };
        }
    }
}
