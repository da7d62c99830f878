// A stand-in for the game's server: one player's state, kept in memory while the server runs.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// A registered player. Each held thing (card, costume, avatar, deck, stage, gift, ...) is
    /// kept as the map the client reads (the fields of CardInfo, CostumeInfo, ...), so an answer
    /// hands it out as it is.
    /// </summary>
    public class Player
    {
        public string ClientId;
        public string Hash;
        public string PlayerToken;
        public string UserToken;
        public string DeviceId;
        public string Code;
        public int ResistDate;
        public int TutorialState;
        public string MigrationData = string.Empty;
        public int MigrationTime;
        public int FreeGachaUsed;
        public int DailyGachaUsed;
        public string InvitedBy;
        public string LastLoginDay;

        /// <summary>The answer of the tutorial's free draw (tutorial/gachalots), given again to a tutorial played again.</summary>
        public Dictionary<string, object> TutorialDraw;

        /// <summary>The 16-character code the invite screen shows and another player enters (invite/sendcode).</summary>
        public string InviteCode;

        /// <summary>1 while the review prompt may ask (home info's ReviewPopupStatus), 0 once it was answered "no" or reviewed.</summary>
        public int ReviewPopupStatus = 1;

        /// <summary>The days each login bonus ("type/case id") has been given.</summary>
        public Dictionary<string, int> BonusDays = new Dictionary<string, int>();

        /// <summary>The places bought in the shop, by limit (CardLimit, CostumeLimit), as shop/list's *LimitPurchased.</summary>
        public Dictionary<string, int> LimitPurchased = new Dictionary<string, int>();

        /// <summary>PlayerInfo, StoneInfo and the profile (LastName, FirstName, NickName, Comment).</summary>
        public Dictionary<string, object> Info = new Dictionary<string, object>();
        public Dictionary<string, object> Stone = new Dictionary<string, object>();
        public Dictionary<string, object> Profile = new Dictionary<string, object>();

        /// <summary>The held things by kind (card, costume, avatar, deck, stage, mission, story, episode, gift, limitmaterial: the costume limit materials, evolveitem: the card evolution items, ticket: the gacha tickets).</summary>
        public Dictionary<string, List<Dictionary<string, object>>> Lists = new Dictionary<string, List<Dictionary<string, object>>>();

        /// <summary>The last event live: its PlayRate (stage/entry), MusicId, Difficulty and PlayerAvatarId (stage/close), the ghost challenge drawn (ChallengeId) and the points held in the challenges (HoldPoint), as eventghost/result's ValdezoEventPlayMusic, which ends the challenges and empties it.</summary>
        public Dictionary<string, object> EventPlay = new Dictionary<string, object>();

        /// <summary>The soul event's note souls held: a soul play's clear gains them, a task live spends them (stage/close's EventSoulDataList).</summary>
        public int EventSoul;

        /// <summary>The last music video's request (musicvideo/end), whose costumes musicvideo/top answers as its LastCostume; null before the first.</summary>
        public Dictionary<string, object> LastMusicVideo;

        /// <summary>The time of the last stage/entry (Unix seconds), after which a lesson time's start makes stage/close's IsLessonTimeStart.</summary>
        public int LiveEntryTime;

        /// <summary>The time (Unix seconds) the countdown to the next LP point runs from while LP is under LpMax: LP fell under it then or the last point came back; 0 at the max.</summary>
        public int LpTime;

        /// <summary>Friends, applications sent and received (player codes), messages by friend code.</summary>
        public HashSet<string> Friends = new HashSet<string>();
        public HashSet<string> Sent = new HashSet<string>();
        public HashSet<string> Received = new HashSet<string>();
        public Dictionary<string, List<Dictionary<string, object>>> Messages = new Dictionary<string, List<Dictionary<string, object>>>();

        /// <summary>What the player has not looked at yet: new friends (until the friend list), received applications (until their list), messages by friend code (until that thread).</summary>
        public HashSet<string> UncheckedFriends = new HashSet<string>();
        public HashSet<string> UncheckedReceived = new HashSet<string>();
        public Dictionary<string, int> UncheckedMessages = new Dictionary<string, int>();

        private int nextId_;

        public List<Dictionary<string, object>> List(string kind)
        {
            List<Dictionary<string, object>> list;
            if (!Lists.TryGetValue(kind, out list))
            {
                list = new List<Dictionary<string, object>>();
                Lists[kind] = list;
            }
            return list;
        }

        /// <summary>The held entry of a kind whose idKey is id, or null.</summary>
        public Dictionary<string, object> Find(string kind, string idKey, object id)
        {
            return List(kind).Find(e => e.ContainsKey(idKey) && e[idKey].ToString() == id.ToString());
        }

        /// <summary>A new id of a held thing: a number, as the game reads a player avatar's id.</summary>
        public string NewId()
        {
            return (++nextId_).ToString();
        }

        public int Int(string key)
        {
            object value;
            return Info.TryGetValue(key, out value) ? System.Convert.ToInt32(value) : 0;
        }

        public void Add(string key, int amount)
        {
            Info[key] = Int(key) + amount;
        }

        /// <summary>Stones given (earned, not paid): a gift's, a first read's.</summary>
        public void AddStones(int count)
        {
            Stone["StoneCount"] = System.Convert.ToInt32(Stone["StoneCount"]) + count;
            Stone["EarnedBalance"] = System.Convert.ToInt32(Stone["EarnedBalance"]) + count;
        }
    }
}
