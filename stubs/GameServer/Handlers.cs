// A stand-in for the game's server: what each API path does to the player's state and answers.
using System;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Scene.InGame;
using Valdezo.Utility;

namespace GameServer
{
    using Map = Dictionary<string, object>;
    using Row = Dictionary<string, string>;

    public partial class Api
    {
        private readonly Random random_ = new Random();

        /// <summary>One handler a path; the Schema fills every field a handler leaves out.</summary>
        private void addHandlers()
        {
            var h = handlers_;
            // 起動・管理
            h["manage/regist"] = (p, r) => regist(newPlayer(r.Str("UserToken"), r.Str("DeviceId")));
            h["manage/reregist"] = (p, r) =>
            {
                // The account taken over answers to a new client id on this device; the old device's is refused.
                Player moved = FindByUserToken(r.Str("UserToken"));
                if (moved == null)
                {
                    return regist(newPlayer(r.Str("UserToken"), r.Str("DeviceId")));
                }
                moved.ClientId = Guid.NewGuid().ToString("N");
                return regist(moved);
            };
            h["manage/getplayertoken"] = (p, r) =>
            {
                Player player = players_.Find(x => x.ClientId == r.Str("ClientId"));
                if (player == null)
                {
                    throw new Refusal(300, "unknown client id");
                }
                player.PlayerToken = Guid.NewGuid().ToString("N");
                return new Map { { "PlayerToken", player.PlayerToken } };
            };
            h["manage/title"] = (p, r) => new Map();
            h["manage/check"] = (p, r) => new Map();
            h["migration/upload"] = (p, r) =>
            {
                p.MigrationData = r.Str("Data");
                p.MigrationTime = Now();
                return new Map { { "DataLen", p.MigrationData.Length }, { "Sha1", CryptUtility.GetSha1Hash(p.MigrationData) }, { "UploadTime", p.MigrationTime } };
            };
            h["migration/download"] = (p, r) => new Map { { "Result", 1 }, { "Data", p.MigrationData }, { "UploadTime", p.MigrationTime } };

            // ホーム・プロフィール
            h["home/login"] = (p, r) => login(p);
            // The election button (data/election.tsv, none by default; read at each call: its title, its badge and its page's address, at tabs)
            // shows while the file is there (WebPageButtonStatus 1); its tap opens the page (webpagestart), its close sets the title and badge again.
            h["home/gethomeinfo"] = (p, r) =>
            {
                string[] election = files_.Setting("election.tsv");
                return new Map {
                    { "PlayerInfo", p.Info }, { "FreeGachaUsed", p.FreeGachaUsed }, { "NewFriendApplyCount", p.Received.Count },
                    { "NewFriendCount", p.UncheckedFriends.Count }, { "NewMessageCount", p.UncheckedMessages.Values.Sum() },
                    { "GiftBoxCount", p.List("gift").Count }, { "ResistDate", p.ResistDate }, { "ReviewPopupStatus", p.ReviewPopupStatus },
                    { "BannerList", files_.Lines("banner.tsv").Select(c => new Map { { "ImagePath", c[0] }, { "Link", c[1] } }).ToList() },
                    { "LessonTimeList", lessonTimes() },
                    { "WebPageButtonStatus", election != null ? 1 : 0 }, { "WebPageButtonTitle", election?[0] }, { "WebPageButtonBadge", election?[1] },
                };
            };
            h["home/setfavoriteavatar"] = (p, r) => set(p, "FavoritePlayerAvatarId", "PlayerAvatarId", r.Str("PlayerAvatarId"));
            h["home/setleadcard"] = (p, r) => set(p, "LeadPlayerCardId", "PlayerCardId", r.Str("PlayerCardId"));
            h["home/webpagestart"] = (p, r) => new Map { { "WebPageButtonStatus", r.Int("WebPageButtonStatus") }, { "WebPageURL", files_.Setting("election.tsv")?[2] } };
            h["home/webpageend"] = (p, r) =>
            {
                string[] election = files_.Setting("election.tsv");
                return new Map { { "WebPageButtonStatus", r.Int("WebPageButtonStatus") }, { "WebPageButtonTitle", election?[0] }, { "WebPageButtonBadge", election?[1] } };
            };
            h["player/getstatus"] = (p, r) => new Map { { "PlayerInfo", p.Info } };
            h["profile/get"] = (p, r) => profile(p);
            h["profile/other"] = (p, r) => new Map { { "GuestProfile", guest(byCode(r.Str("PlayerCode")), p) } };
            h["profile/setname"] = (p, r) =>
            {
                foreach (string key in new[] { "LastName", "FirstName", "NickName" })
                {
                    p.Profile[key] = r.Str(key);
                }
                return new Map(p.Profile);
            };
            h["profile/setcomment"] = (p, r) => new Map { { "Comment", p.Profile["Comment"] = r.Str("Comment") } };

            // カード・コスチューム・アバター
            h["card/list"] = (p, r) => new Map { { "CardCount", p.List("card").Count }, { "CardList", p.List("card") } };
            h["card/protect"] = (p, r) => protect(p, "card", "PlayerCardId", r);
            h["costume/protect"] = (p, r) => protect(p, "costume", "PlayerCostumeId", r);
            h["card/sell"] = (p, r) => sell(p, "card", "PlayerCardId", r.Strs("SellPlayerCardList"), "DeletedPlayerCardList");
            h["costume/sell"] = (p, r) => sell(p, "costume", "PlayerCostumeId", r.Strs("SellPlayerCostumeList"), "DeletedPlayerCostumeList");
            h["card/evolve"] = (p, r) =>
            {
                // 進化 as the evolve screens reckon it (AdvanceInfoDisplay): the girl becomes the first master card of her group
                // with a higher evolve_level, at her level; a partner girl adds her affection (up to the new friendly_max) and
                // is taken, or the evolution items master_card_evolve_item_terms asks of the item's rarity are taken; it
                // costs master_card_rarity's evolve_money of her rarity.
                Map card = held(p, "card", "PlayerCardId", r.Str("BasePlayerCardId"));
                Row master = cardMaster(card);
                Row next = files_.Table("master_card").FirstOrDefault(m => m["group_id"] == master["group_id"] && int.Parse(m["evolve_level"]) > int.Parse(master["evolve_level"]));
                if (next == null)
                {
                    throw new Refusal(1000, "card " + master["card_id"] + " has no evolution");
                }
                string material = r.Str("MaterialPlayerCardId");
                int friendly = Convert.ToInt32(card["Friendly"]);
                var items = new List<Map>();
                if (material.Length > 0)
                {
                    friendly += Convert.ToInt32(held(p, "card", "PlayerCardId", material)["Friendly"]);
                    p.List("card").RemoveAll(c => (string)c["PlayerCardId"] == material);
                }
                else
                {
                    Map item = held(p, "evolveitem", "CardEvolveItemId", r.Str("CardEvolveItemId"));
                    Row terms = files_.Table("master_card_evolve_item_terms").First(t => t["card_id"] == master["card_id"]);
                    string rarity = files_.Table("master_card_evolve_item").First(m => m["card_evolve_item_id"] == item["CardEvolveItemId"].ToString())["rarity"];
                    item["Count"] = Convert.ToInt32(item["Count"]) - int.Parse(terms[rarity == "7" ? "item_ssr_count" : rarity == "5" ? "item_sr_count" : "item_r_count"]);
                    items.Add(item);
                }
                p.Add("GalCount", -int.Parse(files_.Table("master_card_rarity").First(m => m["rarity"] == master["rarity"])["evolve_money"]));
                card["CardId"] = int.Parse(next["card_id"]);
                card["Friendly"] = Math.Min(friendly, int.Parse(next["friendly_max"]));
                power(card, next, int.Parse(next["level_end"]));
                return new Map {
                    { "GalCount", p.Int("GalCount") }, { "EvolveInfo", new Map() }, { "PlayerCardInfo", card }, { "DeletedPlayerCardId", material },
                    { "CardEvolveItemCount", items.Count }, { "CardEvolveItemList", items },
                };
            };
            h["card/upgrade"] = (p, r) =>
            {
                // 特訓 as the lesson screen reckons it (GirlsUtility, LessonMaterialSelectDisplay): each partner gives its
                // material_exp, a fifth more when of the base's category; the exp fills master_card_level's levels up to
                // the card's level_end; each partner costs the base level's upgrade_money.
                Map card = held(p, "card", "PlayerCardId", r.Str("BasePlayerCardId"));
                Row master = cardMaster(card);
                List<string> materials = r.Strs("MaterialPlayerCardList");
                int exp = 0;
                foreach (Row material in materials.Select(id => cardMaster(held(p, "card", "PlayerCardId", id))))
                {
                    int materialExp = int.Parse(material["material_exp"]);
                    exp += materialExp + (material["category"] == master["category"] ? materialExp / 5 : 0);
                }
                int level = Convert.ToInt32(card["Level"]), before = level, total = Convert.ToInt32(card["Exp"]) + exp;
                Func<int, Row> levelRow = l => files_.Table("master_card_level").FirstOrDefault(c => int.Parse(c["card_level"]) == l);
                p.Add("GalCount", -(levelRow(level) != null ? int.Parse(levelRow(level)["upgrade_money"]) : 0) * materials.Count);
                for (Row row; level < int.Parse(master["level_end"]) && (row = levelRow(level)) != null && total >= int.Parse(row["exp_max"]); level++)
                {
                    total -= int.Parse(row["exp_max"]);
                }
                p.List("card").RemoveAll(c => materials.Contains((string)c["PlayerCardId"]));
                card["Level"] = level;
                card["Exp"] = total;
                return new Map {
                    { "GalCount", p.Int("GalCount") }, { "UpgradeInfo", new Map(power(card, master, int.Parse(master["level_end"]))) { { "TotalExp", exp }, { "RoseLevel", level - before } } },
                    { "PlayerCardInfo", card }, { "DeletedPlayerCardList", materials },
                };
            };
            h["costume/upgrade"] = (p, r) =>
            {
                // 強化 as CostumeUtility reckons it: each material gives its material_exp, a fifth more when of the base's
                // category; the exp fills master_costume_level's levels up to the cap (level_max_start, level_step more a
                // limit level); each material costs the base level's upgrade_money.
                Map costume = held(p, "costume", "PlayerCostumeId", r.Str("BasePlayerCostumeId"));
                Row master = costumeMaster(costume);
                List<string> materials = r.Strs("MaterialPlayerCostumeList");
                int exp = 0;
                foreach (Row material in materials.Select(id => costumeMaster(held(p, "costume", "PlayerCostumeId", id))))
                {
                    int materialExp = int.Parse(material["material_exp"]);
                    exp += materialExp + (material["category"] == master["category"] ? materialExp / 5 : 0);
                }
                int level = Convert.ToInt32(costume["Level"]), before = level, total = Convert.ToInt32(costume["Exp"]) + exp;
                int cap = int.Parse(master["level_max_start"]) + int.Parse(master["level_step"]) * Convert.ToInt32(costume["LimitLevel"]);
                Func<int, Row> levelRow = l => files_.Table("master_costume_level").FirstOrDefault(c => int.Parse(c["costume_level"]) == l);
                p.Add("GalCount", -(levelRow(level) != null ? int.Parse(levelRow(level)["upgrade_money"]) : 0) * materials.Count);
                for (Row row; level < cap && (row = levelRow(level)) != null && total >= int.Parse(row["exp_max"]); level++)
                {
                    total -= int.Parse(row["exp_max"]);
                }
                p.List("costume").RemoveAll(c => materials.Contains((string)c["PlayerCostumeId"]));
                costume["Level"] = level;
                costume["Exp"] = total;
                return new Map {
                    { "GalCount", p.Int("GalCount") }, { "UpgradeInfo", new Map(power(costume, master, costumeMaxLevel(master))) { { "TotalExp", exp }, { "RoseLevel", level - before } } },
                    { "PlayerCostumeInfo", costume }, { "DeletedPlayerCostumeList", materials },
                };
            };
            h["costume/limitbreak"] = (p, r) =>
            {
                // 限界突破: the next limit level costs master_costume_limit_money's money of the costume's rarity and
                // master_costume_limit_levelup's materials of the costume; the player's materials left come back.
                Map costume = held(p, "costume", "PlayerCostumeId", r.Str("BasePlayerCostumeId"));
                Row master = costumeMaster(costume);
                int next = Convert.ToInt32(costume["LimitLevel"]) + 1;
                Row money = files_.Table("master_costume_limit_money").FirstOrDefault(m => m["rarity"] == master["rarity"] && int.Parse(m["limit_level"]) == next);
                int gal = money != null ? int.Parse(money["money"]) : 0;
                foreach (Row need in files_.Table("master_costume_limit_levelup").Where(m => m["costume_id"] == master["costume_id"] && int.Parse(m["limit_level"]) == next))
                {
                    Map material = held(p, "limitmaterial", "CostumeLimitMaterialId", need["material_id"]);
                    material["Count"] = Convert.ToInt32(material["Count"]) - int.Parse(need["count"]);
                }
                p.List("limitmaterial").RemoveAll(m => Convert.ToInt32(m["Count"]) <= 0);
                p.Add("GalCount", -gal);
                costume["LimitLevel"] = next;
                return new Map {
                    { "GalCount", p.Int("GalCount") }, { "LimitbreakInfo", new Map { { "UseGal", gal }, { "RoseLimit", 1 } } },
                    { "PlayerCostumeInfo", costume }, { "CostumeLimitMaterialList", p.List("limitmaterial") },
                };
            };
            h["avatar/list"] = (p, r) => new Map { { "AvatarCount", p.List("avatar").Count }, { "AvatarList", p.List("avatar") }, { "PlayerInfo", p.Info } };
            h["avatar/invite"] = (p, r) =>
            {
                // one centre girl more (PlayerInfo's AvatarInviteCount: a new player's first girl is one, data/player.tsv), which the game holds against AvatarInviteLimit
                p.Add("AvatarInviteCount", 1);
                return new Map { { "PlayerInfo", p.Info }, { "AvatarInfo", AddAvatar(p, r.Int("AvatarId")) } };
            };
            h["avatar/levelup"] = (p, r) =>
            {
                Map avatar = held(p, "avatar", "PlayerAvatarId", r.Str("PlayerAvatarId"));
                // the talk costs the levelup_money of her level; the episodes of the level reached open
                Dictionary<string, string> level = files_.Table("master_avatar_level").FirstOrDefault(l => l["avatar_level"] == avatar["Level"].ToString());
                int cost = level != null ? int.Parse(level["levelup_money"]) : int.MaxValue;
                if (cost > p.Int("GalCount"))
                {
                    throw new Refusal(1001, "not enough gal");
                }
                p.Add("GalCount", -cost);
                avatar["Level"] = Convert.ToInt32(avatar["Level"]) + 1;
                List<Map> episodes = files_.Table("master_episode").Where(e => e["avatar_id"] == avatar["AvatarId"].ToString() && e["avatar_level"] == avatar["Level"].ToString())
                    .Select(e => new Map { { "EpisodeId", int.Parse(e["episode_id"]) }, { "Status", 0 } }).ToList();
                p.List("episode").AddRange(episodes);
                return new Map { { "GalCount", p.Int("GalCount") }, { "AvatarLevelupInfo", new Map { { "RoseLevel", 1 } } }, { "AvatarInfo", avatar }, { "AddAvatarEpisodeList", episodes } };
            };
            h["avatar/setcostume"] = (p, r) =>
            {
                Map avatar = held(p, "avatar", "PlayerAvatarId", r.Str("PlayerAvatarId"));
                foreach (string part in new[] { "Head", "Body", "Foot" })
                {
                    avatar["Equip" + part + "PlayerCostumeId"] = r.Str(part + "PlayerCostumeId");
                }
                return new Map { { "AvatarInfo", avatar } };
            };

            // ユニット
            h["deck/list"] = (p, r) => decks(p);
            h["deck/update"] = (p, r) =>
            {
                int index = r.Int("DeckIndex");
                // the deck of that index keeps its id
                var old = p.List("deck").FirstOrDefault(d => Convert.ToInt32(d["DeckIndex"]) == index);
                p.List("deck").RemoveAll(d => Convert.ToInt32(d["DeckIndex"]) == index);
                var deck = new Map { { "PlayerDeckId", old != null ? old["PlayerDeckId"] : p.NewId() }, { "DeckIndex", index }, { "PlayerCardIdList", r.Strs("PlayerCardIdList") } };
                foreach (string key in new[] { "Name", "PlayerAvatarId", "HeadPlayerCostumeId", "BodyPlayerCostumeId", "FootPlayerCostumeId" })
                {
                    deck[key] = r.Str(key);
                }
                p.List("deck").Add(deck);
                p.List("deck").Sort((a, b) => Convert.ToInt32(a["DeckIndex"]).CompareTo(Convert.ToInt32(b["DeckIndex"])));
                return decks(p);
            };
            h["deck/delete"] = (p, r) =>
            {
                // the unit of that index is cleared: its places and costumes emptied, its id and name kept
                foreach (var deck in p.List("deck").Where(d => Convert.ToInt32(d["DeckIndex"]) == r.Int("DeckIndex")))
                {
                    deck["PlayerCardIdList"] = ((System.Collections.IEnumerable)deck["PlayerCardIdList"]).Cast<object>().Select(x => string.Empty).ToList();
                    deck["HeadPlayerCostumeId"] = deck["BodyPlayerCostumeId"] = deck["FootPlayerCostumeId"] = string.Empty;
                }
                return new Map { { "DeckIndex", r.Int("DeckIndex") } };
            };

            // ステージ
            h["stage/dailylist"] = (p, r) => new Map { { "LessonTimeList", lessonTimes() } };
            h["stage/guestlist"] = (p, r) =>
            {
                List<Map> guests = players_.Where(x => x != p).Select(x => guest(x, p)).ToList();
                return new Map { { "StageGuestCount", guests.Count }, { "StageGuestList", guests } };
            };
            h["stage/entry"] = (p, r) =>
            {
                // The live's LP is taken as it starts: its stage's need_lp (master_stage; a soul play's, the event's stage), twice for a double
                // play (PlayRate 2); a marathon's or ghost's live (PlayType 10) paid as its song was drawn, a soul event's task live (14) pays
                // note souls instead. The LP left is the next PlayerInfo's; the play rate is kept for the close's points.
                int type = r.Int("PlayType");
                p.EventPlay["PlayRate"] = r.Int("PlayRate");
                p.LiveEntryTime = Now();
                int paid = payLp(p, type > (int)PlayType.Event && type != (int)PlayType.SoulTask ? eventStage(p, r.Int("Difficulty")) : type >= (int)PlayType.Event ? null : stageMaster(r.Int("MusicId"), r.Int("Difficulty")), Math.Max(1, r.Int("PlayRate")));
                if (type == (int)PlayType.SoulTask)
                {
                    paySouls(p, r.Int("MusicId"), r.Int("Difficulty"), r.Int("PlayRate"));
                }
                return new Map {
                    { "StageEntryId", p.NewId() }, { "PlayType", r.Int("PlayType") }, { "PaidLp", paid }, { "PlayerLp", new Map { { "Lp", p.Int("Lp") }, { "LpMax", p.Int("LpMax") } } },
                    { "StageInfo", p.List("stage").FirstOrDefault(s => Convert.ToInt32(s["MusicId"]) == r.Int("MusicId") && Convert.ToInt32(s["Difficulty"]) == r.Int("Difficulty")) },
                };
            };
            h["stage/continue"] = (p, r) =>
            {
                // A continue costs master_config 100's stones, as the game reads it (InGameUtility.GetUseStoneByContinue).
                pay(p, configParam(ValdezoConfig.MasterConfigId_NeedStoneCountForContinue));
                return new Map { { "StageEntryId", p.NewId() }, { "IsStoneUpdate", 1 } };
            };
            h["stage/close"] = (p, r) =>
            {
                // The live's result: a normal live's clear counts, a higher score or combo is kept on the player's stage; the deck's cards as
                // they are now. A clear brings the stage's reward gal and exp (master_stage; PlayerRoseInfo tells what rose, AddStoryIdList the
                // stories its level-up released) and opens the song's next difficulty when not held (AddStageList). An event's live (PlayType 10
                // on) plays the event's stage (master_event_stage): its reward, and no stage of the player's is counted or opened. A lesson time
                // that began during the live (after its stage/entry) is IsLessonTimeStart, whose result goes to the music select. The play's
                // ranks and the stage's goals as the game reads them (reachGoals); a normal live's clear keeps the best mirror rate and counts
                // a full combo (the combo of every note) and a full-full (with the mirror rate of 10000).
                bool regular = r.Int("PlayType") < (int)PlayType.Event;
                Map stage = p.List("stage").FirstOrDefault(s => Convert.ToInt32(s["MusicId"]) == r.Int("MusicId") && Convert.ToInt32(s["Difficulty"]) == r.Int("Difficulty"));
                if (stage == null)
                {
                    stage = schema_.Make("StageInfo", new Map { { "MusicId", r.Int("MusicId") }, { "Difficulty", r.Int("Difficulty") } });
                    if (regular)
                    {
                        p.List("stage").Add(stage);
                    }
                }
                int lastScore = Convert.ToInt32(stage["HighScore"]), lastCombo = Convert.ToInt32(stage["HighCombo"]), lastMirror = Convert.ToInt32(stage["HighMirrorRate"]);
                bool clear = r.Int("StageResult") == (int)StageResult.GameClear;
                if (regular)
                {
                    stage["PlayCount"] = Convert.ToInt32(stage["PlayCount"]) + 1;
                    stage["ClearCount"] = Convert.ToInt32(stage["ClearCount"]) + (clear ? 1 : 0);
                    stage["HighScore"] = clear ? Math.Max(lastScore, r.Int("PlayScore")) : lastScore;
                    stage["HighCombo"] = clear ? Math.Max(lastCombo, r.Int("PlayCombo")) : lastCombo;
                    stage["HighMirrorRate"] = clear ? Math.Max(lastMirror, r.Int("PlayMirrorRate")) : lastMirror;
                    bool fullCombo = clear && r.Int("StageNoteTotal") > 0 && r.Int("PlayCombo") >= r.Int("StageNoteTotal");
                    stage["FullComboCount"] = Convert.ToInt32(stage["FullComboCount"]) + (fullCombo ? 1 : 0);
                    stage["FullFullCount"] = Convert.ToInt32(stage["FullFullCount"]) + (fullCombo && r.Int("PlayMirrorRate") == InGameUtility.MaxMirrorBallRate ? 1 : 0);
                }
                clearMissions(p);
                Row master = regular ? stageMaster(r.Int("MusicId"), r.Int("Difficulty")) : eventStage(p, r.Int("Difficulty"));
                List<Map> firstRewards = regular ? reachGoals(p, stage, master, clear) : new List<Map>();
                var stories = new List<int>();
                Map rose = clear && master != null ? addExp(p, int.Parse(master["reward_exp"]), stories) : new Map();
                var opened = new List<Map>();
                if (clear && master != null)
                {
                    rose["GalCount"] = int.Parse(master["reward_gal"]);
                    p.Add("GalCount", int.Parse(master["reward_gal"]));
                    // and the friend points of the live's guest
                    rose["GachaPoint"] = gachaPoints(p, r.Str("GuestPlayerCode"));
                    p.Add("GachaPoint", (int)rose["GachaPoint"]);
                    Row next = files_.Table("master_stage").Where(m => m["music_id"] == master["music_id"] && int.Parse(m["difficulty"]) > r.Int("Difficulty")).OrderBy(m => int.Parse(m["difficulty"])).FirstOrDefault();
                    if (regular && next != null && !p.List("stage").Any(s => Convert.ToInt32(s["MusicId"]) == r.Int("MusicId") && s["Difficulty"].ToString() == next["difficulty"]))
                    {
                        opened.Add(schema_.Make("StageInfo", new Map { { "MusicId", r.Int("MusicId") }, { "Difficulty", int.Parse(next["difficulty"]) } }));
                        p.List("stage").AddRange(opened);
                    }
                }
                List<string> deck = r.Strs("PlayerCardIdList");
                List<Map> deckCards = deck.Select(id => p.List("card").FirstOrDefault(c => (string)c["PlayerCardId"] == id)).Where(c => c != null).ToList();
                // a clear raises each girl's affection by master_stage_friendly_reward's friendly of the highest border the score
                // reaches (none without the table), up to her friendly_max; DeckCardRoseList tells what rose
                Row friendly = clear ? files_.Table("master_stage_friendly_reward").Where(m => int.Parse(m["border"]) <= r.Int("PlayScore")).OrderBy(m => int.Parse(m["border"])).LastOrDefault() : null;
                var roses = deckCards.Select(c =>
                {
                    int before = Convert.ToInt32(c["Friendly"]);
                    c["Friendly"] = friendly == null ? before : Math.Min(before + int.Parse(friendly["friendly"]), Math.Max(before, int.Parse(cardMaster(c)["friendly_max"])));
                    return new Map { { "Friendly", Convert.ToInt32(c["Friendly"]) - before } };
                }).ToList();
                var answer = new Map {
                    { "StageResult", r.Int("StageResult") }, { "MusicId", r.Int("MusicId") }, { "Difficulty", r.Int("Difficulty") },
                    { "PlayScore", r.Int("PlayScore") }, { "PlayCombo", r.Int("PlayCombo") }, { "LastHighScore", lastScore }, { "LastHighCombo", lastCombo },
                    { "PlayMirrorRate", r.Int("PlayMirrorRate") }, { "LastHighMirrorRate", lastMirror }, { "ScoreRank", rank(master, "score", r.Int("PlayScore")) },
                    { "ComboRank", rank(master, "combo", r.Int("PlayCombo")) }, { "MirrorRank", rank(master, "mirror", r.Int("PlayMirrorRate")) },
                    { "StageRewardInfo", new Map { { "StageFirstRewardCount", firstRewards.Count }, { "StageFirstRewardList", firstRewards } } },
                    { "UpdateHighScore", regular && clear && r.Int("PlayScore") > lastScore ? 1 : 0 }, { "UpdateHighCombo", regular && clear && r.Int("PlayCombo") > lastCombo ? 1 : 0 },
                    { "PlayType", r.Int("PlayType") }, { "PlayerInfo", p.Info }, { "StageInfo", stage }, { "DeckCardList", deckCards },
                    { "GuestInviteCode", r.Str("GuestPlayerCode") }, { "GuestCardMasterId", r.Int("GuestSupportCardId") },
                    { "DeckCardRoseList", roses }, { "PlayerRoseInfo", rose }, { "AddStageList", opened }, { "AddStoryIdCount", stories.Count }, { "AddStoryIdList", stories },
                    { "IsLessonTimeStart", lessonTimes().Any(l => p.LiveEntryTime < (int)l["StartTime"] && (int)l["StartTime"] <= Now()) ? 1 : 0 },
                };
                // a first clear on hard or expert releases the song's music video
                Dictionary<string, string> music = files_.Table("master_music").FirstOrDefault(m => m["music_id"] == r.Int("MusicId").ToString());
                if (regular && clear && Convert.ToInt32(stage["ClearCount"]) == 1 && r.Int("Difficulty") >= 3 && music != null)
                {
                    answer["MusicVideoList"] = new Map { { "MusicRecouceId", int.Parse(music["music_recouce_id"]) }, { "FirstClearFlag", 1 }, { "ReplayPermit", int.Parse(music["replay_permit"]) }, { "OpenFlag", 1 } };
                }
                // a level-up that raises avatar_max lets one more centre girl be invited: a gain of NewAvatarInvitationPossible (19), whose
                // Count is a level (the level reached, whose centre girl image the result's release pop-up shows)
                if (rose.ContainsKey("AvatarInviteLimit") && (int)rose["AvatarInviteLimit"] > 0)
                {
                    ((Map)answer["StageRewardInfo"])["GainItemCount"] = 1;
                    ((Map)answer["StageRewardInfo"])["GainItemList"] = new List<Map> { new Map { { "Type", (int)GiftItemType.NewAvatarInvitationPossible }, { "ItemId", 0 }, { "Count", p.Int("Level") } } };
                }
                addEventPoints(p, r, answer);
                return answer;
            };

            // プレゼント
            h["gift/alltab"] = (p, r) => gifts(p, r);
            h["gift/tabpage"] = (p, r) => new Map { { "Tab", r.Int("Tab") }, { "GiftTabInfo", giftTab(p, r.Int("Tab"), "gift", g => refined(g, r), r, "Page") } };
            h["gift/gettaball"] = (p, r) => receive(p, r);
            h["gift/allhistory"] = (p, r) => new Map {
                { "Unit", r.Int("Unit") }, { "HistoryEveryTabInfo", giftTab(p, 0, "history", null, r, "EveryPage") }, { "HistoryCardTabInfo", giftTab(p, 1, "history", null, r, "CardPage") },
                { "HistoryCostumeTabInfo", giftTab(p, 2, "history", null, r, "CostumePage") }, { "HistoryOtherTabInfo", giftTab(p, 3, "history", null, r, "OtherPage") },
            };

            addSocialHandlers();
            addShopHandlers();
            addEventHandlers();
        }

