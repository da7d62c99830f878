using System;
using System.Security.Cryptography;
using System.Text;
using TalsaRa;
using UnityEngine;

/// <summary>
/// Helpers of the network layer: reachability, key hashes, random parameters and JSON layout.
/// </summary>
public static class NetworkUtility
{
	private const string RandomCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

	public static bool IsNetworkReachable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	/// <summary> The hash of the UTF-8 text (MD5: 16 bytes, an AES-128 key or IV). </summary>
	public static byte[] GetHash(string text, HashType type)
	{
		using (var md5 = MD5.Create())
		{
			return md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		}
	}

	/// <summary> Random letters and digits. </summary>
	public static string GenerateRandomString(int length)
	{
		var builder = new StringBuilder(length);
		for (int i = 0; i < length; i++)
		{
			builder.Append(RandomCharacters[RandomNumberGenerator.GetInt32(RandomCharacters.Length)]);
		}
		return builder.ToString();
	}

	/// <summary> The JSON laid out one value a line, indented by depth. </summary>
	public static string FormatJson(string json)
	{
		var builder = new StringBuilder();
		int depth = 0;
		bool inString = false;
		for (int i = 0; i < json.Length; i++)
		{
			char c = json[i];
			if (inString)
			{
				builder.Append(c);
				if (c == '\\' && i + 1 < json.Length)
				{
					builder.Append(json[++i]);
				}
				else if (c == '"')
				{
					inString = false;
				}
				continue;
			}
			switch (c)
			{
				case '"':
					inString = true;
					builder.Append(c);
					break;
				case '{':
				case '[':
					builder.Append(c).Append('\n').Append(' ', ++depth * 2);
					break;
				case '}':
				case ']':
					builder.Append('\n').Append(' ', Math.Max(--depth, 0) * 2).Append(c);
					break;
				case ',':
					builder.Append(c).Append('\n').Append(' ', depth * 2);
					break;
				case ':':
					builder.Append(": ");
					break;
				default:
					if (!char.IsWhiteSpace(c))
					{
						builder.Append(c);
					}
					break;
			}
		}
		return builder.ToString();
	}
}
