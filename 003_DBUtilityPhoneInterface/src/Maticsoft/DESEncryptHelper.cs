using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Maticsoft.DBUtility
{
    /// <summary>
    /// DES加密/解密 (Key = IV = 8位密匙, 密文为大写十六进制)
    /// </summary>
    public static class DESEncryptHelper
    {
        /// <summary>
        /// 加密
        /// </summary>
        public static string Encrypt(string Text, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.Default.GetBytes(Text);
            // DES needs an 8-byte key, so sKey must be exactly 8 ASCII characters or this setter
            // throws. The same bytes also serve as the IV.
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // Writes the padded last block, so output is always whole 8-byte blocks. For example,
            // 5 input bytes give 8 bytes, which is 16 hex characters.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }

        /// <summary>
        /// 解密; 不是本加密的密文时返回空字符串
        /// </summary>
        public static string Decrypt(string Text, string sKey)
        {
            try
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] inputByteArray = new byte[Text.Length / 2];
                // Odd or zero length returns "" here. Null, non-hex digits, a wrong key or bad
                // padding throw and also end as "" below.
                if (Text.Length == 0 || Text.Length % 2 != 0) return "";
                for (int x = 0; x < Text.Length / 2; x++)
                {
                    inputByteArray[x] = Convert.ToByte(Text.Substring(x * 2, 2), 16);
                }
                des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
                des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();
                // Must use the same encoding as Encrypt, or non-ASCII text will not round-trip.
                return Encoding.Default.GetString(ms.ToArray());
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
