// A stand-in for the game's server: the shape of every answer, read from data/answers.tsv.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// The fields each API path's Response class and each nested type reads. Fill completes an
    /// answer with a blank value for every field it leaves out (0, "", false, an empty list, a
    /// blank map), so the client finds every list and map it walks, and leaves out what the
    /// class doesn't read.
    /// </summary>
    public class Schema
    {
        private readonly Dictionary<string, string[]> paths_ = new Dictionary<string, string[]>();
        private readonly Dictionary<string, string[]> types_ = new Dictionary<string, string[]>();

        public Schema(string file)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.StartsWith("//") || line.Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split('\t');
                string[] fields = cells[cells.Length - 1].Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
                if (line.StartsWith("#"))
                {
                    types_[cells[0].Substring(1)] = fields;
                }
                else
                {
                    paths_[cells[0]] = cells.Length > 2 ? fields : new string[0];
                }
            }
        }

        public bool Knows(string path)
        {
            return paths_.ContainsKey(path);
        }

        public IEnumerable<string> Paths
        {
            get { return paths_.Keys; }
        }

        /// <summary>The answer's Data for path, completed.</summary>
        public Dictionary<string, object> Fill(string path, Dictionary<string, object> data)
        {
            string[] fields;
            if (paths_.TryGetValue(path, out fields))
            {
                fill(fields, data);
            }
            return data;
        }

        /// <summary>A blank map of a nested type, or the given one completed.</summary>
        public Dictionary<string, object> Make(string type, Dictionary<string, object> map = null)
        {
            map = map ?? new Dictionary<string, object>();
            string[] fields;
            if (types_.TryGetValue(type, out fields))
            {
                fill(fields, map);
            }
            return map;
        }

        private void fill(string[] fields, Dictionary<string, object> map)
        {
            var names = new HashSet<string>();
            foreach (string field in fields)
            {
                int colon = field.IndexOf(':');
                string name = field.Substring(0, colon);
                names.Add(name);
                char kind = field[colon + 1];
                string type = field.Length > colon + 3 ? field.Substring(colon + 3) : null;
                object value;
                if (!map.TryGetValue(name, out value) || value == null)
                {
                    map[name] = blank(kind, type);
                }
                else if (kind == 'm' && value is Dictionary<string, object>)
                {
                    Make(type, (Dictionary<string, object>)value);
                }
                else if (kind == 'l' && value is IList)
                {
                    foreach (object item in (IList)value)
                    {
                        if (item is Dictionary<string, object>)
                        {
                            Make(type, (Dictionary<string, object>)item);
                        }
                    }
                }
            }
            if (names.Count > 0)
            {
                foreach (string key in new List<string>(map.Keys))
                {
                    if (!names.Contains(key))
                    {
                        map.Remove(key);
                    }
                }
            }
        }

        private object blank(char kind, string type)
        {
            switch (kind)
            {
                case 'i': return 0;
                case 'L': return 0L;
                case 'b': return false;
                case 'd': return 0.0;
                case 's': return string.Empty;
                case 'l': return new List<object>();
                case 'm': return Make(type);
            }
            return 0;
        }
    }
}
