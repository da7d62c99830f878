/*
 * Stores DTOs in local files as JSON and reads them back. Save serializes with JsonFx, reformats
 * the text through NetworkUtility.FormatJson and writes it as UTF-8. Load checks that the file
 * exists, reads it as UTF-8 and deserializes it. Both methods log failures and return false rather
 * than throwing. A private helper builds one AES cipher on first use and keeps it.
 */
using System;
using TalsaRa;
using JsonFx.Json;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// 端末に保存するデータ管理
/// </summary>
public class TalsaRaLocalSaveSettings : LocalSaveSettings
{
	AESCrypt _aes = null;
	/// <summary>
	/// 暗号化に使用するキー
	/// </summary>
	private static readonly string SAVE_KEY1 = "SAVE_KEY1_PLACEHOLDER";
	private static readonly string SAVE_KEY2 = "SAVE_KEY2_PLACEHOLDER";
	/// <summary>
	/// 暗号化に使用する初期化べクトル
	/// </summary>
	private static readonly string SAVE_IV = "SAVE_IV_PLACEHOLDER";

	/// <summary>
	/// 端末に保存する
	/// </summary>
	/// <param name="filePath"></param>
	/// <param name="dto"></param>
	/// <returns></returns>
	public override bool Save<T>(string filePath, T dto)
	{
		// Errors from serializing, formatting or writing all end up in the catch, so the bool
		// result is the caller's only failure signal.
		try
		{
			var jsonWriterSettings = new JsonWriterSettings();
			var builder = new StringBuilder();
			var jsonRaw = new JsonWriter(builder, jsonWriterSettings);
			jsonRaw.Write(dto);

			string jsonStr = builder.ToString();
			string formatted = NetworkUtility.FormatJson(jsonStr);

			FileUtil.WriteText(filePath, formatted, Encoding.UTF8);
		}
		catch (Exception e)
		{
			Debug.LogError(e);
			return false;
		}
		return true;
	}

	/// <summary>
	/// 端末からロードする
	/// </summary>
	/// <param name="filePath"></param>
	/// <param name="dto"></param>
	/// <returns></returns>
	public override bool Load<T>(string filePath, out T dto)
	{
		// An out parameter must be set on every path, so callers get default(T) whenever false is
		// returned.
		dto = default(T);
		try
		{
			// ファイルが存在するかチェック
			if (!FileUtil.FileExists(filePath))
			{
				Debug.LogWarning("File not found");
				// A missing file counts as a warning, not an error.
				return false;
			}

			string formatted = FileUtil.ReadText(filePath, Encoding.UTF8);
			var jsonReaderSettings = new JsonReaderSettings();
			var reader = new JsonReader(formatted, jsonReaderSettings);
			dto = reader. Deserialize<T>();
		}
		catch (Exception e)
		{
			Debug.LogError(e.ToString());
			return false;
		}
		return true;
	}

	private AESCrypt GetAES()
	{
		// Built on first call and reused by this instance afterwards.
		if (_aes == null)
		{
			// The 128-bit CBC/PKCS7 key is the MD5 of both key strings joined, and the IV is the
			// MD5 of the IV string.
			_aes = new AESCrypt(128, CipherMode.CBC, PaddingMode.PKCS7, NetworkUtility.GetHash(SAVE_KEY1 + SAVE_KEY2, HashType.MD5), NetworkUtility.GetHash(SAVE_IV, HashType.MD5));
		}
		return _aes;
	}
}
