using System;
using System.Security.Cryptography;
using System.Text;

namespace SaveDataManager
{
    /// <summary>
    /// AES-256 (CBC, PKCS7) for the values MD5Prefs stores. MD5Prefs passes no key, so the cipher
    /// keeps its own: a 256-bit key hashed from a fixed passphrase. Each value gets a fresh IV,
    /// stored in front of the cipher text, and the whole is base64 text.
    /// </summary>
    public static class AES256Cipher
    {
        private static readonly byte[] KEY = SHA256.HashData(Encoding.UTF8.GetBytes("SaveDataManager.MD5Prefs"));

        public static string AES_encrypt(string _input)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = KEY;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(_input);
                byte[] cipher = aes.EncryptCbc(plain, aes.IV);

                byte[] result = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, result, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(result);
            }
        }

        public static string AES_decrypt(string _input)
        {
            byte[] data = Convert.FromBase64String(_input);

            using (Aes aes = Aes.Create())
            {
                aes.Key = KEY;
                byte[] iv = new byte[16];
                Buffer.BlockCopy(data, 0, iv, 0, iv.Length);
                byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(data, iv.Length, data.Length - iv.Length), iv);
                return Encoding.UTF8.GetString(plain);
            }
        }
    }
}
