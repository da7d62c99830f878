// A stand-in for the game's server: the open event (from the master data) with its songs, points, rewards and ranking, and the music video.
using System;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Scene.InGame;
using Valdezo.Utility;

namespace GameServer
{
    using Map = Dictionary<string, object>;

    public partial class Api
    {
        private void addEventHandlers()
        {
            var h = handlers_;
            h["event/getopenevent"] = (p, r) => eventTop(p);
            h["event/geteventtop"] = (p, r) => eventTop(p);
            h["eventsoul/geteventtop"] = (p, r) => eventTop(p);
            h["eventghost/geteventtop"] = (p, r) => eventTop(p);
            // The event's song of the difficulty asked; its LP is taken here (the difficulty's need, twice for a double play).
            h["event/geteventmusic"] = (p, r) => new Map {
                { "ValdezoEvent", openEvent(p) }, { "ValdezoEventMusic", eventMusic(r.Int("EventId"), r.Int("Difficulty")) }, { "ValdezoEventPaidLp", payLp(p, eventStage(p, r.Int("Difficulty")), r.Int("DoublePlayFlag") + 1) },
                { "ValdezoEventPlayerLp", new Map { { "Lp", p.Info["Lp"] }, { "LpMax", p.Info["LpMax"] } } },
            };
            // A ghost event's song for the challenge asked (the first when no challenges go on: at the first draw and after eventghost/result), with the challenges of its difficulty in data/event_challenge.tsv; each challenge takes its LP.
            h["eventghost/geteventmusic"] = (p, r) => new Map {
                { "ValdezoEvent", openEvent(p) }, { "ValdezoEventMusic", eventMusic(r.Int("EventId"), r.Int("Difficulty")) }, { "ValdezoEventPaidLp", payLp(p, eventStage(p, r.Int("Difficulty")), r.Int("DoublePlayFlag") + 1) },
                { "ValdezoEventPlayerLp", new Map { { "Lp", p.Info["Lp"] }, { "LpMax", p.Info["LpMax"] } } },
                { "ValdezoEventChallengeMaster", files_.Lines("event_challenge.tsv").Where(c => int.Parse(c[1]) == r.Int("Difficulty")).Select(c => new Map {
                    { "ChallengeId", int.Parse(c[0]) }, { "Difficulty", int.Parse(c[1]) }, { "StageTitle", c[2] }, { "BackGroundFileName", c[3] },
                    { "BonusRate", int.Parse(c[4]) }, { "BonusRateLoss", int.Parse(c[5]) }, { "CountDownTime", int.Parse(c[6]) },
                }).ToList() },
                { "ValdezoEventChallengePlayer", new Map { { "EventId", r.Int("EventId") }, { "ChallengeId", p.EventPlay["ChallengeId"] = p.EventPlay.ContainsKey("ChallengeId") ? Math.Max(1, r.Int("ChallengeId")) : 1 }, { "EventPoint", p.Int("EventTotalPoint") } } },
            };
            h["eventghost/matching"] = (p, r) => new Map { { "Result", 1 }, { "Data", ghost(p, r.Int("MusicId"), r.Int("Difficulty")) }, { "UploadTime", Now() } };
            h["eventghost/retry"] = (p, r) => new Map { { "Result", 1 }, { "Data", r.Str("Data") }, { "UploadTime", Now() } };
            h["eventghost/gameover"] = (p, r) => new Map { { "ValdezoEvent", openEvent(p) } };
            // The points held in the challenges, with the bonus rate of the challenge reached (data/event_challenge.tsv), as the double-up offers them; a lost challenge adds none.
            h["eventghost/result"] = (p, r) =>
            {
                int result = ghostResult(p), held = Convert.ToInt32(p.EventPlay.GetValueOrDefault("HoldPoint", 0));
                string[] challenge = files_.Lines("event_challenge.tsv").FirstOrDefault(c => c[0] == p.EventPlay.GetValueOrDefault("ChallengeId", 0).ToString() && c[1] == p.EventPlay.GetValueOrDefault("Difficulty", 0).ToString());
                int rate = result == 1 || challenge == null ? 0 : int.Parse(challenge[4]);
                int points = result == 1 ? 0 : (int)Math.Round((rate + 100) / 100.0 * held, MidpointRounding.AwayFromZero);
                // the challenges end here: the next draw starts again at the first
                var play = p.EventPlay;
                p.EventPlay = new Map();
                int before = p.Int("EventTotalPoint");
                p.Add("EventTotalPoint", points);
                return new Map {
                    { "ValdezoEvent", openEvent(p) }, { "ValdezoEventPointAddFlag", points > 0 ? 1 : 3 }, { "ValdezoEventBasePoint", held }, { "ValdezoEventGetPoint", points },
                    { "ValdezoEventPointRewardList", pointRewards(p, openEvent(p)["Id"].ToString(), before) },
                    { "ValdezoEventBonusRate", rate }, { "ValdezoEventResult", result },
                    { "ValdezoEventRanking", rank(p) }, { "ValdezoEventPlayMusic", play },
                };
            };
            foreach (string family in new[] { "eventranking", "eventghostranking", "eventsoulranking" })
            {
                h[family + "/getrewardrankingall"] = (p, r) => new Map { { "ValdezoEvent", openEvent(p) }, { "ValdezoEventRewardRanking", rankingRewards(p) } };
            }
            // The costumes the centre girl (the favourite, else the first) wears, those of the last video (its musicvideo/end), and the player's girls in their order.
            h["musicvideo/top"] = (p, r) =>
            {
                Map girl = p.Find("avatar", "PlayerAvatarId", p.Info["FavoritePlayerAvatarId"]) ?? p.List("avatar").First();
                return new Map {
                    { "MusicId", r.Int("MusicId") }, { "Difficulty", r.Int("Difficulty") }, { "FirstFlag", p.LastMusicVideo == null ? 1 : 0 }, { "PlayType", r.Int("PlayType") },
                    { "MusicVideoCostume", new Map { { "DefaultCostume", new[] { "Head", "Body", "Foot" }.ToDictionary(k => k + "PlayerCostumeId", k => girl["Equip" + k + "PlayerCostumeId"]) }, { "LastCostume", p.LastMusicVideo } } },
                    { "AvatarList", p.List("avatar").Select((a, i) => new Map { { "PlayerAvatarId", a["PlayerAvatarId"] }, { "AvatarId", a["AvatarId"] }, { "Level", a["Level"] }, { "Sort", i + 1 } }).ToList() },
                };
            };
            // The song's timed lyrics, from data/lyrics.tsv.
            h["musicvideo/start"] = (p, r) => new Map {
                { "LyricsList", files_.Lines("lyrics.tsv").Where(c => c[0] == r.Int("MusicId").ToString()).Select(c => new Map { { "StartTime", int.Parse(c[1]) }, { "EndTime", int.Parse(c[2]) }, { "Lyrics", c[3] } }).ToList() },
            };
            h["musicvideo/end"] = (p, r) =>
            {
                p.LastMusicVideo = r.Map;
                return new Map { { "EndTime", Now() } };
            };
        }

