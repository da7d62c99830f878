/*
 * String key-value store that keeps each value as a UTF-8 text file named "<group key>_<item
 * key>.dat" in two places: the external and on-device folders from Keychain. Writes and deletes
 * touch both copies. Reads try the external copy first and fall back to the on-device one. The
 * overloads without a group key use a fixed default group.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class UserDefaults
{
	private const string _simpleDefaultsKey = "LanrorioNativeCore";

    public static long ItemAdd(string dicKey, string dicValue)
    {
        return UserDefaults.ItemAdd(_simpleDefaultsKey, dicKey, dicValue);
    }

    public static string GetItem(string dicKey)
    {
        return UserDefaults.GetItem(_simpleDefaultsKey, dicKey);
    }

    public static long ItemAdd(string userDefaultsKey, string dicKey, string dicValue)
    {
        return UserDefaults_ItemAdd(userDefaultsKey, dicKey, dicValue);
    }

    public static long ItemDelete(string userDefaultsKey, string dicKey)
    {
        return UserDefaults_ItemDelete(userDefaultsKey, dicKey);
    }

    public static string GetItem(string userDefaultsKey, string dicKey)
    {
        return UserDefaults_GetItem(userDefaultsKey, dicKey);
    }

    private static long UserDefaults_ItemAdd(string userDefaultsKey, string dicKey, string dicValue)
    {
        string writeFile = null;
        // Example: group "G" and key "token" give a file named "G_token.dat" inside each base
        // folder.
        long ret = 0;
        // リソースは別領域から取得できるので .sd上（外部ストレージ上）に作成
        writeFile = Keychain.GetExternalBasePath() + userDefaultsKey + "_" + dicKey + ".dat";
        
        // テキストの書き込み
        if (File.Exists(writeFile))
        {
            // The old file is deleted before writing; a Delete exception is not caught and ends
            // the method before the second copy is written.
            File.Delete(writeFile);
        }
        // Either failed write sets -1, but the second copy is still attempted; the result is 0
        // only when both writes succeed.
        if (!WriteText(writeFile, dicValue, System.Text.Encoding.UTF8))
        {
            ret = -1;
        }

        // 同じように端末内にもデータを追加。
        writeFile = Keychain.GetTerminalBasePath() + userDefaultsKey + "_" + dicKey + ".dat";
        // テキストの書き込み
        if (File.Exists(writeFile))
        {
            File.Delete(writeFile);
        }
        if (!WriteText(writeFile, dicValue, System.Text.Encoding.UTF8))
        {
            ret = -1;
        }
        
        return ret;
    }
    
    /// <summary>
    /// Removes both copies if present and returns 0; a Delete exception propagates to the caller.
    /// </summary>
    private static long UserDefaults_ItemDelete(string userDefaultsKey, string dicKey)
    {
        string writeFile = null;
        // .sd上（外部ストレージ上）のデータを削除
        writeFile = Keychain.GetExternalBasePath() + userDefaultsKey + "_" + dicKey + ".dat";
        
        if (File.Exists(writeFile))
        {
            File.Delete(writeFile);
        }
        
        // 同じように端末内のデータも削除。
        writeFile = Keychain.GetTerminalBasePath() + userDefaultsKey + "_" + dicKey + ".dat";
        
        if (File.Exists(writeFile))
        {
            File.Delete(writeFile);
        }
        
        return 0;
    }

    private static string UserDefaults_GetItem(string userDefaultsKey, string dicKey)
    {
        string readFile = null;
        string ret = null;
        // リソースは別領域から取得できるので .sd上（外部ストレージ上）から読み込み
        readFile = Keychain.GetExternalBasePath() + userDefaultsKey + "_" + dicKey + ".dat";
        ret = ReadText(readFile, System.Text.Encoding.UTF8);
        // Null means the path was empty, the file was missing or the read failed; an empty file
        // returns "" and does not fall back.
        if (ret == null)
        {
            // .sd上（外部ストレージ上）から読み込み失敗したら同じようにデータを端末上から読み込み。
            readFile = Keychain.GetTerminalBasePath() + userDefaultsKey + "_" + dicKey + ".dat";
            ret = ReadText(readFile, System.Text.Encoding.UTF8);
        }
        
        return ret;
    }


    /// <summary>
    /// Directory creation runs outside the try, so its exceptions propagate; write errors are
    /// logged and reported as false.
    /// </summary>
    private static bool WriteText(string path, string txt, System.Text.Encoding encoding)
    {
        // ディレクトリ作成
        UserDefaults.CreateDirectory(path);
        
        // テキストファイル書き込み
        try
        {
            File.WriteAllText(path, txt, encoding);
            return true;
        }
        catch (System.Exception e)
        {
            // ファイルが開かれているなどで書き込みできなかった
            Debug.LogException(e);
            return false;
        }
    }
    
    /// <summary>
    /// Same contract as Keychain's reader: null for an empty path, a missing file or a read error.
    /// </summary>
    private static string ReadText(string filePath, System.Text.Encoding encoding)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return null;
        }
        
        // 対象ファイルが無い場合
        if (!File.Exists(filePath))
        {
            return null;
        }
        
        // ファイル読み込み
        try
        {
            return File.ReadAllText(filePath, encoding);
        }
        catch (System.Exception)
        {
            // ファイルが開かれているなどで読み込みできなかった
        }
        
        return null;
    }

    private static void CreateDirectory(string filePath)
    {
        // ディレクトリ作成
        string folder = Path.GetDirectoryName(filePath);
        if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
    }
}
