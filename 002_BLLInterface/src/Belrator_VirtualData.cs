using System;
using System.Text;
using DBUtility;
using System.Data;
using System.Security.Cryptography;
using System.IO;


namespace BLL.Interface
{
	/// <summary>
	/// 业务逻辑类Belrator_VirtualData 的摘要说明。
	/// </summary>
	public class Belrator_VirtualData
	{
        /// <summary>
        /// Each method below passes its arguments straight to this data access object.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Belrator_VirtualData dal = new DBUtility.PhoneInterface.Belrator_VirtualData();
        /// <summary>
        /// 账号绑定别人手机
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="GUID"></param>
        /// <param name="USEPEOPLE"></param>
        /// <param name="PHONETYPE"></param>
        /// <param name="PHONETEL"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool UpdateUser(string DbName, string  GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL, string name)
        {
            return dal.UpdateUser(DbName,GUID, USEPEOPLE,PHONETYPE, PHONETEL, name);
        }
       /// <summary>
        /// 解密
       /// </summary>
       /// <param name="CDKEY"></param>
       /// <param name="sKey"></param>
       /// <returns></returns>
        public string MD5Decrypt(string CDKEY, string sKey)
        {
            // CDKEY is hex text holding DES ciphertext. sKey supplies both the key and the IV.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            // Two hex characters form one byte: "0A1F" gives 10 and 31. With an odd length the
            // last character is ignored.
            byte[] inputByteArray = new byte[CDKEY.Length / 2];
            for (int x = 0; x < CDKEY.Length / 2; x++)
            {
                int i = (Convert.ToInt32(CDKEY.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            // DES needs an 8-byte key and IV, so sKey must be 8 ASCII characters or the assignment
            // throws.
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);

            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock checks and removes the padding. A wrong key or damaged input usually
            // throws CryptographicException here.
            cs.FlushFinalBlock();
            // The plaintext is decoded with Encoding.Default, so the text depends on the server's
            // default code page.
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
        /// <summary>
        /// 判断是否有不能登录人员
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataTable GetDataa(string DbName, string name)
        {
           return dal.GetDataa(DbName, name);
        }
        /// <summary>
        /// 判断强制登录是否打开
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public bool GetRegisterr(string DbName)
        {
            return dal.GetRegisterr(DbName);
        }
        /// <summary>
        /// 绑定
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="ifupdate"></param>
        /// <param name="Phonenum"></param>
        /// <param name="PhoneType"></param>
        /// <param name="PhoneTel"></param>
        /// <param name="loginid"></param>
        /// <param name="loginname"></param>
        /// <param name="UsePeople"></param>
        /// <param name="virtualname"></param>
        /// <returns></returns>
        public string Register(string DbName,string ifupdate, string Phonenum, string PhoneType, string PhoneTel, string loginid, string loginname, string UsePeople, string virtualname)
        {
            return dal.Register(DbName,ifupdate, Phonenum, PhoneType, PhoneTel, loginid, loginname, UsePeople, virtualname);
        }
        /// <summary>
        /// 判断是否允许登陆
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="imie"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="tel"></param>
        /// <param name="vname"></param>
        /// <returns></returns>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, string vname)
        {
            return dal.GetisstopUserRegister(DbName, imie, name, type, tel, vname);
        }

        /// <summary>
        /// Unlike the other methods, this one takes no database name.
        /// </summary>
        public string GetPCMACaddress(string name)
        {
           return dal.GetPCMACaddress(name);
        }
        /// <summary>
        /// 修改用户绑定的手机
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="Guid"></param>
        /// <param name="upid"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool UpdateUserUpID(string DbName, string Guid, string upid, string name)
        {
            return dal.UpdateUserUpID(DbName, Guid, upid, name);
        }
        /// <summary>
        /// 修改基础配置，首次登录绑定手机
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="imie"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool UpdateOne(string DbName, string imie, string name)
        {
            return dal.UpdateOne(DbName, imie, name);
        }

       
    }
}
