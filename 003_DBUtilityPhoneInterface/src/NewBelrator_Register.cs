/*
 * Registers devices against a license kept in SQL Server tables and in the current user's
 * registry. Belrator_RegisterUser holds one row per device, Belrator_ImieInfo holds certificate
 * rows, and Belrator_Register and Belrator_Data hold license rows. SQL is built by concatenating
 * strings, with string arguments escaped by SqlText, and most statements are scoped by a Virtual
 * filter: a given name is matched exactly, while an empty one matches NULL or '' Virtual. Register
 * is the central path: it reads license state from the database or the registry, decrypts it with
 * MD5Decrypt, compares licensed and registered counts, and then calls ifbang, ifbangding and
 * InsertUser to refresh or add the device row. Encrypted values are hex text made by MD5Encrypt
 * and read back by MD5Decrypt with the same eight-character key, and some methods use a passed
 * DbHelperSQL while others fetch the "RalmevelSystemData" helper from SQLDBManger.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.DBManager;

using System.Text;
using System.Security.Cryptography;
using System.IO;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using Model;
namespace DBUtility.PhoneInterface
{    /// <summary>
     /// Belrator_Register
     /// </summary>
    public class NewBelrator_Register
    {

        #region  BasicMethod
        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(object value)
        {
            // Doubles every single quote so the value stays inside a '...' literal, e.g. O'Neil
            // becomes O''Neil. A null argument becomes an empty string through Convert.ToString,
            // so callers write '' rather than NULL.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// 打移动SDK使用
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="Guid"></param>
        /// <param name="deleted"></param>
        /// <param name="VirualName"></param>
        /// <returns></returns>
        public bool deleted(string DbName, string Guid,string deleted,string VirualName)
        {
            // Turns the virtual name into a WHERE fragment: a non-empty name matches that Virtual
            // exactly, while null or empty matches rows whose Virtual is NULL or ''. Most methods
            // below repeat this pattern with small differences in spacing and parentheses.
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = "  Virtual='" + SqlText(VirualName) + "' ";
            }
            else
            {
                VirualName = "  (Virtual is null or Virtual='') ";
            }
            // Sets Deleted to the given text on the row with this Guid in the chosen scope; the
            // fragment is wrapped in parentheses again, so the OR of the empty-name case cannot
            // escape the Guid condition.
            string sql = " update Belrator_RegisterUser set Deleted='" + SqlText(deleted) + "' WHERE Guid='" + SqlText(Guid) + "' and (" + VirualName + ") ";
           // Only a negative ExecuteSql result counts as failure, so an update that matches no row
           // still returns true.
           bool b= SQLDBManger.getDbHelper(DbName).ExecuteSql(sql) < 0 ? false : true;
           return b;
        }

        /// <summary>
        /// 打移动SDK使用

        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="imie"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="tel"></param>
        /// <param name="orderr"></param>
        /// <returns></returns>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, int pageSize, int pIndex, ref int recordCount, string order, string virual)
        {
            // Each non-empty filter adds a LIKE '%value%' clause on its trimmed text, so a partial
            // match anywhere in the column is accepted; all filters are combined with AND.
            string where = "";
            string VirualName = "";
            if (!string.IsNullOrEmpty(name))
            {
                where += " and  UserName like '%" + SqlText(name.Trim()) + "%'";
            }
            if (!string.IsNullOrEmpty(type))
            {
                where += " and  PhoneType like '%" + SqlText(type.Trim()) + "%'";
            }
            if (!string.IsNullOrEmpty(tel))
            {
                where += " and  PhoneTel like '%" + SqlText(tel.Trim()) + "%'";
            }
            if (!string.IsNullOrEmpty(imie))
            {
                where += " and  Imie like '%" + SqlText(imie.Trim()) + "%'";
            }
            if (!string.IsNullOrEmpty(virual))
            {
                VirualName = " Virtual='" + SqlText(virual) + "' ";
            }
            else
            {
                // This branch is left without parentheses; both queries below wrap VirualName in
                // parentheses, which keeps its OR from bypassing the LIKE filters.
                VirualName = " Virtual is null or Virtual='' ";
            }

            // Counts all matching rows for recordCount first, independent of which page is
            // requested.
            string sql = " select count(*) from Belrator_RegisterUser where 1=1    " + where + "  and (" + VirualName + ");";

            DataTable TABLE = SQLDBManger.getDbHelper(DbName).Query(sql.ToString()).Tables[0];

            // A COUNT(*) query returns exactly one row, so Rows[0][0] holds the total.
            recordCount = int.Parse(TABLE.Rows[0][0].ToString());
            // Pages by exclusion: the inner query takes the first pageSize*(pIndex-1) Num values
            // in Num order, and the outer query returns the next pageSize rows not among them.
            // With pageSize 10 and pIndex 3 the inner query holds 20 Nums and rows 21 to 30 come
            // back; pIndex 1 gives TOP 0, so nothing is excluded.
            sql = " select top " + pageSize + "  * from Belrator_RegisterUser where 1=1   and num  not in( select top " + pageSize * (pIndex - 1) + " num from  Belrator_RegisterUser  where 1=1  and (" + VirualName + ") " + where + " order by num ) and (" + VirualName + ") " + where + "  order by num";
            return SQLDBManger.getDbHelper(DbName).Query(sql.ToString()).Tables[0];
        }

        /// <summary>
        /// 获取VIEW

        /// </summary>
        /// <returns></returns>
        public DataTable GetRegister(DbHelperSQL stock, string where)
        {

            // The caller's where text is inserted as given, without SqlText, so it must already be
            // a SQL fragment beginning with and. Rows whose Deleted is NULL are left out, because
            // NULL != '1' is not true in SQL, and only the default (NULL or empty) virtual scope
            // is read.
            string sql = "select * from Belrator_RegisterUser where 1=1    " + where + "  and deleted!='1' and (Virtual is null or Virtual='')  order by num ";

            DataTable Table = stock.Query(sql).Tables[0];
            return Table;
        }
        /// <summary>
        /// 获取VIEW

        /// </summary>
        /// <returns></returns>
        public DataTable GetRegisterID(string VirualName)
        {
            // Picks the newest active certificate: IsStop='0' rows of the scope, highest Num
            // first, at most one row; an empty table means there is no active certificate.
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = " and Virtual='" + SqlText(VirualName) + "' ";
            }
            else
            {
                VirualName = " and (Virtual is null or Virtual='') ";
            }
            string sql = " select top 1 RegisterUniqueID,RegisterType from Belrator_ImieInfo WHERE IsStop='0' " + VirualName + "  ORDER by Num DESC ";
            return SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
        }

        /// <summary>
        /// 更新表Belrator_RegisterUser

        /// </summary>
        /// <returns></returns>
        public bool UpdateUser(DbHelperSQL stock, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL)
        {
            bool sucess = false;
            // Updates the contact fields and stamps logindate with today's date as yyyy-MM-dd, but
            // only on a row that is not marked deleted and lies in the default scope.
            string sql = " UPDATE  Belrator_RegisterUser  SET USEPEOPLE='" + SqlText(USEPEOPLE) + "',PHONETYPE='" + SqlText(PHONETYPE) + "',PHONETEL='" + SqlText(PHONETEL) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' WHERE GUID='" + SqlText(GUID) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";

            // Unlike deleted, this method needs at least one changed row before it reports
            // success.
            sucess = stock.ExecuteSql(sql) > 0 ? true : false;
            return sucess;
        }

        /// <summary>
        /// 获取VIEW

        /// </summary>
        /// <returns></returns>
        public DataTable GetData()
        {
            DataTable dtimie = new DataTable();
          // Reads one license row of the default scope; since there is no ORDER BY, TOP 1 does not
          // fix which row comes back when several exist. Register takes RegisterHardWareInfo and
          // RegisterUsercount from it.
          string sql0 = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Register where (Virtual is null or Virtual='') ";
            dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql0).Tables[0];
            return dtimie;
        }


        /// <summary>
        /// 获取VIEW

        /// </summary>
        /// <returns></returns>
        public bool GetRegisterr()
        {
            string isFirst = "-1";
            // Checks whether a table named Belrator_Register exists by counting sysobjects rows
            // with that name; any sqltoname result other than "0" is taken as present.
            string Sql = "Select Count(*) From sysobjects where name='Belrator_Register'";
            isFirst = SQLDBManger.getDbHelper("RalmevelSystemData").sqltoname(Sql, 0);
            return isFirst == "0" ? false : true;
        }

        /// <summary>
        /// 获取VIEW

        /// </summary>
        /// <returns></returns>
        public DataTable GetisstopUserRegister(DbHelperSQL stock, string imie, string name, string type, string tel,string virualname)
        {
            string where = "";
            // These filters call Trim directly, so every string argument must be non-null; empty
            // or all-space values add no clause.
            if (name.Trim() != "")
            {
                where += " and  UserName like '%" + SqlText(name.Trim()) + "%'";
            }
            if (type.Trim() != "")
            {
                where += " and  PhoneType like '%" + SqlText(type.Trim()) + "%'";
            }
            if (tel.Trim() != "")
            {
                where += " and  PhoneTel like '%" + SqlText(tel.Trim()) + "%'";
            }
            if (imie.Trim() != "")
            {
                where += " and  Imie like '%" + SqlText(imie.Trim()) + "%'";
            }
            // The virtual name is matched exactly even when empty, so an empty name finds
            // Virtual='' rows but not NULL ones; rows with a NULL Deleted are also excluded by
            // deleted!='1'.
            string sql = "select * from Belrator_RegisterUser where 1=1    " + where + "  and deleted!='1' and (  Virtual='" + SqlText(virualname) + "')  order by num ";
            DataTable Table = stock.Query(sql).Tables[0];
            return Table;
        }

        /// <summary>
        /// 删除单个注册信息

        /// </summary>
        /// <returns></returns>
        public bool UpdateOne(DbHelperSQL stock, string imie,string VirualName)
        {
            // Removes the device rows for this imie that are not marked deleted, within the
            // virtual scope.
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = "  Virtual='" + SqlText(VirualName) + "' ";
            }
            else
            {
                VirualName = "  (Virtual is null or Virtual='') ";
            }
            bool sucess = false;
            string sql = "delete from  Belrator_RegisterUser where imie='" + SqlText(imie) + "' and (deleted!='1' or deleted is null) and (" + VirualName + ")   ";
            
            int res = stock.ExecuteSql(sql);
            // Any non-negative count counts as success, so deleting nothing still returns true.
            if (res >= 0)
            {
                sucess = true;

            }
            else
            {
                sucess = false;
            }
            return sucess;
        }
        /// <summary>
        /// 上传用户注册信息

        /// </summary>
        /// <returns></returns>
        public bool UpdateUserUpID(DbHelperSQL stock,string Guid,string upid, string VirualName)
        {
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = "  Virtual='" + SqlText(VirualName) + "' ";
            }
            else
            {
                VirualName = "  (Virtual is null or Virtual='') ";
            }
            // Stores the upload id on the active row with this Guid in the scope; as in deleted,
            // zero matched rows still return true.
            string sql = " update Belrator_RegisterUser set UpID='" + SqlText(upid) + "' WHERE Guid='" + SqlText(Guid) + "' and (deleted!='1' or deleted is null)  and ( " + VirualName + ")  ";
           bool b= stock.ExecuteSql(sql) < 0 ? false : true;
    return b;
        }
        /// <summary>
        /// 获取VIEW
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataa()
        {
            DataTable dtimie = new DataTable();
            // Same columns and filter as GetData, read from the same connection.
            string sql0 = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Register where (Virtual is null or Virtual='') ";
            dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql0).Tables[0];
            return dtimie;
        }
        /// <summary>
        /// 获取登陆人数 zhuce count
        /// </summary>
        /// <returns></returns>
        public string GetZhuceCount(DbHelperSQL stock)
        {

            string ZhuceCount = "";
            // Counts devices whose Deleted is NULL or anything but '1' in the default scope, and
            // returns the number as text; Register parses it and compares it with the licensed
            // count.
            string sql = " select count(*) num  from Belrator_RegisterUser where (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";
            ZhuceCount = stock.Query(sql).Tables[0].Rows[0][0].ToString();
            return ZhuceCount;
        }
        private string GenerateId()
        {
            // Starts at 1 and multiplies in (byte + 1) for each of the 16 bytes of a new Guid.
            // Each factor is 1 to 256, so the long product wraps around in the default unchecked
            // context.
            long i = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
                i *= ((int)b + 1);
            // Subtracts the current tick count and prints the result as lowercase hex; a negative
            // result prints as 16 hex digits in two's complement. Register encrypts this text with
            // "KEYPH002" before storing it as the row Guid.
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }

        public string GetShiyong()
        {
            string FirstStartTime = "";

            // Returns the still-encrypted first-start text of the first default-scope license row,
            // or "" when there is none; Register decrypts it with "KEYPH001".
            string sql0 = "select FirstStartTime from Belrator_Register where (Virtual is null or Virtual='');  ";
            DataTable dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql0).Tables[0];
            if (dtimie.Rows.Count > 0)
            {
                FirstStartTime = dtimie.Rows[0][0].ToString();
            }
            return FirstStartTime;
        }
        /// <summary>
        /// 可以使用时间
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserLife()
        {
            // Returns every default-scope RegisterEndTime as a table, whereas GetIfRegister
            // returns only the first one as trimmed text.
            string sql = "select RegisterEndTime from Belrator_Register where (Virtual is null or Virtual='');  ";

            DataTable dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dtimie;

        }
        /// <summary>
        /// 是否利旨用户
        /// </summary>
        /// <param name="imie"></param>
        /// <returns></returns>
        public bool iflizhi(DbHelperSQL stock, string Phonenum)
        {
            bool iflizhi = false;

            // Reads the rows for this device regardless of their Deleted value.
            string sql4 = " select deleted from Belrator_RegisterUser where Imie='" + SqlText(Phonenum) + "'  and (Virtual is null or Virtual='')  ";
            DataTable dtIfUsererr = stock.Query(sql4).Tables[0];

            if (dtIfUsererr.Rows.Count > 0)
            {
                // Only the first returned row decides: the result is true when its Deleted is
                // exactly "1". With several rows and no ORDER BY, which row comes first is not
                // fixed, and no rows gives false.
                if (dtIfUsererr.Rows[0][0].ToString() == "1")
                {
                    iflizhi = true;
                }

            }

            return iflizhi;
        }

        /// <summary>
        /// 注册返回说明
        /// 		错误代码006表示用户已经利旨
        ///     错误代码001表示试用期或注册期已过
        ///		错误代码002注册成功
        ///     错误代码003新增注册用户失败
        ///		错误代码005注册用户数不够
        /// </summary>
        /// <param name="stock"></param>
        /// <param name="IfUpdate"></param>
        /// <param name="Phonenum"></param>
        /// <param name="PhoneType"></param>
        /// <param name="PhoneTel"></param>
        /// <param name="logihnid"></param>
        /// <param name="loginname"></param>
        /// <param name="UsePeople"></param>
        /// <returns></returns>
        public string Register(DbHelperSQL stock, string IfUpdate, string Phonenum, string PhoneType, string PhoneTel, string logihnid, string loginname, string UsePeople)
        {
            // re stays empty on paths that end without an explicit return, namely when only a
            // registry marker is written or when an exception is caught near the end, so callers
            // then get an empty string.
            string re = "";
           
            #region
            string Isstop = "";
            string RegisterEndTime = "";
            string FirstStartTime = "";
            string RegisterHardWareInfo = "";
            string RegisterUsercount = "";
            // A device that has any row, deleted or not, and whose first row is marked Deleted='1'
            // is rejected with 006 before any license check.
            if (this.ifbangg( stock, IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
            {
                if (this.iflizhi(stock, Phonenum))
                {
                    return "错误代码006";
                }
            }

            // When a table named Belrator_data exists, license state comes from Belrator_Register
            // through the helper methods; otherwise it comes from values under HKCU
            // Software\Belrator_Register\TestInfo.
            if (GetRegister())
            {
                // Each of these three helpers reads the first default-scope row of
                // Belrator_Register and returns "" when there is none.
                Isstop = GetIfISSTOP();
                RegisterEndTime = GetIfRegister();
                FirstStartTime = GetShiyong();

                System.Data.DataTable TABLE = GetData();

                // Hardware info and user count come from GetData's row; with no row, all five
                // values are read again from the registry, replacing the empty ones just fetched.
                if (TABLE.Rows.Count > 0)
                {
                    RegisterHardWareInfo = TABLE.Rows[0]["RegisterHardWareInfo"].ToString();
                    RegisterUsercount = TABLE.Rows[0]["RegisterUsercount"].ToString();
                }
                else
                {
                    // Fallback when the table exists but holds no license row; the key is opened
                    // read-only and each value is copied as text, with an empty value staying
                    // empty.
                    RegistryKey rk3 = Registry.CurrentUser.OpenSubKey("Software\\Belrator_Register\\TestInfo");
                    if (rk3 != null)
                    {
                        object obj3 = rk3.GetValue("RegisterEndTime");
                        if (obj3.ToString() == "")
                        {
                            RegisterEndTime = "";
                        }
                        else
                        {
                            RegisterEndTime = obj3.ToString();
                        }
                        object obj7 = rk3.GetValue("Isstop");
                        Isstop = obj7.ToString();
                        object obj1 = rk3.GetValue("FirstStartTime");
                        if (obj1.ToString() == "")
                        {
                            FirstStartTime = "";
                        }
                        else
                        {
                            FirstStartTime = obj1.ToString();
                        }
                        object obj5 = rk3.GetValue("RegisterHardWareInfo");
                        if (obj5.ToString() == "")
                        {
                            RegisterHardWareInfo = "";
                        }
                        else
                        {
                            RegisterHardWareInfo = obj5.ToString();
                        }
                        object obj6 = rk3.GetValue("RegisterUsercount");
                        if (obj6.ToString() == "")
                        {
                            RegisterUsercount = "";
                        }
                        else
                        {
                            RegisterUsercount = obj6.ToString();
                        }
                    }
                    rk3.Close();
                }
            }
            else
            {
                // Registry-only path, used when the Belrator_data table is absent; it reads the
                // same five values as the fallback above.
                RegistryKey rk3 = Registry.CurrentUser.OpenSubKey("Software\\Belrator_Register\\TestInfo");
                if (rk3 != null)
                {
                    object obj3 = rk3.GetValue("RegisterEndTime");
                    if (obj3.ToString() == "")
                    {
                        RegisterEndTime = "";
                    }
                    else
                    {
                        RegisterEndTime = obj3.ToString();
                    }
                    object obj7 = rk3.GetValue("Isstop");
                    Isstop = obj7.ToString();
                    object obj1 = rk3.GetValue("FirstStartTime");
                    if (obj1.ToString() == "")
                    {
                        FirstStartTime = "";
                    }
                    else
                    {
                        FirstStartTime = obj1.ToString();
                    }
                    object obj5 = rk3.GetValue("RegisterHardWareInfo");
                    if (obj5.ToString() == "")
                    {
                        RegisterHardWareInfo = "";
                    }
                    else
                    {
                        RegisterHardWareInfo = obj5.ToString();
                    }
                    object obj6 = rk3.GetValue("RegisterUsercount");
                    if (obj6.ToString() == "")
                    {
                        RegisterUsercount = "";
                    }
                    else
                    {
                        RegisterUsercount = obj6.ToString();
                    }
                }
                rk3.Close();
            }
            #endregion
            // An empty end time means there is no paid registration, so the trial rules apply.
            if (RegisterEndTime == "")
            {
                // Trial check: FirstStartTime is decrypted with "KEYPH001" and parsed as a date,
                // and TimeSpan.Days truncates to whole days. A first start 16 days and some hours
                // ago gives 16 > 15 and code 001; 15 days and some hours gives 15, and
                // registration goes on.
                if ((DateTime.Now - DateTime.Parse(MD5Decrypt(FirstStartTime.ToString(), "KEYPH001"))).Days > 15)
                {
                    re = "错误代码001";
                    return re;
                }

                else
                {
                    string Guid = this.GenerateId();
                    // If the device already has an active row, ifbang refreshes its login and
                    // phone details and the call succeeds with 002.
                    if (ifbang(stock, MD5Encrypt(Guid, "KEYPH002"), IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
                    {
                        re = "错误代码002";
                        return re;
                    }
                    else
                    {
                        // Otherwise a fresh id is generated, encrypted with "KEYPH002" and
                        // inserted with an empty isstop, so InsertUser leaves out the IsStop
                        // column; an insert gives 002, a failed one 003.
                        Guid = this.GenerateId();

                        if (InsertUser(stock, MD5Encrypt(Guid, "KEYPH002"), logihnid, loginname, Phonenum, PhoneType, PhoneTel, "", UsePeople))
                        {
                            re = "错误代码002";
                            return re;
                        }
                        else
                        {
                            re = "错误代码003";
                            return re;
  
                        }

                      }
                }
            }

          //非临时用户
            
            else
            {
                // Formatting to yyyy-MM-dd HH:mm:ss and parsing back drops fractional seconds, so
                // the comparison below works in whole seconds.
                DateTime d3 = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // The stored end time is decrypted with "KEYPH003". A registration that ended
                // before now is rejected with 001, while one ending in this very second still
                // passes because only a positive Compare rejects.
                string RegisterEndTimere = MD5Decrypt(RegisterEndTime, "KEYPH003");
                DateTime d4 = DateTime.Parse(RegisterEndTimere);
                if (DateTime.Compare(d3, d4) > 0)
                {
                    re = "错误代码001";
                    return re;
                }
                else
                {
                    try
                    {
                        //密文解密汇总
                        string Count = "";
                        string Count1 = "";
                        string Count2 = "";
                        string Count3 = "";

                        try
                        {
                            // The licensed count is decrypted with "KEYPH004" and split on '_',
                            // and the second part is the figure compared below: for decrypted text
                            // "A_10", Count1 is "10". A missing '_' or text that cannot be
                            // decrypted throws, and the catch retries with the registry value.
                            string[] cou = MD5Decrypt(RegisterUsercount.ToString(), "KEYPH004").Split('_');
                            // Count is the number of non-deleted devices registered in the default
                            // scope right now.
                            Count = GetZhuceCount(stock);
                            Count1 = cou[1];
                            Count2 = cou[0];
                        }
                        catch
                        {
                            // Fallback source for the licensed count. If the registry value is
                            // absent or empty, Count1 and Count stay empty, and the int.Parse
                            // below throws into the outer catch, giving an empty result.
                            RegistryKey rk3 = Registry.CurrentUser.OpenSubKey("Software\\Belrator_Register\\TestInfo");
                            if (rk3 != null)
                            {
                                object obj2 = rk3.GetValue("RegisterUsercount");

                                if (obj2.ToString() != "")
                                {
                                    string[] cou = MD5Decrypt(obj2.ToString(), "KEYPH004").Split('_');
                                    Count1 = cou[1];
                                    Count = GetZhuceCount(stock);
                                    Count2 = cou[0];
                                }
                            }

                        }
                        // Hardware info is decrypted with "KEYPH005"; a failure here also lands in
                        // the outer catch.
                        Count3 = MD5Decrypt(RegisterHardWareInfo.ToString(), "KEYPH005");
                        #region
                        //授权数量大于zhuce数量
                        if (int.Parse(Count1) > int.Parse(Count))
                        {

                            // Seats remain free here because the licensed count is above the
                            // registered count. A device that already has an active row is
                            // refreshed by ifbang and always ends with 002.
                            if (ifbangding(stock, Phonenum))
                            {
                                string Guid = this.GenerateId();
                                if (ifbang(stock, MD5Encrypt(Guid, "KEYPH002"), IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
                                {
                                }


                                bool re1 = false;
                                // An empty machine name opens the local HKEY_CURRENT_USER. The
                                // WRUser\WRUserInfo key holds one value per device, named by
                                // Phonenum, which marks that the device has been seen on this
                                // machine.
                                RegistryKey rkGet = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, "");

                                RegistryKey rk3 = rkGet.OpenSubKey("Software\\WRUser\\WRUserInfo", true);
                                if (rk3 != null)
                                {
                                    object obj1 = rk3.GetValue(Phonenum);
                                    // re1 is true only when the marker value exists and is not
                                    // blank.
                                    if (obj1 == null)
                                    {
                                        re1 = false;
                                    }
                                    else
                                    {
                                        string imieDes = obj1.ToString();
                                        if (imieDes.Trim() == "")
                                        {
                                            re1 = false;
                                        }
                                        else
                                        {
                                            re1 = true;
                                        }


                                    }
                                    rk3.Close();
                                }
                                else
                                {
                                    // Creates the marker key when it is absent, so the later
                                    // OpenSubKey for writing can find it.
                                    RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software\\WRUser\\WRUserInfo");
                                    rk.Close();
                                }
                                // Both branches end with 002; the else branch first records the
                                // marker, encrypted with "KEYPH007".
                                if (re1)
                                {
                                    re = "错误代码002";
                                    return re;
                                }
                                else
                                {

                                    RegistryKey rk4 = Registry.CurrentUser.OpenSubKey("Software\\WRUser\\WRUserInfo", true);

                                    if (rk4 != null)
                                    {

                                        rk4.SetValue(Phonenum, MD5Encrypt(Phonenum, "KEYPH007"));

                                        rk4.Close();
                                    }
                                    re = "错误代码002";
                                    return re;
                                }




                            }

                            else
                            {

                                // Free seats but no active row for this device: the outcome
                                // depends on whether the device's registry marker already exists.
                                bool re3 = false;


                                RegistryKey rkGet = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, "");

                                RegistryKey rk3 = rkGet.OpenSubKey("Software\\WRUser\\WRUserInfo", true);

                                
                                if (rk3 != null)
                                {
                                    object obj1 = rk3.GetValue(Phonenum);
                                    if (obj1 == null)
                                    {
                                        re3 = false;
                                    }
                                    else
                                    {
                                        string imieDes = obj1.ToString();
                                        if (imieDes.Trim() == "")
                                        {
                                            re3 = false;
                                        }
                                        else
                                        {
                                            re3 = true;
                                        }


                                    }
                                    rk3.Close();
                                }
                                else
                                {
                                    RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software\\WRUser\\WRUserInfo");
                                    rk.Close();
                                }
                                // With a marker present, the device is added: ifbang is tried
                                // first, and otherwise a new row is inserted whose IsStop is the
                                // new id plus "_1" encrypted with "KEYPH006", e.g. id "ab12" gives
                                // "ab12_1" before encryption.
                                if (re3)
                                {
                                    string Guid = this.GenerateId();
                                    if (ifbang(stock, MD5Encrypt(Guid, "KEYPH002"), IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
                                    {
                                        re = "错误代码002";
                                        return re;
                                    }
                                    else
                                    {
                                        Guid = this.GenerateId();
                                        string isstop = Guid + "_1";
                                        if (InsertUser(stock, MD5Encrypt(Guid, "KEYPH002"), logihnid, loginname, Phonenum, PhoneType, PhoneTel, MD5Encrypt(isstop, "KEYPH006"), UsePeople))
                                        {
                                            re = "错误代码002";
                                            return re;
                                        }
                                        else
                                        {
                                            re = "错误代码003";
                                            return re;
                                        }
                                    }
                                }
                                else
                                {
                                    // Without a marker, only the marker is written and no row is
                                    // added; control falls through to the final return with an
                                    // empty re, so the device needs a second Register call before
                                    // it is inserted.
                                    RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\WRUser\\WRUserInfo", true);

                                    if (rk != null)
                                    {

                                        rk.SetValue(Phonenum, MD5Encrypt(Phonenum, "KEYPH007"));

                                        rk.Close();
                                    }
                                }

                            }



                        }
                        #endregion
                        #region
                        else if (int.Parse( Count1) == int.Parse ( Count))
                        {

                              // 授权数量等于zhuce数量
                                //判断是否绑定
                                if (ifbangding(stock, Phonenum))
                                {
                                    // All seats are taken because the licensed count equals the
                                    // registered count. An already registered device still gets
                                    // 002 after the marker check, but unlike the free-seat branch
                                    // its details are not refreshed through ifbang.
                                    bool re1 = false;
                                    RegistryKey rkGet = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, "");
                                    
                                    RegistryKey rk3 = rkGet.OpenSubKey("Software\\WRUser\\WRUserInfo", true);

                                    if (rk3 != null)
                                    {
                                        object obj1 = rk3.GetValue(Phonenum);
                                        if (obj1 == null)
                                        {
                                            re1 = false;
                                        }
                                        else
                                        {
                                            string imieDes = obj1.ToString();
                                            if (imieDes.Trim() == "")
                                            {
                                                re1 = false;
                                            }
                                            else
                                            {
                                                re1 = true;
                                            }


                                        }
                                    }
                                    else
                                    {
                                        RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software\\WRUser\\WRUserInfo");
                                        rk.Close();
                                    }
                                    if (re1)
                                    {
                                        re = "错误代码002";
                                        return re;
                                    }
                                    else
                                    {

                                        RegistryKey rk4 = Registry.CurrentUser.OpenSubKey("Software\\WRUser\\WRUserInfo", true);

                                        if (rk4 != null)
                                        {

                                            rk4.SetValue(Phonenum, MD5Encrypt(Phonenum, "KEYPH007"));

                                            rk4.Close();
                                        }
                                        re = "错误代码002";
                                        return re;
                                    }
                                }
                                else
                                {

                                    // For an unregistered device, a marker only leads to an ifbang
                                    // attempt. ifbang looks for the same active row that
                                    // ifbangding just failed to find, so 005 follows unless such a
                                    // row appeared in between; without a marker, the marker is
                                    // written and the result is empty.
                                    bool re3 = false;
                                    RegistryKey rkGet = Microsoft.Win32.RegistryKey.OpenRemoteBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, "");

                                    RegistryKey rk3 = rkGet.OpenSubKey("Software\\WRUser\\WRUserInfo", true);

                                    if (rk3 != null)
                                    {
                                        object obj1 = rk3.GetValue(Phonenum);
                                        if (obj1 == null)
                                        {
                                            re3 = false;
                                        }
                                        else
                                        {
                                            string imieDes = obj1.ToString();
                                            if (imieDes.Trim() == "")
                                            {
                                                re3 = false;
                                            }
                                            else
                                            {
                                                re3 = true;
                                            }


                                        }
                                    }
                                    else
                                    {
                                        RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software\\WRUser\\WRUserInfo");
                                        rk.Close();
                                    }
                                    if (re3)
                                    {
                                        string Guid = this.GenerateId();
                                        if (ifbang(stock, MD5Encrypt(Guid, "KEYPH002"), IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel))
                                        {
                                            re = "错误代码002";
                                            return re;
                                        }
                                        else
                                        {
                                            re = "错误代码005";
                                            return re;

                                        }

                                    }
                                    else
                                    {
                                        RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\WRUser\\WRUserInfo", true);

                                        if (rk != null)
                                        {

                                            rk.SetValue(Phonenum, MD5Encrypt(Phonenum, "KEYPH007"));

                                            rk.Close();
                                        }
                                    }

                                }

                        }

                        #endregion
                        else
                        {
                            // More devices are registered than the license allows, so the result
                            // is 005.
                            re = "错误代码005";
                            return re;
                        }
                    }
                    catch (Exception)
                    {

                    }
                    // Reached after a marker-only write or after an exception is caught; re is
                    // empty in both cases.
                    return re;
                   
                }
            }
            
        }

        /// <summary>
        /// 插入注册用户
        /// </summary>
        /// <param name="Guid"></param>
        /// <param name="Loginid"></param>
        /// <param name="UserName"></param>
        /// <param name="Imie"></param>
        /// <param name="PhoneType"></param>
        /// <param name="PhoneTel"></param>
        /// <param name="isstop"></param>
        /// <param name="UsePeople"></param>
        /// <returns></returns>
        public bool InsertUser(DbHelperSQL stock, string Guid, string Loginid, string UserName, string Imie, string PhoneType, string PhoneTel, string isstop, string UsePeople)
        {
            DateTime currentTime = new DateTime();
            currentTime = DateTime.Now;
            string strTime = currentTime.ToString("yyyy-MM-dd");
            bool IfSuccess = false;
            string sql = "";
            // logindate is today's date as yyyy-MM-dd text. A blank or all-space isstop leaves
            // IsStop out of the column list, so the column gets whatever the table supplies by
            // default; otherwise IsStop receives the escaped value. The result is true only when
            // at least one row was inserted.
            if (isstop.Trim() == "")
            {
                sql = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople,logindate) values('" + SqlText(Guid) + "','" + SqlText(Loginid) + "','" + SqlText(UserName) + "','" + SqlText(Imie) + "','" + SqlText(PhoneType) + "','" + SqlText(PhoneTel) + "','" + SqlText(UsePeople) + "','" + strTime + "') ";
            }
            else
            {
                sql = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,IsStop,UsePeople,logindate) values('" + SqlText(Guid) + "','" + SqlText(Loginid) + "','" + SqlText(UserName) + "','" + SqlText(Imie) + "','" + SqlText(PhoneType) + "','" + SqlText(PhoneTel) + "','" + SqlText(isstop) + "','" + SqlText(UsePeople) + "','" + strTime + "') ";
            }
                IfSuccess = stock.ExecuteSql(sql) > 0 ? true : false;
            return IfSuccess;
        }
        /// <summary>
        /// 判断是否重复注册指定机器

        /// </summary>
        /// <param name="imie"></param>
        /// <returns></returns>
        public DataTable Getifbang(DbHelperSQL stock, string imie)
        {
            // Returns at most one active default-scope row for the device; without ORDER BY, which
            // row comes back is not fixed when several exist.
            string sql = "select top 1 Guid,Loginid,IsStop from Belrator_RegisterUser where Imie='" + SqlText(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";
            DataTable dtimie = stock.Query(sql).Tables[0];
            return dtimie;
        }
        /// <summary>
        /// 更新已有数据

        /// </summary>
        /// <param name="imie"></param>
        /// <param name="guid"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public bool update(DbHelperSQL stock, string imie, string guid, string loginid)
        {
            bool con = false;
            // Moves the device identifier onto the row matching both Guid and loginid, provided it
            // is not deleted and lies in the default scope; true only if a row changed.
            string sql = "update Belrator_RegisterUser set Imie='" + SqlText(imie) + "' where Guid='" + SqlText(guid) + "' and loginid='" + SqlText(loginid) + "' and (deleted!='1' or deleted is null)  and (Virtual is null or Virtual='')   ";
            int res = stock.ExecuteSql(sql);
            if (res > 0)
            {
                con = true;
            }
            return con;
        }
        /// <summary>
        /// 绑定zhuce用户是否更新,重复绑定利值机器+注册
        /// </summary>
        /// <param name="imie"></param>
        /// <returns></returns>
        public bool ifbangding(DbHelperSQL stock, string imie)
        {
            bool iconn = false;

            // Counts active default-scope rows for the device and returns true when there is at
            // least one. A COUNT query yields one row, so the Rows.Count check only guards the
            // parse.
            string sql = "select count(*) num from Belrator_RegisterUser where Imie='" + SqlText(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')    ";

            System.Data.DataTable dtnum = stock.Query(sql).Tables[0];
            if (dtnum.Rows.Count > 0)
            {
                if (int.Parse(dtnum.Rows[0][0].ToString()) > 0)
                {
                    iconn = true;
                }


            }
            return iconn;
        }
        /// <summary>
        /// 绑定zhuce用户是否更新

        /// </summary>
        /// <param name="imie"></param>
        /// <returns></returns>
        public bool ifbangg(DbHelperSQL stock, string IfUpdate, string imie, string Loginid, string UserName, string UsePeople, string PhoneType, string PhoneTel)
        {

            bool conn = false;
            // Counts rows for the device regardless of Deleted, so a device marked deleted still
            // returns true; Register relies on this before it checks iflizhi.
            string sql = "select count(*) from Belrator_RegisterUser where Imie='" + SqlText(imie) + "'  and (Virtual is null or Virtual='')  ";

            System.Data.DataTable dtimie = stock.Query(sql).Tables[0];
            if (dtimie.Rows.Count > 0)
            {
                if (int.Parse(dtimie.Rows[0][0].ToString()) > 0)
                {
                    conn = true;
                }

            }
            return conn;
        }
        /// <summary>
        /// 绑定zhuce用户是否更新

        /// </summary>
        /// <param name="imie"></param>
        /// <returns></returns>
        public bool ifbang(DbHelperSQL stock, string guid, string IfUpdate, string imie, string Loginid, string UserName, string UsePeople, string PhoneType, string PhoneTel)
        {

            bool conn = false;
            // Uses the same active-row test as ifbangding.
            string sql = "select count(*) from Belrator_RegisterUser where Imie='" + SqlText(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";

            System.Data.DataTable dtimie = stock.Query(sql).Tables[0];
            if (dtimie.Rows.Count > 0)
            {
                if (int.Parse(dtimie.Rows[0][0].ToString()) > 0)
                {
                    // Overwrites login, user, person and phone fields and stamps today's logindate
                    // on every active default-scope row of the device. The method returns false
                    // when no active row exists or when ExecuteSql reports a negative count.
                    string sqlupdate = " update Belrator_RegisterUser set Loginid='" + SqlText(Loginid) + "',UserName='" + SqlText(UserName) + "',UsePeople='" + SqlText(UsePeople) + "',PhoneType='" + SqlText(PhoneType) + "',PhoneTel='" + SqlText(PhoneTel) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where Imie='" + SqlText(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')    ";
                    bool b = stock.ExecuteSql(sqlupdate) < 0 ? false : true;

                    if (b)
                    {
                        conn = true;
                    }
                }


            }
            return conn;
        }
        /// <summary>
        /// 注册信息加密
        /// </summary>
        /// <param name="CDKEY"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public string MD5Encrypt(string CDKEY, string sKey)
        {
            // Encrypts with DES. DES needs an 8-byte key, so sKey must be exactly eight ASCII
            // characters, and the same bytes also serve as the IV.
            DESCryptoServiceProvider sDES = new DESCryptoServiceProvider();
            // Plain text is converted with Encoding.Default, so for non-ASCII input the bytes
            // depend on the machine's code page.
            byte[] bytes = Encoding.Default.GetBytes(CDKEY);
            sDES.Key = Encoding.ASCII.GetBytes(sKey);
            sDES.IV = Encoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream memorystream = new System.IO.MemoryStream();
            CryptoStream cryptostream = new CryptoStream(memorystream, sDES.CreateEncryptor(), CryptoStreamMode.Write);
            cryptostream.Write(bytes, 0, bytes.Length);
            // FlushFinalBlock writes the last padded block. With the provider's default CBC mode
            // and PKCS7 padding, the output is a whole number of 8-byte blocks: 5 input bytes give
            // 8 output bytes, and 8 input bytes give 16.
            cryptostream.FlushFinalBlock();
            StringBuilder stringbuilder = new StringBuilder();
            byte[] buffer = memorystream.ToArray();
            // Each byte becomes two uppercase hex digits, so 8 cipher bytes become 16 characters;
            // MD5Decrypt reverses this step.
            foreach (byte b in buffer)
                stringbuilder.AppendFormat("{0:X2}", b);
            return stringbuilder.ToString();
        }

        /// <summary>
        /// 获取mac地址
        /// </summary>
        /// <returns></returns>
        public string GetPCMACaddress()
        {
            string MAC = "";
            try
            {
                // CreateSubKey opens HKCU Software\WGUID\WID and creates it if missing; a
                // non-empty GUID value found there becomes the start of the result.
                RegistryKey rk = Registry.CurrentUser.CreateSubKey("Software\\WGUID\\WID");
                if (rk != null)
                {
                    object obj1 = rk.GetValue("GUID");
                    if (obj1 == null)
                    {
                        MAC = MAC ?? "";
                    }
                    else
                    {

                        if (obj1.ToString() != "")
                        {

                            MAC += obj1.ToString();
                        }
                    }
                }
                // Per-adapter data is read from one subkey per interface Id, with a Connection
                // subkey, under this Control\Network path.
                const string KeyControl = "SYSTEM\\CurrentControlSet\\Control\\Network\\{4D36E972-E325-11CE-BFC1-08002BE10318}\\";
                string BuildMac = string.Empty;
                try
                {

                    NetworkInterface[] fNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface ni in fNetworkInterfaces)
                    {
                        // Only Ethernet and Wi-Fi adapters with a non-empty physical address are
                        // considered.
                        if ((ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet || ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) && ni.GetPhysicalAddress().ToString().Length != 0)
                        {
                            string keyFullName = KeyControl + ni.Id + "\\Connection";
                            RegistryKey rk2 = Registry.LocalMachine.OpenSubKey(keyFullName, false);
                            if (rk2 != null)
                            {
                                string strPnPInstanceId = rk2.GetValue("PnpInstanceID", "").ToString();
                                int mediaSubType = Convert.ToInt32(rk2.GetValue("MediaSubType", 0));
                                // Adapters whose PnpInstanceID contains "PCI" are kept, and each
                                // kept address is appended in enumeration order. For a stored GUID
                                // g and two such adapters, the result is g followed by both
                                // addresses.
                                if (strPnPInstanceId.Length > 3 &&
                                  strPnPInstanceId.IndexOf("PCI") >= 0)
                                {
                                    BuildMac += ni.GetPhysicalAddress().ToString();
                                }
                            }
                        }
                    }
                }
                catch (Exception )
                {

                   
                }
                // PhysicalAddress.ToString has no separators, so the colon removal leaves the text
                // unchanged. An error in the adapter scan drops only the adapters, and an error
                // before it returns whatever MAC held by then.
                MAC += BuildMac.Replace(":", "");

            }
            catch
            {
                
            }


            return MAC;
        }

        /// <summary>
        /// 解密注册信息
        /// </summary>
        /// <param name="CDKEY"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public string MD5Decrypt(string CDKEY, string sKey)
        {
            DESCryptoServiceProvider sDES = new DESCryptoServiceProvider();
            // Parses CDKEY as hex pairs, e.g. "0A1B" gives bytes 0x0A and 0x1B. A trailing odd
            // character is ignored, and non-hex text throws a FormatException.
            byte[] bytes = new byte[CDKEY.Length / 2];
            for (int x = 0; x < CDKEY.Length / 2; x++)
            {
                int i = (Convert.ToInt32(CDKEY.Substring(x * 2, 2), 16));
                bytes[x] = (byte)i;
            }

            // Key and IV must come from the same eight-character string used in MD5Encrypt; a
            // wrong key or damaged text usually makes FlushFinalBlock throw a
            // CryptographicException.
            sDES.Key = Encoding.ASCII.GetBytes(sKey);
            sDES.IV = Encoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream memorystream = new System.IO.MemoryStream();
            CryptoStream cryptostream = new CryptoStream(memorystream, sDES.CreateDecryptor(), CryptoStreamMode.Write);
            cryptostream.Write(bytes, 0, bytes.Length);
            cryptostream.FlushFinalBlock();
            // Bytes are turned back into text with Encoding.Default, matching MD5Encrypt.
            return Encoding.Default.GetString(memorystream.ToArray());
            
        }
        /// <summary>
        /// 是否停止

        /// </summary>
        /// <returns></returns>
        public string GetIfISSTOP()
        {
            string isfirst = "";
            // Returns the trimmed IsStop of the first default-scope license row, or "" when there
            // is none.
            string sql0 = "select IsStop from Belrator_Register where (Virtual is null or Virtual='');  ";
            DataTable dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql0).Tables[0];
            if (dtimie.Rows.Count > 0)
            {
                isfirst = dtimie.Rows[0][0].ToString().Trim();
            }
            return isfirst;
        }
        public string GetIfRegister()
        {
            string FirstStartTime = "";
            // Returns the trimmed, still-encrypted RegisterEndTime of the first default-scope row,
            // or ""; Register treats "" as a trial installation.
            string sql0 = "select RegisterEndTime from Belrator_Register where (Virtual is null or Virtual='');  ";
            DataTable dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql0).Tables[0];
            if (dtimie.Rows.Count > 0)
            {
                FirstStartTime = dtimie.Rows[0][0].ToString().Trim();
            }
            return FirstStartTime;
        }
        public bool GetRegister()
        {
            string isFirst = "-1";
            // Checks sysobjects for a table named Belrator_data; Register uses the result to
            // choose between database and registry as the license source.
            string Sql = "Select Count(*) From sysobjects where name='Belrator_data' ";
            isFirst = SQLDBManger.getDbHelper("RalmevelSystemData").sqltoname(Sql, 0);
            return isFirst == "0" ? false : true;
        }

        public DataTable GetUserLife(string VirualName)
        {
            #region
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = " Virtual='" + SqlText(VirualName) + "' ";
            }
            else
            {
                VirualName = " (Virtual is null or Virtual='') ";
            }
            // Reads end time and IsStop from Belrator_Data for the scope and returns all matching
            // rows.
            string sql = "select RegisterEndTime,IsStop from Belrator_Data where  " + VirualName;
            DataTable dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dtimie;
            #endregion

        }

        /// <summary>
        /// 获取证书

        /// </summary>
        /// <param name="Cusercode"></param>
        /// <param name="Company"></param>
        /// <param name="Sheng"></param>
        /// <param name="Shi"></param>
        /// <param name="Registertype"></param>
        /// <param name="Person"></param>
        /// <param name="Tel"></param>
        /// <param name="Usercount"></param>
        /// <param name="Payfor"></param>
        /// <param name="banben"></param>
        /// <returns></returns>
        public bool Updatep(string type, string uniqueid, string pcid, string Cusercode, string Company, string Sheng, string Shi, string Person, string Tel, string Usercount, string PayFor, string banben, string virualname)
        {
            string istoppr = "";
            if (!string.IsNullOrEmpty(virualname))
            {
                istoppr = " and  Virtual='" + SqlText(virualname) + "'";
            }
            else
            {
                istoppr = " and  (Virtual is null or Virtual='') ";
            }
            StringBuilder sb = new StringBuilder();
            bool ispd = false;
            // Counts active certificate rows with this unique id in the scope.
            string sqlqq = " select count(*) num from Belrator_ImieInfo   where RegisterUniqueID='" + SqlText(uniqueid) + "' and IsStop='0' " + istoppr;
            System.Data.DataTable dtnum = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sqlqq).Tables[0];
            if (dtnum.Rows.Count > 0)
            {
                // An active row already exists, so nothing is written and true is returned.
                if (int.Parse(dtnum.Rows[0][0].ToString()) > 0)
                {
                    ispd = true;


                }
                else
                {
                    // Otherwise a new row is inserted with IsStop '0' and Virtual set to the
                    // escaped name; a null name is stored as '', which the empty-name filter
                    // matches later.
                    sb.Append("  insert into Belrator_ImieInfo(RegisterType,RegisterUniqueID,PCHardWareInfo,Cusercode,Company,Sheng,Shi,Person,Tel,Usercount,Payfor,banben,IsStop,virtual) values('" + SqlText(type) + "','" + SqlText(uniqueid) + "','" + SqlText(pcid) + "','" + SqlText(Cusercode) + "','" + SqlText(Company) + "','" + SqlText(Sheng) + "','" + SqlText(Shi) + "','" + SqlText(Person) + "','" + SqlText(Tel) + "','" + SqlText(Usercount) + "','" + SqlText(PayFor) + "','" + SqlText(banben) + "','0','"+SqlText(virualname)+"')");
                    ispd = SQLDBManger.getDbHelper("RalmevelSystemData").ExecuteSql(sb.ToString()) > 0 ? true : false;
                }
            }
            return ispd;
        }

        /// <summary>
        /// 更新证书信息

        /// </summary>
        /// <param name="Cusercode"></param>
        /// <param name="Company"></param>
        /// <param name="Sheng"></param>
        /// <param name="Shi"></param>
        /// <param name="RegisterType"></param>
        /// <param name="Person"></param>
        /// <param name="Tel"></param>
        /// <param name="Usercount"></param>
        /// <param name="Payfor"></param>
        /// <param name="banben"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool UpdateGetRegisterID(string Cusercode, string Company, string Sheng, string Shi, string RegisterType, string Person, string Tel, string Usercount, string Payfor, string banben, string id, string virtualname)
        {
            string istoppr = "";
            if (!string.IsNullOrEmpty(virtualname))
            {
                istoppr = " Virtual='" + SqlText(virtualname) + "'";
            }
            else
            {
                istoppr = " Virtual is null or Virtual=''";
            }
            // Updates the descriptive columns on every row with this unique id in the scope,
            // active or stopped. The filter sits in parentheses so the OR of the empty-name case
            // stays inside, and zero matched rows still return true.
            string sql = " update Belrator_ImieInfo set Cusercode='" + SqlText(Cusercode) + "',Company='" + SqlText(Company) + "',Sheng='" + SqlText(Sheng) + "',Shi='" + SqlText(Shi) + "',RegisterType='" + SqlText(RegisterType) + "',Person='" + SqlText(Person) + "', Tel='" + SqlText(Tel) + "',Usercount='" + SqlText(Usercount) + "',Payfor='" + SqlText(Payfor) + "',banben='" + SqlText(banben) + "' where RegisterUniqueID='" + SqlText(id) + "' and ("+istoppr+") ";
            bool bc = SQLDBManger.getDbHelper("RalmevelSystemData").ExecuteSql(sql) < 0 ? false : true;
            return bc;
        }

        /// <summary>
        /// 获取当前证书使用情况

        /// </summary>
        /// <returns></returns>
        public DataTable GetRegisterIDIstop(string virtualname)
        {
            string istoppr = "";
            if (!string.IsNullOrEmpty(virtualname))
            {
                istoppr = " Virtual='" + SqlText(virtualname) + "'";
            }
            else
            {
                istoppr = " Virtual is null or Virtual=''";
            }
            // Picks the newest stopped certificate (IsStop='1') by Num, the counterpart of
            // GetRegisterID.
            string sql = " select top 1 RegisterUniqueID from Belrator_ImieInfo WHERE IsStop='1' and (" + istoppr + ") ORDER by Num DESC ";
            return SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
        }

        /// <summary>
        /// 得到MAC

        /// </summary>
        /// <returns></returns>
        public string GetPCMACaddress(string virtualname)
        {
            string re = "";
            string mac = "";
            // With a virtual name, the id comes from the output of getmac /v instead of the
            // registry and adapter scan; without one, the parameterless overload is used.
            if (!string.IsNullOrEmpty(virtualname))
            {
                Process p = new Process();
                p.StartInfo = new ProcessStartInfo("getmac", "/v"); // 设置启动信息
                p.StartInfo.CreateNoWindow = true; // 不创建窗口
                p.StartInfo.UseShellExecute = false; // 不使用应用程序外壳
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden; // 隐藏窗口
                p.StartInfo.RedirectStandardOutput = true; // 重定向输出
                p.Start();

                // 正则表达式按换行符分割输出
                string[] str = Regex.Split(p.StandardOutput.ReadToEnd().ToLower(), "\r\n");
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i].Contains("本地连接"))
                    {
                        try
                        {
                            // The pattern takes six hyphen-separated groups, so
                            // "aa-bb-cc-dd-ee-ff" becomes "aabbccddeeff"; a line without a match
                            // adds nothing, and matches from several lines are concatenated.
                            mac += (Regex.Match(str[i], @"\w+\-\w+\-\w+\-\w+\-\w+\-\w\w").Value).Replace("-", ""); ; // 匹配Mac地址
                        }
                        catch
                        {
                        }
                    }
                }
                // The result pairs the addresses with the name, e.g. "aabbccddeeff,name"; with no
                // matching line it is just "," followed by the name.
                return mac+","+virtualname;
            }
            else
            {
                return GetPCMACaddress();
            }
        }
        /// <summary>
        /// 获取VIEW
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Reads the license row from Belrator_Data rather than Belrator_Register, and does not
            // include the hardware-info column.
            string sql = "select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,Type,IsStop from Belrator_Data where (Virtual is null or Virtual='');  ";
            DataTable dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dtimie;
        }
        /// <summary>
        /// 获取VIEW

        /// </summary>
        /// <returns></returns>
        public DataTable GetAllRegisterInfo(string virtualname)
        {
            string istoppr = "";
            if (!string.IsNullOrEmpty(virtualname))
            {
                istoppr = " Virtual='" + SqlText(virtualname) + "'";
            }
            else
            {
                istoppr = " Virtual is null or Virtual='' ";
            }
            // Returns the newest certificate row of the scope by Num, whether it is active or
            // stopped.
            string sql = " select top 1 RegisterUniqueID,PCHardWareInfo, cusercode,company,sheng,shi,person,tel,usercount,payfor,banben,registertype from   Belrator_ImieInfo where ("+istoppr+")   ORDER by Num DESC   ";
            DataTable dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dtimie;
        }

        public DataTable GetDataBy(string virualname)
        {
            if (!string.IsNullOrEmpty(virualname))
            {
                virualname = " Virtual='"+SqlText(virualname)+"' ";
            }
            else
            {
                virualname = " (Virtual='' or Virtual is null) ";
            }
            // Returns the hardware id of the lowest-Num Belrator_Data row in the scope.
            string sql = "  select top 1 PCHardWareInfo from Belrator_Data where " + virualname + " ORDER by Num;";
            DataTable dtimie = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dtimie;

        }

        public bool Update(Model.Belrator_Register model, string virualname)
        {
            string istoppr = "";
            if (!string.IsNullOrEmpty(virualname))
            {
                istoppr = " and Virtual='" + SqlText(virualname) + "' ";
            }
            else
            {
                istoppr = " and (Virtual='' or Virtual is null) ";
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Belrator_Data set ");
            // Each of the six license fields is written either as an escaped literal or as SQL
            // NULL, so a null model property clears its column rather than leaving it unchanged.
            if (model.RegisterTime != null)
            {
                strSql.Append("RegisterTime='" + SqlText(model.RegisterTime) + "',");
            }
            else
            {
                strSql.Append("RegisterTime= null ,");
            }
            if (model.RegisterEndTime != null)
            {
                strSql.Append("RegisterEndTime='" + SqlText(model.RegisterEndTime) + "',");
            }
            else
            {
                strSql.Append("RegisterEndTime= null ,");
            }
            if (model.RegisterUsercount != null)
            {
                strSql.Append("RegisterUsercount='" + SqlText(model.RegisterUsercount) + "',");
            }
            else
            {
                strSql.Append("RegisterUsercount= null ,");
            }
            if (model.RegisterHardWareInfo != null)
            {
                strSql.Append("RegisterHardWareInfo='" + SqlText(model.RegisterHardWareInfo) + "',");
            }
            else
            {
                strSql.Append("RegisterHardWareInfo= null ,");
            }
            if (model.Type != null)
            {
                strSql.Append("Type='" + SqlText(model.Type) + "',");
            }
            else
            {
                strSql.Append("Type= null ,");
            }
            if (model.IsStop != null)
            {
                strSql.Append("IsStop='" + SqlText(model.IsStop) + "',");
            }
            else
            {
                strSql.Append("IsStop= null ,");
            }
            // Every appended piece ends with a comma, so the last comma is always the trailing
            // one; removing it gives a valid SET list even when a value itself contains commas.
            int n = strSql.ToString().LastIndexOf(",");
            strSql.Remove(n, 1);
            // The row is chosen by hardware id plus the virtual filter, and the method reports
            // true only when at least one row changed.
            strSql.Append(" where pchardwareinfo='" + SqlText(model.Pchardware) + "'  " + istoppr);

          int i=  SQLDBManger.getDbHelper("RalmevelSystemData").ExecuteSql(strSql.ToString());
          if (i > 0)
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
                VirualName = " and  Virtual='" + SqlText(VirualName) + "'";
            }
            else
            {
                VirualName = " and (Virtual is null or Virtual='')";
            }
            int num = 0;
            // Counts non-deleted devices in the given scope and returns an int, whereas
            // GetZhuceCount is fixed to the default scope and returns text.
            string sql = "select count(*) from Belrator_RegisterUser where (deleted!='1' or deleted is null) "+VirualName+" ;";
            DataTable dtnum = stock.Query(sql).Tables[0];
            num = int.Parse(dtnum.Rows[0][0].ToString());
            return num;
        }

        /// <summary>
        /// 解除绑定证书

        /// </summary>
        /// <param name="pcid"></param>
        /// <param name="uniqueid"></param>
        /// <returns></returns>
        public bool deleteinfo(DbHelperSQL stock, string pcid, string uniqueid, string VirualName)
        {
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = " and  Virtual='" + SqlText(VirualName) + "'";
            }
            else
            {
                VirualName = " and (Virtual is null or Virtual='')";
            }
            bool bb = false;
            // Stops the certificate by setting IsStop='1' on rows with this unique id in the
            // scope; the rows remain, so GetRegisterIDIstop can still find them. The result is
            // true only if a row changed.
            string sqlupdate = " UPDATE    Belrator_ImieInfo SET IsStop='1' where RegisterUniqueID='" + SqlText(uniqueid) + "' " + VirualName + "  ";
            bb = SQLDBManger.getDbHelper("RalmevelSystemData").ExecuteSql(sqlupdate.ToString()) > 0 ? true : false;
            return bb;
        }

        public bool DelAllUser(DbHelperSQL stock, string VirualName)
        {
            if (!string.IsNullOrEmpty(VirualName))
            {
                VirualName = "   Virtual='" + SqlText(VirualName) + "' ";
            }
            else
            {
                VirualName = "  (Virtual is null or Virtual='') ";
            }
            bool ispd = false;
            // Deletes every device row of the scope regardless of Deleted, and returns false when
            // there was nothing to delete.
            string sqlupdate = "delete from Belrator_RegisterUser where " + VirualName + " ;  ";
            ispd = stock.ExecuteSql(sqlupdate.ToString()) > 0 ? true : false;
            return ispd;
        }


        #endregion
    }
}
