// A stand-in for the game's server: friends, messages, invitations, missions, stories and rankings among the players it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using Valdezo.Utility;

namespace GameServer
{
    using Map = Dictionary<string, object>;

    public partial class Api
    {
        /// <summary>When the server started: the start of the songs' rankings, which count the scores it has kept since.</summary>
        private readonly DateTime started_ = DateTime.Now;

        private void addSocialHandlers()
        {
            var h = handlers_;
            h["friend/top"] = (p, r) => new Map {
                { "FriendCount", p.Friends.Count }, { "RecvFriendApplyCount", p.Received.Count }, { "SendFriendApplyCount", p.Sent.Count },
                { "FriendMessageCount", p.Messages.Values.Sum(m => m.Count) }, { "PlayerInfo", p.Info },
                { "UncheckFriendCount", p.UncheckedFriends.Count }, { "UncheckRecvFriendApplyCount", p.UncheckedReceived.Count },
                { "UncheckFriendMessageCount", p.UncheckedMessages.Values.Sum() },
            };
            // The new friends first, as the friend top lists the first UncheckFriendCount of them; the list has been seen then.
            h["friend/list"] = (p, r) => seen(p.UncheckedFriends, guests(p, p.Friends.OrderBy(c => !p.UncheckedFriends.Contains(c)), "FriendInfoCount", "FriendInfoList"));
            h["friend/recvapplylist"] = (p, r) => seen(p.UncheckedReceived, guests(p, p.Received, "GuestInfoCount", "GuestInfoList"));
            h["friend/sendapplylist"] = (p, r) => guests(p, p.Sent, "GuestInfoCount", "GuestInfoList");
            h["friend/searchid"] = (p, r) =>
            {
                Player other = players_.Find(x => x.Code == r.Str("SearchPlayerCode") && x != p);
                // Result 0: found.
                return new Map { { "PlayerCode", other != null ? other.Code : string.Empty }, { "Result", other != null ? 0 : 1 } };
            };
            h["friend/searchnickname"] = (p, r) => guests(p, players_.Where(x => x != p && name(x).Contains(r.Str("SearchNickname"))).Select(x => x.Code), "GuestInfoCount", "GuestInfoList");
            h["friend/sendapply"] = (p, r) => friend(p, r, (me, other) => { me.Sent.Add(other.Code); other.Received.Add(me.Code); other.UncheckedReceived.Add(me.Code); });
            h["friend/cancelapply"] = (p, r) => friend(p, r, (me, other) => { me.Sent.Remove(other.Code); other.Received.Remove(me.Code); other.UncheckedReceived.Remove(me.Code); });
            h["friend/replyapply"] = (p, r) =>
            {
                Map answer = friend(p, r, (me, other) =>
                {
                    me.Received.Remove(other.Code);
                    me.UncheckedReceived.Remove(other.Code);
                    other.Sent.Remove(me.Code);
                    if (r.Int("IsAccept") == 1)
                    {
                        me.Friends.Add(other.Code);
                        other.Friends.Add(me.Code);
                        // the applicant learns of it at its next friend top
                        other.UncheckedFriends.Add(me.Code);
                    }
                });
                answer["IsAccept"] = r.Int("IsAccept");
                answer["Result"] = 0;
                return answer;
            };
            h["friend/release"] = (p, r) =>
            {
                Map answer = friend(p, r, (me, other) => { me.Friends.Remove(other.Code); other.Friends.Remove(me.Code); other.UncheckedFriends.Remove(me.Code); });
                answer["Result"] = 0;
                return answer;
            };
            h["invite/getstatus"] = (p, r) => new Map { { "InviteCode", p.InviteCode }, { "InviteCount", players_.Count(x => x.InvitedBy == p.Code) }, { "IsRegistered", p.InvitedBy != null ? 1 : 0 } };
            h["invite/sendcode"] = (p, r) =>
            {
                Player inviter = players_.Find(x => x.InviteCode == r.Str("InviteCode") && x != p);
                if (inviter != null)
                {
                    p.InvitedBy = inviter.Code;
                }
                // Result 2: no such code, 4: the player's own code.
                return new Map { { "InviteCode", r.Str("InviteCode") }, { "Result", inviter != null ? 1 : r.Str("InviteCode") == p.InviteCode ? 4 : 2 } };
            };
            h["message/getfriendmessage"] = (p, r) =>
            {
                p.UncheckedMessages.Remove(r.Str("PlayerCode"));
                return messages(p, r.Str("PlayerCode"));
            };
            h["message/sendfriendmessage"] = (p, r) =>
            {
                Player other = byCode(r.Str("PlayerCode"));
                var message = new Map { { "PlayerCode", p.Code }, { "MessageText", r.Str("MessageText") }, { "SendDate", Now() } };
                thread(p, other.Code).Add(message);
                thread(other, p.Code).Add(message);
                other.UncheckedMessages[p.Code] = other.UncheckedMessages.TryGetValue(p.Code, out int unread) ? unread + 1 : 1;
                return messages(p, other.Code);
            };

            // ミッション・ストーリー・ボイス・お知らせ
            h["mission/progresslist"] = (p, r) => new Map {
                { "MissionProgressList", p.List("mission").Select(m => parameter(m)).Where(c => c != null).Select(c => new Map { { "MissionId", int.Parse(c["mission_id"]) }, { "MaxProgress", int.Parse(c["clear_param1"]) }, { "Progress", progress(p, c) } }).ToList() },
            };
            h["mission/rewardlist"] = (p, r) =>
            {
                // The cleared missions asked for are received: each master row's reward goes to the gift box.
                var received = new List<Map>();
                foreach (Map mission in p.List("mission").Where(m => r.Strs("MissionIdList").Contains(m["MissionId"].ToString()) && Convert.ToInt32(m["Status"]) == (int)MissionStatusType.Clear))
                {
                    Dictionary<string, string> master = files_.Table("master_mission").First(c => c["mission_id"] == mission["MissionId"].ToString());
                    Map gift = Gift(p, int.Parse(master["type"]), int.Parse(master["id"]), int.Parse(master["count"]), master["name"]);
                    mission["Status"] = (int)MissionStatusType.RewardReceived;
                    received.Add(new Map(mission) { ["GainItemCount"] = 1, ["GainItemList"] = new List<Map> { new Map { { "Type", gift["Type"] }, { "ItemId", gift["ItemId"] }, { "Count", gift["Count"] } } } });
                }
                return new Map { { "PlayerInfo", p.Info }, { "MissionRewardCount", received.Count }, { "GainItemCount", received.Count }, { "MissionRewardList", received } };
            };
            h["mission/clear"] = (p, r) =>
            {
                Map mission = held(p, "mission", "MissionId", r.Str("MissionId"));
                mission["Status"] = Convert.ToInt32(mission["Status"]) == (int)MissionStatusType.Display ? (int)MissionStatusType.Clear : mission["Status"];   // only a shown mission not yet cleared
                return new Map(mission);
            };
            // a reward table's stones (its rows of type 11) added to the player's earned stones, as a received gift's; the items gained (RewardItem)
            Func<Player, IEnumerable<Dictionary<string, string>>, List<Map>> gainStones = (p, rows) => rows.Where(c => c["type"] == "11").Select(c =>
            {
                p.AddStones(int.Parse(c["count"]));
                return new Map { { "Type", (int)GiftItemType.LuckStone }, { "ItemId", int.Parse(c["id"]) }, { "Count", int.Parse(c["count"]) } };
            }).ToList();
            h["story/noticestory"] = (p, r) =>
            {
                // the first read (Status 0) brings the story's stones of master_story_reward, a later one none
                Map story = p.Find("story", "StoryId", r.Int("StoryId"));
                var gained = new List<Map>();
                if (story != null)
                {
                    if (Convert.ToInt32(story["Status"]) == 0)
                    {
                        gained = gainStones(p, files_.Table("master_story_reward").Where(c => c["story_id"] == r.Str("StoryId")));
                    }
                    story["Status"] = 1;
                }
                return new Map { { "GainItemList", gained } };
            };
            h["story/noticeepisode"] = (p, r) =>
            {
                Map episode = p.Find("episode", "EpisodeId", r.Int("EpisodeId"));
                if (episode == null)
                {
                    p.List("episode").Add(episode = new Map { { "EpisodeId", r.Int("EpisodeId") } });
                }
                // the first read gains the episode's stones of master_episode_reward
                List<Map> gained = Convert.ToInt32(episode.GetValueOrDefault("Status")) == 1 ? new List<Map>() : gainStones(p, files_.Table("master_episode_reward").Where(c => c["episode_id"] == r.Str("EpisodeId")));
                episode["Status"] = 1;
                return new Map { { "EpisodeId", r.Int("EpisodeId") }, { "GainItemCount", gained.Count }, { "GainItemList", gained }, { "PlayerInfo", p.Info } };
            };
            // the card lines heard, by card group: the voice library, whose lines the card view's touch plays
            h["voice/getcardlist"] = (p, r) => new Map { { "CardGroupVoiceList", r.Strs("CardGroupIdList").Select(g => cardLines(p, g)).ToList() } };
            h["voice/noticecardlist"] = (p, r) => new Map {
                { "CardVoiceList", ((IEnumerable<object>)r.Map.GetValueOrDefault("CardVoiceList") ?? new object[0]).Cast<Map>().Select(notice =>
                {
                    var heard = (List<int>)cardLines(p, cardMaster(notice)["group_id"])["LinesCardIdList"];
                    heard.AddRange(((IEnumerable<object>)notice["LinesCardIdList"]).Select(Convert.ToInt32).Except(heard).ToList());
                    return new Map { { "PlayerCardId", notice["PlayerCardId"] }, { "CardId", notice["CardId"] }, { "LinesCardIdList", heard } };
                }).ToList() },
            };
            // the voices heard, by avatar: the library's entries
            h["voice/noticeavatarlist"] = (p, r) =>
            {
                foreach (Map notice in ((IEnumerable<object>)r.Map.GetValueOrDefault("AvatarVoiceNoticeList") ?? new object[0]).Cast<Map>())
                {
                    Map voice = p.Find("voice", "AvatarId", notice["AvatarId"]);
                    if (voice == null)
                    {
                        p.List("voice").Add(voice = new Map { { "AvatarId", Convert.ToInt32(notice["AvatarId"]) }, { "VoiceNoList", new List<int>() } });
                    }
                    var numbers = (List<int>)voice["VoiceNoList"];
                    numbers.AddRange(((IEnumerable<object>)notice["VoiceNoList"]).Select(Convert.ToInt32).Except(numbers).ToList());
                    voice["VoiceNoCount"] = numbers.Count;
                }
                return new Map { { "AvatarVoiceList", p.List("voice") } };
            };
            h["notice/beginnerpopup"] = (p, r) => new Map();
            h["notice/receipt"] = (p, r) =>
            {
                List<string> seen = r.Strs("ParamList");
                p.List("notice").RemoveAll(n => seen.Contains(n["NoticeNewItemId"].ToString()));
                return new Map { { "Type", r.Int("Type") }, { "ParamCount", seen.Count }, { "ParamList", seen.Select(int.Parse).ToList() } };
            };
            h["notice/reviewpopup"] = (p, r) =>
            {
                // ReviewPopup's answer (SelectNumber): 1 no, 2 later, 3 review; only "later" leaves the prompt on.
                if (r.Int("SelectNumber") != 2)
                {
                    p.ReviewPopupStatus = 0;
                }
                return new Map { { "SelectNumber", r.Int("SelectNumber") } };
            };

            // ランキング: the players by total score, a song's (ranking/) by their best score at the song, of those who cleared it, over the time
            // since the server started, collected now (a friends' ranking: the player and the friends, with the number of friends).
            foreach (string path in new[] { "ranking", "eventranking", "eventghostranking", "eventsoulranking" }.SelectMany(f => new[] { "gettop", "getrival", "getpart", "getfriend", "geteventtop", "geteventrival", "geteventpart", "geteventfriend" }.Select(n => f + "/" + n)).Where(schema_.Knows))
            {
                h[path] = (p, r) => ranking(p, r, path.EndsWith("friend"), path.StartsWith("ranking/"));
            }
        }

