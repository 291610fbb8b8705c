using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace ClassLibraryMD
{
    /// <summary>
    /// RSA解密注册码
    /// </summary>
    public class RSAHelper
    {
        /// <summary>
        /// 私钥(XML), 取自 appSettings "RSAPrivateKey"; 本程序不带私钥
        /// </summary>
        private static readonly string PrivateKey = ConfigurationManager.AppSettings["RSAPrivateKey"];

        /// <summary>
        /// 解密Base64密文; 空文本、无私钥或不能解密时返回空字符串
        /// </summary>
        public static string DecryptString(string source)
        {
            // Empty input gives the same "" as a failed decryption, so callers cannot tell the two
            // apart.
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(PrivateKey))
            {
                return "";
            }
            try
            {
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(PrivateKey);
                    // false selects PKCS#1 v1.5 padding, not OAEP. Bad Base64 also ends in the
                    // catch and returns "".
                    return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(source), false));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
