/*
 * Unity component that, on Awake, round-trips its inspector-editable plainText through the shared
 * AESCryptService instance, logging the input, the ciphertext byte count and the decrypted text.
 */
using UnityEngine;

/// <summary>
/// AESCryptDemo
/// </summary>
public class AESCryptDemo : MonoBehaviour 
{
	/// <summary>
	/// Awake
	/// </summary>
	void Awake() 
	{
		string plain = this.plainText;

		// encrypt
		Debug.Log("Encrypting: " + plain);
		byte[] encryptedBytes = AESCryptService.Instance.Encrypt(plain);
		Debug.Log("Encrypted: " + encryptedBytes.Length + " bytes");

		// decrypt
		string decryptedString = AESCryptService.Instance.DecryptText(encryptedBytes);
		Debug.Log("Decrypted: " + decryptedString);
	}

	public string plainText = "Hello World";
}