        private Player newPlayer(string userToken, string deviceId)
        {
            var player = new Player {
                ClientId = Guid.NewGuid().ToString("N"), Hash = Guid.NewGuid().ToString("N"), UserToken = userToken, DeviceId = deviceId,
                Code = (100000000 + players_.Count + 1).ToString(), InviteCode = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant(), ResistDate = Now(),
            };
            files_.Start(player, this);
            players_.Add(player);
            return player;
        }

        private static Map regist(Player player)
        {
            player.PlayerToken = Guid.NewGuid().ToString("N");
            return new Map {
                { "ClientId", player.ClientId }, { "PlayerToken", player.PlayerToken }, { "Hash", player.Hash }, { "InviteCode", player.Code },
                { "TutorialState", player.TutorialState }, { "ResistDate", player.ResistDate },
            };
        }

        private Map login(Player p)
        {
            // ログインボーナス: on the day's first login once the tutorial is closed (the game shows none during it), the
            // attendance bonus (LoginBonusType 8) and each open campaign's (10) of its master with a row of the bonus's next
            // day, that day as CaseParam; the day's reward goes to the gift box.
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            bool newDay = p.LastLoginDay != today && p.TutorialState >= (int)TutorialData.tutorialStatusType.TutorialFinished;
            var bonuses = new List<Map>();
            if (newDay)
            {
                p.LastLoginDay = today;
                p.Add("LoginAccumCount", 1);
                foreach (var kind in new[] { new[] { "8", "master_loginbonus_attend", "loginbonus_attend_id" }, new[] { "10", "master_loginbonus_cp", "campaign_id" } })
                {
                    foreach (Dictionary<string, string> manage in files_.Table(kind[1] + "_manage").Where(m => open(m["start_date"], m["end_date"])))
                    {
                        string key = kind[0] + "/" + manage[kind[2]];
                        int day = p.BonusDays[key] = p.BonusDays.GetValueOrDefault(key) + 1;
                        Dictionary<string, string> row = files_.Table(kind[1]).FirstOrDefault(c => c[kind[2]] == manage[kind[2]] && int.Parse(c["day"]) == day);
                        if (row != null)
                        {
                            Gift(p, int.Parse(row["type"]), int.Parse(row["id"]), int.Parse(row["count"]), "Login bonus, day " + day);
                            bonuses.Add(new Map { { "LoginBonusType", int.Parse(kind[0]) }, { "CaseId", int.Parse(manage[kind[2]]) }, { "CaseParam", day } });
                        }
                    }
                }
            }
            // The open campaigns' login scenes (the game leaves out those it has shown).
            List<Map> animations = files_.Lines("campaign.tsv").Where(c => open(c[7], c[8])).Select(c => new Map {
                { "LoginAnimationId", int.Parse(c[0]) }, { "CampaignId", int.Parse(c[1]) }, { "ScriptId", int.Parse(c[2]) }, { "AvatarId", int.Parse(c[3]) },
                { "Background", c[4] }, { "CameraResourceName", c[5] }, { "SortOrder", c[6] }, { "StartDate", c[7] }, { "EndDate", c[8] },
            }).ToList();
            var answer = new Map {
                { "PlayerInfo", p.Info }, { "StoneInfo", p.Stone }, { "IsNewDay", newDay ? 1 : 0 }, { "LoginBonusCount", bonuses.Count }, { "LoginBonusList", bonuses },
                { "LoginAnimationList", animations }, { "TotalMusicScore", p.List("stage").Sum(s => Convert.ToInt32(s["HighScore"])) },
                { "NowPlayDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "LastLoginDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") },
            };
            foreach (var pair in new[] {
                new[] { "card", "CardList", "CardCount" }, new[] { "costume", "CostumeList", "CostumeCount" }, new[] { "avatar", "AvatarList", "AvatarCount" },
                new[] { "deck", "DeckList", "DeckCount" }, new[] { "stage", "StageList", "StageCount" }, new[] { "mission", "MissionList", "MissionCount" },
                new[] { "story", "PlayerStoryList", "PlayerStoryCount" }, new[] { "episode", "AvatarEpisodeList", "AvatarEpisodeCount" },
                new[] { "limitmaterial", "CostumeLimitMaterialList", "CostumeLimitMaterialCount" }, new[] { "evolveitem", "CardEvolveItemList", "CardEvolveItemCount" },
                new[] { "notice", "NoticeNewItemList", "NoticeNewItemCount" }, new[] { "voice", "AvatarVoiceList", "AvatarVoiceCount" } })
            {
                answer[pair[1]] = p.List(pair[0]);
                answer[pair[2]] = p.List(pair[0]).Count;
            }
            return answer;
        }

        /// <summary>True when now falls in a period of the data (its start included, its end not).</summary>
        private static bool open(string start, string end)
        {
            DateTime now = DateTime.Now;
            return DateTime.Parse(start) <= now && now < DateTime.Parse(end);
        }

        /// <summary>
        /// The lesson times of data/lesson_time.tsv (none by default; read at each call), a line each: the name, the start and end
        /// (Unix seconds) and the songs' music ids, at tabs, as LessonTimeInfo reads them.
        /// </summary>
        private List<Map> lessonTimes()
        {
            return files_.SettingLines("lesson_time.tsv").Select(c => new Map {
                { "Name", c[0] }, { "StartTime", int.Parse(c[1]) }, { "EndTime", int.Parse(c[2]) },
                { "LessonTimeMusicList", c.Skip(3).Select(m => new Map { { "MusicId", int.Parse(m) } }).ToList() },
            }).ToList();
        }

        private Map profile(Player p)
        {
            Map avatar = p.Find("avatar", "PlayerAvatarId", p.Info["FavoritePlayerAvatarId"]) ?? p.List("avatar").FirstOrDefault() ?? new Map();
            Map card = p.Find("card", "PlayerCardId", p.Info["LeadPlayerCardId"]);
            var answer = new Map(p.Profile) {
                { "PlayerAvatarId", avatar.ContainsKey("PlayerAvatarId") ? avatar["PlayerAvatarId"] : string.Empty },
                { "AvatarId", avatar.ContainsKey("AvatarId") ? avatar["AvatarId"] : 0 },
                { "SupportCardId", card != null ? card["CardId"] : 0 },
            };
            return clearCounts(p, answer);
        }

        /// <summary>Puts the player's songs cleared at each difficulty (its stage rows with a clear) in a profile's ClearCountEasy to ClearCountExpert.</summary>
        private static Map clearCounts(Player p, Map profile)
        {
            string[] keys = { "ClearCountEasy", "ClearCountNormal", "ClearCountHard", "ClearCountExpert" };
            for (int i = 0; i < keys.Length; i++)
            {
                profile[keys[i]] = p.List("stage").Count(s => Convert.ToInt32(s["Difficulty"]) == i + 1 && Convert.ToInt32(s["ClearCount"]) > 0);
            }
            return profile;
        }

        private static Map set(Player p, string infoKey, string answerKey, string value)
        {
            p.Info[infoKey] = value;
            return new Map { { answerKey, value } };
        }

        private static Map held(Player p, string kind, string idKey, string id)
        {
            Map entry = p.Find(kind, idKey, id);
            if (entry == null)
            {
                throw new Refusal(1000, kind + " " + id + " is not held");
            }
            return entry;
        }

        private static Map protect(Player p, string kind, string idKey, Request r)
        {
            Map entry = held(p, kind, idKey, r.Str(idKey));
            entry["ProtectFlg"] = r.Int("ProtectFlg");
            return new Map { { idKey, entry[idKey] }, { "ProtectFlg", entry["ProtectFlg"] } };
        }

        private Map sell(Player p, string kind, string idKey, List<string> ids, string deletedKey)
        {
            // each brings its master's sell_price (master_card, master_costume)
            List<Map> sold = p.List(kind).Where(e => ids.Contains((string)e[idKey]) && Convert.ToInt32(e["ProtectFlg"]) == 0).ToList();
            int gal = sold.Sum(e => int.Parse(files_.Table("master_" + kind).First(m => m[kind + "_id"] == e[idKey.Replace("Player", string.Empty)].ToString())["sell_price"]));
            p.List(kind).RemoveAll(sold.Contains);
            p.Add("GalCount", gal);
            return new Map { { "RoseGalCount", gal }, { "PlayerInfo", p.Info }, { deletedKey, sold.Select(e => (string)e[idKey]).ToList() } };
        }

        /// <summary>Takes a stage's need_lp (a master_stage or master_event_stage row; none for null) times the play rate; gives what was taken. An LP below it is refused with code 102 (the game's pop-up, then Home), and nothing is taken.</summary>
        private int payLp(Player p, Row stage, int rate)
        {
            int paid = (stage != null ? int.Parse(stage["need_lp"]) : 0) * rate;
            if (p.Int("Lp") < paid)
            {
                throw new Refusal(102, "not enough LP");
            }
            p.Add("Lp", -paid);
            return paid;
        }

        /// <summary>
        /// Gives LP back while it is under LpMax, a point each master_config 1's seconds (the interval DataManager counts down) from the
        /// time it fell under the max; PlayerInfo's LpRecoveryLast is the seconds to the next point, 0 at the max, as the header counts it.
        /// </summary>
        private void recoverLp(Player p)
        {
            int interval = configParam(ValdezoConfig.MasterConfigId_LpRecoverySecond), now = Now();
            p.LpTime = p.Int("Lp") >= p.Int("LpMax") ? 0 : p.LpTime == 0 ? now : p.LpTime;
            int points = p.LpTime == 0 ? 0 : Math.Min((now - p.LpTime) / interval, p.Int("LpMax") - p.Int("Lp"));
            p.Add("Lp", points);
            p.LpTime = p.Int("Lp") >= p.Int("LpMax") ? 0 : p.LpTime + points * interval;
            p.Info["LpRecoveryLast"] = p.LpTime == 0 ? 0 : p.LpTime + interval - now;
        }

        /// <summary>The master_stage row of a song's difficulty, or null.</summary>
        private Row stageMaster(int musicId, int difficulty)
        {
            return files_.Table("master_stage").FirstOrDefault(m => m["music_id"] == musicId.ToString() && m["difficulty"] == difficulty.ToString());
        }

        /// <summary>
        /// A rank as the game reads it (Score.cs, NewMusicPlayGoalsPopup.GetLastRank): how many of a master_stage row's targets of a kind
        /// (score_target_c to _ss, or combo_, clear_ or mirror_target_c to _s; none that the row lacks) a value is at or above, 0 none to 5 SS.
        /// </summary>
        private static int rank(Row master, string kind, int value)
        {
            string target;
            return new[] { "c", "b", "a", "s", "ss" }.Take(kind == "score" ? 5 : 4).TakeWhile(x => master != null && master.TryGetValue(kind + "_target_" + x, out target) && value >= int.Parse(target)).Count();
        }

        /// <summary>
        /// Keeps a normal live's stage's goals (TargetRankScore, Combo, Clear and Mirror: the ranks of its best score, combo, clear count and
        /// mirror rate). Each goal's rank newly reached gives its master_stage_first_reward rows (target 1 score, 2 combo, 3 clear, 4 mirror, at
        /// the stage's difficulty) once, and a first clear that leaves the song's easy, normal and hard cleared, or its expert, the song's
        /// all-clear rows (difficulty 9, target 0, rank 1 or 2); each row's stones (type 11) or gal (3) are paid. Gives the rows paid (StageFirstRewardItem).
        /// </summary>
        private List<Map> reachGoals(Player p, Map stage, Row master, bool clear)
        {
            string music = stage["MusicId"].ToString();
            int difficulty = Convert.ToInt32(stage["Difficulty"]);
            var reached = new List<int[]>();
            string[] goals = { "Score", "Combo", "Clear", "Mirror" }, values = { "HighScore", "HighCombo", "ClearCount", "HighMirrorRate" };
            for (int i = 0; i < goals.Length; i++)
            {
                int before = Convert.ToInt32(stage["TargetRank" + goals[i]]);
                stage["TargetRank" + goals[i]] = rank(master, goals[i].ToLower(), Convert.ToInt32(stage[values[i]]));
                reached.AddRange(Enumerable.Range(before + 1, Math.Max(0, (int)stage["TargetRank" + goals[i]] - before)).Select(x => new[] { difficulty, i + 1, x }));
            }
            Func<int, bool> cleared = d => p.List("stage").Any(s => s["MusicId"].ToString() == music && Convert.ToInt32(s["Difficulty"]) == d && Convert.ToInt32(s["ClearCount"]) > 0);
            if (clear && Convert.ToInt32(stage["ClearCount"]) == 1 && (difficulty == 4 || new[] { 1, 2, 3 }.All(cleared)))
            {
                reached.Add(new[] { 9, 0, difficulty == 4 ? 2 : 1 });
            }
            var paid = new List<Map>();
            foreach (Row row in reached.SelectMany(g => files_.Table("master_stage_first_reward").Where(m => m["music_id"] == music && m["difficulty"] == g[0].ToString() && m["target"] == g[1].ToString() && m["rank"] == g[2].ToString())))
            {
                int count = int.Parse(row["count"]);
                if (row["type"] == "11")
                {
                    p.AddStones(count);
                }
                else if (row["type"] == "3")
                {
                    p.Add("GalCount", count);
                }
                paid.Add(new Map { { "Target", int.Parse(row["target"]) }, { "Rank", int.Parse(row["rank"]) }, { "Type", int.Parse(row["type"]) }, { "ItemId", int.Parse(row["id"]) }, { "Count", count } });
            }
            return paid;
        }

        /// <summary>
        /// Adds exp to the player's level: each level's exp_max reached (master_player_level, while a next level is there) raises the
        /// level, and the next level's lp_max, friend_max and avatar_max are its limits; the master_story rows of that level not held become
        /// the player's stories, unread, their ids added to stories. Gives what rose (PlayerRoseInfo's fields).
        /// </summary>
        private Map addExp(Player p, int exp, List<int> stories)
        {
            var rose = new Map { { "Exp", exp }, { "Level", 0 }, { "LpMax", 0 }, { "FriendLimit", 0 }, { "AvatarInviteLimit", 0 } };
            List<Row> levels = files_.Table("master_player_level");
            p.Add("Exp", exp);
            Row level = levels.FirstOrDefault(l => l["player_level"] == p.Int("Level").ToString()), next;
            while (level != null && p.Int("Exp") >= int.Parse(level["exp_max"]) && (next = levels.FirstOrDefault(l => l["player_level"] == (p.Int("Level") + 1).ToString())) != null)
            {
                p.Add("Exp", -int.Parse(level["exp_max"]));
                p.Add("Level", 1);
                rose["Level"] = (int)rose["Level"] + 1;
                foreach (var limit in new[] { new[] { "LpMax", "lp_max" }, new[] { "FriendLimit", "friend_max" }, new[] { "AvatarInviteLimit", "avatar_max" } })
                {
                    rose[limit[0]] = (int)rose[limit[0]] + int.Parse(next[limit[1]]) - p.Int(limit[0]);
                    p.Info[limit[0]] = int.Parse(next[limit[1]]);
                }
                foreach (int story in files_.Table("master_story").Where(s => s["player_level"] == next["player_level"] && p.Find("story", "StoryId", s["story_id"]) == null).Select(s => int.Parse(s["story_id"])))
                {
                    p.List("story").Add(schema_.Make("StoryInfo", new Map { { "StoryId", story }, { "Status", 0 } }));
                    stories.Add(story);
                }
                level = next;
            }
            return rose;
        }

        /// <summary>The master_card row of a held card.</summary>
        private Row cardMaster(Map card)
        {
            return files_.Table("master_card").First(c => c["card_id"] == card["CardId"].ToString());
        }

        /// <summary>
        /// Sets a held card's or costume's Attack and StageLp at its level, on the line from its master's start values at level_start to
        /// its end values at maxLevel, as CostumeUtility.GetAttackTemporaryLevel reckons them; gives what rose (RoseAttack, RoseStageLp).
        /// </summary>
        private static Map power(Map held, Row master, int maxLevel)
        {
            var rose = new Map();
            foreach (string[] field in new[] { new[] { "Attack", "attack" }, new[] { "StageLp", "stage_lp" } })
            {
                int start = int.Parse(master[field[1] + "_start"]), levelStart = int.Parse(master["level_start"]);
                int value = start + (Convert.ToInt32(held["Level"]) - levelStart) * (int.Parse(master[field[1] + "_end"]) - start) / Math.Max(1, maxLevel - levelStart);
                rose["Rose" + field[0]] = value - Convert.ToInt32(held[field[0]]);
                held[field[0]] = value;
            }
            return rose;
        }

        /// <summary>A costume's last level, its cap at its last limit (level_max_start, level_step more a limit level to limit_max), as CostumeUtility.GetMaxLevel.</summary>
        private static int costumeMaxLevel(Row master)
        {
            return int.Parse(master["level_max_start"]) + int.Parse(master["level_step"]) * int.Parse(master["limit_max"]);
        }

        /// <summary>The master_costume row of a held costume.</summary>
        private Row costumeMaster(Map costume)
        {
            return files_.Table("master_costume").First(c => c["costume_id"] == costume["CostumeId"].ToString());
        }

        private static Map decks(Player p)
        {
            return new Map { { "DeckCount", p.List("deck").Count }, { "DeckList", p.List("deck") } };
        }

        /// <summary>Adds a card, costume or avatar by master id; the new entry.</summary>
        public Map AddCard(Player p, int cardId)
        {
            Dictionary<string, string> master = files_.Table("master_card").FirstOrDefault(c => c["card_id"] == cardId.ToString());
            if (p.Find("card", "CardId", cardId) == null && master != null)
            {
                notice(p, new Map { { "NoticeType", 3 }, { "InitCardId", cardId }, { "EvolveCardId", cardId }, { "CharacterId", int.Parse(master["character_id"]) } });
            }
            var card = new Map { { "PlayerCardId", p.NewId() }, { "CardId", cardId }, { "Level", 1 }, { "NormalSkillLevel", 1 }, { "SortCardId", cardId } };
            // its strength and its share of the live's power are its master's at the first level
            if (master != null)
            {
                card["Attack"] = int.Parse(master["attack_start"]);
                card["StageLp"] = int.Parse(master["stage_lp_start"]);
            }
            p.List("card").Add(schema_.Make("CardInfo", card));
            return card;
        }

        public Map AddCostume(Player p, int costumeId)
        {
            if (p.Find("costume", "CostumeId", costumeId) == null)
            {
                // the new costume's series, its head, body and foot (master_costume's position 1 to 3)
                string series = files_.Table("master_costume").First(c => c["costume_id"] == costumeId.ToString())["series_name"];
                Func<string, int> part = position => int.Parse(files_.Table("master_costume").FirstOrDefault(c => c["series_name"] == series && c["position"] == position)?["costume_id"] ?? "0");
                notice(p, new Map { { "NoticeType", 2 }, { "HeadCostumeId", part("1") }, { "BodyCostumeId", part("2") }, { "FootCostumeId", part("3") }, { "CostumeSeriesName", series } });
            }
            var costume = new Map { { "PlayerCostumeId", p.NewId() }, { "CostumeId", costumeId }, { "Level", 1 }, { "BlowSkillLevel", 1 }, { "SortCostumeId", costumeId } };
            p.List("costume").Add(schema_.Make("CostumeInfo", costume));
            // its strength and its share of the live's power: its master's at the first level
            Row master = costumeMaster(costume);
            power(costume, master, costumeMaxLevel(master));
            return costume;
        }

        /// <summary>
        /// Keeps a notice of a new card (NoticeType 3) or costume (2) that the game introduces at the next login, once the
        /// tutorial is closed (the game introduces none during it); notice/receipt drops it.
        /// </summary>
        private void notice(Player p, Map item)
        {
            if (p.TutorialState < (int)TutorialData.tutorialStatusType.TutorialFinished)
            {
                return;
            }
            item["NoticeNewItemId"] = int.Parse(p.NewId());
            p.List("notice").Add(schema_.Make("NoticeNewItemInfo", item));
        }

        public Map AddAvatar(Player p, int avatarId)
        {
            var avatar = new Map { { "PlayerAvatarId", p.NewId() }, { "AvatarId", avatarId }, { "Level", 1 }, { "GetTime", Now() } };
            p.List("avatar").Add(schema_.Make("AvatarInfo", avatar));
            return avatar;
        }

        // プレゼント: a gift is {PlayerGiftId, Type (GiftItemType), ItemId, Count, SendTime, ReceiptPeriod, Message}.
        private Map gifts(Player p, Request r)
        {
            return new Map {
                { "SortOrder", r.Int("SortOrder") }, { "Unit", r.Int("Unit") }, { "EveryTabInfo", giftTab(p, 0, "gift", null, r, "EveryPage") }, { "CardTabInfo", giftTab(p, 1, "gift", null, r, "CardPage") },
                { "CostumeTabInfo", giftTab(p, 2, "gift", null, r, "CostumePage") }, { "OtherTabInfo", giftTab(p, 3, "gift", null, r, "OtherPage") }, { "PlayerInfo", p.Info },
            };
        }

        /// <summary>
        /// Tab 0 every gift, 1 cards, 2 costumes, 3 the rest; of the gifts held or (kind "history") received; those the filter lets
        /// through; newest first (the request's SortOrder 0) or oldest first (1), by the time sent or received; the page (the
        /// request's field of that name) of its Unit gifts.
        /// </summary>
        private static Map giftTab(Player p, int tab, string kind, Func<Map, bool> filter, Request r, string pageField)
        {
            string time = kind == "gift" ? "SendTime" : "ReceiptTime";
            List<Map> list = p.List(kind).Where(g =>
            {
                int type = Convert.ToInt32(g["Type"]);
                return tab == 0 || (tab == 1 && type == (int)GiftItemType.Card) || (tab == 2 && type == (int)GiftItemType.Costume) || (tab == 3 && type != (int)GiftItemType.Card && type != (int)GiftItemType.Costume);
            }).Where(filter ?? (g => true)).OrderBy(g => Convert.ToInt64(g[time])).ThenBy(g => long.Parse((string)g["PlayerGiftId"])).ToList();
            if (r.Int("SortOrder") == 0)
            {
                list.Reverse();
            }
            int unit = r.Int("Unit") <= 0 ? Math.Max(1, list.Count) : r.Int("Unit");
            int pages = Math.Max(1, (list.Count + unit - 1) / unit);
            int page = Math.Min(Math.Max(1, r.Int(pageField)), pages);
            List<Map> shown = list.Skip((page - 1) * unit).Take(unit).ToList();
            string prefix = kind == "gift" ? string.Empty : "History";
            return new Map { { "Tab", tab }, { "TotalCount", list.Count }, { "TotalPage", pages }, { "CurrentPage", page }, { prefix + "GiftCount", shown.Count }, { prefix + "GiftList", shown } };
        }

        /// <summary>
        /// True for a gift the gift screen's filter lets through (gift/tabpage's RefineParam1 to 3, or gift/gettaball's with the tab's
        /// prefix, Card, Costume or Other; bits; 0 lets all): a card's or
        /// costume's category (1 pink to 16 blue), rarity (a card's 1 N, 2 R, 4 SR, 8 SSR, each with its plus; a costume's 2 R
        /// and up, 4 SR and up) and kind (1 a lesson's or power-up's material, type 2 or 3; 2 the others); another's kind (1 stones,
        /// 2 gal, 4 friend points, 8 hearts, 16 miracle sense, 32 the rest).
        /// </summary>
        private bool refined(Map gift, Request r, string prefix = "")
        {
            int type = Convert.ToInt32(gift["Type"]);
            Func<string, int, bool> lets = (param, bits) => r.Int(prefix + param) == 0 || (r.Int(prefix + param) & bits) != 0;
            if (type != (int)GiftItemType.Card && type != (int)GiftItemType.Costume)
            {
                int kind = type == (int)GiftItemType.LuckStoneAdditional ? 0 : Array.IndexOf(new[] { GiftItemType.LuckStone, GiftItemType.Gal, GiftItemType.GachaPt, GiftItemType.AvatarMaterial, GiftItemType.CostumeOverLimitMaterial }, (GiftItemType)type);
                return lets("RefineParam1", 1 << (kind < 0 ? 5 : kind));
            }
            Row m = files_.Table(type == (int)GiftItemType.Card ? "master_card" : "master_costume").First(x => x[type == (int)GiftItemType.Card ? "card_id" : "costume_id"] == gift["ItemId"].ToString());
            int rarity = int.Parse(m["rarity"]);
            return lets("RefineParam1", 1 << (int.Parse(m["category"]) - 1)) && lets("RefineParam2", type == (int)GiftItemType.Card ? 1 << Math.Min(3, (rarity - 1) / 2) : (2 << rarity) - 2)
                && lets("RefineParam3", m["type"] == "1" ? 2 : 1);
        }

        /// <summary>
        /// Receives the gifts asked for (all when none is named) into the player's holdings; a card or costume gift the player's
        /// limit (CardLimit, CostumeLimit) has no room for stays in the box (IsCardLimit, IsCostumeLimit). Each tab of the gifts
        /// left is sorted, filtered (the tabs but every gift's) and paged by the request, as the box shows it.
        /// </summary>
        private Map receive(Player p, Request r)
        {
            List<string> ids = r.Strs("PlayerGiftIdList");
            string[] tabs = { "Every", "Card", "Costume", "Other" };
            List<Map> taken = p.List("gift").Where(g => ids.Count == 0 || ids.Contains((string)g["PlayerGiftId"])).ToList();
            var cards = new List<Map>();
            var costumes = new List<Map>();
            var avatars = new List<Map>();
            var gained = new List<Map>();
            bool stone = false;
            int cardLimit = 0, costumeLimit = 0;
            foreach (Map gift in taken)
            {
                int type = Convert.ToInt32(gift["Type"]);
                int item = Convert.ToInt32(gift["ItemId"]);
                int count = Convert.ToInt32(gift["Count"]);
                if (type == (int)GiftItemType.Card && p.List("card").Count + count > p.Int("CardLimit") || type == (int)GiftItemType.Costume && p.List("costume").Count + count > p.Int("CostumeLimit"))
                {
                    cardLimit |= type == (int)GiftItemType.Card ? 1 : 0;
                    costumeLimit |= type == (int)GiftItemType.Costume ? 1 : 0;
                    continue;
                }
                switch (type)
                {
                    case (int)GiftItemType.Card: for (int i = 0; i < count; i++) cards.Add(AddCard(p, item)); break;
                    case (int)GiftItemType.Costume: for (int i = 0; i < count; i++) costumes.Add(AddCostume(p, item)); break;
                    case (int)GiftItemType.Avatar: avatars.Add(AddAvatar(p, item)); break;
                    case (int)GiftItemType.Gal: p.Add("GalCount", count); break;
                    case (int)GiftItemType.GachaPt: p.Add("GachaPoint", count); break;
                    case (int)GiftItemType.LuckStone:
                    case (int)GiftItemType.LuckStoneAdditional:
                        p.AddStones(count);
                        stone = true;
                        break;
                }
                gained.Add(new Map { { "Type", type }, { "ItemId", item }, { "Count", count } });
                p.List("gift").Remove(gift);
                p.List("history").Add(new Map(gift) { ["ReceiptTime"] = Now() });
            }
            return new Map {
                { "GiftTabInfoCount", 4 }, { "GiftTabInfoList", Enumerable.Range(0, 4).Select(t => giftTab(p, t, "gift", g => t == 0 || refined(g, r, tabs[t]), r, tabs[t] + "Page")).ToList() },
                { "GainGiftCount", gained.Count }, { "GainGiftList", gained }, { "PlayerInfo", p.Info }, { "IsStoneUpdate", stone ? 1 : 0 },
                { "IsCardLimit", cardLimit }, { "IsCostumeLimit", costumeLimit },
                { "AddCardCount", cards.Count }, { "AddCardList", cards }, { "AddCostumeCount", costumes.Count }, { "AddCostumeList", costumes },
                { "AddAvatarCount", avatars.Count }, { "AddAvatarList", avatars },
                // the costume limit materials held, all of them: the game takes this list in place of its own
                { "UpdateCostumeLimitMaterialCount", p.List("limitmaterial").Count }, { "UpdateCostumeLimitMaterialList", p.List("limitmaterial") },
            };
        }

        public static Map Gift(Player p, int type, int itemId, int count, string message)
        {
            var gift = new Map {
                { "PlayerGiftId", p.NewId() }, { "Type", type }, { "ItemId", itemId }, { "Count", count }, { "SendTime", Now() },
                { "ReceiptPeriod", Now() + 30 * 24 * 3600 }, { "Message", message },
            };
            p.List("gift").Add(gift);
            return gift;
        }
    }
}
