/*
 * Provides AES encryption helpers plus SHA-1 and MD5 hex digests. Encrypt and the two Decrypt
 * overloads use a fresh random IV. That IV travels as the first 16 bytes of the payload, which is
 * Base64-encoded in the string form. EncryptSaveData and DecryptSaveData use a fixed IV string
 * instead and emit bare ciphertext. Every path funnels into the private encrypt and decrypt, which
 * reverse the UTF-8 bytes of the key string to get the key and run 128-bit-block CBC with PKCS7
 * padding. Both sides of a round trip must therefore agree on the key string and the IV.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Valdezo.Utility
{
    /// <summary>
    /// 暗号ユーティリティクラス
    /// 　オフライン用のデータに対して行う暗号処理を提供します
    /// </summary>
    public static class CryptUtility
    {
        #region const

        /// <summary>
        /// Default key string for Encrypt and Decrypt; its UTF-8 bytes, reversed, become the AES
        /// key, so its encoded length must be one AES accepts or assigning the key throws.
        /// </summary>
        private const string CRYPT_KEY = "CRYPT_KEY_HERE__";

        private const string SAVE_DATA_CRYPT_KEY = "SAVE_KEY_HERE___";

        /// <summary>
        /// Default save-data IV; its UTF-8 encoding must be exactly 16 bytes to match the 128-bit
        /// block size, or setting the IV throws.
        /// </summary>
        private const string SAVE_DATA_CRYPT_IV = "SAVE_IV_HERE____";

        #endregion

        #region public

        /// <summary>
        /// enccryt data AES.
        /// </summary>
        /// <returns>The encryption.</returns>
        /// <param name="data">Data.</param>
        /// <param name="cryptKey">Crypt key.</param>
        public static string Encrypt(byte[] data, string cryptKey = CRYPT_KEY)
        {
            // A null input gives an empty string rather than throwing; an empty array still
            // encrypts to one 16-byte padding block.
            if (data == null)
            {
                return string.Empty;
            }

            byte[] iv;

            // This Rijndael instance only supplies a random IV; its default 128-bit block size
            // makes the IV 16 bytes, which the fixed offsets below rely on.
            using (RijndaelManaged crypto = new RijndaelManaged())
            {
                crypto.GenerateIV();
                iv = crypto.IV;
            }

            byte[] encrypted = encrypt(data, cryptKey, iv);

            byte[] buffer = new byte[iv.Length + encrypted.Length];

            // Layout is IV then ciphertext; e.g. 20 input bytes pad to a 32-byte ciphertext,
            // giving 48 bytes and a 64-character Base64 string.
            Buffer.BlockCopy(iv, 0, buffer, 0, 16);
            Buffer.BlockCopy(encrypted, 0, buffer, 16, encrypted.Length);

            return Convert.ToBase64String(buffer);
        }

        /// <summary>
        /// decrypt data AES
        /// </summary>
        /// <returns>The decryption.</returns>
        /// <param name="data">Data.</param>
        /// <param name="cryptKey">Crypt key.</param>
        public static byte[] Decrypt(string data, string cryptKey = CRYPT_KEY)
        {
            // Null gives an empty array; text that is not valid Base64 makes
            // Convert.FromBase64String throw FormatException.
            if (data == null)
            {
                return new byte[0];
            }

            byte[] byteData = null;
            byteData = Convert.FromBase64String(data);

            byte[] iv = new byte[16];
            byte[] buffer = ConvertUtility.ConvertByte(byteData);

            // A payload no longer than the 16-byte IV carries no ciphertext, so an empty array is
            // returned instead of attempting decryption.
            if (buffer.Length <= 16)
            {
                return new byte[0];
            }

            byte[] encrypted = new byte[buffer.Length - 16];

            // The first 16 bytes are the IV written by Encrypt and the rest is the CBC ciphertext;
            // a wrong key or altered bytes usually fail the padding check in decrypt with a
            // CryptographicException.
            Buffer.BlockCopy(buffer, 0, iv, 0, 16);
            Buffer.BlockCopy(buffer, 16, encrypted, 0, buffer.Length - 16);

            byte[] decrypted = decrypt(encrypted, cryptKey, iv);

            return decrypted;
        }

        /// <summary>
        /// decrypt data AES
        /// </summary>
        /// <returns>The decryption.</returns>
        /// <param name="data">Data.</param>
        /// <param name="cryptKey">Crypt key.</param>
        public static byte[] Decrypt(byte[] data, string cryptKey = CRYPT_KEY)
        {
            // Same split as the string overload, applied to raw bytes, for an IV-plus-ciphertext
            // payload that is already decoded from Base64.
            if (data == null)
            {
                return new byte[0];
            }

            byte[] iv = new byte[16];
            byte[] buffer = data;

            if (buffer.Length <= 16)
            {
                return new byte[0];
            }

            byte[] encrypted = new byte[buffer.Length - 16];

            Buffer.BlockCopy(buffer, 0, iv, 0, 16);
            Buffer.BlockCopy(buffer, 16, encrypted, 0, buffer.Length - 16);

            byte[] decrypted = decrypt(encrypted, cryptKey, iv);

            return decrypted;
        }


        /// <summary>
        /// セーブデータを暗号化する
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="cryptKey">Crypt key.</param>
        /// <param name="iv">Iv.</param>
        public static byte[] EncryptSaveData(byte[] data, string cryptKey = SAVE_DATA_CRYPT_KEY, string iv = SAVE_DATA_CRYPT_IV)
        {
            // No IV is stored with the output, so DecryptSaveData must be given the same key and
            // IV strings; null input gives an empty array.
            if (data == null)
            {
                return new byte[0];
            }

            byte[] encrypted;
            // The IV string's UTF-8 bytes are used directly, so it must encode to exactly 16
            // bytes.
            byte[] ivValue = Encoding.UTF8.GetBytes(iv);

            encrypted = encrypt(data, cryptKey, ivValue);
            return encrypted;
        }

        /// <summary>
        /// セーブデータの復号を行う
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="cryptKey">Crypt key.</param>
        /// <param name="iv">Iv.</param>
        public static byte[] DecryptSaveData(byte[] data, string cryptKey = SAVE_DATA_CRYPT_KEY, string iv = SAVE_DATA_CRYPT_IV)
        {
            // The data must be the bare ciphertext produced by EncryptSaveData with the same key
            // and IV strings; null gives an empty array.
            if (data == null)
            {
                return new byte[0];
            }

            byte[] decrypted;
            byte[] ivValue = Encoding.UTF8.GetBytes(iv);

            decrypted = decrypt(data, cryptKey, ivValue);

            return decrypted;
        }

        /// <summary>
        /// hash data SHA1.
        /// </summary>
        /// <returns>The hash.</returns>
        /// <param name="data">Data.</param>
        public static string GetSha1Hash(string data)
        {
            string hash;

            // The UTF-8 bytes of the string are hashed to a 20-byte digest, turned into text by
            // ConvertUtility.ConvertHexToString; a null string makes Encoding.UTF8.GetBytes throw
            // ArgumentNullException.
            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(data);
                byte[] computed = sha1.ComputeHash(bytes);
                hash = ConvertUtility.ConvertHexToString(computed);
            }

            return hash;
        }

        /// <summary>
        /// get sha1 file hash.
        /// </summary>
        /// <returns>The sha1 file hash.</returns>
        /// <param name="data">Data.</param>
        public static string GetSha1FileHash(string data)
        {
            StringBuilder sb = new StringBuilder();

            // The path is opened read-only with FileShare.ReadWrite, so a file that another handle
            // has open for writing can still be hashed; a missing file throws
            // FileNotFoundException.
            using (System.IO.FileStream fileStream = new System.IO.FileStream(data, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                using (System.IO.BufferedStream bufferedStream = new System.IO.BufferedStream(fileStream))
                {
                    using (SHA1Managed sha1 = new SHA1Managed())
                    {
                        byte[] hash = sha1.ComputeHash(bufferedStream);

                        foreach (byte b in hash)
                        {
                            // Each digest byte becomes two uppercase hex digits, giving 40
                            // characters in all.
                            sb.AppendFormat("{0:X2}", b);
                        }
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// リバースしたバイト配列を返します
        /// </summary>
        /// <returns>The bytes.</returns>
        /// <param name="data">Data.</param>
        public static byte[] ReverseBytes(byte[] data)
        {
            // Works on a copy, so the caller's array is left unchanged; e.g. {1,2,3} returns
            // {3,2,1}.
            byte[] bytes = new byte[data.Length];
            data.CopyTo(bytes, 0);
            Array.Reverse(bytes);
            return bytes;
        }

        /// <summary>
        /// GetMD5 creates a 32 character md5 hash string from an array of bytes.
        /// </summary>
        /// <returns>The md5.</returns>
        /// <param name="data">Data.</param>
        public static string GetMD5(byte[] data)
        {
            var md5 = string.Empty;

            var p = new MD5CryptoServiceProvider();
            var md5bytes = p.ComputeHash(data);
            p.Clear();
            // BitConverter gives pairs joined by dashes such as AB-CD; lowering the case and
            // dropping the dashes leaves 32 lowercase hex characters for the 16-byte digest.
            md5 = BitConverter.ToString(md5bytes).ToLower().Replace("-", string.Empty);

            return md5;
        }

        #endregion

        #region private

        /// <summary>
        /// 暗号化の内部処理
        /// </summary>
        /// <returns>The encrypt.</returns>
        /// <param name="data">Data.</param>
        /// <param name="key">Key.</param>
        /// <param name="iv">Iv.</param>
        private static byte[] encrypt<T>(T data, string key, byte[] iv = null)
        {
            byte[] ivValue = iv;
            byte[] encoded = ConvertUtility.ConvertByte(data);
            byte[] encrypted;
            // The key is the reversed UTF-8 bytes of the key string, and decrypt reverses it the
            // same way, so other AES code must reverse identically to read or produce this data.
            byte[] encryptKey = ReverseBytes(Encoding.UTF8.GetBytes(key));

            using (RijndaelManaged crypto = new RijndaelManaged())
            {
                if (ivValue == null)
                {
                    crypto.GenerateIV();
                    ivValue = crypto.IV;
                }

                // The sizes are set before Key and IV because changing BlockSize or KeySize on a
                // SymmetricAlgorithm discards a key or IV assigned earlier.
                crypto.BlockSize = 128;
                crypto.KeySize = 128;

                crypto.Key = encryptKey;
                crypto.Mode = CipherMode.CBC;
                crypto.Padding = PaddingMode.PKCS7;
                crypto.IV = ivValue;

                using (ICryptoTransform encrypt = crypto.CreateEncryptor())
                {
                    // TransformFinalBlock processes the whole buffer at once, padding up to the
                    // next multiple of 16 bytes, with a full extra block when the length is
                    // already a multiple.
                    encrypted = encrypt.TransformFinalBlock(encoded, 0, encoded.Length);
                }
            }

            return encrypted;
        }

        /// <summary>
        /// 復号化の内部処理
        /// </summary>
        /// <returns>The decrypt.</returns>
        /// <param name="data">Data.</param>
        /// <param name="key">Key.</param>
        /// <param name="iv">Iv.</param>
        private static byte[] decrypt(byte[] data, string key, byte[] iv)
        {
            byte[] decrypted;
            byte[] decryptKey = ReverseBytes(Encoding.UTF8.GetBytes(key));

            using (RijndaelManaged crypto = new RijndaelManaged())
            {
                // Mirrors encrypt: the same key reversal and CBC with PKCS7, and the sizes are set
                // before the IV and Key for the same reason; the IV must be 16 bytes.
                crypto.BlockSize = 128;
                crypto.KeySize = 128;

                crypto.IV = iv;
                crypto.Key = decryptKey;
                crypto.Mode = CipherMode.CBC;
                crypto.Padding = PaddingMode.PKCS7;

                using (ICryptoTransform decrypt = crypto.CreateDecryptor())
                {
                    // The padding is stripped here; ciphertext whose length is not a multiple of
                    // 16 or whose padding is invalid throws CryptographicException.
                    decrypted = decrypt.TransformFinalBlock(data, 0, data.Length);
                }
            }

            return decrypted;
        }

        #endregion
    }
}