        /// <summary>
        /// The event points of a live of the open event (stage/close of an event play, PlayType 10 on): on a clear, master_event_score's
        /// and master_event_combo's points of the highest score and combo reached, times the play rate of stage/entry (a double play's
        /// 2), a soul event's task live's (14) with the bonus rate of the souls it spent; and the point rewards passed; a ghost challenge's
        /// are held. A soul play's clear (11 to 13) gains its event stage's reward_soul times the play rate; every close tells the souls held.
        /// </summary>
        private void addEventPoints(Player p, Request r, Map answer)
        {
            Map open = openEvent(p);
            int type = r.Int("PlayType"), rate = Convert.ToInt32(p.EventPlay.GetValueOrDefault("PlayRate", 1));
            bool clear = r.Int("StageResult") == (int)StageResult.GameClear;
            Dictionary<string, string> stage = clear && type > (int)PlayType.Event && type < (int)PlayType.SoulTask ? eventStage(p, r.Int("Difficulty")) : null;
            int souls = stage != null ? int.Parse(stage["reward_soul"]) * Math.Max(1, rate) : 0;
            p.EventSoul += souls;
            answer["EventSoulDataList"] = new Map { { "AddSoulPoint", souls }, { "TotalSoulPoint", p.EventSoul } };
            if (type < (int)PlayType.Event || !open.ContainsKey("Id"))
            {
                return;
            }
            string id = open["Id"].ToString();
            p.EventPlay["MusicId"] = r.Int("MusicId");
            p.EventPlay["Difficulty"] = r.Int("Difficulty");
            p.EventPlay["PlayerAvatarId"] = r.Int("PlayerAvatarId");
            p.EventPlay["PlayScore"] = clear ? r.Int("PlayScore") : -1;
            Func<int, int> rated = point => type == (int)PlayType.SoulTask ? (int)Math.Round((rate + 100) / 100.0 * point, MidpointRounding.AwayFromZero) : point * Math.Max(1, rate);
            int scorePoint = clear ? rated(reached(files_.Table("master_event_score").Where(e => e["event_id"] == id), "score", r.Int("PlayScore"))) : 0;
            int comboPoint = clear ? rated(reached(files_.Table("master_event_combo").Where(e => e["event_id"] == id), "combo", r.Int("PlayCombo"))) : 0;
            answer["EventScorePoint"] = scorePoint;
            answer["EventComboPoint"] = comboPoint;
            if (p.EventPlay.ContainsKey("ChallengeId"))
            {
                // a ghost challenge's live: its points are held until eventghost/result, and the sum held from the first challenge is answered
                int held = (Convert.ToInt32(p.EventPlay["ChallengeId"]) == 1 ? 0 : Convert.ToInt32(p.EventPlay.GetValueOrDefault("HoldPoint", 0))) + scorePoint + comboPoint;
                answer["EventTotalPoint"] = p.EventPlay["HoldPoint"] = held;
                answer["EventPointRewardList"] = new List<Map>();
            }
            else
            {
                int before = p.Int("EventTotalPoint");
                p.Add("EventTotalPoint", scorePoint + comboPoint);
                answer["EventTotalPoint"] = p.Int("EventTotalPoint");
                answer["EventPointRewardList"] = pointRewards(p, id, before);
            }
            answer["EventRanking"] = rank(p);
            answer["EventPointAddFlag"] = 1;
        }

