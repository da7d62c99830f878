// A stand-in for the game's server: the master data, the download lists and the files, built at start-up from data/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Valdezo.Utility;

namespace GameServer
{
    /// <summary>
    /// data/master/FILE/table.tsv: a master file (CAM, COM, EVM, LPM, STM) is a zip, under the
    /// password MasterDataUtility passes, of one entry a table, each the MsgPack map {table: rows}
    /// with a row a map from column to value. data/files/{assets,story,Score}/ hold what the asset,
    /// script and score lists name: *.cpk folders are zipped (the CSVs inside), *.dsc charts
    /// encrypted as NoteBatchInfomationListFactory reads them, scripts (a command a line: name,
    /// enable flag, delay, parameters, at tabs) packed as LantaNor.Binary.Unpacking reads them,
    /// everything else (acb, usm) is served as it is; each loses its leading "//" line; data/webview/ holds the web view server's files (the banners' images, the news page, the other menu's help, inquiry, terms, credits, notices and comic, the gachas' details, the election's page), served as they are; data/timing.tsv gives a file's download timing. The lists are {MusicHash, AssetsHash, StoryHash}, raw MsgPack under /dba,
    /// encrypted under /dbin; the status file (status.bin) is the MsgPack map StatusServer reads (VA: the minimum app version of data/min_app_version.tsv, if there is one).
    /// </summary>
    public class Files
    {
        private const string MasterPassword = "MASTER_DATA_KEY_PLACEHOLDER";

        /// <summary>The data update times (master, music, assets, story), also the folders of the URLs.</summary>
        public readonly int[] Versions = { 1, 1, 1, 1 };

        private readonly string root_;
        private readonly Dictionary<string, List<Dictionary<string, string>>> tables_ = new Dictionary<string, List<Dictionary<string, string>>>();
        private readonly Dictionary<string, byte[]> masters_ = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, string> masterHashes_ = new Dictionary<string, string>();
        private readonly Dictionary<string, byte[]> files_ = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, object> lists_ = new Dictionary<string, object>();

        public Files(string root)
        {
            root_ = root;
            foreach (string folder in Directory.GetDirectories(Path.Combine(root, "master")).OrderBy(f => f))
            {
                buildMaster(folder);
            }
            var asset = new List<object>();
            var score = new List<object>();
            var script = new List<object>();
            string files = Path.Combine(root, "files");
            var timing = Lines("timing.tsv").ToDictionary(c => c[0], c => c[1]);
            foreach (string entry in Directory.GetFileSystemEntries(files, "*", SearchOption.AllDirectories).OrderBy(f => f))
            {
                string name = Path.GetRelativePath(files, entry).Replace('\\', '/');
                if (name.Contains(".cpk/") || (Directory.Exists(entry) && !name.EndsWith(".cpk")))
                {
                    continue;
                }
                byte[] content = name.EndsWith(".cpk") ? zip(entry, null, source)
                    : name.EndsWith(".dsc") ? CryptUtility.EncryptSaveData(source(entry), "DSC_KEY_16_BYTES", "DSC_IV_16__BYTES")
                    : name.StartsWith("story/") ? packScript(entry)
                    : source(entry);
                string top = name.Substring(0, name.IndexOf('/'));
                string listed = name.Substring(top.Length + 1);
                files_[top + "/" + listed] = content;
                (top == "Score" ? score : top == "story" ? script : asset).Add(new Dictionary<string, object> {
                    { "FileName", listed }, { "Hash", CryptUtility.GetMD5(content) }, { "Number", files_.Count }, { "Size", content.Length }, { "Timing", timing.GetValueOrDefault(name, "1") },
                });
            }
            lists_["MusicHash"] = new Dictionary<string, object> { { "ScoreList", score } };
            lists_["AssetsHash"] = new Dictionary<string, object> { { "AndroidList", asset } };
            lists_["StoryHash"] = new Dictionary<string, object> { { "ScriptList", script } };
            Console.WriteLine("Master files: " + string.Join(", ", masters_.Keys) + "; files: " + string.Join(", ", files_.Keys));
        }

