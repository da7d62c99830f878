// A stand-in for the game's server: the API paths in the client's own protocol (encrypted MsgPack in, encrypted MsgPack out).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using Valdezo.Utility;

namespace GameServer
{
    /// <summary>
    /// Reads a request as NetworkManager.ApiRequest sends it (base64 of CryptUtility.Encrypt with
    /// the request key, MsgPack or JSON inside; the player token in HTTP_REQ_UNIQUE) and answers
    /// as ApiManager reads it: CryptUtility.Encrypt of a MsgPack map {Info, Data}, Data completed
    /// by the Schema, with the data update times in the x-*-last-updated-at headers.
    /// </summary>
    public partial class Api
    {
        private const string RequestKey = "CHANGE_ME_KEY_16";

        private static readonly string[] NoUpdateCheck = {
            "manage/getplayertoken", "manage/regist", "player/getlp", "event/getopenevent", "stage/entry", "stage/continue",
            "stage/close", "invite/", "shop/", "gacha/", "notice/", "purchase/", "campaign/", "migration/", "tutorial/", "manage/title",
        };

        private static readonly string[] UpdateHeaders = {
            "x-master-last-updated-at", "x-music-last-updated-at", "x-assets-last-updated-at", "x-story-last-updated-at",
        };

        private readonly Schema schema_;
        private readonly Files files_;
        private readonly object lock_ = new object();
        private readonly List<Player> players_ = new List<Player>();
        private readonly Dictionary<string, Func<Player, Request, Dictionary<string, object>>> handlers_ = new Dictionary<string, Func<Player, Request, Dictionary<string, object>>>();

        /// <summary>An error the client shows: Info.Code (see ParseResponseParameter's lists).</summary>
        public class Refusal : Exception
        {
            public readonly int Code;

            public Refusal(int code, string message) : base(message)
            {
                Code = code;
            }
        }

        public Api(Schema schema, Files files)
        {
            schema_ = schema;
            files_ = files;
            addHandlers();
        }

        public Schema Schema
        {
            get { return schema_; }
        }

        /// <summary>The players, for the platform side (takeover by user token).</summary>
        public Player FindByUserToken(string userToken)
        {
            lock (lock_)
            {
                return players_.LastOrDefault(p => p.UserToken == userToken);
            }
        }

        /// <summary>One API call: path is the URL path, whose last two parts name the API.</summary>
        public string Call(string path, string body, NameValueCollection headers, WebHeaderCollection answerHeaders)
        {
            string[] parts = path.Split('/');
            string name = parts.Length >= 2 ? parts[parts.Length - 2] + "/" + parts[parts.Length - 1] : path;
            Request request = new Request(Decode(body));
            var info = new Dictionary<string, object> {
                { "Status", 0 }, { "Code", 0 }, { "Time", Now() }, { "Message", string.Empty }, { "Mutter", string.Empty },
                { "ResponseId", int.TryParse(headers["HTTP_REQ_ID"], out int id) ? id : 0 },
            };
            Dictionary<string, object> data;
            // Under maintenance (data/maintenance.tsv: the title, then the messages, at tabs) a call does nothing and its answer
            // carries the notice beside Info and Data, where NetworkManager.isMaintenanceFromResponse reads it.
            string[] maintenance = files_.Setting("maintenance.tsv");
            if (maintenance != null)
            {
                data = new Dictionary<string, object>();
            }
            else
            {
                lock (lock_)
                {
                    try
                    {
                        Player player = players_.Find(p => p.PlayerToken != null && (p.PlayerToken == headers["HTTP_REQ_UNIQUE"] || p.PlayerToken == request.Str("PlayerToken")));
                        Func<Player, Request, Dictionary<string, object>> handler;
                        if (!handlers_.TryGetValue(name, out handler))
                        {
                            Console.WriteLine("  (no handler for " + name + ": a blank answer)");
                            handler = (p, r) => new Dictionary<string, object>();
                        }
                        if (player == null && !name.StartsWith("manage/"))
                        {
                            throw new Refusal(100, "unknown player token");
                        }
                        if (player != null)
                        {
                            recoverLp(player);
                        }
                        Dictionary<string, object> result = handler(player, request) ?? new Dictionary<string, object>();
                        player = player ?? players_.Find(p => p.PlayerToken == (result.ContainsKey("PlayerToken") ? result["PlayerToken"] as string : null));
                        if (player != null)
                        {
                            player.Info["CardCount"] = player.List("card").Count;
                            player.Info["CostumeCount"] = player.List("costume").Count;
                            player.Info["GiftCount"] = player.List("gift").Count;
                            player.Info["FriendCount"] = player.Friends.Count;
                            recoverLp(player);
                        }
                        data = schema_.Fill(name, result);
                    }
                    catch (Refusal refusal)
                    {
                        info["Status"] = 1;
                        info["Code"] = refusal.Code;
                        info["Message"] = refusal.Message;
                        data = new Dictionary<string, object>();
                    }
                }
            }
            if (!NoUpdateCheck.Any(u => name.Contains(u)))
            {
                for (int i = 0; i < UpdateHeaders.Length; i++)
                {
                    answerHeaders[UpdateHeaders[i]] = files_.Versions[i].ToString();
                }
            }
            // No app version is under review: a version no client has.
            answerHeaders["x-review-app-version"] = "0.0.0";
            // The minimum app version (data/min_app_version.tsv, none by default): an older installed app is asked to update.
            string[] minAppVersion = files_.Setting("min_app_version.tsv");
            if (minAppVersion != null)
            {
                answerHeaders["x-android-min-app-version"] = minAppVersion[0];
            }
            var answer = new Dictionary<string, object> { { "Info", info }, { "Data", data } };
            if (maintenance != null)
            {
                answer["Maintenance"] = new Dictionary<string, object> { { "title", maintenance[0] }, { "messages", maintenance.Skip(1).ToList() } };
            }
            return CryptUtility.Encrypt(new MsgPack.ObjectPacker().Pack(answer));
        }