        /// <summary>The player's entry of the card lines heard of a card group (CardGroupVoiceInfo).</summary>
        private static Map cardLines(Player p, string group)
        {
            Map lines = p.Find("cardvoice", "CardGroupId", group);
            if (lines == null)
            {
                p.List("cardvoice").Add(lines = new Map { { "CardGroupId", int.Parse(group) }, { "LinesCardIdList", new List<int>() } });
            }
            return lines;
        }

        /// <summary>Clears the shown missions whose count has reached their goal.</summary>
        private void clearMissions(Player p)
        {
            foreach (Map mission in p.List("mission").Where(m => Convert.ToInt32(m["Status"]) == (int)MissionStatusType.Display && parameter(m) != null && progress(p, parameter(m)) >= int.Parse(parameter(m)["clear_param1"])))
            {
                mission["Status"] = (int)MissionStatusType.Clear;
            }
        }

        /// <summary>A held mission's master_mission_parameter row, or null.</summary>
        private Dictionary<string, string> parameter(Map mission)
        {
            return files_.Table("master_mission_parameter").FirstOrDefault(c => c["mission_id"] == mission["MissionId"].ToString());
        }

        /// <summary>What a mission's clear_type counts: 37 the total record (the stages' high scores added up), any other (1) the songs cleared.</summary>
        private static int progress(Player p, Dictionary<string, string> parameter)
        {
            return p.List("stage").Sum(s => Convert.ToInt32(s[parameter["clear_type"] == "37" ? "HighScore" : "ClearCount"]));
        }

