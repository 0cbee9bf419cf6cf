/*
 * Encrypts and decrypts strings with Rijndael and carries the result as Base64 text. The key and
 * IV are derived from a constant password plus a salt given by the caller. EncryptRijndael and
 * DecryptRijndael each build a fresh cipher through NewRijndaelManaged, so a string only decrypts
 * with the salt it was encrypted with. DecryptRijndael checks its input with IsBase64String before
 * decoding.
 */
#define ENCRYPT


using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using UnityEngine;

namespace IxneLor
{
    public class sellario_EncryptionWrapper
    {
        /// <summary>
        /// Password for the PBKDF2 key derivation; changing it makes every string encrypted before
        /// it unreadable.
        /// </summary>
        internal const string inputKey = "ENCRYPTION_INPUT_KEY_PLACEHOLDER"; //constant encryption input key

        static RijndaelManaged NewRijndaelManaged(string salt)
        {
            if (salt == null)
            {
                Debug.LogError("The salt is null!");
                return null;
            }

            // Rfc2898DeriveBytes rejects salts shorter than eight bytes, so the salt string needs
            // at least eight characters; ASCII encoding turns any non-ASCII character into '?'.
            byte[] saltBytes = Encoding.ASCII.GetBytes(salt);
            Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(inputKey, saltBytes);

            var aesAlg = new RijndaelManaged();
            // With the default 256-bit key and 128-bit block this takes 32 bytes for the key, then
            // the next 16 bytes of the same derived stream for the IV, so a given salt always
            // yields the same key and IV.
            aesAlg.Key = key.GetBytes(aesAlg.KeySize / 8);
            aesAlg.IV = key.GetBytes(aesAlg.BlockSize / 8);

            return aesAlg;
        }

        // Encrypt Rijndael
        public static string EncryptRijndael(string text, string salt)
        {
            if (string.IsNullOrEmpty(text))
            {
                Debug.LogError("Empty text given.");

                return null;
            }

            var aesAlg = NewRijndaelManaged(salt);
            var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

            var msEncrypt = new MemoryStream();
            // The CryptoStream must be disposed before ToArray, because disposing writes the final
            // padded block. With PKCS7 padding a 5-byte text becomes 16 bytes, which is 24 Base64
            // characters.
            using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
            using (var swEncrypt = new StreamWriter(csEncrypt))
            {
                swEncrypt.Write(text);
            }

            return Convert.ToBase64String(msEncrypt.ToArray());
        }

        //input string is original base64 string before passed to this method.
        public static bool IsBase64String(string base64String)
        {
            base64String = base64String.Trim();

            // Accepts only lengths divisible by four, drawn from the standard Base64 alphabet with
            // trailing '=' padding: "YWJj" passes, while "YWJ" fails the length test.
            return ((base64String.Length % 4 == 0) && Regex.IsMatch(base64String, @"^[a-zA-Z0-9\+/]*={0,3}$", RegexOptions.None));
        }

        // Decrypt Rijndael
        public static string DecryptRijndael(string cipherText, string salt)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                Debug.LogError("Empty crypt text given.");

                return null;
            }

            if (!IsBase64String(cipherText))
            {
                Debug.LogError("The cipherText input parameter is not base64 encoded!");

                return null;
            }

            string text = null;
            var aesAlg = NewRijndaelManaged(salt);
            var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

            // The reader decodes UTF-8, matching the StreamWriter default used when encrypting.
            var cipher = Convert.FromBase64String(cipherText);
            using (var msDecrypt = new MemoryStream(cipher))
            using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
            using (var srDecrypt = new StreamReader(csDecrypt))
            {
                text = srDecrypt.ReadToEnd();
            }

            return text;
        }
    }
}
