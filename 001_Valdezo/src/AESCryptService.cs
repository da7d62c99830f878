using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts text with AES-128 (CBC, PKCS7) under a key and IV drawn at random for the running
/// program; what it encrypts is readable by this program only.
/// </summary>
public class AESCryptService
{
	private static AESCryptService instance_;
	private readonly AESCrypt crypt_ = new AESCrypt(128, CipherMode.CBC, PaddingMode.PKCS7, RandomNumberGenerator.GetBytes(16), RandomNumberGenerator.GetBytes(16));

	public static AESCryptService Instance
	{
		get { return instance_ ?? (instance_ = new AESCryptService()); }
	}

	public byte[] Encrypt(string plainText)
	{
		return crypt_.Encrypt(Encoding.UTF8.GetBytes(plainText));
	}

	public string DecryptText(byte[] encrypted)
	{
		return Encoding.UTF8.GetString(crypt_.Decrypt(encrypted));
	}
}
