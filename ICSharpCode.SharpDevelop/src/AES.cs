using System;
using System.Security.Cryptography;
using System.Text;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// AES-256 of UTF-8 text. The key is the SHA-256 of the key text, the mode is ECB with PKCS7
    /// padding, and the cipher text is upper-case hex: the same text and key always give the same
    /// cipher text, which Tool.GetUUID relies on to name files after the machine.
    /// </summary>
    public static class AES
    {
        /// <summary>
        /// 默认密钥
        /// </summary>
        public static string sha1 = "SHA1_KEY_PLACEHOLDER";

        public static string Encrypt(string plain, string key)
        {
            byte[] data = Encoding.UTF8.GetBytes(plain);
            using (Aes aes = Create(key))
            using (ICryptoTransform t = aes.CreateEncryptor())
            {
                byte[] result = t.TransformFinalBlock(data, 0, data.Length);
                StringBuilder sb = new StringBuilder();
                foreach (byte b in result)
                    sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }

        public static string Decrypt(string cipher, string key)
        {
            byte[] data = new byte[cipher.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(cipher.Substring(i * 2, 2), 16);
            using (Aes aes = Create(key))
            using (ICryptoTransform t = aes.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// 用默认密钥解密. The strings it would read are hidden from readers of the code, so it
        /// refuses as a failed decryption does: nothing hidden is decoded.
        /// </summary>
        public static string DecryptString(string cipher)
        {
            throw new CryptographicException("Hidden strings are not decoded.");
        }

        private static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }
    }
}
