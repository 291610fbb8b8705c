using System.Configuration;
using Maticsoft.DBUtility;

namespace DBUtility
{
    public class PubConstant
    {
        /// <summary>
        /// 托盘程序写入 Web.config 时所用的 DES 密匙 (PubClass.DES_Key_SqlConn)
        /// </summary>
        private const string DES_Key_SqlConn = "CHANGEME";

        /// <summary>
        /// 获取连接字符串: Web.config 中 appSettings 的 ConnectionString，解密；解不出时按原文使用
        /// </summary>
        public static string ConnectionDBString
        {
            get
            {
                string _connectionString = ConfigurationManager.AppSettings["ConnectionString"];
                string text = DESEncryptHelper.Decrypt(_connectionString, DES_Key_SqlConn);
                return string.IsNullOrWhiteSpace(text) ? _connectionString : text;
            }
        }
    }
}
