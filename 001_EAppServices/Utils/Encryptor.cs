/*
 * Converts a string to Base64 text and back with AES. Each call derives the same 32-byte key from
 * a fixed passphrase and salt through Rfc2898DeriveBytes with 1000 rounds, so Encrypt and Decrypt
 * agree on it. Only the IV differs between calls: Encrypt draws a fresh one and stores it ahead of
 * the cipher text, where Decrypt reads it back.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EApp.Utils
{
    /// <summary>
    /// Encrypts the sign-in cookie with AES. The output is Base64 of a random IV followed by the
    /// cipher text.
    /// </summary>
    public static class Encryptor
    {
        private const string Passphrase = "EApp.ProviderUser";
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("EApp.Utils.Encryptor");

        public static string Encrypt(string plainText)
        {
            using (var aes = CreateAes())
            using (var stream = new MemoryStream())
            {
                aes.GenerateIV();
                stream.Write(aes.IV, 0, aes.IV.Length);
                // The CryptoStream must be disposed before ToArray is called, because disposal
                // writes the final padded block; MemoryStream.ToArray still works after the stream
                // is closed.
                using (var crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes(plainText);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static string Decrypt(string cipherText)
        {
            var bytes = Convert.FromBase64String(cipherText);
            using (var aes = CreateAes())
            {
                // AES blocks are 128 bits, so the first 16 bytes are the IV and the rest is the
                // cipher text. No exception is caught here, so malformed input throws to the
                // caller.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(bytes, iv, iv.Length);
                aes.IV = iv;
                using (var stream = new MemoryStream(bytes, iv.Length, bytes.Length - iv.Length))
                using (var crypto = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(crypto, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            using (var key = new Rfc2898DeriveBytes(Passphrase, Salt, 1000))
            {
                aes.Key = key.GetBytes(32);
            }
            return aes;
        }
    }
}