        /// <summary>A request body as a map with text keys and text strings.</summary>
        public static Dictionary<string, object> Decode(string body)
        {
            body = body.Trim();
            if (body.Length == 0)
            {
                return new Dictionary<string, object>();
            }
            if (body.StartsWith("{"))
            {
                return Platform.FromJson(body) as Dictionary<string, object> ?? new Dictionary<string, object>();
            }
            byte[] plain = CryptUtility.Decrypt(body, RequestKey);
            if (plain.Length > 0 && plain[0] == (byte)'{')
            {
                return Platform.FromJson(Encoding.UTF8.GetString(plain)) as Dictionary<string, object>;
            }
            return Text(new MsgPack.BoxingPacker().Unpack(plain)) as Dictionary<string, object> ?? new Dictionary<string, object>();
        }

        /// <summary>Byte strings as text, maps with text keys, arrays as lists.</summary>
        private static object Text(object value)
        {
            if (value is byte[])
            {
                return ConvertUtility.ConvertByteToStringEncode((byte[])value);
            }
            if (value is Dictionary<object, object>)
            {
                var map = new Dictionary<string, object>();
                foreach (var pair in (Dictionary<object, object>)value)
                {
                    map[(string)Text(pair.Key)] = Text(pair.Value);
                }
                return map;
            }
            if (value is object[])
            {
                return ((object[])value).Select(Text).ToList();
            }
            return value;
        }

        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>A request's fields.</summary>
        public class Request
        {
            public readonly Dictionary<string, object> Map;

            public Request(Dictionary<string, object> map)
            {
                Map = map;
            }

            public string Str(string key)
            {
                object value;
                return Map.TryGetValue(key, out value) && value != null ? value.ToString() : string.Empty;
            }

            public int Int(string key)
            {
                object value;
                if (!Map.TryGetValue(key, out value) || value == null)
                {
                    return 0;
                }
                if (value is bool)
                {
                    return (bool)value ? 1 : 0;
                }
                int number;
                return int.TryParse(value.ToString(), out number) ? number : 0;
            }

            public List<string> Strs(string key)
            {
                object value;
                var list = new List<string>();
                if (Map.TryGetValue(key, out value) && value is IEnumerable && !(value is string))
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        list.Add(item == null ? string.Empty : item.ToString());
                    }
                }
                return list;
            }
        }
    }
}
