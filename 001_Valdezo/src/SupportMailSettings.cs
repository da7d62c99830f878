/*
 * Builds the support email: GetSubject and GetBody return localized text, and the body is filled
 * from the device model, the operating system, an invite code and the app version.
 * CreateAttachFile gathers a plain-text report through GetUserInfo, which covers the environment,
 * the application, the user and LuckStone balances. It writes that report to a fresh file in the
 * temporary cache, compressed with Zlib deflate and AES-encrypted by Pack. Pack layers its streams
 * as deflate into crypto into the file, and the stream overload writes the report ahead of the
 * collected system log. OnMailUnSetup only opens the mail-setting error dialog.
 */
using System.Text;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;

/// <summary>
/// メールオブジェクト
/// </summary>
public class SupportMailSettings
{

	/// <summary>
	/// Bytes per megabyte, 1024 * 1024; 52428800 bytes from the profiler print as 50 mb.
	/// </summary>
	private static readonly int MB = 1048576;

	/// <summary>
	/// Passphrase whose MD5 hash serves as both the 16-byte AES key and the 16-byte IV in Pack.
	/// </summary>
	private static readonly string key = "YOUR_PACK_KEY_HERE";

	/// <summary>
	/// 件名を取得する
	/// </summary>
	/// <returns></returns>
	public string GetSubject()
	{
		return Localization.Get("Mailer_Support_Title");
	}

	/// <summary>
	/// 本文を取得する
	/// </summary>
	/// <returns></returns>
	public string GetBody()
	{
		// inviteCode
		string inviteCode = Valdezo.Data.DataManager.UserPreference.InviteCode;
		// The preference copy of the invite code wins, and the player data copy is used only when
		// it is null or empty; if both are null, the body gets an empty string.
		if (string.IsNullOrEmpty(inviteCode))
		{
			inviteCode = Valdezo.Data.DataManager.PlayerData.InviteCode;
		}

		// build
		return string.Format(Localization.Get("Mailer_Support"),
								SystemInfo.deviceModel,
								SystemInfo.operatingSystem,
								inviteCode ?? string.Empty,
								string.Format("ver.{0} {1}",
												Valdezo.Utility.DeviceUtility.AppVersion,
												ApplicationVersion.GetGitShortCommitNo()
											 )
							);
	}

	/// <summary>
	/// ユーザ情報を取得する
	/// </summary>
	private string GetUserInfo()
	{
		// Sections go in a fixed order: environment, application, user, LuckStone. Each opens with
		// a dashed separator, and one last separator closes the report; this text becomes the
		// header written ahead of the log in the attachment.
		System.Text.StringBuilder builder = new System.Text.StringBuilder(1024);

		AppendEnvironmentInfo(builder);

		AppendAppInfo(builder);

		AppendUserInfo(builder);

		// AppenLuckStoneInfo

		AppenLuckStoneInfo(builder);
		builder.Append("-------------------------------------------------------\n");

		return builder.ToString();

	}