        private Player byCode(string code)
        {
            Player player = players_.Find(x => x.Code == code);
            if (player == null)
            {
                throw new Refusal(12, "no player " + code);
            }
            return player;
        }

        private static string name(Player p)
        {
            object nick;
            return p.Profile.TryGetValue("NickName", out nick) ? nick.ToString() : string.Empty;
        }

        /// <summary>Another player as FriendInfo/GuestInfo/GuestProfileInfo read them.</summary>
        private Map guest(Player other, Player me)
        {
            Map card = other.Find("card", "PlayerCardId", other.Info["LeadPlayerCardId"]) ?? other.List("card").FirstOrDefault();
            Map avatar = other.Find("avatar", "PlayerAvatarId", other.Info["FavoritePlayerAvatarId"]) ?? other.List("avatar").FirstOrDefault();
            return clearCounts(other, new Map {
                { "PlayerCode", other.Code }, { "Nickname", name(other) }, { "Level", other.Int("Level") }, { "Comment", other.Profile["Comment"] },
                { "AvatarId", avatar != null ? avatar["AvatarId"] : 0 }, { "AvatarLevel", avatar != null ? avatar["Level"] : 0 },
                { "SupportCardInfo", card ?? new Map() }, { "IsFriend", me.Friends.Contains(other.Code) ? 1 : 0 },
                { "IsFriendApplyReady", me.Friends.Contains(other.Code) || me.Sent.Contains(other.Code) ? 0 : 1 }, { "GachaPoint", gachaPoints(me, other.Code) },
            });
        }

