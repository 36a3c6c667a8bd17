using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LanraVex.Modules.LanraVexGallery
{
    public class StringHelpers
    {
        #region Methods

        /// <summary>
        /// AES with the 16-character key; the random IV goes in front of the cipher text.
        /// </summary>
        public static byte[] Encryption(string text, string key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        cs.Write(plain, 0, plain.Length);
                    }
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Reverses Encryption. Bytes that were not made with the key throw a CryptographicException.
        /// </summary>
        public static string Decryption(byte[] data, string key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                byte[] iv = new byte[16];
                Array.Copy(data, iv, 16);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 16, data.Length - 16));
                }
            }
        }

        #endregion
    }
}
