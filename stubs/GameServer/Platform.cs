// A stand-in for the game's server: the native platform (sign-in, takeover, store) as JSON-RPC; a purchase is never charged.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    using Map = Dictionary<string, object>;

    /// <summary>
    /// Answers {"jsonrpc", "id", "method", "params"} posted to ApiServer + "/platform/api" or
    /// "/platform/internal" with {"result": ...} or {"error": {code, message, detail}}, as
    /// NativePlatformManager reads them. Accounts are user tokens with a user id; a takeover
    /// code moves an account's token to the new device; one Game Center link (get: the caller's
    /// own account, migration.userDiffer another's, migration.notFound none); the store lists products and registers
    /// transactions that stay unpaid.
    /// </summary>
    public class Platform
    {
        private class Account
        {
            public string UserId;
            public string Token;
            public string MigrationToken;
            public bool GameCenter;
        }

        private readonly Api api_;
        private readonly object lock_ = new object();
        private readonly List<Account> accounts_ = new List<Account>();
        private readonly Dictionary<string, string> purchases_ = new Dictionary<string, string>();

        public Platform(Api api)
        {
            api_ = api;
        }

        public string Call(string body)
        {
            var call = (Map)FromJson(body);
            var parameters = call.ContainsKey("params") ? call["params"] as Map ?? new Map() : new Map();
            var answer = new Map { { "jsonrpc", "2.0" }, { "id", call.ContainsKey("id") ? call["id"] : null } };
            lock (lock_)
            {
                try
                {
                    answer["result"] = handle((string)call["method"], parameters);
                }
                catch (Api.Refusal refusal)
                {
                    answer["error"] = new Map { { "code", refusal.Message }, { "message", refusal.Message }, { "detail", string.Empty } };
                }
            }
            return JsonConvert.SerializeObject(answer);
        }

        private object handle(string method, Map parameters)
        {
            string token = text(parameters, "user", "token") ?? text(parameters, "token");
            switch (method)
            {
                case "device.register":
                    var account = new Account { UserId = (100000 + accounts_.Count + 1).ToString(), Token = Guid.NewGuid().ToString("N") };
                    accounts_.Add(account);
                    return new Map { { "user_token", account.Token } };
                case "device.update":
                    return new Map();
                case "user.check":
                case "user.get":
                    return new Map { { "user_id", find(token).UserId }, { "name", string.Empty }, { "birthday", string.Empty }, { "gender", string.Empty }, { "locale", "ja" } };
                case "user.update":
                    return new Map { { "name", text(parameters, "name") }, { "gender", text(parameters, "gender") }, { "birthday", text(parameters, "birthday") }, { "locale", text(parameters, "locale") } };
                case "migration.create":
                case "migration.user.create":
                    Account owner = find(token);
                    owner.MigrationToken = new Random().Next(10000000, 99999999).ToString();
                    return new Map { { "user_id", owner.UserId }, { "migration_token", owner.MigrationToken } };
                case "migration.setting":
                case "migration.user.setting":
                    Account old = accounts_.Find(a => a.UserId == (text(parameters, "user", "uid") ?? text(parameters, "uid")) && a.MigrationToken != null
                        && a.MigrationToken == (text(parameters, "migration", "token") ?? text(parameters, "migration_token")));
                    if (old == null)
                    {
                        throw new Api.Refusal(0, "migration.notFound");
                    }
                    old.MigrationToken = null;
                    return new Map { { "user_token", moveToken(old) } };
                case "migration.gameCenter.create":
                    Account linking = find(token);
                    accounts_.ForEach(a => a.GameCenter = false);
                    linking.GameCenter = true;
                    return new Map();
                case "migration.gameCenter.get":
                    Account linked = accounts_.LastOrDefault(a => a.GameCenter);
                    if (linked == null)
                    {
                        throw new Api.Refusal(0, "migration.notFound");
                    }
                    if (linked.Token != token)
                    {
                        throw new Api.Refusal(0, "migration.userDiffer");
                    }
                    return new Map { { "user_id", linked.UserId } };
                case "migration.gameCenter.setting":
                    Account center = accounts_.LastOrDefault(a => a.GameCenter);
                    if (center == null)
                    {
                        throw new Api.Refusal(0, "migration.notFound");
                    }
                    return new Map { { "user_token", moveToken(center) } };
                case "migration.gameCenter.remove":
                    accounts_.ForEach(a => a.GameCenter = false);
                    return new Map();
                case "purchase.googlePlay.products":
                    find(token);
                    return new Map { { "products", api_.Products().Select(p => new Map { { "productId", p[0] }, { "name", p[1] }, { "description", p[1] }, { "price", int.Parse(p[2]) } }).ToList() } };
                case "purchase.googlePlay.register":
                    find(token);
                    string tid = Guid.NewGuid().ToString("N");
                    purchases_[tid] = text(parameters, "purchase", "productId") ?? text(parameters, "productId") ?? string.Empty;
                    return new Map { { "tid", tid } };
                case "purchase.googlePlay.get":
                    string id = text(parameters, "purchase", "tid") ?? text(parameters, "tid") ?? string.Empty;
                    if (!purchases_.ContainsKey(id))
                    {
                        throw new Api.Refusal(0, "purchase.notFound");
                    }
                    return new Map { { "tid", id }, { "productId", purchases_[id] }, { "status", "registered" } };
                case "purchase.googlePlay.charge":
                    throw new Api.Refusal(0, "purchase.notCharged");
            }
            throw new Api.Refusal(0, "method.notFound");
        }

        /// <summary>The account of a user token; refuses an unknown one.</summary>
        private Account find(string token)
        {
            Account account = accounts_.Find(a => a.Token == token);
            if (account == null)
            {
                throw new Api.Refusal(0, "user.notFound");
            }
            return account;
        }

        /// <summary>
        /// Takes over an account on this device: a new user token, which the account's player
        /// (registered under the old one) now answers to.
        /// </summary>
        private string moveToken(Account account)
        {
            Player player = api_.FindByUserToken(account.Token);
            account.Token = Guid.NewGuid().ToString("N");
            if (player != null)
            {
                player.UserToken = account.Token;
            }
            return account.Token;
        }

        private static string text(Map map, params string[] keys)
        {
            object value = map;
            foreach (string key in keys)
            {
                var inner = value as Map;
                if (inner == null || !inner.TryGetValue(key, out value))
                {
                    return null;
                }
            }
            return value == null ? null : value.ToString();
        }

        /// <summary>JSON as maps with text keys, lists and plain values.</summary>
        public static object FromJson(string json)
        {
            return plain(JToken.Parse(json));
        }

        private static object plain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => plain(p.Value));
                case JTokenType.Array:
                    return token.Select(plain).ToList();
                case JTokenType.Null:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }
    }
}
