/*
 * Encrypts and decrypts strings with DES, exchanging ciphertext as uppercase hex. MD5Encrypt,
 * MD5Decrypt and Decrypt all use the provider's default CBC mode with PKCS7 padding, and take both
 * key and IV from the ASCII bytes of sKey. Output of MD5Encrypt can be fed to either decrypt
 * method with the same sKey. Decrypt differs from MD5Decrypt in disposing its objects and catching
 * cryptographic failures. GenerateKey creates a random DES key and returns its bytes decoded as
 * ASCII text.
 */
using System;
using System.Text;
using System.Security.Cryptography;//加密需引用
using System.IO;//加密需引用

namespace CalmeVik.Code
{
    public class DES
    {
        /// <summary>   
        /// 生成密匙Key 
        /// </summary>   
        /// <returns></returns>   
        public string GenerateKey()
        {
            DESCryptoServiceProvider desCrypto = (DESCryptoServiceProvider)DESCryptoServiceProvider.Create();
            return System.Text.Encoding.ASCII.GetString(desCrypto.Key);
        }

        /// <summary>   
        /// 加密技术   
        /// </summary>   
        /// <param name="CDKEY">需加密的数据</param>   
        /// <param name="sKey">密匙Key</param>   
        /// <returns></returns>   
        public static string MD5Encrypt(string CDKEY, string sKey)
        {
            var des = new DESCryptoServiceProvider();
            var inputByteArray = Encoding.Default.GetBytes(CDKEY);
            // DES accepts only an 8-byte key, and the IV must match the 8-byte block. So sKey must
            // be exactly 8 ASCII characters, or these setters throw CryptographicException.
            des.Key = Encoding.ASCII.GetBytes(sKey);
            des.IV = Encoding.ASCII.GetBytes(sKey);
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block; without it the tail of the input never
            // reaches ms. Padding rounds up to the next multiple of 8, so 5 input bytes give 8
            // cipher bytes and 8 input bytes give 16.
            cs.FlushFinalBlock();
            var ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                // Each byte becomes two hex digits, so 16 cipher bytes yield a 32-character
                // string, the form both decrypt methods parse.
                ret.AppendFormat("{0:X2}", b);
            }
            ret.ToString();
            return ret.ToString();
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="CDKEY"></param>
        /// <param name="sKey">密匙Key</param>
        /// <returns></returns>

        public static string MD5Decrypt(string CDKEY, string sKey)
        {
            var des = new DESCryptoServiceProvider();
            // Hex is read two characters per byte. With an odd length the last character is
            // dropped by the integer division, and a non-hex pair makes Convert.ToInt32 throw
            // FormatException.
            byte[] inputByteArray = new byte[CDKEY.Length / 2];
            for (int x = 0; x < CDKEY.Length / 2; x++)
            {
                int i = (Convert.ToInt32(CDKEY.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            des.Key = Encoding.ASCII.GetBytes(sKey);
            des.IV = Encoding.ASCII.GetBytes(sKey);
            var ms = new MemoryStream();
            var cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            var ret = new StringBuilder();
            return Encoding.Default.GetString(ms.ToArray());
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pToDecrypt"></param>
        /// <param name="sKey">密匙Key</param>
        /// <returns></returns>
        public static string Decrypt(string pToDecrypt, string sKey)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
                for (int x = 0; x < pToDecrypt.Length / 2; x++)
                {
                    int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));
                    inputByteArray[x] = (byte)i;
                }

                des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
                des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);

                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        try
                        {
                            cs.Write(inputByteArray, 0, inputByteArray.Length);
                            cs.FlushFinalBlock();
                            return System.Text.Encoding.Default.GetString(ms.ToArray());

                        }
                        catch (CryptographicException)
                        {
                            // A wrong key, damaged ciphertext or bad padding comes back as the
                            // literal "N/A" instead of an exception; a FormatException from hex
                            // parsing is not caught here.
                            return "N/A";
                        }
                    }
                }
            }
        }
    }

}