        /// <summary>The point rewards of master_event_reward passed since the player had before points; they go to the gift box.</summary>
        private List<Map> pointRewards(Player p, string id, int before)
        {
            List<Map> rewards = files_.Table("master_event_reward")
                .Where(e => e["event_id"] == id && before < int.Parse(e["event_point"]) && int.Parse(e["event_point"]) <= p.Int("EventTotalPoint"))
                .Select(e => new Map { { "RewardId", int.Parse(e["reward_id"]) }, { "RewardType", int.Parse(e["reward_type"]) }, { "RewardCount", int.Parse(e["reward_count"]) }, { "RewardPoint", int.Parse(e["event_point"]) } })
                .ToList();
            rewards.ForEach(e => Gift(p, (int)e["RewardType"], (int)e["RewardId"], (int)e["RewardCount"], "Event reward"));
            return rewards;
        }

        /// <summary>The points of the highest row of a master_event_score or master_event_combo whose column value was reached.</summary>
        private static int reached(IEnumerable<Dictionary<string, string>> rows, string column, int value)
        {
            return rows.Where(e => int.Parse(e[column]) <= value).Select(e => int.Parse(e["event_point"])).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// A rival's play of the song as the game unpacks it (ReplayUtility), in Base64: the other player with the best score there,
        /// else the player; its name, level, first unit's avatar, costumes and lead girl, and that score. No play is uploaded, so no notes.
        /// </summary>
        private string ghost(Player p, int musicId, int difficulty)
        {
            Func<Player, int> best = x => x.List("stage").Where(s => Convert.ToInt32(s["MusicId"]) == musicId && Convert.ToInt32(s["Difficulty"]) == difficulty)
                .Select(s => Convert.ToInt32(s["HighScore"])).DefaultIfEmpty(0).Max();
            Player rival = players_.Where(x => x != p && best(x) > 0).OrderByDescending(best).FirstOrDefault() ?? p;
            Map deck = rival.List("deck").FirstOrDefault() ?? new Map();
            // the game's own models, read from the server's maps as an answer's are
            Func<string, string, object, Map> held = (kind, key, id) => rival.Find(kind, key, id ?? string.Empty) ?? new Map();
            Func<Map, Dictionary<object, object>> read = m => Valdezo.Utility.ConvertUtility.ConvertMsgPackToObject(Valdezo.Utility.ConvertUtility.ConvertObjectToMsgPack(m));
            Func<string, CostumeInfo> costume = key => new CostumeInfo(read(held("costume", "PlayerCostumeId", deck.GetValueOrDefault(key))));
            var lead = ((IEnumerable<object>)deck.GetValueOrDefault("PlayerCardIdList", new List<object>())).FirstOrDefault();
            var data = new GhostData {
                userNickName = name(rival), userLevel = rival.Int("Level"), avatarMasterId = Convert.ToInt32(held("avatar", "PlayerAvatarId", deck.GetValueOrDefault("PlayerAvatarId")).GetValueOrDefault("AvatarId", 0)),
                headCostumeInfo = costume("HeadPlayerCostumeId"), bodyCostumeInfo = costume("BodyPlayerCostumeId"), footCostumeInfo = costume("FootPlayerCostumeId"),
                girlLeaderCardInfo = new CardInfo(read(held("card", "PlayerCardId", lead))), maxScore = best(rival),
            };
            p.EventPlay["RivalScore"] = data.maxScore;
            return Convert.ToBase64String(new MsgPack.ObjectPacker().Pack(data));
        }

        /// <summary>How a ghost challenge ended: 1 lost (no clear, or below the rival), 2 the final challenge won, 3 a challenge won and no further one taken.</summary>
        private static int ghostResult(Player p)
        {
            // a play not cleared (or none) counts -1
            Func<string, int> of = key => Convert.ToInt32(p.EventPlay.GetValueOrDefault(key, key == "PlayScore" ? -1 : 0));
            return of("PlayScore") < Math.Max(0, of("RivalScore")) ? 1 : of("ChallengeId") == 3 ? 2 : 3;
        }

        /// <summary>The player's rank by event points (1: the most).</summary>
        private int rank(Player p)
        {
            return players_.Count(x => x.Int("EventTotalPoint") > p.Int("EventTotalPoint")) + 1;
        }

        /// <summary>
        /// The open event's ranking rewards, from data/event_ranking.tsv (rank_high, rank_lower, reward_type, reward_id, reward_count), each with
        /// its band's points (NextPoint): the fewest points of the players the ranking puts in the band, 0 while none is there.
        /// </summary>
        private List<Map> rankingRewards(Player p)
        {
            object id = openEvent(p).GetValueOrDefault("Id", 0);
            List<int> points = players_.Select(x => x.Int("EventTotalPoint")).OrderByDescending(x => x).ToList();
            return files_.Lines("event_ranking.tsv").Select((c, i) => new Map {
                { "EventRewardId", i + 1 }, { "EventId", id }, { "RankHigh", int.Parse(c[0]) }, { "RankLower", int.Parse(c[1]) },
                { "RewardType", int.Parse(c[2]) }, { "RewardId", int.Parse(c[3]) }, { "RewardCount", int.Parse(c[4]) },
                { "NextPoint", points.Skip(int.Parse(c[0]) - 1).Take(int.Parse(c[1]) - int.Parse(c[0]) + 1).DefaultIfEmpty(0).Min() },
            }).ToList();
        }

        /// <summary>A song of the event at that difficulty, drawn by master_event_music_lots' lottery values.</summary>
        private Map eventMusic(int eventId, int difficulty)
        {
            List<Dictionary<string, string>> lots = files_.Table("master_event_music_lots").Where(e => e["event_id"] == eventId.ToString() && e["difficulty"] == difficulty.ToString()).ToList();
            int draw = random_.Next(lots.Sum(e => int.Parse(e["lottery_value"])));
            Dictionary<string, string> drawn = lots.FirstOrDefault(e => (draw -= int.Parse(e["lottery_value"])) < 0);
            return new Map { { "EventId", eventId }, { "MusicId", drawn != null ? int.Parse(drawn["music_id"]) : 0 }, { "Difficulty", difficulty } };
        }

        /// <summary>A soul event's song's needs of note souls and their bonus rates, from data/event_need_soul.tsv (music_id, difficulty, need_soul, bonus_rate).</summary>
        private IEnumerable<string[]> needSouls(int musicId, int difficulty)
        {
            return files_.Lines("event_need_soul.tsv").Where(c => c[0] == musicId.ToString() && c[1] == difficulty.ToString());
        }

        /// <summary>Takes the note souls of a task live: the need of the song whose bonus rate the player picked (stage/entry's PlayRate). Fewer souls held are refused with code 102, and nothing is taken.</summary>
        private void paySouls(Player p, int musicId, int difficulty, int rate)
        {
            int need = needSouls(musicId, difficulty).Where(c => int.Parse(c[3]) == rate).Select(c => int.Parse(c[2])).FirstOrDefault();
            if (p.EventSoul < need)
            {
                throw new Refusal(102, "not enough note souls");
            }
            p.EventSoul -= need;
        }

        /// <summary>The open event's stage of a difficulty (master_event_stage, its need of LP), or null.</summary>
        private Dictionary<string, string> eventStage(Player p, int difficulty)
        {
            string id = openEvent(p).GetValueOrDefault("Id", 0).ToString();
            return files_.Table("master_event_stage").FirstOrDefault(e => e["event_id"] == id && e["difficulty"] == difficulty.ToString());
        }

        /// <summary>The event of master_event open now, as ValdezoEvent reads it (its kind from the type column: 1 marathon, 2 ghost, 3 soul); a blank map when none is.</summary>
        private Map openEvent(Player p)
        {
            DateTime now = DateTime.Now;
            Dictionary<string, string> row = files_.Table("master_event").FirstOrDefault(e => DateTime.Parse(e["start_date"]) <= now && now < DateTime.Parse(e["end_date"]));
            if (row == null)
            {
                return new Map();
            }
            return new Map {
                { "Id", int.Parse(row["id"]) }, { "Type", int.Parse(row["type"]) }, { "StartDate", row["start_date"] }, { "EndDate", row["end_date"] },
                { "RewardStartDate", row["end_date"] }, { "RewardEndDate", row["end_date"] }, { "DisplayRanking", 1 },
                { "RewardGirlId", int.Parse(row["reward_girl_id"]) }, { "EventTotalPoint", p.Info["EventTotalPoint"] },
            };
        }

        private Map eventTop(Player p)
        {
            Map open = openEvent(p);
            List<Map> stories = files_.Table("master_event_story").Select(s => new Map {
                { "EventStoryId", int.Parse(s["event_story_id"]) }, { "EventId", s["event_id"] }, { "EventScore", int.Parse(s["event_score"]) },
                { "EventStoryNumber", int.Parse(s["event_story_number"]) }, { "ReleaseDate", open.ContainsKey("StartDate") ? open["StartDate"] : string.Empty },
            }).ToList();
            string id = open.GetValueOrDefault("Id", 0).ToString();
            List<Map> rewards = files_.Table("master_event_reward").Where(e => e["event_id"] == id).Select(e => new Map {
                { "EventRewardId", int.Parse(e["event_reward_id"]) }, { "EventId", id }, { "EventPoint", int.Parse(e["event_point"]) },
                { "RewardType", int.Parse(e["reward_type"]) }, { "RewardId", int.Parse(e["reward_id"]) }, { "RewardCount", int.Parse(e["reward_count"]) },
            }).ToList();
            // The girls and costumes among the rewards, with the need of LP of each of the event's stages (doubled for a double play).
            List<Map> sort = rewards.Where(e => (int)e["RewardType"] == (int)GiftItemType.Card || (int)e["RewardType"] == (int)GiftItemType.Costume)
                .Select(e => new Map { { "RewardId", e["RewardId"] }, { "RewardType", e["RewardType"] } }).ToList();
            List<Map> needLp = files_.Table("master_event_stage").Where(e => e["event_id"] == id).Select(e => new Map {
                { "EventId", int.Parse(id) }, { "Difficulty", int.Parse(e["difficulty"]) }, { "NeedLp", int.Parse(e["need_lp"]) },
                { "DoubleNeedLp", 2 * int.Parse(e["need_lp"]) }, { "DoublePlayLevel", int.Parse(e["double_play_level"]) },
            }).GroupBy(e => e["Difficulty"]).Select(g => g.First()).ToList();
            // A soul event's songs, in the order of its stages (the soul top shows one a visit, by SortValue from 1), each with the note
            // souls its task live may spend and their bonus rates (data/event_need_soul.tsv, the fewest first).
            List<Map> songs = files_.Table("master_event_stage").Where(e => e["event_id"] == id).Select((e, i) => new Map {
                { "MusicId", int.Parse(e["music_id"]) }, { "Difficulty", int.Parse(e["difficulty"]) }, { "SortValue", i + 1 },
                { "NeedSoulList", needSouls(int.Parse(e["music_id"]), int.Parse(e["difficulty"])).Select(c => new Map { { "NeedSoul", int.Parse(c[2]) }, { "BonusRate", int.Parse(c[3]) } }).ToList() },
            }).ToList();
            return new Map {
                { "ValdezoEvent", open }, { "ValdezoEventStory", stories }, { "ValdezoEventMyRank", rank(p) },
                { "ValdezoEventRewardAll", rewards }, { "ValdezoEventRewardSort", sort }, { "ValdezoEventNeedLpList", needLp },
                { "ValdezoEventMusicList", songs }, { "ValdezoEventSoul", new Map { { "ValdezoEventNeedLpList", needLp }, { "ValdezoEventMusicList", songs }, { "EventSoul", p.EventSoul } } },
            };
        }
    }
}
