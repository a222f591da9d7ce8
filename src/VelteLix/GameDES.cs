/*
 * Turns save-file text into Base64 ciphertext and back again. Both directions build a fresh DES
 * object from Key through createDES. Key must therefore be set before the first call, and a save
 * written with one Key reads back only with that same Key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VelteLix
{
    /// <summary>
    /// 存档文件的 DES 加密：8 字符的 Key 同时作密钥和初始向量（CBC, PKCS7），密文为 Base64 文本。
    /// </summary>
    public class GameDES
    {
        public string Key = string.Empty;

        public string Encrypt(string data)
        {
            using (DES des = createDES())
            using (ICryptoTransform encryptor = des.CreateEncryptor())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(data);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public string Decrypt(string data)
        {
            using (DES des = createDES())
            using (ICryptoTransform decryptor = des.CreateDecryptor())
            {
                byte[] bytes = Convert.FromBase64String(data);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        private DES createDES()
        {
            // Key must be exactly 8 ASCII characters, because DES takes an 8-byte key and IV and
            // other lengths are rejected when assigned.
            byte[] keyBytes = Encoding.ASCII.GetBytes(Key);
            DES des = DES.Create();
            des.Mode = CipherMode.CBC;
            des.Padding = PaddingMode.PKCS7;
            des.Key = keyBytes;
            des.IV = keyBytes;
            return des;
        }
    }
}