        /// <summary>The answer to a GET (query left out), or null.</summary>
        public byte[] Get(string path)
        {
            byte[] content;
            if (path.EndsWith("status.bin"))
            {
                return new MsgPack.ObjectPacker().Pack(new Dictionary<string, object> {
                    { "D", Versions.ToList() }, { "Y", 0 }, { "S", 0 }, { "VA", Setting("min_app_version.tsv")?[0] ?? string.Empty }, { "VI", string.Empty }, { "AA", string.Empty }, { "T", string.Empty }, { "B", string.Empty },
                });
            }
            if (path.EndsWith("master/hash"))
            {
                var list = masterHashes_.Select(m => (object)new Dictionary<string, object> { { m.Key, m.Value } }).ToList();
                return new MsgPack.ObjectPacker().Pack(new Dictionary<string, object> { { "MasterHash", list } });
            }
            if (path.Contains("/dba"))
            {
                return new MsgPack.ObjectPacker().Pack(lists_);
            }
            if (path.Contains("/dbin"))
            {
                return Encoding.UTF8.GetBytes(CryptUtility.Encrypt(new MsgPack.ObjectPacker().Pack(lists_)));
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // A page's address is the web view address and its name, which the other menu's comic joins with no "/" (webviewURL_OtherMenu_Comic).
            int web = path.IndexOf("webview", StringComparison.Ordinal);
            if (web >= 0)
            {
                string file = Path.Combine(root_, "webview", path.Substring(web + "webview".Length).TrimStart('/'));
                return File.Exists(file) ? File.ReadAllBytes(file) : null;
            }
            if (path.Contains("master/") && masters_.TryGetValue(name, out content))
            {
                return content;
            }
            foreach (string prefix in new[] { "assets/", "story/", "Score/" })
            {
                int at = path.IndexOf(prefix, StringComparison.Ordinal);
                if (at >= 0 && files_.TryGetValue(prefix + path.Substring(at + prefix.Length), out content))
                {
                    return content;
                }
            }
            // A first download asks for the score files at the story URL (ScoreHashParser queues them as Story).
            return path.Contains("/story/") && files_.TryGetValue("Score/" + name, out content) ? content : null;
        }

        /// <summary>The rows of a master table by column name.</summary>
        public List<Dictionary<string, string>> Table(string name)
        {
            List<Dictionary<string, string>> rows;
            return tables_.TryGetValue(name, out rows) ? rows : new List<Dictionary<string, string>>();
        }

        /// <summary>The lines of a data file split at tabs, "//" lines and blank lines left out.</summary>
        public List<string[]> Lines(string file)
        {
            return File.ReadAllLines(Path.Combine(root_, file)).Where(l => l.Trim().Length > 0 && !l.StartsWith("//")).Select(l => l.Split('\t')).ToList();
        }

        /// <summary>
        /// The first line of a data file that may be absent (maintenance.tsv, min_app_version.tsv, purchase_threshold.tsv, election.tsv), or null;
        /// read at each call, so it can be put in and taken away while the server runs.
        /// </summary>
        public string[] Setting(string file)
        {
            return SettingLines(file).FirstOrDefault();
        }

        /// <summary>The lines of a data file that may be absent (lesson_time.tsv), none when it is; read at each call, as Setting.</summary>
        public List<string[]> SettingLines(string file)
        {
            return File.Exists(Path.Combine(root_, file)) ? Lines(file) : new List<string[]>();
        }

        /// <summary>A new player's holdings, from data/player.tsv.</summary>
        public void Start(Player p, Api api)
        {
            p.Info = api.Schema.Make("PlayerInfo");
            p.Stone = api.Schema.Make("StoneInfo");
            p.Profile = new Dictionary<string, object> { { "LastName", string.Empty }, { "FirstName", string.Empty }, { "NickName", string.Empty }, { "Comment", string.Empty } };
            // a unit's girl wears the first held costume of each place (master_costume's position 1 to 3)
            Func<string, object> worn = position => p.List("costume").Where(x => Table("master_costume").Any(m => m["costume_id"] == x["CostumeId"].ToString() && m["position"] == position))
                .Select(x => x["PlayerCostumeId"]).FirstOrDefault() ?? string.Empty;
            foreach (string[] c in Lines("player.tsv"))
            {
                switch (c[0])
                {
                    case "info": p.Info[c[1]] = int.Parse(c[2]); break;
                    case "stone": p.Stone[c[1]] = int.Parse(c[2]); break;
                    case "profile": p.Profile[c[1]] = c[2]; break;
                    case "card": api.AddCard(p, int.Parse(c[1])); break;
                    case "costume": api.AddCostume(p, int.Parse(c[1])); break;
                    case "avatar": api.AddAvatar(p, int.Parse(c[1])); break;
                    case "limitmaterial": p.List("limitmaterial").Add(new Dictionary<string, object> { { "CostumeLimitMaterialId", int.Parse(c[1]) }, { "Count", int.Parse(c[2]) } }); break;
                    case "ticket": p.List("ticket").Add(api.Schema.Make("TicketInfo", new Dictionary<string, object> { { "TicketItemId", int.Parse(c[1]) }, { "TicketCount", int.Parse(c[2]) }, { "TicketName", c[3] } })); break;
                    case "evolveitem": p.List("evolveitem").Add(new Dictionary<string, object> { { "CardEvolveItemId", int.Parse(c[1]) }, { "Count", int.Parse(c[2]) } }); break;
                    case "gift": Api.Gift(p, int.Parse(c[1]), int.Parse(c[2]), int.Parse(c[3]), c[4]); break;
                    case "stage": p.List("stage").Add(api.Schema.Make("StageInfo", new Dictionary<string, object> { { "MusicId", int.Parse(c[1]) }, { "Difficulty", int.Parse(c[2]) } })); break;
                    case "mission": p.List("mission").Add(api.Schema.Make("MissionInfo", new Dictionary<string, object> { { "MissionId", int.Parse(c[1]) }, { "Status", (int)MissionStatusType.Display } })); break;
                    case "deck": p.List("deck").Add(new Dictionary<string, object> {
                        { "PlayerDeckId", p.NewId() }, { "DeckIndex", int.Parse(c[1]) }, { "PlayerCardIdList", p.List("card").Select(x => c.Length > 2 ? string.Empty : x["PlayerCardId"]).ToList() }, { "Name", string.Empty },
                        { "PlayerAvatarId", p.List("avatar").Select(x => x["PlayerAvatarId"]).FirstOrDefault() ?? string.Empty }, { "HeadPlayerCostumeId", c.Length > 2 ? string.Empty : worn("1") }, { "BodyPlayerCostumeId", c.Length > 2 ? string.Empty : worn("2") },
                        { "FootPlayerCostumeId", c.Length > 2 ? string.Empty : worn("3") },
                    }); break;
                    case "story": p.List("story").Add(api.Schema.Make("StoryInfo", new Dictionary<string, object> { { "StoryId", int.Parse(c[1]) }, { "Status", 0 } })); break;
                }
            }
            var first = p.List("avatar").FirstOrDefault();
            p.Info["FavoritePlayerAvatarId"] = p.Info["ActivePlayerAvatarId"] = first != null ? first["PlayerAvatarId"] : string.Empty;
            var card = p.List("card").FirstOrDefault();
            p.Info["LeadPlayerCardId"] = card != null ? card["PlayerCardId"] : string.Empty;
        }

        private void buildMaster(string folder)
        {
            string name = Path.GetFileName(folder);
            var hash = new StringBuilder();
            masters_[name] = zip(folder, MasterPassword, file =>
            {
                string[] lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("//")).ToArray();
                string table = Path.GetFileNameWithoutExtension(file);
                string[] columns = lines[0].Split('\t');
                var rows = new List<Dictionary<string, string>>();
                foreach (string line in lines.Skip(1))
                {
                    string[] cells = line.Split('\t');
                    rows.Add(Enumerable.Range(0, columns.Length).ToDictionary(i => columns[i], i => i < cells.Length ? cells[i] : string.Empty));
                }
                tables_[table] = rows;
                hash.Append(string.Join("\n", lines));
                var packed = rows.Select(r => (object)r.ToDictionary(c => c.Key, c => long.TryParse(c.Value, out long n) ? (object)n : c.Value)).ToList();
                return new MsgPack.ObjectPacker().Pack(new Dictionary<string, object> { { table, packed } });
            }, ".tsv");
            masterHashes_[name] = CryptUtility.GetMD5(Encoding.UTF8.GetBytes(hash.ToString()));
        }

