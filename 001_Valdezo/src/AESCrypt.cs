using System;
using System.Security.Cryptography;

/// <summary>
/// AES with a fixed key, IV, mode and padding.
/// </summary>
public class AESCrypt
{
	private readonly Aes aes_;

	/// <summary>
	/// key must be keySize / 8 bytes and iv 16 bytes.
	/// </summary>
	public AESCrypt(int keySize, CipherMode mode, PaddingMode padding, byte[] key, byte[] iv)
	{
		if (key.Length != keySize / 8)
		{
			throw new ArgumentException("Key must be exactly " + (keySize / 8) + " bytes long!");
		}
		aes_ = Aes.Create();
		aes_.KeySize = keySize;
		aes_.Mode = mode;
		aes_.Padding = padding;
		aes_.Key = (byte[])key.Clone();
		aes_.IV = (byte[])iv.Clone();
	}

	public byte[] Encrypt(byte[] data)
	{
		using (ICryptoTransform encryptor = aes_.CreateEncryptor())
		{
			return encryptor.TransformFinalBlock(data, 0, data.Length);
		}
	}

	public byte[] Decrypt(byte[] data)
	{
		using (ICryptoTransform decryptor = aes_.CreateDecryptor())
		{
			return decryptor.TransformFinalBlock(data, 0, data.Length);
		}
	}
}
