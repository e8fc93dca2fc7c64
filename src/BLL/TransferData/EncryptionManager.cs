using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace BLL.TransferData
{
    /// <summary>
    /// Encrypts passwords before they are stored: AES with a key derived from the EncryptionKey
    /// setting, a fresh IV in front of the cipher text, Base64 text out.
    /// </summary>
    public static class EncryptionManager
    {
        public static string Encrypt(string plainText)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["EncryptionKey"] ?? string.Empty));
                var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), aes.IV);
                var output = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(output, 0);
                cipher.CopyTo(output, aes.IV.Length);
                return Convert.ToBase64String(output);
            }
        }
    }
}
