/*
 * Checks whether a phone device may use the mobile app under a virtual licence name, and records
 * the device's login. Licence data (first start, end time, seat count) is read from Belrator_Data
 * in the RalmevelSystemData database. Device registrations live in Belrator_RegisterUser in the
 * database named by DbName. Register is the entry point: it calls the lookup helpers, then the
 * upsert helpers ifbang or InsertUser, and answers with an error-code string. SQL is built by
 * concatenation, with SqlText escaping each value, and the DES helpers are not called by the other
 * methods here.
 */
using System;
using System.Linq;
using System.Data;
using Model;
using System.Data.SqlClient;
using DBUtility.DBManager;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    public class NEWBelrator_VirtualData
    {
        /// <summary>
        /// Doubles each single quote so the value stays inside one quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null and then concatenates as an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns at most one licence row for the virtual name, read through the fixed
        /// RalmevelSystemData connection; an empty table means the name has no licence row.
        /// </summary>
        public DataTable GetData(string DbName, string name)
        {
            DataTable dt = new DataTable();
            string sqlJudge = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Data where Virtual='" + SqlText(name) + "'  ";
            dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sqlJudge).Tables[0];
            return dt;
        }
        /// <summary>
        /// Counts registrations for the virtual name whose deleted flag is not '1', with NULL
        /// counting as active; count(*) always yields one row, so Rows[0] exists.
        /// </summary>
        public string GetZhuceCount(string DbName, string name)
        {
            string num = "";
            string sql = " select count(*) num  from Belrator_RegisterUser where (deleted!='1' or deleted is null) and Virtual='" + SqlText(name) + "'  ";
            num = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0].Rows[0][0].ToString();
            return num;

        }
        /// <summary>
        /// Multiplies (byte + 1) over the 16 GUID bytes in a long, which wraps on overflow in the
        /// default unchecked context. It then subtracts the current ticks and writes the result in
        /// lowercase hex; a negative difference prints as its 16-digit two's-complement form.
        /// </summary>
        private string GenerateId()
        {
            long i = 1;
            foreach (byte b in System.Guid.NewGuid().ToByteArray())
            {
                i *= ((int)b + 1);
            }
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }


        /// <summary>
        /// Returns FirstStartTime as text, or an empty string when there is no licence row; a NULL
        /// column also gives an empty string.
        /// </summary>
        public string GetShiyong(string DbName, string name)
        {
            string ShiyongTime = "";
            string sql = "select FirstStartTime from Belrator_Data where Virtual='" + SqlText(name) + "'  ;  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                ShiyongTime = dt.Rows[0][0].ToString();
            }
            return ShiyongTime;
        }


        /// <summary>
        /// Answers with a code: 006 for a device marked deleted under this name, 001 when the trial
        /// or licence has ended, 002 when the device is bound, 003 when the trial insert fails, and
        /// 005 when no seat is free. Exceptions return their message.
        /// </summary>
        public string Register(string DbName, string DeviceID, string LoginID, string LoginName, string VirtualName)
        {
            try
            {

                string str = "";
                string ShiyongTime = "";
                string regstr = "";
                string IfYongHu = "";
                string yonghucount = "";

                // The deleted check only runs when the device already has a row under some name;
                // iflizhi then reads the first row for this name and reports deleted when the flag
                // is '1'.
                if (ifbangg(DbName, DeviceID, LoginID, LoginName, VirtualName))
                {
                    if (iflizhi(DbName, DeviceID, VirtualName))
                    {
                        str = "错误代码006";//手机离职
                        return str;
                    }
                }

                // When the Belrator_Data table is absent, regstr and ShiyongTime stay empty, so
                // the trial branch below fails to parse and returns an empty string.
                if (GetRegister(DbName))
                {
                    string IfISSTOP = "";  //是否停用
                    IfISSTOP = GetIfISSTOP(DbName, VirtualName);

                    //判断是否注册过
                    regstr = GetIfRegister(DbName, VirtualName);
                    //获取使用时间
                    ShiyongTime = GetShiyong(DbName, VirtualName);
                    DataTable dt143 = GetData(DbName, VirtualName);
                    if (dt143.Rows.Count > 0)
                    {
                        IfYongHu = dt143.Rows[0]["RegisterHardWareInfo"].ToString();//使用终端
                        yonghucount = dt143.Rows[0]["RegisterUsercount"].ToString();//使用人数

                    }
                }
                // An empty RegisterEndTime (no row, NULL or blank) means the name is unlicensed
                // and runs on the trial period counted from FirstStartTime.
                if (regstr == "")
                {
                    try
                    {
                        // A first-start value that cannot be parsed is sent back as the answer
                        // itself, which is an empty string when the licence row is missing.
                        DateTime starttime = DateTime.Parse(ShiyongTime.ToString());
                        TimeSpan ts = DateTime.Now - starttime;
                    }
                    catch
                    {
                        return ShiyongTime.ToString();
                    }

                    DateTime starttime1 = DateTime.Parse(ShiyongTime.ToString());
                    TimeSpan ts1 = DateTime.Now - starttime1;
                    // Whole days are compared after truncation: 15.9 days gives 15 and passes,
                    // while 16.0 gives 16 and returns 001.
                    if ((int)ts1.TotalDays > 15)  //判断是否超过15天使用期
                    {
                        str = "错误代码001";  //您的手机版使用期已到请联系 "资源管理系统" 管理员
                        return str;
                    }

                    if ((int)ts1.TotalDays > 15)  //判断是否超过15天使用期
                    {
                        str = "错误代码001";  //您的手机版使用期已到请联系 "资源管理系统" 管理员
                        return str;
                    }
                    // ifbang updates or inserts the device row, so on a successful write the trial
                    // device is bound and gets 002.
                    if (ifbang(DbName, DeviceID, LoginID, LoginName, VirtualName))//查询该手机号是否绑定
                    {
                        str = "错误代码002";
                        return str;

                    }
                    // InsertUser is reached only when ifbang reports false; a true result here
                    // also answers 002, otherwise 003.
                    string Guid = GenerateId();
                    if (InsertUser(DbName, Guid, LoginID, LoginName, DeviceID, VirtualName))
                    {
                        str = "错误代码002";
                        return str;
                    }
                    str = "错误代码003"; //未注册
                    return str;
                }
                // Formatting and parsing back drops the sub-second part of the current time before
                // comparing it with RegisterEndTime; a current time later than the end time
                // returns 001.
                DateTime ndt = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));//获取当前时间是多少
                string aa = regstr;  //获取注册截止时间
                DateTime ndt1 = DateTime.Parse(aa);
                if (DateTime.Compare(ndt, ndt1) > 0)
                {
                    str = "错误代码001";//已到期限
                    return str;
                }
                // RegisterUsercount is the seat limit; an empty or non-numeric value makes
                // int.Parse throw, and the outer catch returns the exception message.
                string yonghu = yonghucount;
                string zhucecount = GetZhuceCount(DbName, VirtualName);
                // Example: a limit of 5 with 3 active registrations takes this branch. An already
                // registered device gets 002 either way, and a new one is bound through ifbang. If
                // ifbang reports false, no branch returns and the method ends with an empty
                // string.
                if (int.Parse(yonghu) > int.Parse(zhucecount))//可注册数大于已注册人数就可注册
                {
                    if (ifbangding(DbName, DeviceID, VirtualName))  //查询该手机号是否绑定
                    {
                        // Any error from ifbang is swallowed here because the device already
                        // counts as bound and 002 follows regardless.
                        try
                        {
                            if (ifbang(DbName, DeviceID, LoginID, LoginName, VirtualName))//是已绑定的号则能进入
                            {
                                str = "错误代码002";//已绑定
                                return str;
                            }
                        }
                        catch
                        { }
                        str = "错误代码002";//已绑定
                        return str;
                    }
                    else
                    {
                        if (ifbang(DbName, DeviceID, LoginID, LoginName, VirtualName))//查询该手机号是否绑定
                        {
                            str = "错误代码002";//已绑定
                            return str;
                        }
                    }
                }
                else if (int.Parse(yonghu) == int.Parse(zhucecount))
                {
                    if (ifbangding(DbName, DeviceID, VirtualName))  //查询该手机号是否绑定
                    {
                        str = "错误代码002";//已绑定
                        return str;
                    }
                    else
                    {
                        str = "错误代码005";//无名额
                        return str;
                    }
                }
                else
                {
                    str = "错误代码005";//无名额
                    return str;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return "";
        }

        /// <summary>
        /// Upserts the device under this virtual name. Existing rows, including deleted ones, make
        /// it update only the non-deleted rows, and any ExecuteSql result of zero or more counts as
        /// success, so an update touching no rows still returns true. A new device is inserted and
        /// succeeds only when a row is affected.
        /// </summary>
        public bool InsertUser(string DbName, string Guid, string LoginID, string LoginName, string DeviceID, string VirtualName)
        {
            bool flag = false;
            string strSql = "";
            DataTable dt1 = SQLDBManger.getDbHelper(DbName).Query("select * from Belrator_RegisterUser where Imie='" + SqlText(DeviceID) + "' and (  Virtual='" + SqlText(VirtualName) + "')  ").Tables[0];
            if (dt1.Rows.Count > 0)
            {
                string sql2 = " update Belrator_RegisterUser set Loginid='" + SqlText(LoginID) + "',UserName='" + SqlText(LoginName) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where Imie='" + SqlText(DeviceID) + "' and (deleted!='1' or deleted is null) and ( Virtual='" + SqlText(VirtualName) + "')    ";
                bool flag11 = SQLDBManger.getDbHelper(DbName).ExecuteSql(sql2) >= 0 ? true : false;
                if (flag11)
                {
                    flag = true;
                }
            }
            else
            {
                strSql = " insert into Belrator_RegisterUser(Virtual,logindate, Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople) values('" + SqlText(VirtualName) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "','" + SqlText(Guid) + "','" + SqlText(LoginID) + "','" + SqlText(LoginName) + "','" + SqlText(DeviceID) + "','','','') ";
                flag = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql) > 0 ? true : false;

            }
            return flag;
        }
        /// <summary>
        /// True when the device has at least one row under this name, deleted or not.
        /// </summary>
        public bool ifbangding(string DbName, string imie, string name)
        {
            bool flag = false;
            string sql = "select count(*) num from Belrator_RegisterUser where Imie='" + SqlText(imie) + "' and Virtual='" + SqlText(name) + "' ";
            DataTable dt1 = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            if (dt1.Rows.Count > 0)
            {
                if (int.Parse(dt1.Rows[0][0].ToString()) > 0)
                {
                    flag = true;
                }
            }
            return flag;
        }
        /// <summary>
        /// Matches the device across all virtual names. If any row exists, every row for that
        /// device gets the new login id, name and date, whatever its name or deleted flag.
        /// Otherwise a row is inserted under VirtualName with a fresh id. A write result of zero or
        /// more counts as success.
        /// </summary>
        public bool ifbang(string DbName, string DeviceID, string LoginID, string LoginName, string VirtualName)
        {
            bool flag = false;
            string strSql = "";
            string sqltext = "select count(*) from Belrator_RegisterUser where Imie='" + SqlText(DeviceID) + "'  ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sqltext).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {

                    string sql2 = " update Belrator_RegisterUser set Loginid='" + SqlText(LoginID) + "',UserName='" + SqlText(LoginName) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where Imie='" + SqlText(DeviceID) + "'  ";
                    bool flag11 = SQLDBManger.getDbHelper(DbName).ExecuteSql(sql2) >= 0 ? true : false;
                    if (flag11)
                    {
                        flag = true;
                    }
                }
                else
                {

                    string Guid = GenerateId();
                    strSql = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople,logindate,Virtual) values('" + SqlText(Guid) + "','" + SqlText(LoginID) + "','" + SqlText(LoginName) + "','" + SqlText(DeviceID) + "','','','','" + DateTime.Now.ToString("yyyy-MM-dd") + "','" + SqlText(VirtualName) + "') ";
                    bool flag11 = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql) >= 0 ? true : false;
                    if (flag11)
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Encrypts CDKEY with DES in the provider's default mode and padding, using the ASCII
        /// bytes of sKey as both key and IV, so sKey must give 8 bytes. The text is read with
        /// Encoding.Default, and the ciphertext is returned as uppercase hex, two characters per
        /// byte.
        /// </summary>
        public string MD5Encrypt(string CDKEY, string sKey)
        {
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            byte[] byStr = System.Text.Encoding.Default.GetBytes(CDKEY);
            DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, DES.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(byStr, 0, byStr.Length);
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            ret.ToString();
            return ret.ToString();
        }
        /// <summary>
        /// Each pair of hex digits becomes one byte, and a trailing odd character is ignored. The
        /// bytes are decrypted with the same sKey key and IV, and the plaintext is decoded with
        /// Encoding.Default; invalid hex or ciphertext throws.
        /// </summary>
        public string MD5Decrypt(string CDKEY, string sKey)
        {
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            byte[] inputByteArray = new byte[CDKEY.Length / 2];
            for (int x = 0; x < CDKEY.Length / 2; x++)
            {
                int i = (System.Convert.ToInt32(CDKEY.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, DES.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
        /// <summary>
        /// Returns IsStop trimmed, or empty when there is no licence row.
        /// </summary>
        public string GetIfISSTOP(string DbName, string name)
        {

            string IfIsStop = "";
            string sql = "select IsStop from Belrator_Data where Virtual='" + SqlText(name) + "' ;  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                IfIsStop = dt.Rows[0][0].ToString().Trim();
            }
            return IfIsStop;
        }

        /// <summary>
        /// Returns RegisterEndTime trimmed; an empty result is what sends Register into the trial
        /// branch.
        /// </summary>
        public string GetIfRegister(string DbName, string name)
        {
            string regstr = "";

            string sql = "select RegisterEndTime from Belrator_Data where Virtual='" + SqlText(name) + "' ;  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                regstr = dt.Rows[0][0].ToString().Trim();
            }
            return regstr;

        }

        /// <summary>
        /// Asks sysobjects whether an object named Belrator_Data exists; any answer other than "0",
        /// including null, is taken as present.
        /// </summary>
        public bool GetRegister(string DbName)
        {
            string num = "-1";
            string sqltext = "Select Count(*) From sysobjects where name='Belrator_Data'";
            num = SQLDBManger.getDbHelper("RalmevelSystemData").sqltoname(sqltext, 0);
            return num == "0" ? false : true;

        }
        /// <summary>
        /// True when the device has any row under any virtual name, deleted rows included.
        /// </summary>
        public bool ifbangg(string DbName, string DeviceID, string LoginID, string LoginName, string VirtualName)
        {
            bool flag = false;
            string sqltext = "select count(*) from Belrator_RegisterUser where Imie='" + SqlText(DeviceID) + "'    ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sqltext).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    flag = true;
                }
            }
            return flag;
        }
        /// <summary>
        /// Reads only the first matching row; with several rows for the device and name, the result
        /// depends on which row the query returns first.
        /// </summary>
        public bool iflizhi(string DbName, string Phonenum, string name)
        {
            bool flag = false;
            string sql = " select deleted from Belrator_RegisterUser where Imie='" + SqlText(Phonenum) + "'  and (  Virtual='" + SqlText(name) + "')  ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString() == "1")
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Matches the same way as ifbang (device only, across names) but also writes PhoneType,
        /// PhoneTel and UsePeople. The database comes from json.DbName, and virtualName is used
        /// only when inserting.
        /// </summary>
        public bool SubmitPhoneInfo(ReqJsonSubmitPhoneInfo json, string virtualName)
        {
            bool flag = false;
            string strSql = "";
            string sqltext = "select count(*) from Belrator_RegisterUser where Imie='" + SqlText(json.DeviceID) + "'  ";
            DataTable dt = SQLDBManger.getDbHelper(json.DbName).Query(sqltext).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    string sql2 = " update Belrator_RegisterUser set Loginid='" + SqlText(json.LoginID) + "',UserName='" + SqlText(json.LoginName) + "',PhoneType='" + SqlText(json.PhoneType) + "',PhoneTel='" + SqlText(json.PhoneTel) + "',UsePeople='" + SqlText(json.UsePeople) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where Imie='" + SqlText(json.DeviceID) + "'  ";
                    bool flag11 = SQLDBManger.getDbHelper(json.DbName).ExecuteSql(sql2) >= 0 ? true : false;
                    if (flag11)
                    {
                        flag = true;
                    }
                }
                else
                {
                    string Guid = GenerateId();
                    strSql = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople,logindate,Virtual) values('" + SqlText(Guid) + "','" + SqlText(json.LoginID) + "','" + SqlText(json.LoginName) + "','" + SqlText(json.DeviceID) + "','" + SqlText(json.PhoneType) + "','" + SqlText(json.PhoneTel) + "','" + SqlText(json.UsePeople) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "','" + SqlText(virtualName) + "') ";
                    bool flag11 = SQLDBManger.getDbHelper(json.DbName).ExecuteSql(strSql) >= 0 ? true : false;
                    if (flag11)
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }
    }
}
