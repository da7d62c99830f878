// Stand-in for NGUI: Localization, the text of each key in the chosen language, read from the
// "Localization" text resource (KEY,language,... rows); a key with no text is its own text.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> texts_;
    static string language_ = "Japanese";

    public static string language
    {
        get { return language_; }
        set
        {
            if (language_ == value) return;
            language_ = value;
            texts_ = null;
        }
    }

    public static string Get(string key)
    {
        if (texts_ == null) Load();
        string text;
        return key != null && texts_.TryGetValue(key, out text) ? text : key;
    }

    public static string Format(string key, params object[] args)
    {
        return string.Format(Get(key), args);
    }

    static void Load()
    {
        texts_ = new Dictionary<string, string>();
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null || string.IsNullOrEmpty(asset.text)) return;
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        List<string> header = SplitCsv(lines[0]);
        int column = header.IndexOf(language_);
        if (column < 1) column = 1;
        for (int i = 1; i < lines.Length; ++i)
        {
            List<string> cells = SplitCsv(lines[i]);
            if (cells.Count > column && cells[0].Length > 0) texts_[cells[0]] = cells[column].Replace("\\n", "\n");
        }
    }

    /// <summary>Cells of one CSV row; a quoted cell may hold commas and doubled quotes.</summary>
    static List<string> SplitCsv(string line)
    {
        List<string> cells = new List<string>();
        System.Text.StringBuilder cell = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; ++i)
        {
            char c = line[i];
            if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); ++i; }
            else if (c == '"') quoted = !quoted;
            else if (c == ',' && !quoted) { cells.Add(cell.ToString()); cell.Length = 0; }
            else cell.Append(c);
        }
        cells.Add(cell.ToString());
        return cells;
    }
}
