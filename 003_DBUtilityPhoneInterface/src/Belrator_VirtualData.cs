/*
 * Registers phone devices, keyed by IMEI, under a virtual name and checks them against that name's
 * license data. License rows are read from Belrator_Data in a fixed system database. Device rows
 * in Belrator_RegisterUser live in the database named by DbName. Register drives the flow: it
 * rejects a device flagged deleted, reads the license end time, first-start time and seat count,
 * then applies either a 15-day window from first start (no end time set) or a seat count check,
 * and writes the device row through ifbang or InsertUser. Each statement is built as text, with
 * values escaped by SafeSql and run through SQLDBManger.getDbHelper. MD5Encrypt and MD5Decrypt are
 * a matching DES pair that returns or reads hex text.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Security.Cryptography;
using System.Security;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Data.SqlClient;
using DBUtility;
using DBUtility.DBManager;
using System.IO;
using System.Net.Sockets;
using Microsoft.Win32;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// The class has no fields, so one instance can serve any database and virtual name; every call
    /// fetches its helper from SQLDBManger.
    /// </summary>
    public class Belrator_VirtualData
    {

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SafeSql(string value)
        {
            // Doubles each single quote so the value stays one SQL string literal, e.g. O'Neil
            // becomes O''Neil; null becomes an empty literal instead of throwing.
            return value == null ? "" : value.Replace("'", "''");
        }

        #region （手机端端方法-修改用户信息）更新注册用户信息
        /// <summary>
        /// （手机端端方法）更新注册用户信息
        /// </summary>
        /// <param name="DbName">数据库名称</param>
        /// <param name="GUID">用户GUID</param>
        /// <param name="USEPEOPLE">使用人</param>
        /// <param name="PHONETYPE">手机型号</param>
        /// <param name="PHONETEL">手机号码</param>
        /// <returns></returns>
        public bool UpdateUser(string DbName, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL, string name)
        {
            bool result = false;
            // The row must match both GUID and Virtual, so a GUID registered under another virtual
            // name changes nothing and the method returns false.
            string sql = " UPDATE  Belrator_RegisterUser  SET USEPEOPLE='" + SafeSql(USEPEOPLE) + "',PHONETYPE='" + SafeSql(PHONETYPE) + "',PHONETEL='"
                + SafeSql(PHONETEL) + "' WHERE GUID='" + SafeSql(GUID) + "' and  Virtual='" + SafeSql(name) + "'  ";
            // Success needs a positive affected count; zero matched rows yields false.
            if (DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(sql) > 0)
            {
                result = true;
            }
            return result;
        }
        #endregion

        #region （手机端端方法-拿到系统授权信息）根据名称查询数据
        /// <summary>
        /// The license row comes from the fixed system database whatever DbName is; top 1 without
        /// ordering keeps a single row, and the table is empty when the virtual name has no
        /// license.
        /// </summary>
        public System.Data.DataTable GetData(string DbName,string name)
        {
            System.Data.DataTable dtInfo = new DataTable();
            string sql = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Data where Virtual='" + SafeSql(name) + "'  ";
            dtInfo = DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];

            return dtInfo;
        }
        #endregion

        #region （手机端端方法-是否有这个表）查询授权表是否存在
        /// <summary>
        /// 手机端端方法-是否有这个表）查询授权表是否存在
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public bool GetRegisterr(string DbName)
        {
            string rval = "-1";
            // Counts objects named Belrator_Data in sysobjects of the system database.
            string sqlif = "Select Count(*) From sysobjects where name='" + "Belrator_Data" + "'";
            rval = DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").sqltoname(sqlif, 0);
            // Any answer other than the text "0" counts as present.
            return rval == "0" ? false : true;
        }
        #endregion

        #region （手机端端方法）
        /// <summary>
        /// （手机端端方法）得到注册用户
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="imie"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="tel"></param>
        /// <returns></returns>
        public System.Data.DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel,string virtualname) 
        {
            // Each non-blank argument adds one trimmed LIKE '%value%' condition and blank ones add
            // nothing; e.g. name "li" with the rest blank gives " and UserName like '%li%'".
            // Arguments must be non-null because each is trimmed before testing.
            string strWhere = "";
            if (name.Trim() != "")
            {
                strWhere = strWhere + " and  UserName like '%" + SafeSql(name.Trim()) + "%'";
            }
            if (type.Trim() != "")
            {
                strWhere = strWhere + " and  PhoneType like '%" + SafeSql(type.Trim()) + "%'";
            }
            if (tel.Trim() != "")
            {
                strWhere = strWhere + " and  PhoneTel like '%" + SafeSql(tel.Trim()) + "%'";
            }
            if (imie.Trim() != "")
            {
                strWhere = strWhere + " and  Imie like '%" + SafeSql(imie.Trim()) + "%'";
            }
            // The constant 1=1 lets every optional condition start with "and"; the virtual name
            // filter is always applied and rows come back ordered by num.
            string sql = "select * from Belrator_RegisterUser where 1=1    " + strWhere + "  and Virtual='" + SafeSql(virtualname) + "'  order by num ";
            System.Data.DataTable dt = DBManager.SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            return dt;
        }
        #endregion

        #region （手机端端方法）删除绑定用户
        /// <summary>
        /// （手机端端方法）删除绑定用户
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="imie"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool UpdateOne(string DbName, string imie, string name)
        {
            bool result = false;
            // Removes the device row for this IMEI under the virtual name, rather than updating
            // it.
            string sql = "delete from  Belrator_RegisterUser where imie='" + SafeSql(imie) + "' and Virtual='" + SafeSql(name) + "'  ";
            int iBack = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(sql);
            // A count of zero also passes, so deleting a device that is not there still returns
            // true.
            if (iBack >= 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }
        #endregion

       
        #region （手机端端方法）更新用户上级
        /// <summary>
        ///（手机端端方法）更新用户上级
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="Guid"></param>
        /// <param name="upid"></param>
        /// <returns></returns>
        public bool UpdateUserUpID(string DbName, string Guid, string upid, string name)
        {
            // Sets the UpID of the device matched by Guid and virtual name.
            string sql = " update Belrator_RegisterUser set UpID='" + SafeSql(upid) + "' WHERE Guid='" + SafeSql(Guid) + "' and Virtual='" + SafeSql(name) + "'  ";
            // Only a negative count means failure; zero matched rows still returns true.
            bool result = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(sql) < 0 ? false : true;
            return result;
        }
        #endregion

        #region （手机端端方法）根据名称查询数据
        public System.Data.DataTable GetDataa(string DbName, string name)
        {
            System.Data.DataTable dtInfo = new DataTable();
            // Same query and source database as GetData.
            string sql = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Data where Virtual='" + SafeSql(name) + "'  ";
            dtInfo = DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];

            return dtInfo;
        }
        #endregion

        #region （手机端端方法）得到注册用户个数
        /// <summary>
        /// （手机端端方法）得到注册用户个数
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public string GetZhuceCount(string DbName,string name)
        {
            string result = "";
            // Counts every device row under the virtual name, including rows flagged deleted;
            // Register parses this text with int.Parse.
            string sql = " select count(*) num  from Belrator_RegisterUser where Virtual='" + SafeSql(name) + "'  ";
            result = DBManager.SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0].Rows[0][0].ToString();
            return result;
        }
        #endregion

        #region （手机端端方法）随机生成一个ID
        /// <summary>
        /// （手机端端方法）随机生成一个ID
        /// </summary>
        /// <returns></returns>
        private string GenerateId()
        {
            // Multiplies byte + 1 across the 16 bytes of a new GUID in a long, so a zero byte
            // contributes a factor of 1.
            long i = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
                i *= ((int)b + 1);
            // The product minus the current tick count is printed as lowercase hex; a negative
            // result prints in 16-digit two's-complement form, e.g. -1 gives ffffffffffffffff.
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }
        #endregion

        #region （手机端端方法）拿到使用时间
        /// <summary>
        /// （手机端端方法）拿到使用时间
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public string GetShiyong(string DbName, string name)
        {
            string result = "";
            // Returns the first row's FirstStartTime as text, or "" when the virtual name has no
            // license row; Register parses this as a date.
            string sql = "select FirstStartTime from Belrator_Data where Virtual='" + SafeSql(name) + "'  ;  ";
            System.Data.DataTable dtWodt = DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            if (dtWodt.Rows.Count > 0)
            {
                result = dtWodt.Rows[0][0].ToString();
            }
            return result;
        }
        #endregion

        #region （手机端端方法）拿到使用结束时间
        /// <summary>
        /// （手机端端方法）拿到使用结束时间
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public System.Data.DataTable GetUserLife(string DbName, string name)
        {
            // Returns the whole table, so callers must handle zero rows or several.
            string sql = "select RegisterEndTime from Belrator_Data where Virtual='" + SafeSql(name) + "' ;  ";
            System.Data.DataTable dtWodt = DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dtWodt;
        }
        #endregion

        #region （手机端端方法）注册成员
        /// <summary>
        /// （手机端端方法）注册成员
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="IfUpdate"></param>
        /// <param name="Phonenum"></param>
        /// <param name="PhoneType"></param>
        /// <param name="PhoneTel"></param>
        /// <param name="logihnid"></param>
        /// <param name="loginname"></param>
        /// <param name="UsePeople"></param>
        /// <returns></returns>
        public string Register(string DbName, string IfUpdate, string Phonenum, string PhoneType, string PhoneTel, string logihnid, string loginname, string UsePeople, string virtualname)
        {
            // The result is always text: a code string, the raw first-start text, an exception
            // message, or "" when a new device insert reports failure.
            string result = "";
            try
            {
                string RegisterHardWareInfo = "";
                string shijian = "";
                string iftime = "";
                string isstop = "";
                string stopcount = "";

                // A device already bound under this virtual name is checked first for deleted =
                // '1', which stops with code 006 before any license check.
                if (ifbangg(DbName, IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel, virtualname))
                {
                    if (iflizhi(DbName, Phonenum, virtualname))
                    {
                        result = "错误代码006";
                        return result;
                    }
                }


                // When the table is missing or has no row for the virtual name, iftime, shijian
                // and stopcount stay "", and the empty iftime sends control into the 15-day
                // branch.
                if (GetRegister(DbName))//授权表存在
                {
                    isstop = GetIfISSTOP(DbName, virtualname);//停用
                    iftime = GetIfRegister(DbName, virtualname);//限制时间
                    shijian = GetShiyong(DbName, virtualname);//使用时间


                    System.Data.DataTable tbw = GetData(DbName, virtualname);
                    if (tbw.Rows.Count > 0)
                    {
                        RegisterHardWareInfo = tbw.Rows[0]["RegisterHardWareInfo"].ToString();
                        stopcount = tbw.Rows[0]["RegisterUsercount"].ToString();
                    }
                }


                // With no end time set, the allowance is counted from FirstStartTime.
                if (iftime == "")//未设置授权截止时间
                {
                    TimeSpan ss,sss;
                    // A missing or unparseable first-start value is returned as the raw text in
                    // place of a code.
                    try
                    {
                        sss= DateTime.Now- DateTime.Parse(shijian.ToString());
                    }
                    catch
                    {
                        return shijian.ToString();
                    }
                    sss = DateTime.Now - DateTime.Parse(shijian.ToString());
                    // Days holds whole days, so a first start 20 days ago gives 20 and returns
                    // code 001, while 15 days still passes.
                    if (sss.Days > 15)
                    {
                        result = "错误代码001";
                        return result;
                    }
                    //读取系统时间戳
                    string sqt = "   select TypeValues from  Belrator_Sysdata where TypeName='BelratorTimesTamp' ";
                    // The stored timestamp is read from the DbName database and must decrypt and
                    // parse as a date; a missing row, bad hex, wrong key or bad date all end with
                    // code 009.
                    System.Data.DataTable tdt = DBManager.SQLDBManger.getDbHelper(DbName).Query(sqt).Tables[0];
                    try
                    {
                        ss = DateTime.Now - DateTime.Parse(MD5Decrypt(tdt.Rows[0][0].ToString(), "ztsavete"));
                    }
                    catch
                    {
                        result = "错误代码009";
                        return result;
                    }
                    if (sss.Days > 15 && ss.Days > 15)
                    {
                        result = "错误代码001";
                        return result;
                    }
                   
                    // ifbang updates the device if it is already bound and otherwise inserts it;
                    // either success returns code 002.
                    if (ifbang(DbName, IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel,virtualname))
                    {
                        result = "错误代码002";
                        return result;//更新
                    }
                    // This runs only when ifbang reports failure. It stores a new id as DES hex
                    // through InsertUser, which also updates when the IMEI exists; success gives
                    // 002 and failure 003.
                    string Guid = GenerateId();
                    if (InsertUser(DbName, MD5Encrypt(Guid, "guiddddd"), logihnid, loginname, Phonenum, PhoneType, PhoneTel, "", UsePeople, virtualname))
                    {
                        result = "错误代码002";
                        return result;//注册成功
                    }
                    result = "错误代码003";
                    return result;//注册失败
                }
                // Licensed mode: now is cut to whole seconds by a format and parse round trip,
                // then compared with the end time; an end time that does not parse throws, and the
                // catch returns its message.
                DateTime dts = DateTime.Parse(@System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                string st = iftime;
                DateTime dttt = DateTime.Parse(st);
                if (DateTime.Compare(dts, dttt) > 0)
                {
                    result = "错误代码001";
                    return result;//试用过期。
                }
                // stopcount is RegisterUsercount from the license row. Both counts go through
                // int.Parse, so an empty seat count throws and its message is returned.
                string sttts = stopcount;//总共数
                string sttt = GetZhuceCount(DbName, virtualname);//已经注册

                // e.g. 10 seats with 7 registered takes this branch, 10 with 10 takes the next,
                // and 12 registered falls to code 005.
                if (int.Parse(sttts) > int.Parse(sttt))//根据已经注册数判断
                {
                    // With seats left, an already bound device has its fields refreshed through
                    // ifbang; every outcome here, even an exception, returns code 002.
                    if (ifbangding(DbName, Phonenum,virtualname))
                    {
                        try
                        {
                        if (ifbang(DbName, IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel,virtualname))
                        {
                            result = "错误代码002";
                            return result;//更新
                        }
               

                        }
                        catch
                        {
                            result = "错误代码002";
                            return result;
                        }
                        result = "错误代码002";
                        return result;//注册成功
                    }

                    // A new device is inserted by ifbang; if that reports failure, control leaves
                    // the chain and the method returns the empty result.
                    if (ifbang(DbName, IfUpdate, Phonenum, logihnid, loginname, UsePeople, PhoneType, PhoneTel, virtualname))
                    {
                        result = "错误代码002";
                        return result;//更新
                    }
                }
                else if (int.Parse(sttts) == int.Parse(sttt))
                {
                    // With every seat used, only a device that is already bound passes with 002,
                    // and its row is not touched; any other device gets 005.
                    if (ifbangding(DbName, Phonenum,virtualname))
                    {
                        result = "错误代码002";
                        return result;//更新
                    }
                    result = "错误代码005";
                    return result;//已存在
                }
                else
                {
                    // More rows than seats also gives 005.
                    result = "错误代码005";
                    return result;//已存在
                }
            }
            catch (Exception ee)
            {
                return ee.Message;
            }
            return result;
        }
        #endregion

        #region （手机端端方法）成员注册
        /// <summary>
        ///  （手机端端方法）成员注册
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="Guid"></param>
        /// <param name="Loginid"></param>
        /// <param name="UserName"></param>
        /// <param name="Imie"></param>
        /// <param name="PhoneType"></param>
        /// <param name="PhoneTel"></param>
        /// <param name="isstop"></param>
        /// <param name="UsePeople"></param>
        /// <returns></returns>
        public bool InsertUser(string DbName, string Guid, string Loginid, string UserName, string Imie, string PhoneType, string PhoneTel, string isstop, string UsePeople, string virtualname)
        {
            bool result = false;
            string sql = "";
            // The IMEI and virtual name pick between updating the existing row and inserting a new
            // one.
            System.Data.DataTable dt = DBManager.SQLDBManger.getDbHelper(DbName).Query("select * from Belrator_RegisterUser where Imie='" + SafeSql(Imie) + "' and (  Virtual='" + SafeSql(virtualname) + "')  ").Tables[0];
            if (dt.Rows.Count > 0)
            {
                // The update skips rows with deleted = '1' and stamps logindate with today's date.
                // A device whose only row is deleted matches nothing, yet still counts as success,
                // because only a negative count fails.
                string sqlss = " update Belrator_RegisterUser set Loginid='" + SafeSql(Loginid) + "',UserName='" + SafeSql(UserName) + "',UsePeople='" + SafeSql(UsePeople) + "',PhoneType='" + SafeSql(PhoneType) + "',PhoneTel='" + SafeSql(PhoneTel) + "',logindate='" + System.DateTime.Now.ToString("yyyy-MM-dd") + "' where Imie='" + SafeSql(Imie) + "' and (deleted!='1' or deleted is null) and ( Virtual='" + SafeSql(virtualname) + "')    ";
                bool resultt = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(sqlss) < 0 ? false : true;
                if (resultt)
                {
                    result = true;
                }
            }
            else
            {
                // A blank isstop leaves IsStop out of the column list, so the table decides its
                // value.
                if (isstop.Trim() == "")
                {
                    sql = " insert into Belrator_RegisterUser(Virtual,logindate, Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople) values('" + SafeSql(virtualname) + "','" + System.DateTime.Now.ToString("yyyy-MM-dd") + "','" + SafeSql(Guid) + "','" + SafeSql(Loginid) + "','" + SafeSql(UserName) + "','" + SafeSql(Imie) + "','" + SafeSql(PhoneType) + "','" + SafeSql(PhoneTel) + "','" + SafeSql(UsePeople) + "') ";
                }
                else
                {
                    sql = " insert into Belrator_RegisterUser(Virtual,logindate,Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,IsStop,UsePeople) values('" + SafeSql(virtualname) + "','" + System.DateTime.Now.ToString("yyyy-MM-dd") + "','" + SafeSql(Guid) + "','" + SafeSql(Loginid) + "','" + SafeSql(UserName) + "','" + SafeSql(Imie) + "','" + SafeSql(PhoneType) + "','" + SafeSql(PhoneTel) + "','" + SafeSql(isstop) + "','" + SafeSql(UsePeople) + "') ";
                }
                // Insert success needs a positive affected count.
                result = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(sql) > 0 ? true:false;
            }
            return result;
        }
        #endregion

        #region （手机端端方法）判断是否绑定过
        /// <summary>
        /// （手机端端方法）判断是否绑定过
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="imie"></param>
        /// <returns></returns>
        public System.Data.DataTable Getifbang(string DbName, string imie, string name)
        {
            // Returns the first matching row's Guid, Loginid and IsStop, or an empty table when
            // the IMEI is not bound under the virtual name.
            string sql = "select top 1 Guid,Loginid,IsStop from Belrator_RegisterUser where Imie='" + SafeSql(imie) + "' and Virtual='" + SafeSql(name) + "' ";
            System.Data.DataTable dt = DBManager.SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            return dt;
        }
        #endregion

        #region （手机端端方法）更换手机号
        /// <summary>
        /// （手机端端方法）更换手机号
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="imie"></param>
        /// <param name="guid"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public bool update(string DbName, string imie, string guid, string loginid, string name)
        {
            bool result = false;
            // Replaces the IMEI only where Guid, login id and virtual name all match; true only
            // when a row changed.
            string sql = "update Belrator_RegisterUser set Imie='" + SafeSql(imie) + "' where Guid='" + SafeSql(guid) + "' and loginid='" + SafeSql(loginid) + "' and Virtual='" + SafeSql(name) + "' ";
            int i = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(sql);
            if (i > 0)
            {
                result = true;
            }
            return result;
        }
        #endregion

        #region （手机端端方法）是否绑定
        /// <summary>
        /// （手机端端方法）是否绑定
        /// </summary>
        /// <returns></returns>
        public bool ifbangding(string DbName, string imie,string name)
        {
            bool result = false;
            // True when at least one row has this IMEI under the virtual name; a count query
            // returns one row, and the Rows check guards against an empty table.
            string sql = "select count(*) num from Belrator_RegisterUser where Imie='" + SafeSql(imie) + "' and Virtual='" + SafeSql(name) + "' ";
            System.Data.DataTable dt = DBManager.SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// 判断是否绑定
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="imie"></param>
        /// <param name="Loginid"></param>
        /// <param name="UserName"></param>
        /// <param name="UsePeople"></param>
        /// <param name="PhoneType"></param>
        /// <param name="PhoneTel"></param>
        public bool ifbang(string DbName, string IfUpdate, string imie, string Loginid, string UserName, string UsePeople, string PhoneType, string PhoneTel, string name)
        {
            // Updates if the IMEI is bound and inserts if not. Unlike InsertUser, the update also
            // overwrites rows flagged deleted and leaves logindate alone.
            bool result = false;
            string sql = "select count(*) from Belrator_RegisterUser where Imie='" + SafeSql(imie) + "' and Virtual='" + SafeSql(name) + "'  ";
            System.Data.DataTable dt = DBManager.SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    string sqlss = " update Belrator_RegisterUser set Loginid='" + SafeSql(Loginid) + "',UserName='" + SafeSql(UserName) + "',UsePeople='" + SafeSql(UsePeople) + "',PhoneType='" + SafeSql(PhoneType) + "',PhoneTel='" + SafeSql(PhoneTel) + "' where Imie='" + SafeSql(imie) + "' and Virtual='" + SafeSql(name) + "'  ";
                    bool resultt = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(sqlss) < 0 ? false : true;
                    if (resultt)
                    {
                        result = true;
                    }
                }
                else
                {
                    // The generated id holds only hex digits, so it goes into the statement
                    // without SafeSql and unencrypted, unlike the id Register passes to
                    // InsertUser.
                    string Guid = GenerateId();

                    sql = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople,logindate,Virtual) values('" + Guid + "','" + SafeSql(Loginid) + "','" + SafeSql(UserName) + "','" + SafeSql(imie) + "','" + SafeSql(PhoneType) + "','" + SafeSql(PhoneTel) + "','" + SafeSql(UsePeople) + "','" + System.DateTime.Now.ToString("yyyy-MM-dd") + "','" + SafeSql(name) + "') ";
                    // Either branch counts as success unless the affected count is negative.
                    bool resultt = DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql(sql) < 0 ? false : true;
                    if (resultt)
                    {
                        result = true;
                    }

                }
            }
            return result;
        }
        #endregion

    #region （手机端端方法）加密
    /// <summary>
    ///  （手机端端方法）加密
    /// </summary>
    /// <param name="CDKEY"></param>
    /// <param name="Key"></param>
    /// <returns></returns>
    public string MD5Encrypt(string CDKEY, string sKey)
    {
        // Uses DES with the provider's default CBC mode and PKCS7 padding. Key and IV are both the
        // ASCII bytes of sKey, which must be 8 bytes long or the Key setter throws. Input is
        // encoded with the system default code page.
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        byte[] inputByteArray = Encoding.Default.GetBytes(CDKEY);
        //////建立加密对象的密钥和偏移量 

        DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);

        DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);

        MemoryStream ms = new MemoryStream();

        CryptoStream cs = new CryptoStream(ms, DES.CreateEncryptor(), CryptoStreamMode.Write);

        cs.Write(inputByteArray, 0, inputByteArray.Length);

        cs.FlushFinalBlock();

        StringBuilder ret = new StringBuilder();

        foreach (byte b in ms.ToArray())
        {
            // Two uppercase hex characters per byte; e.g. 8 input bytes gain a full padding block,
            // giving 16 bytes and 32 characters.
            ret.AppendFormat("{0:X2}", b);
        }
        ret.ToString();
        //返回字符串 
        return ret.ToString();
    }
    #endregion

    #region （手机端端方法）获取网卡地址
    /// <summary>
    /// （手机端端方法）拿到网卡地址
    /// </summary>
    /// <returns></returns>
    public string GetPCMACaddress(string name)
    {
        // Builds a machine code: the GUID value stored under the current user's key for this name,
        // followed by the MAC addresses of PCI Ethernet and Wi-Fi adapters. Any error is swallowed
        // and whatever was built so far is returned.
        string Code = "";

        try
        {

            //获得机器码
            Microsoft.Win32.RegistryKey EqRegistry = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(
                "Software\\WGUID\\"+name);
            if (EqRegistry != null)
            {
                object rk = EqRegistry.GetValue("GUID");
                if (rk == null)
                {
                    Code = Code + "";
                }
                else
                {
                    if (rk.ToString() != "")
                    {
                        Code = Code + rk.ToString();
                    }
                }
            }

            // The Windows network adapter class key; each interface Id has a Connection subkey
            // beneath it holding PnpInstanceID.
            const string network = @"SYSTEM\CurrentControlSet\Control\Network\{4D36E972-E325-11CE-BFC1-08002BE10318}\";

            string macAddresses = string.Empty;
            try
            {

                NetworkInterface[] fNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

                foreach (NetworkInterface ni in fNetworkInterfaces)
                {
                    // Only Ethernet and Wi-Fi adapters that report a non-empty physical address
                    // are considered.
                    if ((ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                          || ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                         && ni.GetPhysicalAddress().ToString().Length != 0)
                    {
                        string registryLocation = network + ni.Id + @"\Connection";
                        RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryLocation, false);
                        if (rk != null)
                        {
                            string pnpInstanceID = rk.GetValue("PnpInstanceID", "").ToString();
                            int mediaSubType = Convert.ToInt32(rk.GetValue("MediaSubType", 0));
                            // An adapter whose PnpInstanceID does not contain PCI adds nothing to
                            // the code.
                            if (pnpInstanceID.Length > 3 && pnpInstanceID.IndexOf("PCI") >= 0)
                            {
                                // PhysicalAddress.ToString gives plain hex such as 001122AABBCC,
                                // and the addresses are joined in enumeration order.
                                macAddresses += ni.GetPhysicalAddress().ToString();
                            }
                        }

                    }
                }
            }
            catch (Exception)
            { }
            Code = Code + macAddresses.Replace(":", "");
        }
        catch
        {
        }
        return Code;
    }



    #endregion

    #region （手机端端方法）解密
    /// <summary>
    ///  （手机端端方法）解密
    /// </summary>
    /// <param name="CDKEY"></param>
    /// <param name="sKey"></param>
    /// <returns></returns>
    public string MD5Decrypt(string CDKEY, string sKey)
    {
        // Reverses MD5Encrypt with the same key and IV rules. Register relies on this when it
        // reads the stored timestamp.
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

        // Each pair of hex characters becomes one byte; with an odd length the last character is
        // dropped.
        byte[] inputByteArray = new byte[CDKEY.Length / 2];
        for (int x = 0; x < CDKEY.Length / 2; x++)
        {
            int i = (Convert.ToInt32(CDKEY.Substring(x * 2, 2), 16));
            inputByteArray[x] = (byte)i;
        }

        //建立加密对象的密钥和偏移量，此值重要，不能修改
        DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);

        DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);

        MemoryStream ms = new MemoryStream();

        CryptoStream cs = new CryptoStream(ms, DES.CreateDecryptor(), CryptoStreamMode.Write);

        cs.Write(inputByteArray, 0, inputByteArray.Length);

        // Wrong key, damaged data or bad padding throws here, and Register turns that into code
        // 009.
        cs.FlushFinalBlock();

        StringBuilder ret = new StringBuilder();

        // Decodes with the same default code page MD5Encrypt used.
        return System.Text.Encoding.Default.GetString(ms.ToArray());

    }
    #endregion

        #region （手机端端方法）是否服务器授权是否停用
        /// <summary>
        /// （手机端端方法）是否服务器授权是否停用
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public string GetIfISSTOP(string DbName, string name)
        {
            string result = "";
            // Returns the trimmed IsStop of the first license row, or "" when there is none.
            string sql = "select IsStop from Belrator_Data where Virtual='" + SafeSql(name) + "' ;  ";
            System.Data.DataTable dtWodt = DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            if (dtWodt.Rows.Count > 0)
            {
                result = dtWodt.Rows[0][0].ToString().Trim();
            }
            return result;
        }
        #endregion

        #region （手机端端方法）是否服务器授权限制时间
        /// <summary>
        /// （手机端端方法）是否服务器授权限制时间
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public string GetIfRegister(string DbName, string name)
        {
            string result = "";
            // A NULL end time converts to "" through DBNull.ToString, and Register treats that the
            // same as a missing row: it uses the 15-day window.
            string sql = "select RegisterEndTime from Belrator_Data where Virtual='" + SafeSql(name) + "' ;  ";
            System.Data.DataTable dtWodt = DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            if (dtWodt.Rows.Count > 0)
            {
                result = dtWodt.Rows[0][0].ToString().Trim();
            }
            return result;
        }
        #endregion

        #region （手机端端方法）查询授权表是否存在
        /// <summary>
        /// 查询授权表是否存在
        /// </summary>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public bool GetRegister(string DbName)
        {
            string rval = "-1";
            // Same sysobjects check as GetRegisterr; this is the one Register calls.
            string sqlif = "Select Count(*) From sysobjects where name='" + "Belrator_Data" + "'";
            rval = DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").sqltoname(sqlif, 0);
            return rval == "0" ? false : true;
        }
        #endregion


        #region （手机端端方法）判断设备是否已经注册过
        /// <summary>
        ///  （手机端端方法）判断设备是否已经注册过
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="IfUpdate"></param>
        /// <param name="Phonenum"></param>
        /// <param name="Loginid"></param>
        /// <param name="UserName"></param>
        /// <param name="UsePeople"></param>
        /// <param name="PhoneType"></param>
        /// <param name="PhoneTel"></param>
        /// <returns></returns>
        public bool ifbangg(string DbName, string IfUpdate, string imie, string Loginid, string UserName, string UsePeople, string PhoneType, string PhoneTel, string name)
        {
            bool result = false;
            // Only imie and name shape this read-only count, so no row is written, unlike ifbang.
            string sql = "select count(*) from Belrator_RegisterUser where Imie='" + SafeSql(imie) + "'  and  Virtual  ='" + SafeSql(name) + "'  ";
            System.Data.DataTable dt = DBManager.SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion
        #region （手机端端方法）是否存在已经立制的手机
        /// <summary>
        /// （手机端端方法）是否存在已经立制的手机
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="Phonenum"></param>
        /// <returns></returns>
        public bool iflizhi(string DbName, string Phonenum, string name)
        {
            bool result = false;
            // Looks only at the first returned row and is true only when deleted is exactly "1";
            // with several rows for one IMEI, the unordered result decides which row is tested.
            string sql = " select deleted from Belrator_RegisterUser where Imie='" + SafeSql(Phonenum) + "'  and (  Virtual='" + SafeSql(name) + "')  ";
            System.Data.DataTable dt = DBManager.SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString() == "1")
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion


    }
}