	/// <summary>
	/// Environment
	/// </summary>
	/// <param name="builder"></param>
	private static void AppendEnvironmentInfo(System.Text.StringBuilder builder)
	{
		builder.Append("-------------------------------------------------------\n");
		builder.Append("Environment\n\n");

		// The local time shown is the game time held by DataManager, not the raw device clock.
		builder.AppendFormat("Local Time: {0}\n", Singleton<Valdezo.Data.DataManager>.Instance.GetFormatStringFromGameTime("yyyy-MM-dd HH:mm:ss"));

		string timezoneStandardName = System.TimeZone.CurrentTimeZone.StandardName;
		string timezoneDaylightName = System.TimeZone.CurrentTimeZone.DaylightName;
		// Each timezone name line is written only when the runtime reports a non-empty name.
		if (!string.IsNullOrEmpty(timezoneStandardName))
		{
			builder.AppendFormat("Timezone StandardName: {0}\n", timezoneStandardName);
		}
		if (!string.IsNullOrEmpty(timezoneDaylightName))
		{
			builder.AppendFormat("Timezone DaylightName: {0}\n", timezoneDaylightName);
		}

		// Whole seconds, floored: 12.7 seconds since startup prints as 12s.
		builder.AppendFormat("Real Time Since Startup: {0}s\n", Mathf.FloorToInt(Time.realtimeSinceStartup));

		string dataPath = Valdezo.Utility.FileUtility.GetPersistentDataPath();
		if (!string.IsNullOrEmpty(dataPath))
		{
			builder.AppendFormat("DataPath: {0}\n", dataPath);
		}

		// Maps Unity reachability to a label; any value outside the three listed cases prints as
		// unknown connection.
		switch (Application.internetReachability)
		{
			case NetworkReachability.NotReachable:
				builder.AppendFormat("Network AccessType: no connection\n");
				break;
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				builder.AppendFormat("Network AccessType: Carrier\n");
				break;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				builder.AppendFormat("Network AccessType: Wi-fi\n");
				break;
			default:
				builder.AppendFormat("Network AccessType: unknown connection\n");
				break;
		}


		//プラットフォーム情報
		string platform = "Unknown";
		platform = "ANDROID";
		builder.AppendFormat("Platform: {0}\n", platform);

		//端末情報
		builder.AppendFormat("Device Model: {0}\n", SystemInfo.deviceModel);
		builder.AppendFormat("Operating System: {0}\n", SystemInfo.operatingSystem);

		//メモリ情報
		builder.AppendFormat("TotalAllocatedMemory: {0}\n", ((float)Profiler.GetTotalAllocatedMemory() / MB) + " mb");  
		// Both memory figures are divided as floats, so fractions show, e.g. 1572864 bytes / MB
		// prints as 1.5 mb.
		builder.AppendFormat("TotalUnusedReservedMemory: {0}\n", ((float)Profiler.GetTotalUnusedReservedMemory() / MB) + " mb");  

		//Storage
		builder.AppendFormat("TotalUnusedStorageSize: {0}\n", StorageUtility.storageAvailableMb + " mb");  
	}

	/// <summary>
	/// Application
	/// </summary>
	/// <param name="builder"></param>
	private void AppendAppInfo(System.Text.StringBuilder builder)
	{
		builder.Append("-------------------------------------------------------\n");
		builder.Append("Application\n\n");

		//Application
		builder.AppendFormat("Version: {0}\n", Valdezo.Utility.DeviceUtility.AppVersion);
	}

	/// <summary>
	/// User
	/// </summary>
	/// <param name="builder"></param>
	private static void AppendUserInfo(System.Text.StringBuilder builder)
	{
		builder.Append("-------------------------------------------------------\n");
		builder.Append("User\n\n");

		//UserData
		builder.AppendFormat("nickname: {0}\n", Valdezo.Data.DataManager.PlayerData.NickName);
		builder.AppendFormat("inviteCode: {0}\n", Valdezo.Data.DataManager.PlayerData.InviteCode); //招待ID
		builder.AppendFormat("parrot_user_token: {0}\n", TalsaRa.MonoBehaviourSingleton<NativePlatformManager>.Instance.user_token);  //パロットユーザートークン
	}

    /// <summary>
    /// LuckStone
    /// </summary>
    /// <param name="builder"></param>
    private static void AppenLuckStoneInfo(System.Text.StringBuilder builder)
    {
        builder.Append("-------------------------------------------------------\n");
        builder.Append("LuckStone\n\n");

        // LuckStone
        var stoneInfo = Valdezo.Data.DataManager.PlayerData.StoneInfo;
        // The three StoneInfo balances are listed separately as Paid, earned and additional, each
        // printed as-is.
        builder.AppendFormat("Paid: {0}\n", (stoneInfo.PaidBalance));
        builder.AppendFormat("earned: {0}\n", (stoneInfo.EarnedBalance));
        builder.AppendFormat("additional: {0}\n", (stoneInfo.AdditionalBalance));
    }




	public List<string> CreateAttachFile()
	{
        // Deletes every earlier userData*.dat in the temporary cache first, so repeated calls
        // leave only the newest attachment there.
        var filePaths = Directory.GetFiles(Application.temporaryCachePath, "userData*.dat");

		foreach (var file in filePaths) 
		{
			File.Delete (file);
		}

		// The name embeds the game time in ISO 8601 form and keeps the userData prefix and .dat
		// suffix that the cleanup above matches.
		string fileName = string.Format("userData{0}.dat",Valdezo.Utility.TimeUtility.GetStringToISO8601( Singleton<Valdezo.Data.DataManager>.Instance.GetGameTime()));
		var filePath = Path.Combine(Application.temporaryCachePath , fileName);

		// Creates the file empty and closes it at once; Pack opens it with FileMode.Open, which
		// fails on a missing file, so this step must come first.
		using (var fs = File.Create(filePath)) {
		}

        // Pack catches and logs its own exceptions, so the path is still returned when packing
        // fails.
        Pack(filePath, GetUserInfo());

		var returnFilePathList = new List<string> ();

		if (filePath != null) {
			returnFilePathList.Add (filePath);
		}


		return returnFilePathList;
	}

