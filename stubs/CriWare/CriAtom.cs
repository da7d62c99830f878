// Stand-in for CRI ADX2's cue sheet registry (CriAtom, CriAtomCueSheet, CriAtomExAcb, CriAtomEx.CueInfo, CriWare). No sound is decoded.
// The stand-in reads an .acb file as text, one cue a line: "name<TAB>length in milliseconds"; the line index is the cue id.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class CriWare
{
    /// <summary>
    /// The StreamingAssets folder of the application data, as on a desktop build.
    /// </summary>
    public static string streamingAssetsPath
    {
        get { return Application.dataPath + "/StreamingAssets"; }
    }
}

public static class CriAtomEx
{
    public struct CueInfo
    {
        public int id;
        public string name;
        public long length;
    }
}

public class CriAtomCueSheet
{
    public string name;
    public string acbFile;
    public string awbFile;
    public CriAtomExAcb acb;
}

/// <summary>
/// The cues of one loaded .acb file.
/// </summary>
public class CriAtomExAcb
{
    private readonly List<CriAtomEx.CueInfo> cues_ = new List<CriAtomEx.CueInfo>();

    internal CriAtomExAcb(string path)
    {
        foreach (string line in File.ReadAllLines(path))
        {
            string[] parts = line.Split('\t');
            long length;
            if (parts.Length == 2 && long.TryParse(parts[1], out length))
            {
                cues_.Add(new CriAtomEx.CueInfo { id = cues_.Count, name = parts[0], length = length });
            }
        }
    }

    public CriAtomEx.CueInfo[] GetCueInfoList()
    {
        return cues_.ToArray();
    }

    public bool GetCueInfo(string cueName, out CriAtomEx.CueInfo info)
    {
        info = cues_.Find(c => c.name == cueName);
        return info.name != null;
    }

    internal bool GetCueInfo(int cueId, out CriAtomEx.CueInfo info)
    {
        info = cues_.Find(c => c.id == cueId);
        return info.name != null;
    }
}

/// <summary>
/// The loaded cue sheets by name. A relative file path is taken from the streaming assets folder.
/// </summary>
public static class CriAtom
{
    private static readonly Dictionary<string, CriAtomCueSheet> sheets_ = new Dictionary<string, CriAtomCueSheet>();

    /// <summary>
    /// Loads a cue sheet; its acb is null when the file can't be read.
    /// </summary>
    public static CriAtomCueSheet AddCueSheet(string cueSheetName, string acbFile, string awbFile, object binder = null)
    {
        string path = Path.IsPathRooted(acbFile) ? acbFile : Path.Combine(CriWare.streamingAssetsPath, acbFile);
        var sheet = new CriAtomCueSheet { name = cueSheetName, acbFile = acbFile, awbFile = awbFile };
        try
        {
            sheet.acb = new CriAtomExAcb(path);
        }
        catch (IOException)
        {
        }
        catch (System.UnauthorizedAccessException)
        {
        }
        sheets_[cueSheetName] = sheet;
        return sheet;
    }

    public static CriAtomCueSheet GetCueSheet(string name)
    {
        CriAtomCueSheet sheet;
        return sheets_.TryGetValue(name, out sheet) ? sheet : null;
    }

    public static CriAtomExAcb GetAcb(string cueSheetName)
    {
        CriAtomCueSheet sheet = GetCueSheet(cueSheetName);
        return sheet == null ? null : sheet.acb;
    }

    public static void RemoveCueSheet(string name)
    {
        sheets_.Remove(name);
    }

    /// <summary>
    /// The loaded sheets, for a source whose own sheet lacks its cue.
    /// </summary>
    internal static IEnumerable<CriAtomCueSheet> Sheets
    {
        get { return sheets_.Values; }
    }
}
