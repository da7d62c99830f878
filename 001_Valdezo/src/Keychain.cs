/*
 * Stores, reads and deletes string items through static calls on an Android Java class. It also
 * builds the on-device and external-storage folder paths that UserDefaults uses for its files. The
 * short overloads fill in an empty group and a fixed service name, then forward to the full
 * overloads. The full overloads pass only the account, value and optional crypt key to the private
 * wrappers. Each wrapper opens the Java class, makes one static call and disposes the handle. The
 * two path getters derive their result from Application.persistentDataPath on the first call and
 * cache it in static fields.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class Keychain
{
	private const string _simpleAccessGroupName = "";
	private const string _simpleServiceName = "LanrorioNativeCore";
    private const string KEYCHAIN_PACKAGE_NAME = "jp.co.welbelia.gn.plugin.util.Keychain";

    /// <summary>
    /// Both stay null until the first call to their getter, which fills them and serves every later
    /// call.
    /// </summary>
    private static string TERMINAL_BASE_PATH;
    private static string EXTERNAL_BASE_PATH;

    public static long ItemAdd(string account, string valueData, string cryptKey = null)
    {
        string accessGroupName = string.Empty;
        string serviceName = _simpleServiceName;

        return Keychain.ItemAdd(accessGroupName, serviceName, account, valueData, cryptKey);
    }

    public static long ItemDelete(string account)
    {
        return Keychain.ItemDelete(string.Empty, _simpleServiceName, account);
    }

    public static string GetItem(string account, string cryptKey = null)
    {
        string accessGroupName = string.Empty;
        string serviceName = _simpleServiceName;
        return Keychain.GetItem(accessGroupName, serviceName, account, cryptKey);
    }

    /// <summary>
    /// Only account, value and crypt key reach the Java addItem call, and the result is 0 whatever
    /// the Java side does.
    /// </summary>
    public static long ItemAdd(string accessGroupName, string serviceName, string account, string valueData, string cryptKey = null)
    {
        return Keychain_ItemAdd(account, valueData, cryptKey);
    }

    public static long ItemDelete(string accessGroupName, string serviceName, string account)
    {
        return Keychain_ItemDelete(account);
    }

    public static string GetItem(string accessGroupName, string serviceName, string account, string cryptKey = null)
    {
        return Keychain_GetItem(account,cryptKey);
    }

    public static string GetCFBundleVersion()
    {
        return Keychain_GetCFBundleVersion();
    }

    public static long GetLastError()
    {
        // Reports no stored error and returns 0 in every case.
        return 0;
    }

    static Keychain()
    { 

    }

    #region Calling External Source
    private static long Keychain_ItemAdd(string key, string item, string cryptKey)
    {
        // The using statement covers the following if statement, so the Java class handle is
        // disposed as soon as addItem returns.
        using (AndroidJavaClass jc = new AndroidJavaClass(KEYCHAIN_PACKAGE_NAME))
        if (jc != null)
        {
            jc.CallStatic("addItem", key, item, cryptKey);
        }

        return 0;
    }

    private static long Keychain_ItemDelete(string key)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(KEYCHAIN_PACKAGE_NAME))
        if (jc != null)
        {
            jc.CallStatic("deleteItem", key);
        }

        return 0;
    }

    /// <summary>
    /// Returns whatever the Java getItem call returns, which may be null for an unknown key.
    /// </summary>
    private static string Keychain_GetItem(string key, string cryptKey)
    {
        string result = null;
        using (AndroidJavaClass jc = new AndroidJavaClass(KEYCHAIN_PACKAGE_NAME))
        if (jc != null)
        {
            result = jc.CallStatic<string>("getItem", key, cryptKey);
        }
        return result;
    }
    #endregion

    private static string Keychain_GetCFBundleVersion()
    { return "jp.co.bundle.identifer"; }

    public static string GetTerminalBasePath()
    {
        // Computed once, so later changes to persistentDataPath are not picked up.
        if (TERMINAL_BASE_PATH == null)
        {
            // Takes the second-to-last path segment:
            // "/storage/emulated/0/Android/data/com.example.app/files" gives "com.example.app", so
            // the result is "/data/data/com.example.app/files/app_root/keychain/"; a path with
            // fewer than two segments makes the index throw.
            string[] dataPath = Application.persistentDataPath.Split('/');
            TERMINAL_BASE_PATH =
                "/data/data/" + dataPath[dataPath.Length - 2] + "/files/app_root/keychain/";
        }

        return TERMINAL_BASE_PATH;
    }

    public static string GetExternalBasePath()
    {
        if (EXTERNAL_BASE_PATH == null)
        {
            string[] dataPath = Application.persistentDataPath.Split('/');
            EXTERNAL_BASE_PATH = "/";
            // Keeps every segment except the last two and skips empty ones: the same example path
            // gives "/storage/emulated/0/Android/data/", and the fixed folder suffix is then
            // appended.
            for (int i = 0, l = dataPath.Length - 2; i < l; i++)
            {
                if (dataPath[i].Length > 0)
                {
                    EXTERNAL_BASE_PATH += dataPath[i] + "/";
                }
            }

            EXTERNAL_BASE_PATH += "LanrorioNativeCore/keychain/";
        }

        return EXTERNAL_BASE_PATH;
    }

    /// <summary>
    /// Creates the parent folder first, then writes; any write exception is swallowed, so the
    /// caller gets no sign of failure.
    /// </summary>
    private static void WriteText(string path, string txt, System.Text.Encoding encoding)
    {
        // ディレクトリ作成
        Keychain.CreateDirectory(path);

        // テキストファイル書き込み
        try
        {
            File.WriteAllText(path, txt, encoding);
        }
        catch (System.Exception)
        {
            // ファイルが開かれているなどで書き込みできなかった
        }
    }

    /// <summary>
    /// Returns null for an empty path, a missing file or a read error, and the file's text
    /// otherwise.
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
        // A path with no directory part gives an empty folder and nothing is created.
        if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
        {
            Directory.CreateDirectory(folder);
        }
    }
}