	/// <summary>
	/// ZLIB圧縮と暗号化を行う
	/// </summary>
	/// <param name="path"></param>
	public void Pack(string path,string header)
	{
        // A null or empty path does nothing and leaves any file untouched.
        if (string.IsNullOrEmpty(path))
        {
            return;
        }

        try
        {
            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
            {
                // MD5 yields 16 bytes, which matches both the 128-bit key (128 / 8 = 16) and the
                // 128-bit block size required of the IV, so the length checks in CreateAESAlog
                // pass. Zero padding fills the last block with zero bytes up to 16.
                RijndaelManaged rm = CreateAESAlog(128, CipherMode.ECB, PaddingMode.Zeros,
                    MD5Util.HashBytes(TextUtils.StringToByteArray(key)), MD5Util.HashBytes(TextUtils.StringToByteArray(key)));

                using (CryptoStream cryptoStream = new CryptoStream(fileStream, rm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    // Writes pass through deflate, then encryption, then the file. Disposal runs
                    // from inner to outer, so the deflate stream flushes its compressed tail
                    // before the crypto stream writes its final padded block and the file closes.
                    using (Zlib.DeflateStream deflateStream = new Zlib.DeflateStream(cryptoStream, Zlib.CompressionMode.Compress, false, true))
                    {
						Pack(deflateStream,header);
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            // Any failure, including a key length mismatch, is logged here instead of reaching the
            // caller.
            Dbg.Exception("Pack Exception:" + e.ToString());
        }
	}


	private RijndaelManaged CreateAESAlog(int keySize, CipherMode mode, PaddingMode padding, byte[] key, byte[] iv)
	{
		RijndaelManaged rm = new RijndaelManaged();

		rm.Mode = mode;
		// KeySize is set before the key is checked, so the comparison below is against 128 / 8 =
		// 16 bytes.
		rm.KeySize = keySize;

		rm.BlockSize = 128;
		rm.Padding = padding;

		if (rm.KeySize / 8 != key.Length)
		{
			throw new System.ArgumentException("Key must be exactly " +
													(rm.KeySize / 8) + " bytes long!");
		}
		// Key and IV are cloned, so later changes to the caller's arrays do not reach the
		// algorithm.
		rm.Key = (byte[])key.Clone();

		// Validate the IV.
		if (iv != null)
		{
			// A null IV skips this check and leaves the algorithm's own IV in place.
			if (rm.BlockSize / 8 != iv.Length)
			{
				throw new System.ArgumentException("IV must be exactly " +
													(rm.BlockSize / 8) + " bytes long!");
			}
			rm.IV = (byte[])iv.Clone();
		}
		return rm;
	}

	/// <summary>
	/// Pack
	/// </summary>
	/// <param name="outputStream"></param>
	/// <param name="header"></param>
	static void Pack(Stream outputStream,string header)
	{
		if (outputStream == null)
		{
			return;
		}

		// The header goes first as UTF-8 bytes, followed by whatever SysLog.CollectLog writes; an
		// empty header writes only the log.
		if (!string.IsNullOrEmpty (header)) {
			var bodyHeader = System.Text.Encoding.UTF8.GetBytes (header);
			outputStream.Write (bodyHeader, 0, bodyHeader.Length);
		}

		SysLog.CollectLog(outputStream);

	}

	/// <summary>
	/// 送信ボタンがクリックされた場合
	/// </summary>
	public void OnMailUnSetup()
	{
		//メーラー設定が無い時には、メーラー設定が無いダイアログを表示
		var mailSettingErrorPopup = Valdezo.Dialog.DialogsManager.CreateDialog<Valdezo.Dialog.MailSettingErrorPopup>(Valdezo.Dialog.MailSettingErrorPopup.PREFAB_PATH);
		mailSettingErrorPopup.OpenDialog ();

	}
    
}
