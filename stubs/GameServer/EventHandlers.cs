// A stand-in for the game's server: the open event (from the master data) with its points and ranking, and the music video.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    using Map = Dictionary<string, object>;

    public partial class Api
    {
        private void addEventHandlers()
        {
            var h = handlers_;
            h["event/getopenevent"] = (p, r) => new Map { { "ValdezoEvent", openEvent(p) } };
            h["event/geteventtop"] = (p, r) => eventTop(p);
            h["eventsoul/geteventtop"] = (p, r) => eventTop(p);
            h["eventghost/geteventmusic"] = (p, r) => new Map { { "ValdezoEvent", openEvent(p) }, { "ValdezoEventPlayerLp", new Map { { "Lp", p.Info["Lp"] } } } };
            h["eventghost/matching"] = (p, r) => new Map { { "Result", 1 }, { "UploadTime", Now() } };
            h["eventghost/retry"] = (p, r) => new Map { { "Result", 1 }, { "Data", r.Str("Data") }, { "UploadTime", Now() } };
            h["eventghost/gameover"] = (p, r) => new Map { { "ValdezoEvent", openEvent(p) } };
            h["eventghost/result"] = (p, r) =>
            {
                const int points = 100;
                p.Add("EventTotalPoint", points);
                return new Map {
                    { "ValdezoEvent", openEvent(p) }, { "ValdezoEventPointAddFlag", 1 }, { "ValdezoEventBasePoint", points }, { "ValdezoEventGetPoint", points },
                    { "ValdezoEventBonusRate", 100 }, { "ValdezoEventResult", 1 },
                    { "ValdezoEventRanking", players_.Count(x => x.Int("EventTotalPoint") > p.Int("EventTotalPoint")) + 1 },
                };
            };
            foreach (string family in new[] { "eventranking", "eventghostranking", "eventsoulranking" })
            {
                h[family + "/getrewardrankingall"] = (p, r) => new Map { { "ValdezoEvent", openEvent(p) } };
            }
            h["musicvideo/top"] = (p, r) => new Map {
                { "MusicId", r.Int("MusicId") }, { "Difficulty", r.Int("Difficulty") }, { "FirstFlag", 1 }, { "PlayType", r.Int("PlayType") },
            };
            h["musicvideo/start"] = (p, r) => new Map();
            h["musicvideo/end"] = (p, r) => new Map { { "EndTime", Now() } };
        }

        /// <summary>The event of master_event open now, as ValdezoEvent reads it; a blank map when none is.</summary>
        private Map openEvent(Player p)
        {
            DateTime now = DateTime.Now;
            Dictionary<string, string> row = files_.Table("master_event").FirstOrDefault(e => DateTime.Parse(e["start_date"]) <= now && now < DateTime.Parse(e["end_date"]));
            if (row == null)
            {
                return new Map();
            }
            return new Map {
                { "Id", int.Parse(row["id"]) }, { "Type", 1 }, { "StartDate", row["start_date"] }, { "EndDate", row["end_date"] },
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
            return new Map {
                { "ValdezoEvent", open }, { "ValdezoEventStory", stories },
                { "ValdezoEventMyRank", players_.Count(x => x.Int("EventTotalPoint") > p.Int("EventTotalPoint")) + 1 },
            };
        }
    }
}