        /// <summary>A data file as served: without its leading "//" line.</summary>
        private static byte[] source(string file)
        {
            string text = File.ReadAllText(file);
            return Encoding.UTF8.GetBytes(text.StartsWith("//") ? text.Substring(text.IndexOf('\n') + 1) : text);
        }

        /// <summary>
        /// A script file as ScriptParse reads it: the block "Script{folder}" of its groups, whose entries are the "cmd"
        /// blocks of their lines; a group is named as the file, or by a line of its name alone (an avatar's file holds
        /// one group a script of hers).
        /// </summary>
        private static byte[] packScript(string file)
        {
            string name = Path.GetFileName(file).Split('.')[0];
            var groups = new List<KeyValuePair<string, List<byte[]>>>();
            foreach (string[] cells in Encoding.UTF8.GetString(source(file)).Split('\n').Where(l => l.Trim().Length > 0).Select(l => l.TrimEnd('\r').Split('\t')))
            {
                if (cells.Length == 1 || groups.Count == 0)
                {
                    groups.Add(new KeyValuePair<string, List<byte[]>>(cells.Length == 1 ? cells[0] : name, new List<byte[]>()));
                }
                if (cells.Length > 1)
                {
                    groups[groups.Count - 1].Value.Add(Block("cmd", cells.Select(Encoding.UTF8.GetBytes)));
                }
            }
            return Block(name.Substring(0, name.IndexOf('_')), groups.Select(g => Block(g.Key, g.Value)));
        }