        /// <summary>The friend points a live with this guest brings, the game's own amounts (ValdezoConfig): a friend's, another player's; none for no player.</summary>
        private int gachaPoints(Player me, string guestCode)
        {
            if (!players_.Exists(x => x.Code == guestCode))
            {
                return 0;
            }
            return me.Friends.Contains(guestCode) ? ValdezoConfig.GachaPointByFriend : ValdezoConfig.GachaPointByOther;
        }

        private Map guests(Player p, IEnumerable<string> codes, string countKey, string listKey)
        {
            List<Map> list = codes.Select(c => players_.Find(x => x.Code == c)).Where(x => x != null).Select(x => guest(x, p)).ToList();
            return new Map { { countKey, list.Count }, { listKey, list } };
        }

        /// <summary>The answer of a list, whose entries are now seen.</summary>
        private static Map seen(HashSet<string> unseen, Map answer)
        {
            unseen.Clear();
            return answer;
        }

        private Map friend(Player p, Api.Request r, Action<Player, Player> change)
        {
            Player other = byCode(r.Str("PlayerCode"));
            change(p, other);
            return new Map { { "PlayerCode", other.Code }, { "Result", 1 } };
        }

        private static List<Map> thread(Player p, string code)
        {
            List<Map> list;
            if (!p.Messages.TryGetValue(code, out list))
            {
                list = new List<Map>();
                p.Messages[code] = list;
            }
            return list;
        }

        private static Map messages(Player p, string code)
        {
            List<Map> list = thread(p, code).Select(m => new Map(m) { ["IsMyself"] = (string)m["PlayerCode"] == p.Code ? 1 : 0 }).ToList();
            return new Map {
                { "PlayerCode", code }, { "FriendMessageCount", list.Count }, { "FriendMessageList", list }, { "Result", 1 },
                { "IsSentMessage", list.Any(m => (int)m["IsMyself"] == 1) ? 1 : 0 },
            };
        }

        private Map ranking(Player p, Api.Request r, bool friendsOnly, bool song)
        {
            Func<Player, int> score = x => !song ? x.Int("EventTotalPoint")
                : x.List("stage").Where(s => Convert.ToInt32(s["MusicId"]) == r.Int("MusicId")).Select(s => Convert.ToInt32(s["HighScore"])).DefaultIfEmpty().Max();
            List<Player> ranked = players_.Where(x => (!friendsOnly || x == p || p.Friends.Contains(x.Code)) && (!song || score(x) > 0))
                .OrderByDescending(score).ToList();
            var list = new List<Map>();
            for (int i = 0; i < ranked.Count; i++)
            {
                Map card = ranked[i].List("card").FirstOrDefault();
                list.Add(new Map {
                    { "RankingIndex", i }, { "Rank", i + 1 }, { "PlayerCode", ranked[i].Code }, { "Nickname", name(ranked[i]) },
                    { "Level", ranked[i].Int("Level") }, { "Score", score(ranked[i]) }, { "SupportCardId", card != null ? card["CardId"] : 0 },
                    { "SupportCardLevel", card != null ? card["Level"] : 0 }, { "SupportCardNormalSkillLevel", card != null ? card["NormalSkillLevel"] : 0 },
                });
            }
            // the player's index; as many as listed when the player has no place (the rival tab's caution)
            int mine = ranked.IndexOf(p);
            return new Map {
                { "MusicId", r.Int("MusicId") }, { "TotalCount", list.Count }, { "MyIndex", mine < 0 ? list.Count : mine }, { "RankingPlayerCount", list.Count },
                { "RankingPlayerList", list }, { "EventId", r.Int("EventId") }, { "FriendInfoCount", p.Friends.Count },
                { "StartDate", started_.ToString("yyyy-MM-dd HH:mm") }, { "CollectDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm") },
            };
        }
    }
}
