// Stand-in for the Unity engine: PlayerPrefs, string values by key, kept in the file PlayerPrefs.txt of EngineHost's data folder (one "key<TAB>value" a line, escaped).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values_;

        static string FilePath { get { return Path.Combine(EngineHost.Folder(""), "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values_ != null) return values_;
                values_ = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values_[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return values_;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static void DeleteKey(string key) { Values.Remove(key); }

        /// <summary>Drops the values held, so that they are read from the file again (a new process of the app).</summary>
        internal static void Reload() { values_ = null; }

        /// <summary>Writes the values to the file.</summary>
        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var p in Values) sb.Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