        /// <summary>A packed block: the signature and the entries, each after its length.</summary>
        public static byte[] Block(string signature, IEnumerable<byte[]> entries)
        {
            var memory = new MemoryStream();
            var writer = new BinaryWriter(memory);
            var list = entries.ToList();
            writer.Write(signature.Length);
            writer.Write(Encoding.ASCII.GetBytes(signature));
            writer.Write(list.Count);
            foreach (byte[] entry in list)
            {
                writer.Write(entry.Length);
                writer.Write(entry);
            }
            return memory.ToArray();
        }

        /// <summary>A zip of a folder's files (entry: the path inside the folder, for a table its name), with a password when given.</summary>
        private static byte[] zip(string folder, string password, Func<string, byte[]> content, string strip = null)
        {
            using (var memory = new MemoryStream())
            {
                using (var zip = new ZipOutputStream(memory))
                {
                    zip.Password = password;
                    foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f))
                    {
                        string entry = Path.GetRelativePath(folder, file).Replace('\\', '/');
                        if (strip != null)
                        {
                            entry = entry.Substring(0, entry.Length - strip.Length);
                        }
                        byte[] bytes = content(file);
                        zip.PutNextEntry(new ZipEntry(entry) { DateTime = new DateTime(2020, 1, 1), Size = bytes.Length });
                        zip.Write(bytes, 0, bytes.Length);
                        zip.CloseEntry();
                    }
                }
                return memory.ToArray();
            }
        }
    }
}
