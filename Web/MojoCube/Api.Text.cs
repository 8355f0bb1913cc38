using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace MojoCube.Api.Text
{
    /// <summary>
    /// Encrypts ids for query strings: AES with the key from the EncryptKey setting and a random IV,
    /// written as URL-safe base64 so it needs no further encoding.
    /// </summary>
    public static class Security
    {
        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["EncryptKey"]));
            }
            return aes;
        }

        public static string EncryptString(string text)
        {
            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(all, 0);
                cipher.CopyTo(all, aes.IV.Length);
                return Convert.ToBase64String(all).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        public static string DecryptString(string text)
        {
            string base64 = text.Replace('-', '+').Replace('_', '/');
            byte[] all = Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
            using (Aes aes = CreateAes())
            {
                byte[] iv = new byte[16];
                Array.Copy(all, iv, 16);
                aes.IV = iv;
                byte[] plain = aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }

    public static class CheckSql
    {
        /// <summary>Doubles single quotes so the text stays inside a SQL string literal.</summary>
        public static string Filter(string text)
        {
            return text == null ? "" : text.Replace("'", "''");
        }
    }
}
