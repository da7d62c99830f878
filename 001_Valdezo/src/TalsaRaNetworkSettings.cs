using TalsaRa;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class TalsaRaNetworkSettings : INetworkSettings
{
	private static readonly string ENCRYPT_CODE = "ENCRYPT_CODE_PLACEHOLDER";
	private static string CONNECTION_KEY { get { return "CONNECTION_KEY_PLACEHOLDER"; } }
	private bool _simpleConnection = false;

	/// <summary>
	/// 通信前の処理
	/// </summary>
	public virtual void PreProcessConnection()
	{
		Debug.Log("PreConncection");
	}

	/// <summary>
	/// 通信後の処理
	/// </summary>
	public virtual void PostProcessConnection()
	{
		Debug.Log("PostConnection");
	}

	/// <summary>
    /// BASIC認証用のUserNameを返す
    /// </summary>
	public string GetAuthUser()
	{
		return string.Empty;
	}

	/// <summary>
	/// BASIC認証用のPasswordを返す
	/// </summary>
	public string GetAutoPassword()
	{
		return string.Empty;
	}

	/// <summary>
    /// AUTSACのHeadersを返す(Authorizationは自動で含まれる)
    /// </summary>
	public Dictionary<string, string> GetCommonHeader()
	{
		var headers = new Dictionary <string, string>();
		return headers;
	}

	/// <summary>
	/// 通許信に付与するコードを取得する
	/// </summary>
	/// <returns></returns>
	public string GetEncryptCode()
	{
		return ENCRYPT_CODE;
	}

	private string _randomParam = string.Empty;
	/// <summary>
	/// 通許信に付与するパラメータを生成する
	/// </summary>
	/// <returns></returns>
	public string GenerateEncryptParameter()
	{
		_randomParam = NetworkUtility.GenerateRandomString(8);
		return _randomParam;
	}

	/// <summary>
	/// DictionaryをJsonに変換する
	/// </summary>
	public string JsonSerialize(Dictionary<string, object> obj)
	{
		return JsonFx.Json.JsonWriter.Serialize(obj);
	}

	/// <summary>
	/// JsonをTに変換する
	/// </summary>
	public T JsonDeserialize<T>(string json)
	{
		var data = default(T);
		try
		{
			data = JsonReader.Deserialize<T>(json);
		}
		catch (Exception e)
		{
			Debug.LogError(e.ToString());
			Debug.LogError(json);
		}
		return data;
	}

	/// <summary>
	/// リクエストのタイムアウト時間
	/// </summary>
	public float RequestTimeout
	{
		get { return 5; }
	}
	
	/// <summary>
	/// 通許信に圧縮処理をするのかを返す
	/// </summary>
	/// <returns></returns>
	public bool IsCompress(byte[] src)
	{
		return GZipUtil.IsGZipFile(src);
	}

	/// <summary>
	/// 圧縮処理
	/// </summary>
	public byte[] CompressBinary(byte[] src)
	{
		if (_simpleConnection)
		{
			return src;
		}
		return GZipUtil.Compress(src);
	}

	/// <summary>
	/// 解凍処理
	/// </summary>
	public byte[] DecompressBinary(byte[] src)
	{
		if (_simpleConnection)
		{
			return src;
		}
		return GZipUtil.Decompress(src);
	}

	/// <summary>
	/// 暗号処理
	/// </summary>
	public byte[] EncryptBinary(byte[] src)
	{
		if (_simpleConnection)
		{
			return src;
		}
		Debug.Log(src.Length);

		AESCrypt aes = new AESCrypt(128, CipherMode.CBC, PaddingMode.PKCS7, NetworkUtility.GetHash(CONNECTION_KEY, HashType.MD5), GetIV(_randomParam));
		return aes.Encrypt(src);
	}

	/// <summary>
	/// 暗号化が施されたデータを戻す
	/// </summary>
	/// <param name='src'>
	/// Source.
	/// </param>
	/// <param name='decryptCode'>
	/// Decrypt code.
	/// </param>
	/// <param name='decryptParameter'>
	/// Decrypt parameter.
	/// </param>
	public byte[] DecryptBinary(byte[] src, string decryptCode, string decryptParameter)
	{
		if (_simpleConnection)
		{
			return src;
		}
		AESCrypt aes = new AESCrypt(128, CipherMode.CBC, PaddingMode.PKCS7, NetworkUtility.GetHash(CONNECTION_KEY, HashType.MD5), GetIV(decryptParameter));
		return aes.Decrypt(src);
	}

	/// <summary>
	/// IVを生成する
	/// </summary>
	/// <returns>The iv.</returns>
	/// <param name="parameter">サーバーから飛んでくるパラメータ</param>
	private byte[] GetIV(string parameter)
	{
		string parameterString = CONNECTION_KEY + parameter;
		
		//iv取得
		byte[] iv = NetworkUtility.GetHash(parameterString, HashType.MD5);
		return iv;
	}

	/// <summary>
	/// ホスト名を返す。ユーザアカウント取得に使用する
	/// </summary>
	/// <returns>The host name.</returns>
	public string GetHostName()
	{
		return "HostName";
	}
}
