/*
 * Stores and checks phone registrations against a license kept in SQL Server tables and in
 * per-user registry keys. Most queries share one scope rule: a non-empty virtual name must match
 * Virtual exactly, while an empty one matches rows whose Virtual is NULL or empty. Register is the
 * central path. It refuses phones whose record is marked deleted, loads the end time, trial start
 * and user quota from the database or the registry, and decrypts them with MD5Decrypt. It then
 * updates or inserts the phone row and returns a coded string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using DBUtility.DBManager;
using System.Security.Cryptography;
using System.IO;

using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Text.RegularExpressions;
namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Keeps no state between calls; each method works only from its arguments, the database and
    /// the registry.
    /// </summary>
    public class Belrator_Register
    {

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SafeSql(object value)
        {
            // Doubles each single quote so the value stays inside the quoted SQL literal it is
            // pasted into, so it's becomes it''s. Convert.ToString turns a null argument into an
            // empty string, so a null parameter ends up as '' in the SQL.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// 根据用户id和重复标记修改
        /// </summary>
        /// <param name="deleted">删除标记 (等于1为删除)</param>
        /// <param name="Guid">用户唯一标识 </param>
        /// <param name="DbName">数据库名称</param>
        public bool deleted(string DbName,string Guid, string deleted, string VirualName)
        {
            // Turns the virtual name into the scope condition used across the class. The parameter
            // is reused to hold that SQL fragment, so its original value is gone after this block.
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = "  Virtual='" + SafeSql(VirualName) + "' ";
            }
            else
            {
                VirualName = "  (Virtual is null or Virtual='') ";
            }
            // Writes whatever flag the caller passes into Deleted, so the same call can mark a row
            // with "1" or set another value. The row is found by Guid inside the virtual scope.
            string strSql = " update Belrator_RegisterUser set Deleted='" + SafeSql(deleted) + "' WHERE Guid='" + SafeSql(Guid) + "' and (" + VirualName + ") ";
            // The count from ExecuteSql is only checked for being negative, so an update that
            // matched no row still returns true.
            bool Flat = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql) < 0 ? false : true;
            return Flat;

        }

        /// <summary>
        /// 根据分页、条件获取列表信息
        /// </summary>
        public DataTable GetisstopUserRegister(string DbName,string imie, string name, string type, string tel, int pageSize, int pIndex, ref int recordCount, string order,string virual)
        {
            // where collects the optional LIKE filters and where1 holds the virtual scope. Each
            // filter is a substring match on the trimmed input, and null or empty inputs add no
            // condition.
            string where = "";
            string where1 = "";
            if (!string.IsNullOrEmpty(name))
            {
                where += " and  UserName like '%" + SafeSql(name.Trim()) + "%'";
            }

            if (!string.IsNullOrEmpty(type))
            {
                where += " and  PhoneType like '%" + SafeSql(type.Trim()) + "%'";
            }

            if (!string.IsNullOrEmpty(tel))
            {
                where += " and  PhoneTel like '%" + SafeSql(tel.Trim()) + "%'";
            }

            if (!string.IsNullOrEmpty(imie))
            {
                where += " and  Imie like '%" + SafeSql(imie.Trim()) + "%'";
            }
            if (!string.IsNullOrEmpty(virual ))
            {
                where1 = " Virtual='" + SafeSql(virual) + "' ";
            }
            else
            {
                where1 = " Virtual is null or Virtual='' ";
            }
            // Counts all matching rows for the pager. This count and the page query put no
            // condition on Deleted, so deleted rows are listed too. where1 is wrapped in
            // parentheses because its empty-name form contains OR, which would otherwise bind
            // against the AND terms before it.
            string sql = " select count(*) from Belrator_RegisterUser where 1=1    " + where + "  and (" + where1 + ");";
            DataTable dt_dingdan_price = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            // The total goes out through the ref parameter before the page is fetched, so callers
            // receive it even when the page is empty.
            recordCount = int.Parse(dt_dingdan_price.Rows[0][0].ToString());
            // Pages by exclusion: the inner query picks the first pageSize*(pIndex-1) Num values
            // in Num order, and the outer query takes the next pageSize rows not among them. With
            // pageSize 10 and pIndex 3, the inner query covers 20 rows and the result is rows 21
            // to 30. pIndex 1 gives TOP 0, which yields the first page, so pIndex is expected to
            // start at 1.
            sql = " select top " + pageSize + "  * from Belrator_RegisterUser where 1=1   and num  not in( select top " + pageSize * (pIndex - 1) + " num from  Belrator_RegisterUser  where 1=1  and ("+ where1 +") " + where + " order by num ) and ("+where1+") " + where + "  order by num";
            return SQLDBManger.getDbHelper(DbName).Query(sql.ToString()).Tables[0];

        }

        /// <summary>
        /// 根据条件获取注册用户
        /// </summary>
        public DataTable GetRegister(DbHelperSQL stock, string where)
        {
            // Appends the caller's where text verbatim, so it must start with " and " and already
            // be valid SQL; no quoting is applied to it. deleted!='1' on its own also leaves out
            // rows whose Deleted is NULL, because a comparison with NULL is never true.
            string sql = "select * from Belrator_RegisterUser where 1=1    " + where + "  and deleted!='1' and (Virtual is null or Virtual='')  order by num ";
            DataTable dt = stock.Query(sql).Tables[0];
            return dt;
        }

        /// <summary>
        /// 获取最新的注册码信息
        /// </summary>
        public DataTable GetRegisterID(string VirualName)
        {
            // Returns at most one row: the newest active (IsStop='0') code, chosen by highest Num
            // within the virtual scope. It reads from the system database rather than a
            // caller-supplied helper, and returns an empty table when nothing matches.
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = " and Virtual='" + SafeSql(VirualName) + "' ";
            }
            else
            {
                VirualName = " and (Virtual is null or Virtual='') ";
            }
            string sql = " select top 1 RegisterUniqueID,RegisterType from Belrator_ImieInfo WHERE IsStop='0' " + VirualName + "  ORDER by Num DESC ";
            return SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
        }

        /// <summary>
        /// 修改信息
        /// </summary>
        public bool UpdateUser(DbHelperSQL stock, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL)
        {
            bool falg = false;
            // Stamps logindate with today's date as yyyy-MM-dd text. Only non-deleted rows in the
            // non-virtual scope are touched.
            string sql = " UPDATE  Belrator_RegisterUser  SET USEPEOPLE='" + SafeSql(USEPEOPLE) + "',PHONETYPE='" + SafeSql(PHONETYPE) + "',PHONETEL='" + SafeSql(PHONETEL) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' WHERE GUID='" + SafeSql(GUID) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";
            // True only when at least one row changed, whereas deleted and UpdateUserUpID also
            // accept a count of zero.
            falg = (stock.ExecuteSql(sql) > 0) ? true : false;
            return falg;
        }

        /// <summary>
        /// 获取次数信息
        /// </summary>
        /// <returns>信息中包含PC机器码、第一次运行时间、注册截至时间</returns>
        public DataTable GetData()
        {
            DataTable dt = new DataTable();
            // Returns the first Belrator_Register row of the non-virtual scope; Register reads
            // RegisterHardWareInfo and RegisterUsercount from it.
            string sql = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Register where (Virtual is null or Virtual='') ";
            dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dt;
        }

        /// <summary>
        /// 判断Belrator_Register表是否存在
        /// </summary>
        public bool GetRegisterr()
        {
            string sql = "-1";

            // Looks the table up by name in sysobjects. The value sqltoname returns for column 0
            // is compared to the string "0", and any other value counts as the table being
            // present.
            sql = "Select Count(*) From sysobjects where name='Belrator_Register'";
            sql = SQLDBManger.getDbHelper("RalmevelSystemData").sqltoname(sql, 0);
            return sql == "0" ? false : true;
        }

        /// <summary>
        /// 根据条件获取列表信息
        /// </summary>
        public DataTable GetisstopUserRegister(DbHelperSQL stock, string imie, string name, string type, string tel, string virualname)
        {
            string where = "";
            // Trim is called directly on every filter, so name, type, tel and imie must each be
            // non-null. Empty or blank strings add no condition.
            if (name.Trim() != "")
            {
                where += " and  UserName like '%" + SafeSql(name.Trim()) + "%'";
            }

            if (type.Trim() != "")
            {
                where += " and  PhoneType like '%" + SafeSql(type.Trim()) + "%'";
            }

            if (tel.Trim() != "")
            {
                where += " and  PhoneTel like '%" + SafeSql(tel.Trim()) + "%'";
            }

            if (imie.Trim() != "")
            {
                where += " and  Imie like '%" + SafeSql(imie.Trim()) + "%'";
            }


            // The scope here is an exact match on virualname with no NULL branch. An empty or null
            // name therefore only finds rows whose Virtual is an empty string, not NULL ones. As
            // in GetRegister, deleted!='1' also drops rows with a NULL Deleted.
            string sql = "select * from Belrator_RegisterUser where 1=1    " + where + "  and deleted!='1' and (  Virtual='" + SafeSql(virualname) + "')  order by num ";
            DataTable dt = stock.Query(sql).Tables[0];
            return dt;

        }

        /// <summary>
        /// 删除单个
        /// </summary>
        public bool UpdateOne(DbHelperSQL stock, string imie, string VirualName)
        {
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = "  Virtual='" + SafeSql(VirualName) + "' ";
            }
            else
            {
                VirualName = "  (Virtual is null or Virtual='') ";
            }
            bool falg = false;
            // Removes the phone's row outright rather than setting Deleted. It only does so if the
            // row is not already marked deleted and lies in the virtual scope.
            string sql = "delete from  Belrator_RegisterUser where imie='" + SafeSql(imie) + "' and (deleted!='1' or deleted is null) and (" + VirualName + ")   ";
            int resurt = stock.ExecuteSql(sql);
            // Any non-negative count is success, so deleting nothing still returns true.
            if (resurt >= 0)
            {
                falg = true;
            }
            else
            {
                falg = false;
            }
            return falg;

        }

        /// <summary>
        /// Sets UpID on the non-deleted row with the given Guid in the virtual scope. It returns
        /// true unless ExecuteSql reports a negative count, so zero matched rows still succeed.
        /// </summary>
        public bool UpdateUserUpID(DbHelperSQL stock, string Guid, string upid, string VirualName)
        {
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = "  Virtual='" + SafeSql(VirualName) + "' ";
            }
            else
            {
                VirualName = "  (Virtual is null or Virtual='') ";
            }
            string sql = " update Belrator_RegisterUser set UpID='" + SafeSql(upid) + "' WHERE Guid='" + SafeSql(Guid) + "' and (deleted!='1' or deleted is null)  and ( " + VirualName + ")  ";
            bool Flat = stock.ExecuteSql(sql) < 0 ? false : true;
            return Flat;

        }

        /// <summary>
        /// 获取次数信息
        /// </summary>
        /// <returns>信息中包含PC机器码、第一次运行时间、注册截至时间</returns>
        public DataTable GetDataa()
        {
            DataTable dt = new DataTable();
            // Same query and result as GetData.
            string sql = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Register where (Virtual is null or Virtual='') ";
            dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dt;
        }

        /// <summary>
        /// 获取注册表总人数
        /// </summary>
        public string GetZhuceCount(DbHelperSQL stock)
        {
            string num = "";
            // Counts non-deleted rows in the non-virtual scope; Register parses this text as an
            // int and compares it with the licensed quota.
            string sql = " select count(*) num  from Belrator_RegisterUser where (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";
            // COUNT(*) always yields exactly one row, so Rows[0] exists; the number is returned as
            // text.
            num = stock.Query(sql).Tables[0].Rows[0][0].ToString();
            return num;
        }

        /// <summary>
        /// 获取GUID
        /// </summary>
        private string GenerateId()
        {
            // Builds an id from the product of (byte+1) over the 16 bytes of a new Guid, minus the
            // current tick count, written in lowercase hex. Each factor lies between 1 and 256, so
            // the product easily exceeds the range of long and wraps silently in the default
            // unchecked context.
            long i = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
            {
                i *= ((int)b + 1);
            }
            // A negative difference is formatted as its 16-digit two's-complement hex, so the
            // length of ids varies. Register only uses this text after passing it through
            // MD5Encrypt.
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }
        /// <summary>
        /// 获取第一次运行时间
        /// </summary>
        public string GetShiyong()
        {
            string triale = "";
            // Returns the raw stored FirstStartTime text, which Register later decrypts, or an
            // empty string when the table has no row.
            string sqlstr = "select FirstStartTime from Belrator_Register where (Virtual is null or Virtual='');  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sqlstr).Tables[0];
            if (dt.Rows.Count > 0)
            {
                triale = dt.Rows[0][0].ToString();

            }
            return triale;
        }

        /// <summary>
        /// 获取注册最后时间
        /// </summary>
        public DataTable GetUserLife()
        {

            // Returns every matching row's RegisterEndTime, not only the first. The overload that
            // takes a virtual name reads Belrator_Data instead.
            string sqlstr = "select RegisterEndTime from Belrator_Register where (Virtual is null or Virtual='');  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sqlstr).Tables[0];
            return dt;

        }

        /// <summary>
        /// 判断是否是离职人员()
        /// </summary>
        public bool iflizhi(DbHelperSQL stock, string Phonenum)
        {
            bool falg = false;
            // Looks at every row for the phone, deleted ones included, so a phone marked deleted
            // can still be found. There is no ORDER BY, so when several rows match, whichever
            // comes back first decides.
            string sqlstr = " select deleted from Belrator_RegisterUser where Imie='" + SafeSql(Phonenum) + "'  and (Virtual is null or Virtual='')  ";
            DataTable dt = stock.Query(sqlstr).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Only the exact text "1" counts as deleted; NULL or any other flag returns false.
                if (dt.Rows[0][0].ToString() == "1")
                {
                    falg = true;
                }
            }

            return falg;
        }

        /// <summary>
        /// Returns a coded string rather than a bool. Each exit below sets one of the numbered 错误代码
        /// values, and some paths fall through with an empty string.
        /// </summary>
        public string Register(DbHelperSQL stock, string IfUpdate, string Phonenum, string PhoneType, string PhoneTel, string logihnid, string loginname,string UsePeople)
        {
            string flag = "";
            string IfIsStop = "";
            string triale = "";
            string RegisterLife = "";

            string hardwares = "";
            string usercount = "";
            // A phone whose record is marked deleted gets code 006 before any license check.
            // ifbangg finds any row for the phone, deleted or not, and iflizhi then reads its
            // Deleted flag.
            if (ifbangg(stock, IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
            {
                if (iflizhi(stock, Phonenum))
                {
                    flag = "错误代码006";
                    return flag;
                }
            }
            // When the Belrator_data table exists, the trial flag, end time and first start time
            // come from Belrator_Register. Otherwise every value comes from the registry key read
            // in the else branch.
            if (GetRegister())
            {
                IfIsStop = GetIfISSTOP();//判断是否试用
                RegisterLife = GetIfRegister();
                triale = GetShiyong();
                // Hardware info and user quota are taken from the first Belrator_Register row.
                // Only when that table has no row are all five values reloaded from the registry,
                // replacing what the three queries above returned.
                DataTable dtTemp = GetData();
                if (dtTemp.Rows.Count > 0)
                {
                    hardwares = dtTemp.Rows[0]["RegisterHardWareInfo"].ToString();
                    usercount = dtTemp.Rows[0]["RegisterUsercount"].ToString();
                }
                else
                {
                    // Each registry value is read with GetValue and converted with ToString; the
                    // empty-string checks copy an empty value through unchanged.
                    RegistryKey testInfoKey = Registry.CurrentUser.OpenSubKey("Software\\Belrator_Register\\TestInfo");
                    if (testInfoKey != null)
                    {
                        object endTimeValue = testInfoKey.GetValue("RegisterEndTime");
                        if (endTimeValue.ToString() == "")
                        {
                            RegisterLife = "";
                        }
                        else
                        {
                            RegisterLife = endTimeValue.ToString();
                        }

                        object isStopValue = testInfoKey.GetValue("Isstop");
                        IfIsStop = isStopValue.ToString();

                        object firstStartValue = testInfoKey.GetValue("FirstStartTime");

                        if (firstStartValue.ToString() == "")
                        {
                            triale = "";
                        }
                        else
                        {
                            triale = firstStartValue.ToString();
                        }

                        object hardwareValue = testInfoKey.GetValue("RegisterHardWareInfo");
                        if (hardwareValue.ToString() == "")
                        {
                            hardwares = "";
                        }
                        else
                        {
                            hardwares = hardwareValue.ToString();
                        }

                        object userCountValue = testInfoKey.GetValue("RegisterUsercount");
                        if (userCountValue.ToString() == "")
                        {
                            usercount = "";
                        }
                        else
                        {
                            usercount = userCountValue.ToString();
                        }
                    }

                    testInfoKey.Close();
                }

            }
            else
            {
                // Same registry read as above, used when Belrator_data does not exist.
                RegistryKey testInfoKey = Registry.CurrentUser.OpenSubKey("Software\\Belrator_Register\\TestInfo");
                if (testInfoKey != null)
                {
                    object endTimeValue = testInfoKey.GetValue("RegisterEndTime");
                    if (endTimeValue.ToString() == "")
                    {
                        RegisterLife = "";
                    }
                    else
                    {
                        RegisterLife = endTimeValue.ToString();
                    }

                    object isStopValue = testInfoKey.GetValue("Isstop");
                    IfIsStop = isStopValue.ToString();

                    object firstStartValue = testInfoKey.GetValue("FirstStartTime");

                    if (firstStartValue.ToString() == "")
                    {
                        triale = "";
                    }
                    else
                    {
                        triale = firstStartValue.ToString();
                    }

                    object hardwareValue = testInfoKey.GetValue("RegisterHardWareInfo");
                    if (hardwareValue.ToString() == "")
                    {
                        hardwares = "";
                    }
                    else
                    {
                        hardwares = hardwareValue.ToString();
                    }

                    object userCountValue = testInfoKey.GetValue("RegisterUsercount");
                    if (userCountValue.ToString() == "")
                    {
                        usercount = "";
                    }
                    else
                    {
                        usercount = userCountValue.ToString();
                    }
                }
                testInfoKey.Close();


            }

            // An empty end time means trial mode, where the only limit is the trial start date.
            if (RegisterLife == "")//判断注册表是否有时间
            {
                // The decrypted first start time is parsed as a date, and the int cast truncates
                // the elapsed days. So 15.9 days becomes 15 and still passes, while 16.0 days
                // gives code 001. A value that fails to decrypt or parse throws out of Register,
                // since this check sits outside any try block.
                if ((int)((TimeSpan)(DateTime.Now - DateTime.Parse(MD5Decrypt(triale.ToString(), "loginnnn")))).TotalDays > 15)
                {
                    flag = "错误代码001";
                    return flag;
                }
                else
                {
                    // If the phone already has an active row, ifbang updates it and returns true,
                    // and Register returns code 002 without inserting.
                    string newId = GenerateId();
                    if (ifbang(stock, MD5Encrypt(newId, "guiddddd"), IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
                    {
                        flag = "错误代码002";
                        return flag;
                    }
                    else
                    {
                        // A fresh id is made for the insert, and its encrypted form becomes the
                        // row's Guid. A successful insert also yields 002 and a failed one 003, so
                        // 002 covers both the update and the new-row outcome.
                        newId = GenerateId();
                        if (InsertUser(stock, MD5Encrypt(newId, "guiddddd"), logihnid, loginname, Phonenum, PhoneType, PhoneTel, "", UsePeople))
                        {
                            flag = "错误代码002";
                        }
                        else
                        {
                            flag = "错误代码003";
                        }
                    }


                    return flag;
                }

            }
            else
            {
                // Formatting and reparsing the current time drops its fractional seconds, so it is
                // compared at whole-second precision with the decrypted end time.
                DateTime curentTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                string endTimeText = MD5Decrypt(RegisterLife, "REndTime");
                DateTime regiTime = DateTime.Parse(endTimeText);
                // A time past the end gives 001, the same code as an expired trial.
                if (DateTime.Compare(curentTime, regiTime) > 0)
                {
                    flag = "错误代码001";
                    return flag;
                }
                else
                {
                    try
                    {
                        string userConut = ""; //注册表用户数
                        string regUserCount = ""; //授权的用户数
                        string ustopName = ""; //用户类型
                        string hardwarescp = ""; //绑定的硬件信息
                        try
                        {
                            // The decrypted user-count text holds two parts split by '_'. Index 0
                            // goes to ustopName and index 1 is the allowed number of users. Any
                            // failure here, such as bad hex, a wrong key or a missing part, drops
                            // into the catch, which retries with the registry copy.
                            string[] dataTwo = MD5Decrypt(usercount, "RUsercou").Split('_');
                            userConut = GetZhuceCount(stock);
                            regUserCount = dataTwo[1];
                            ustopName = dataTwo[0];
                        }
                        catch
                        {
                            // Decodes the registry copy of RegisterUsercount the same way. If the
                            // key or value is absent, the counts stay empty or the read throws,
                            // and the failure lands in the outer catch, so Register returns an
                            // empty flag.
                            RegistryKey MyReg = Registry.CurrentUser.OpenSubKey("Software\\Belrator_Register\\TestInfo");
                            if (MyReg != null)
                            {
                                object obj = MyReg.GetValue("RegisterUsercount");
                                if (obj.ToString() != "")
                                {
                                    string[] dataTwo = MD5Decrypt(obj.ToString(), "RUsercou").Split('_');
                                    regUserCount = dataTwo[1];
                                    userConut = GetZhuceCount(stock);
                                    ustopName = dataTwo[0];
                                }
                            }
                        }
                        hardwarescp = MD5Decrypt(hardwares, "RHardWar");
                        // Three cases by quota. More licenses than current users allows new rows;
                        // an exact match only lets phones already recorded through; fewer licenses
                        // than users returns 005. A quota of 10 with 9 users takes the first
                        // branch, and 10 with 10 takes the second.
                        if (int.Parse(regUserCount) > int.Parse(userConut))
                        {
                            try
                            {

                                // Phone already bound: ifbang refreshes its row and the code
                                // continues whatever it returns. The phone is then looked up in
                                // the per-user WRUserInfo registry key.
                                if (ifbangding(stock, Phonenum))
                                {
                                    string newId = GenerateId();
                                    if (ifbang(stock, MD5Encrypt(newId, "guiddddd"), IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
                                    {
                                    }
                                    bool isKnownPhone = false;
                                    // With an empty machine name, OpenRemoteBaseKey opens the
                                    // local HKEY_CURRENT_USER hive. A phone counts as known only
                                    // if a value named after it exists and is not blank. A missing
                                    // key is created empty so the later write can open it.
                                    RegistryKey baseKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.CurrentUser, "");
                                    RegistryKey userInfoKey = baseKey.OpenSubKey("Software\\WRUser\\WRUserInfo", true);
                                    if (userInfoKey != null)
                                    {
                                        object phoneValue = userInfoKey.GetValue(Phonenum);
                                        if (phoneValue == null)
                                        {
                                            isKnownPhone = false;
                                        }
                                        else
                                        {
                                            string phoneText = phoneValue.ToString();
                                            if (phoneText.Trim() == "")
                                            {
                                                isKnownPhone = false;
                                            }
                                            else
                                            {
                                                isKnownPhone = true;
                                            }
                                        }

                                        userInfoKey.Close();
                                    }
                                    else
                                    {
                                        RegistryKey newKey = Registry.CurrentUser.CreateSubKey("Software\\WRUser\\WRUserInfo");
                                        newKey.Close();
                                    }
                                    // Both outcomes return 002; an unknown phone is first recorded
                                    // in the registry with its encrypted number as the value.
                                    if (isKnownPhone)
                                    {
                                        flag = "错误代码002";
                                        return flag;

                                    }
                                    else
                                    {
                                        RegistryKey writeKey = Registry.CurrentUser.OpenSubKey("Software\\WRUser\\WRUserInfo", true);
                                        if (writeKey != null)
                                        {
                                            writeKey.SetValue(Phonenum, MD5Encrypt(Phonenum, "Phonenum"));
                                            writeKey.Close();
                                        }
                                        flag = "错误代码002";
                                        return flag;

                                    }



                                }
                                else
                                {


                                    // Phone not bound in the database: the registry record decides
                                    // whether a row may be added.
                                    bool isKnownPhone = false;
                                    RegistryKey baseKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.CurrentUser, "");
                                    RegistryKey userInfoKey = baseKey.OpenSubKey("Software\\WRUser\\WRUserInfo", true);
                                    if (userInfoKey != null)
                                    {
                                        object phoneValue = userInfoKey.GetValue(Phonenum);
                                        if (phoneValue == null)
                                        {
                                            isKnownPhone = false;
                                        }
                                        else
                                        {
                                            string phoneText = phoneValue.ToString();
                                            if (phoneText.Trim() == "")
                                            {
                                                isKnownPhone = false;
                                            }
                                            else
                                            {
                                                isKnownPhone = true;
                                            }
                                        }

                                        userInfoKey.Close();
                                    }
                                    else
                                    {
                                        RegistryKey newKey = Registry.CurrentUser.CreateSubKey("Software\\WRUser\\WRUserInfo");
                                        newKey.Close();
                                    }
                                    // A phone already recorded on this machine gets a new row
                                    // whose IsStop holds the encrypted "<id>_1" text. Rows added
                                    // in trial mode leave IsStop out.
                                    if (isKnownPhone)
                                    {
                                        string newId = GenerateId();
                                        if (ifbang(stock, MD5Encrypt(newId, "guiddddd"), IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
                                        {
                                            flag = "错误代码002";
                                            return flag;
                                        }

                                        // Insert success gives 002 and failure gives 003.
                                        newId = GenerateId();
                                        string isstop1 = newId + "_1";
                                        if (InsertUser(stock, MD5Encrypt(newId, "guiddddd"), logihnid, loginname, Phonenum, PhoneType, PhoneTel, MD5Encrypt(isstop1, "isstoppp"), UsePeople))
                                        {
                                            flag = "错误代码002";
                                            return flag;

                                        }
                                        else
                                        {
                                            flag = "错误代码003";
                                        }
                                        return flag;

                                    }
                                    else
                                    {
                                        // A phone never seen before is only recorded in the
                                        // registry. No row is inserted and flag stays empty, so
                                        // Register returns an empty string for it.
                                        RegistryKey writeKey = Registry.CurrentUser.OpenSubKey("Software\\WRUser\\WRUserInfo", true);
                                        if (writeKey != null)
                                        {
                                            writeKey.SetValue(Phonenum, MD5Encrypt(Phonenum, "Phonenum"));
                                            writeKey.Close();
                                        }
                                    
                                    }


                                }


                            }
                            catch (Exception ex)
                            {

                            }
                        }
                        else if (int.Parse(regUserCount) == int.Parse(userConut))
                        {
                            // Quota exactly used up: a bound phone still gets 002 whether or not
                            // the registry knew it. An unknown bound phone is recorded there
                            // first.
                            if (ifbangding(stock, Phonenum))
                            {
                                bool isKnownPhone = false;
                                RegistryKey baseKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.CurrentUser, "");
                                RegistryKey userInfoKey = baseKey.OpenSubKey("Software\\WRUser\\WRUserInfo", true);
                                if (userInfoKey != null)
                                {
                                    object phoneValue = userInfoKey.GetValue(Phonenum);
                                    if (phoneValue == null)
                                    {
                                        isKnownPhone = false;
                                    }
                                    else
                                    {
                                        string phoneText = phoneValue.ToString();
                                        if (phoneText.Trim() == "")
                                        {
                                            isKnownPhone = false;
                                        }
                                        else
                                        {
                                            isKnownPhone = true;
                                        }
                                    }
                                }
                                else
                                {
                                    RegistryKey newKey = Registry.CurrentUser.CreateSubKey("Software\\WRUser\\WRUserInfo");
                                    newKey.Close();
                                }
                                if (isKnownPhone)
                                {
                                    flag = "错误代码002";
                                    return flag;

                                }
                                else
                                {
                                    RegistryKey writeKey = Registry.CurrentUser.OpenSubKey("Software\\WRUser\\WRUserInfo", true);
                                    if (writeKey != null)
                                    {
                                        writeKey.SetValue(Phonenum, MD5Encrypt(Phonenum, "Phonenum"));
                                        writeKey.Close();
                                    }
                                    flag = "错误代码002";
                                    return flag;

                                }
                            }
                            else
                            {

                                // An unbound phone cannot take a new row at full quota. If the
                                // registry knows it, ifbang still gets a chance to update an
                                // existing row (002); otherwise the result is 005. An unknown
                                // phone is recorded in the registry, and Register returns an empty
                                // string.
                                bool isKnownPhone = false;
                                RegistryKey baseKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.CurrentUser, "");
                                RegistryKey userInfoKey = baseKey.OpenSubKey("Software\\WRUser\\WRUserInfo", true);
                                if (userInfoKey != null)
                                {
                                    object phoneValue = userInfoKey.GetValue(Phonenum);
                                    if (phoneValue == null)
                                    {
                                        isKnownPhone = false;
                                    }
                                    else
                                    {
                                        string phoneText = phoneValue.ToString();
                                        if (phoneText.Trim() == "")
                                        {
                                            isKnownPhone = false;
                                        }
                                        else
                                        {
                                            isKnownPhone = true;
                                        }
                                    }
                                }
                                else
                                {
                                    RegistryKey newKey = Registry.CurrentUser.CreateSubKey("Software\\WRUser\\WRUserInfo");
                                    newKey.Close();
                                }
                                if (isKnownPhone)
                                {
                                    string newId = GenerateId();
                                    if (ifbang(stock, MD5Encrypt(newId, "guiddddd"), IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
                                    {
                                        flag = "错误代码002";
                                        return flag;
                                    }
                                    flag = "错误代码005";
                                    return flag;

                                }
                                else
                                {
                                    RegistryKey writeKey = Registry.CurrentUser.OpenSubKey("Software\\WRUser\\WRUserInfo", true);
                                    if (writeKey != null)
                                    {
                                        writeKey.SetValue(Phonenum, MD5Encrypt(Phonenum, "Phonenum"));
                                        writeKey.Close();
                                    }
                                
                                }
                            }
                        }
                        else
                        {
                            // More active users are registered than the quota allows.
                            flag = "错误代码005";
                            return flag;
                        }

                    }
                    catch (Exception ex)
                    {

                    }
                    // Reached after a swallowed exception or after a path that sets no code, so
                    // the result may be empty.
                    return flag;

                }
            }
        }

        /// <summary>
        /// Inserts a phone row dated today. When the trimmed isstop is empty, IsStop is left out of
        /// the column list, so this statement does not set it. isstop must not be null because of
        /// the Trim call.
        /// </summary>
        public bool InsertUser(DbHelperSQL stock, string Guid, string Loginid, string UserName, string Imie, string PhoneType, string PhoneTel, string isstop,string UsePeople)
        {
            string dd = DateTime.Now.ToString("yyyy-MM-dd");
            bool falg = false;
            string sql = "";
            if (isstop.Trim() == "")
            {
                sql = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople,logindate) values('" + SafeSql(Guid) + "','" + SafeSql(Loginid) + "','" + SafeSql(UserName) + "','" + SafeSql(Imie) + "','" + SafeSql(PhoneType) + "','" + SafeSql(PhoneTel) + "','" + SafeSql(UsePeople) + "','" + dd + "') ";
            }
            else
            {
                sql = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,IsStop,UsePeople,logindate) values('" + SafeSql(Guid) + "','" + SafeSql(Loginid) + "','" + SafeSql(UserName) + "','" + SafeSql(Imie) + "','" + SafeSql(PhoneType) + "','" + SafeSql(PhoneTel) + "','" + SafeSql(isstop) + "','" + SafeSql(UsePeople) + "','" + dd + "') ";
            }
            // True only when the insert reports at least one row.
            falg = (stock.ExecuteSql(sql) > 0) ? true : false;
            return falg;

        }
        /// <summary>
        /// 判断手机是否绑过
        /// </summary>
        public DataTable Getifbang(DbHelperSQL stock,string imie)
        {


            // Returns at most one row (Guid, Loginid, IsStop) for an active, non-virtual binding
            // of the phone; an empty table means the phone is not bound.
            string sqlstr = "select top 1 Guid,Loginid,IsStop from Belrator_RegisterUser where Imie='" + SafeSql(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";
            DataTable dt = stock.Query(sqlstr).Tables[0];
            return dt;
        }
        /// <summary>
        /// 修改用户绑定的手机
        /// </summary>
        public bool update(DbHelperSQL stock,string imie,string guid,string loginid)
        {
            bool result = false;
            // Moves a binding to another phone, matching the row by both Guid and Loginid; true
            // only if a row changed.
            string sqlstr = "update Belrator_RegisterUser set Imie='" + SafeSql(imie) + "' where Guid='" + SafeSql(guid) + "' and loginid='" + SafeSql(loginid) + "' and (deleted!='1' or deleted is null)  and (Virtual is null or Virtual='')   ";
            int rows = stock.ExecuteSql(sqlstr);
            if (rows>0)
            {
                result = true;
            }
            return result;

        }
        /// <summary>
        /// 判断手机已绑
        /// </summary>
        public bool ifbangding(DbHelperSQL stock,string imie)
        {
            bool falg = false;
            // Counts active non-virtual rows for the phone and returns true when at least one
            // exists. Deleted rows do not count here, unlike in ifbangg.
            string sqlstr = "select count(*) num from Belrator_RegisterUser where Imie='" + SafeSql(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')    ";
            DataTable dt = stock.Query(sqlstr).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    falg = true;
                }
            }

            return falg;

        }

        /// <summary>
        /// 判断用户是否已绑
        /// </summary>
        public bool ifbangg(DbHelperSQL stock,string IfUpdate, string imie, string Loginid, string UserName, string UsePeople, string PhoneType, string PhoneTel)
        {
            bool falg = false;
            // Counts every row for the phone in the non-virtual scope, deleted ones included, so
            // Register can then ask iflizhi whether that record is marked deleted.
            string sqlstr = "select count(*) from Belrator_RegisterUser where Imie='" + SafeSql(imie) + "'  and (Virtual is null or Virtual='')  ";
            DataTable dt = stock.Query(sqlstr).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    falg = true;
                }
            }

            return falg;

        }
        /// <summary>
        /// 判断用户是否已绑
        /// </summary>
        public bool ifbang(DbHelperSQL stock, string guid, string IfUpdate, string imie, string Loginid, string UserName, string UsePeople, string PhoneType, string PhoneTel)
        {
            bool falg = false;
            // Returns true only after updating an existing active row for the phone. Login id,
            // user names, phone type, phone number and today's logindate are overwritten on every
            // matching row.
            string sqlstr = "select count(*) from Belrator_RegisterUser where Imie='" + SafeSql(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";
            DataTable dt = stock.Query(sqlstr).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    string sql = " update Belrator_RegisterUser set Loginid='" + SafeSql(Loginid) + "',UserName='" + SafeSql(UserName) + "',UsePeople='" + SafeSql(UsePeople) + "',PhoneType='" + SafeSql(PhoneType) + "',PhoneTel='" + SafeSql(PhoneTel) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where Imie='" + SafeSql(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')    ";
                    // A non-negative update count counts as success.
                    bool Flat1 = stock.ExecuteSql(sql) < 0 ? false : true;
                    if (Flat1)
                    {
                        falg = true;
                    }
                }
                else
                {
                    sqlstr = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople,logindate) values('" + SafeSql(guid) + "','" + SafeSql(Loginid) + "','" + SafeSql(UserName) + "','" + SafeSql(imie) + "','" + SafeSql(PhoneType) + "','" + SafeSql(PhoneTel) + "','" + SafeSql(UsePeople) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "') ";

                }
            }

            return falg;

        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="CDKEY">需要加密的内容</param>
        /// <param name="sKey">8位的秘钥</param>
        public string MD5Encrypt(string CDKEY, string sKey)//加密
        {
            // Encrypts with DES using the provider's default CBC mode and PKCS7 padding. Key and
            // IV are both the ASCII bytes of sKey, which must be exactly 8 characters or the Key
            // assignment throws. The plaintext bytes come from Encoding.Default, so MD5Decrypt
            // must decode with the same encoding.
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.Default.GetBytes(CDKEY);
            DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, DES.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            // Writes each cipher byte as two uppercase hex digits. Padding rounds the ciphertext
            // up to whole 8-byte blocks: a 5-byte input gives 16 hex characters, and an 8-byte
            // input gets a full extra block, giving 32.
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            ret.ToString();
            return ret.ToString();
        }

        /// <summary>
        /// 得到网卡MAC地址
        /// </summary>

        public string GetPCMACaddress()
        {
            // Builds an identifier from a stored GUID registry value followed by the MAC addresses
            // of selected adapters. Failures are swallowed, and whatever was collected so far is
            // returned, possibly an empty string.
            string UID = "";
            try
            {

                // CreateSubKey opens the key or creates it if absent. The GUID value is prepended
                // only when it exists and is not empty.
                RegistryKey MyReg = Registry.CurrentUser.CreateSubKey("Software\\WGUID\\WID");
                if (MyReg != null)
                {
                    object obj = MyReg.GetValue("GUID");
                    if (obj == null)
                    {
                        UID = UID ?? "";
                    }
                    else
                    {
                        if (obj.ToString() != "")
                        {
                            UID += obj.ToString();
                        }
                    }
                }
                string NetName = "SYSTEM\\CurrentControlSet\\Control\\Network\\{4D36E972-E325-11CE-BFC1-08002BE10318}\\";
                string uu = "";
                try
                {
                    // Keeps only Ethernet and Wi-Fi adapters that report a MAC. Of those, only
                    // adapters whose registry PnpInstanceID contains "PCI" and is longer than 3
                    // characters are used. Each MAC is appended with no separator, in enumeration
                    // order, and an exception stops the scan but keeps earlier MACs.
                    NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface adapter in nics)
                    {
                        if ((adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet || adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) && adapter.GetPhysicalAddress().ToString().Length != 0)
                        {
                            string fRegistryKey = NetName + adapter.Id + "\\Connection";
                            RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(fRegistryKey, false);
                            if (rk != null)
                            {

                                string kk1 = rk.GetValue("PnpInstanceID", "").ToString();
                                int mediaSubType = Convert.ToInt32(rk.GetValue("MediaSubType", 0));
                                if (kk1.Length > 3 && kk1.IndexOf("PCI") >= 0)
                                    uu += adapter.GetPhysicalAddress().ToString();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }


                UID += uu.Replace(":", "");
            }
            catch
            {
            }
            return UID;

        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="CDKEY">需要解密的字符</param>
        /// <param name="sKey">8位的秘钥</param>
        public string MD5Decrypt(string CDKEY, string sKey)//解密
        {
            // Reverses MD5Encrypt: the hex text is read two digits at a time, key and IV come from
            // sKey as before, and the plaintext is decoded with Encoding.Default.
            DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
            // Integer division ignores a trailing odd character, so 33 hex characters give 16
            // bytes. A non-hex pair throws FormatException, and a null CDKEY throws before any
            // work.
            byte[] inputByteArray = new byte[CDKEY.Length / 2];
            for (int x = 0; x < CDKEY.Length / 2; x++)
            {
                int i = (Convert.ToInt32(CDKEY.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, DES.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // With a wrong key or altered text, this step either throws on invalid padding or lets
            // garbled text through to the caller.
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }

        /// <summary>
        /// 获取是否为试用用户
        /// </summary>
        /// <returns>0:正常用户 1：试用用户</returns>
        public string GetIfISSTOP()
        {
            // Returns the trimmed IsStop of the first Belrator_Register row, or an empty string
            // when the table has no rows.
            string isstop = "";
            string sqlstr = "select IsStop from Belrator_Register where (Virtual is null or Virtual='');  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sqlstr).Tables[0];
            if (dt.Rows.Count > 0)
            {
                isstop = dt.Rows[0][0].ToString().Trim();

            }
            return isstop;

        }
        /// <summary>
        /// 获取注册截至时间
        /// </summary>
        public string GetIfRegister()
        {
            // Same pattern for RegisterEndTime; Register treats an empty result as trial mode
            // unless the registry supplies a value.
            string isstop = "";
            string sqlstr = "select RegisterEndTime from Belrator_Register where (Virtual is null or Virtual='');  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sqlstr).Tables[0];
            if (dt.Rows.Count > 0)
            {
                isstop = dt.Rows[0][0].ToString().Trim();

            }
            return isstop;

        }
        /// <summary>
        /// 判断Belrator_data表是否存在
        /// </summary>
        public bool GetRegister()
        {
            // Same sysobjects check as GetRegisterr but for Belrator_data; Register uses the
            // answer to choose between the database and the registry as its source.
            string sql = "-1";
            sql = "Select Count(*) From sysobjects where name='Belrator_data' ";
            sql = SQLDBManger.getDbHelper("RalmevelSystemData").sqltoname(sql, 0);
            return sql == "0" ? false : true;
        }

        /// <summary>
        /// 获取注册最后时间
        /// </summary>
        public DataTable GetUserLife(string VirualName)
        {

            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = " Virtual='" + SafeSql(VirualName) + "' ";
            }
            else
            {
                VirualName = " (Virtual is null or Virtual='') ";
            }
            // Returns RegisterEndTime and IsStop from Belrator_Data for every row in the virtual
            // scope.
            string sqlstr = "select RegisterEndTime,IsStop from Belrator_Data where  " + VirualName;
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sqlstr).Tables[0];
            return dt;

        }


        /// <summary>
        /// 修改信息
        /// </summary>
        public bool Updatep(string type,string uniqueid,string pcid,string Cusercode,string Company, string Sheng, string Shi,  string Person, string Tel, string Usercount, string PayFor,string banben,string virualname)
        {
            string wherevirtual = "";
            if (!string.IsNullOrEmpty(virualname))
            {
                wherevirtual = " and  Virtual='" + SafeSql(virualname) + "'";
            }
            else
            {
                wherevirtual = " and  (Virtual is null or Virtual='') ";
            }


            StringBuilder strSql = new StringBuilder();
            bool falg = false;
            // Counts active (IsStop='0') rows that already hold this registration code in the
            // scope.
            string sql = " select count(*) num from Belrator_ImieInfo   where RegisterUniqueID='" + SafeSql(uniqueid) + "' and IsStop='0' "+wherevirtual;
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // An active code already present makes the method return true without inserting
                // anything.
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                { //判断Uniqueid是否可用 
                    falg = true;
                }
                else
                {
                    // Otherwise a new active row is stored with the given details and the virtual
                    // name; a null virtual name becomes '' through SafeSql. True therefore means
                    // the code is now active, either found or newly inserted.
                    strSql.Append( "  insert into Belrator_ImieInfo(RegisterType,RegisterUniqueID,PCHardWareInfo,Cusercode,Company,Sheng,Shi,Person,Tel,Usercount,Payfor,banben,IsStop,virtual) values('" + SafeSql(type) + "','" + SafeSql(uniqueid) + "','" + SafeSql(pcid) + "','" + SafeSql(Cusercode) + "','" + SafeSql(Company) + "','" + SafeSql(Sheng) + "','" + SafeSql(Shi) + "','" + SafeSql(Person) + "','" + SafeSql(Tel) + "','" + SafeSql(Usercount) + "','" + SafeSql(PayFor) + "','" + SafeSql(banben) + "','0','" + SafeSql(virualname) + "')");
                    falg = SQLDBManger.getDbHelper("RalmevelSystemData").ExecuteSql(strSql.ToString()) > 0 ? true : false;
                }
            }
            return falg;
        }


        /// <summary>
        /// Overwrites the descriptive fields of the code's row in the scope and leaves IsStop and
        /// PCHardWareInfo as they are. Zero matched rows still returns true.
        /// </summary>
        public bool UpdateGetRegisterID(string Cusercode, string Company, string Sheng, string Shi, string RegisterType, string Person, string Tel, string Usercount, string Payfor, string banben, string id, string virtualname)
        {
            string virtualwhere = "";
            if (!string.IsNullOrEmpty(virtualname))
            {
                virtualwhere = " Virtual='" + SafeSql(virtualname) + "'";
            }
            else
            {
                // The statement wraps virtualwhere in parentheses, which keeps this OR from
                // escaping the RegisterUniqueID condition.
                virtualwhere = " Virtual is null or Virtual=''";
            }
            string sql = " update Belrator_ImieInfo set Cusercode='" + SafeSql(Cusercode) + "',Company='" + SafeSql(Company) + "',Sheng='" + SafeSql(Sheng) + "',Shi='" + SafeSql(Shi) + "',RegisterType='" + SafeSql(RegisterType) + "',Person='" + SafeSql(Person) + "', Tel='" + SafeSql(Tel) + "',Usercount='" + SafeSql(Usercount) + "',Payfor='" + SafeSql(Payfor) + "',banben='" + SafeSql(banben) + "' where RegisterUniqueID='" + SafeSql(id) + "' and ("+ virtualwhere + ") ";
            bool falg = SQLDBManger.getDbHelper("RalmevelSystemData").ExecuteSql(sql) < 0 ? false : true;
            return falg;
        }

        public DataTable GetRegisterIDIstop(string virtualname)
        {
            string virtualwhere = "";
            if (!string.IsNullOrEmpty(virtualname))
            {
                virtualwhere = " Virtual='" + SafeSql(virtualname) + "'";
            }
            else
            {
                virtualwhere = " Virtual is null or Virtual=''";
            }
            // Returns the newest stopped (IsStop='1') code in the scope, the counterpart of
            // GetRegisterID.
            string sql = " select top 1 RegisterUniqueID from Belrator_ImieInfo WHERE IsStop='1' and ("+ virtualwhere + ") ORDER by Num DESC ";
            return SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
        }
        public string GetPCMACaddress(string virtualname)
        {
            string Maccc = "";

            string UID = "";
            // With a virtual name, the id comes from the getmac /v output rather than the adapter
            // scan, and the name is appended after a comma. Without one, it falls back to the
            // parameterless overload.
            if (!string.IsNullOrEmpty(virtualname))
            {
                Process pc = new Process();
                pc.StartInfo = new ProcessStartInfo("getmac", "/v");
                pc.StartInfo.CreateNoWindow = true;
                pc.StartInfo.UseShellExecute = false;
                pc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                //输出重定向  
                pc.StartInfo.RedirectStandardOutput = true;
                pc.Start();
                //开始获取返回结果  
                String[] message = Regex.Split(pc.StandardOutput.ReadToEnd().ToLower(), "\r\n");
                for (int i = 0; i < message.Length; i++)
                {
                    if (message[i].Contains("本地连接"))
                    {
                        try
                        {
                            // Takes the first text shaped like six hyphen-separated groups and
                            // strips the hyphens, so a 17-character MAC becomes 12 characters. A
                            // line with no match adds nothing, since a failed Match has an empty
                            // Value.
                            UID += Regex.Match(message[i], @"\w+\-\w+\-\w+\-\w+\-\w+\-\w\w").Value.Replace("-", "");
                        }

                        catch { }
                    }
                }
                return UID + "," + virtualname;

            }
            else
            {
                return GetPCMACaddress();
            }
        }
        public DataTable GetAll()
        {
            // Returns the first non-virtual Belrator_Data row with the license fields; unlike
            // GetData, it has no RegisterHardWareInfo column.
            string sqlstr = "select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,Type,IsStop from Belrator_Data where (Virtual is null or Virtual='');  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sqlstr).Tables[0];
            return dt;
        }
        /// <summary>
        /// 读取表中所有信息
        /// </summary>
        public DataTable GetAllRegisterInfo(string virtualname)
        {
            string virtualwhere = "";
            if (!string.IsNullOrEmpty(virtualname))
            {
                virtualwhere = " Virtual='" + SafeSql(virtualname) + "'";
            }
            else
            {
                virtualwhere = " Virtual is null or Virtual='' ";
            }
            // Returns the newest code row in the scope, whatever its IsStop, with all its
            // descriptive fields.
            string sql = " select top 1 RegisterUniqueID,PCHardWareInfo, cusercode,company,sheng,shi,person,tel,usercount,payfor,banben,registertype from   Belrator_ImieInfo where ("+ virtualwhere + ")   ORDER by Num DESC   ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dt;

        }
        /// <summary>
        /// 获取PC机器码
        /// </summary>
        public DataTable GetDataBy(string virualname)
        {
            if (!string.IsNullOrEmpty(virualname))
            {
                virualname = " Virtual='" + SafeSql(virualname) + "' ";
            }
            else
            {
                virualname = " (Virtual='' or Virtual is null) ";
            }
            // Returns the PCHardWareInfo of the lowest-Num row in the scope, or an empty table.
            string sqlstr = "  select top 1 PCHardWareInfo from Belrator_Data where " + virualname + " ORDER by Num;";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sqlstr).Tables[0];
            return dt;
        }
        /// <summary>
        /// 修改注册信息
        /// </summary>
        public bool Update(Model.Belrator_Register model, string virualname)
        {
            string wherevirtual = "";
            if (!string.IsNullOrEmpty(virualname))
            {
                wherevirtual = " and Virtual='" + SafeSql(virualname) + "' ";
            }
            else
            {
                wherevirtual = " and (Virtual='' or Virtual is null) ";
            }

            StringBuilder strSql = new StringBuilder();
            // Every listed column is written, and a null model property becomes SQL NULL rather
            // than being skipped. Callers must fill all six properties to keep the existing
            // values.
            strSql.Append("update Belrator_Data set ");
            if (model.RegisterTime != null)
            {
                strSql.Append("RegisterTime='" + SafeSql(model.RegisterTime) + "',");
            }
            else
            {
                strSql.Append("RegisterTime= null ,");
            }
            if (model.RegisterEndTime != null)
            {
                strSql.Append("RegisterEndTime='" + SafeSql(model.RegisterEndTime) + "',");
            }
            else
            {
                strSql.Append("RegisterEndTime= null ,");
            }
            if (model.RegisterUsercount != null)
            {
                strSql.Append("RegisterUsercount='" + SafeSql(model.RegisterUsercount) + "',");
            }
            else
            {
                strSql.Append("RegisterUsercount= null ,");
            }
            if (model.RegisterHardWareInfo != null)
            {
                strSql.Append("RegisterHardWareInfo='" + SafeSql(model.RegisterHardWareInfo) + "',");
            }
            else
            {
                strSql.Append("RegisterHardWareInfo= null ,");
            }
            if (model.Type != null)
            {
                strSql.Append("Type='" + SafeSql(model.Type) + "',");
            }
            else
            {
                strSql.Append("Type= null ,");
            }
            if (model.IsStop != null)
            {
                strSql.Append("IsStop='" + SafeSql(model.IsStop) + "',");
            }
            else
            {
                strSql.Append("IsStop= null ,");
            }
            // Every clause ends with a comma and the IsStop clause is always appended last, so the
            // last comma is the trailing one: ...IsStop='0', becomes ...IsStop='0'.
            int n = strSql.ToString().LastIndexOf(",");
            strSql.Remove(n, 1);
            // Rows are matched by hardware id within the scope; true only if at least one row
            // changed.
            strSql.Append(" where pchardwareinfo='" + SafeSql(model.Pchardware) + "'  "+wherevirtual);
            int rows = SQLDBManger.getDbHelper("RalmevelSystemData").ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public int GetUserRegisterCount(DbHelperSQL stock, string VirualName)
        {
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = " and  Virtual='" + SafeSql(VirualName) + "'";
            }
            else
            {
                VirualName = " and (Virtual is null or Virtual='')";
            }
            int count = 0;
            // Counts active rows in the scope; COUNT always yields one row, so Rows[0] exists.
            string sql = "select count(*) from Belrator_RegisterUser where (deleted!='1' or deleted is null) " + VirualName + " ;";
            DataTable dt = stock.Query(sql).Tables[0];
            count = int.Parse(dt.Rows[0][0].ToString());
            return count;

        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="pcid">pc机器码</param>
        /// <param name="uniqueid">注册码</param>
        public bool deleteinfo(DbHelperSQL stock, string pcid, string uniqueid, string VirualName)
        {
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = " and  Virtual='" + SafeSql(VirualName) + "'";
            }
            else
            {
                VirualName = " and (Virtual is null or Virtual='')";
            }
            bool falg = false;
            // Marks the code stopped (IsStop='1') rather than removing its row; true only when a
            // row changed.
            string sql = " UPDATE    Belrator_ImieInfo SET IsStop='1' where RegisterUniqueID='" + SafeSql(uniqueid) + "' " + VirualName + "  ";
            falg = (SQLDBManger.getDbHelper("RalmevelSystemData").ExecuteSql(sql.ToString()) > 0) ? true : false;
            return falg;

        }
        /// <summary>
        /// 删除所有用户
        /// </summary>
        public bool DelAllUser(DbHelperSQL stock,string VirualName)
        {
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = "   Virtual='" + SafeSql(VirualName) + "' ";
            }
            else
            {
                VirualName = "  (Virtual is null or Virtual='') ";
            }
            bool falg = false;
            // Removes every user row in the scope, deleted or not; true only if at least one row
            // was removed.
            string sql = "delete from Belrator_RegisterUser where "+ VirualName + " ;  ";
            falg = (stock.ExecuteSql(sql) > 0) ? true : false;
            return falg;

        }
    }
}
