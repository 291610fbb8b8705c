/*
 * Manages registration of mobile devices, keyed by the Imie column, against a license record.
 * Device rows live in Belrator_RegisterUser in the database named by DbName, and the single
 * license row in Belrator_Data is always read through the "RalmevelSystemData" helper. Every
 * statement is built by string concatenation, and each caller-supplied value passes through
 * SqlText first. Register is the login check: it looks at removal state, reads license end time,
 * trial start, allowed user count and hardware info, then inserts or refreshes the device row
 * through ifbang or InsertUser and returns a code string. Many queries skip rows with a non-empty
 * Virtual, and many also skip rows with deleted='1'.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Linq;
using DBUtility;
using DBUtility.DBManager;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Data;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 手机移动端注册相关接口
    /// </summary>
    public class NEWBelrator_Data
    {
        /// <summary>
        /// 软件移除
        /// </summary>
        /// <param name="Guid"></param>
        /// <returns></returns>
        public bool deleted(string DbName, string Guid, string deleted)
        {
            // Sets Deleted to the given value for the row with this Guid, touching only rows whose
            // Virtual is null or empty.
            string strsql = " update Belrator_RegisterUser set Deleted='" + SqlText(deleted) + "' WHERE Guid='" + SqlText(Guid) + "' and (Virtual is null or Virtual='') ";
            int num = SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql);
            // Only a negative ExecuteSql result counts as failure, so a Guid that matches no row
            // (result 0) still returns true.
            if (num < 0)
                return false;
            else
                return true;
        }

        /// <summary>
        ///获取已移除的信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, int pageSize, int pIndex, ref int recordCount, string order)
        {
            // Each non-empty filter adds an "and ... like '%value%'" clause, so with every filter
            // empty all non-virtual rows match.
            string where = "";
            if (!string.IsNullOrEmpty(name))
            {
                where += " and  UserName like '%" + SqlText(name) + "%'";
            }
            if (!string.IsNullOrEmpty(type))
            {
                where += " and  PhoneType like '%" + SqlText(type) + "%'";
            }
            if (!string.IsNullOrEmpty(tel))
            {
                where += " and  PhoneTel like '%" + SqlText(tel) + "%'";
            }
            if (!string.IsNullOrEmpty(imie))
            {
                where += " and  Imie like '%" + SqlText(imie) + "%'";
            }

            // The count uses the same filter as the page query, so recordCount matches the rows
            // that paging walks through.
            string strSql = " select count(*) from Belrator_RegisterUser where 1=1    " + where + "  and (Virtual is null or Virtual='');";

            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];

            // A count query always returns one row, so reading the first cell is safe to parse.
            recordCount = int.Parse(dt.Rows[0][0].ToString());

            // Pages are numbered from 1 and ordered by num: the inner TOP skips
            // pageSize*(pIndex-1) rows. For example pageSize 20 and pIndex 3 excludes the first 40
            // nums and takes the next 20, while pIndex 1 gives TOP 0, so nothing is skipped.
            strSql = " select top " + pageSize + "  * from Belrator_RegisterUser where 1=1   and num  not in( select top "
                                   + pageSize * (pIndex - 1) + " num from  Belrator_RegisterUser  where 1=1  and (Virtual is null or Virtual='') " + where + " order by num ) and (Virtual is null or Virtual='') " + where + "  order by num";


            return SQLDBManger.getDbHelper(DbName).Query(strSql.ToString()).Tables[0];


        }

        /// <summary>
        /// 获取当前的注册信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetRegister(string DbName, string where)
        {
            // The caller's where text is appended as raw SQL and must start with " and". In SQL,
            // deleted!='1' is not true for NULL, so rows with a null Deleted are left out here,
            // unlike queries that add "or deleted is null".
            string strSql = "select * from Belrator_RegisterUser where 1=1    " + where + "  and deleted!='1' and (Virtual is null or Virtual='')  order by num ";
            DataTable table = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];
            return table;
        }

        /// <summary>
        /// 修改USERBY  PHONE  PHONETEL
        /// </summary>
        /// <returns></returns>
        public bool UpdateUser(string DbName, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL)
        {
            bool b = false;
            // Stamps logindate as today in yyyy-MM-dd text and changes only active, non-virtual
            // rows for the GUID.
            string strSql = " UPDATE  Belrator_RegisterUser  SET USEPEOPLE='" + SqlText(USEPEOPLE) + "',PHONETYPE='" + SqlText(PHONETYPE) + "',PHONETEL='" + SqlText(PHONETEL) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' WHERE GUID='" + SqlText(GUID) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";
            // Returns true only when at least one row was changed, unlike deleted and
            // UpdateUserUpID, which accept zero.
            b = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql) > 0;
            return b;
        }

        /// <summary>
        /// 获取系统数据库信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetData(string DbName)
        {


            DataTable dt = new DataTable();
            // TOP 1 without ORDER BY picks an arbitrary license row if several exist. DbName is
            // ignored and the system-data helper is used instead.
            string strSql = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Data where (Virtual is null or Virtual='') ";
            dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(strSql).Tables[0];
            return dt;
        }

        /// <summary>
        /// 判断Belrator_Data表是否存在   如果存在返回true  不存在返回false
        /// </summary>
        /// <returns></returns>
        public bool GetRegisterr(string DbName)
        {
            string recordCount = "-1";
            // Checks whether the table exists by counting sysobjects entries named Belrator_Data.
            string strSql = "Select Count(*) From sysobjects where name='Belrator_Data'";
            recordCount = SQLDBManger.getDbHelper("RalmevelSystemData").sqltoname(strSql, 0);
            // Any result other than the exact text "0" counts as present.
            return recordCount == "0" ? false : true;
        }


        /// <summary>
        /// 根据条件获取被禁用用户信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel)
        {
            // Trim is called on every argument, so none of them may be null. Values are trimmed
            // both for the empty test and for the LIKE pattern.
            string where = "";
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

            // Same row rules as GetRegister(string, string): NULL deleted values are excluded by
            // deleted!='1'.
            string strSql = "select * from Belrator_RegisterUser where 1=1    " + where + "  and deleted!='1' and (Virtual is null or Virtual='')  order by num ";
            DataTable table = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];
            return table;


        }

        public bool UpdateOne(string DbName, string imie)
        {
            bool b = false;


            // Removes the device's active, non-virtual rows outright rather than flagging them as
            // deleted.
            string strSql = "delete from  Belrator_RegisterUser where imie='" + SqlText(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')   ";
            int i = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql);
            // Zero deleted rows still yields true; only a negative result is a failure.
            if (i >= 0)
            {
                b = true;
            }
            else
            {
                b = false;
            }

            return b;

        }




        /// <summary>
        /// 修改UpID 第一次发送他的GUID  第二次就修改为 发送的UpID
        /// </summary>
        /// <returns></returns>
        public bool UpdateUserUpID(string DbName, string Guid, string upid)
        {

            // Writes UpID for the active, non-virtual row with this Guid.
            string strsql = " update Belrator_RegisterUser set UpID='" + SqlText(upid) + "' WHERE Guid='" + SqlText(Guid) + "' and (deleted!='1' or deleted is null)  and (Virtual is null or Virtual='')  ";
            int num = SQLDBManger.getDbHelper(DbName).ExecuteSql(strsql);

            // As in deleted, an unmatched Guid returns true because only a negative count is
            // treated as failure.
            if (num < 0)
                return false;
            else
                return true;
        }


        /// <summary>
        ///获取当前的注册信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetDataa(string DbName)
        {


            DataTable dt = new DataTable();
            // Runs the same query as GetData, against the fixed "RalmevelSystemData" helper
            // regardless of DbName.
            string strSql = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Data where (Virtual is null or Virtual='') ";
            dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(strSql).Tables[0];
            return dt;



        }

        /// <summary>
        ///获取当前的注册用户数量
        /// </summary>
        /// <returns></returns>
        public string GetZhuceCount(string DbName)
        {
            string dt = "";


            // Counts devices that are not removed (deleted null or not '1') and not virtual.
            // Register compares this figure with RegisterUsercount.
            string strSql = " select count(*) num  from Belrator_RegisterUser where (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";

            // The count is returned as text, and the caller parses it with int.Parse.
            dt = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0].Rows[0][0].ToString();



            return dt;





        }


        /// <summary>
        /// 生成长度为16的唯一值 作为PRIMARYKEY
        /// </summary>
        /// <returns></returns>
        private string GenerateId()
        {
            // Starts at 1 so the product over the 16 GUID bytes can build up. Each byte
            // contributes byte+1, which is at least 1.
            Int64 value = 1;
            foreach (byte item in Guid.NewGuid().ToByteArray())
            {
                // The product of 16 factors up to 256 can exceed Int64; in an unchecked context it
                // wraps.
                value *= item + 1;
            }
            // Subtracting the current Ticks and formatting as lowercase hex gives at most 16
            // digits. For example, a product of 0x10000 minus ticks of 0x1000 prints "f000", and a
            // negative difference prints as its 16-digit two's-complement form.
            return string.Format("{0:x}", value - DateTime.Now.Ticks);
        }


        /// <summary>
        /// 判断是否已经过了试用期
        /// </summary>
        /// <returns></returns>
        public string GetShiyong(string DbName)
        {
            string str = "";
            // Reads FirstStartTime, the trial start that Register parses with DateTime.Parse when
            // no end time is set.
            string strSql = "select FirstStartTime from Belrator_Data where (Virtual is null or Virtual='');  ";
            DataTable table = SQLDBManger.getDbHelper("RalmevelSystemData").Query(strSql).Tables[0];
            // With no license row the result stays empty.
            if (table.Rows.Count > 0)
            {
                str = table.Rows[0][0].ToString();
            }
            return str;
        }


        public DataTable GetUserLife(string DbName)
        {
            // Returns the RegisterEndTime table as is; callers must handle the case of zero rows.
            string strSql = @"select RegisterEndTime from Belrator_Data where (Virtual is null or Virtual='');  ";
            DataTable ds = SQLDBManger.getDbHelper("RalmevelSystemData").Query(strSql).Tables[0];
            return ds;
        }


        /// <summary>
        /// 判断是否是禁用用户
        /// </summary>
        /// <param name="Phonenum"></param>
        /// <returns></returns>
        public bool iflizhi(string DbName, string Phonenum)
        {


            bool xt = false;
            //查询移动端的用户表是否存在
            string strSql = " select deleted from Belrator_RegisterUser where Imie='" + SqlText(Phonenum) + "'   ";
            DataTable userbang = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];

            // Only the first returned row is examined, and only the text "1" in deleted marks the
            // device as disabled.
            if (userbang.Rows.Count > 0)
            {
                //判断IMIE存不存在
                if (userbang.Rows[0][0].ToString() == "1")
                {
                    xt = true;
                }

            }

            return xt;


        }

        /// <summary>
        ///  登陆时 进行校验  （通过注册表）
        /// </summary>
        /// <param name="DeviceID"></param>
        /// <param name="LoginID"></param>
        /// <param name="LoginName"></param>
        /// <returns></returns>
        public string Register(string DbName, string DeviceID, string LoginID, string LoginName)
        {
            // str1 holds the trial start, str2 the license end time, str3 the registered hardware
            // info and str4 the allowed user count; all stay empty if Belrator_Data is absent.
            string strresult = "";
            string deleted = "";
            string str1 = "";
            string str2 = "";
            string str3 = "";
            string str4 = "";

            //如果该设备被移除
            if (ifbangg(DbName, DeviceID))
            {
                // A device that has any row and whose first row has deleted='1' is refused with
                // "错误代码006" before any license check.
                if (iflizhi(DbName, DeviceID))
                {
                    strresult = "错误代码006";
                    return strresult;
                }

            }

            //是否已绑定注册
            if (GetRegister(DbName))
            {
                deleted = GetIfISSTOP(DbName);
                // An empty RegisterEndTime leaves str2 empty, which sends the login down the trial
                // branch below.
                str2 = GetIfRegister(DbName);
                str1 = GetShiyong(DbName);
                // GetData supplies RegisterHardWareInfo and RegisterUsercount from the first
                // license row.
                DataTable dt = GetData(DbName);
                if (dt.Rows.Count > 0)
                {
                    str3 = dt.Rows[0]["RegisterHardWareInfo"].ToString();
                    str4 = dt.Rows[0]["RegisterUsercount"].ToString();
                }


            }
            //如果是没有注册的    为15天试用周期
            if (str2 == "")
            {
                // With no end time, str1 is parsed; an empty str1 makes DateTime.Parse throw out
                // of Register. The cast truncates days: 15.9 days gives 15 and passes, while 16.2
                // days gives 16 and returns "错误代码001".
                if ((int)(DateTime.Now - DateTime.Parse(str1.ToString())).TotalDays > 15)
                {
                    strresult = "错误代码001";
                    return strresult;
                }
                else
                {
                    // ifbang refreshes the login fields of an active row for this device, or
                    // inserts one with the new GUID. A true result returns "错误代码002".
                    string GUID = GenerateId();
                    if (ifbang(DbName, GUID, DeviceID, LoginID, LoginName))
                    {
                        strresult = "错误代码002";
                        return strresult;
                    }
                    else
                    {
                        // Runs only if ifbang returned false. InsertUser is tried with a fresh
                        // GUID; success also gives "错误代码002" and failure gives "错误代码003".
                        GUID = GenerateId();
                        if (InsertUser(DbName, GUID, DeviceID, LoginID, LoginName))
                        {
                            strresult = "错误代码002";
                            return strresult;
                        }
                        else
                        {
                            strresult = "错误代码003";
                            return strresult;
                        }
                    }

                }
            }
            else
            {

                // Formatting and reparsing the current time drops fractions of a second before
                // comparing with the end time.
                DateTime dt1 = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                string aa = str2;
                DateTime dt2 = DateTime.Parse(aa);
                // A current time later than RegisterEndTime means the license has expired, giving
                // "错误代码001".
                if (DateTime.Compare(dt1, dt2) > 0)// dt1 > dt2  dt1的时间大于dt2
                {
                    strresult = "错误代码001";
                    return strresult;
                }

                // Any exception below, such as int.Parse on an empty AllowCount, is swallowed, and
                // the method falls through to return the empty strresult.
                try
                {
                    string AllowCount = "";
                    string ExistCount = "";
                    string PCHardWareInfomation = "";
                    string PCHardWareInfomation2 = "";

                    try
                    {
                        //验证用户数
                        AllowCount = str4;
                        // The active, non-virtual device count compared with the allowed count
                        // below.
                        ExistCount = GetZhuceCount(DbName);
                        //验证电脑硬件信息是否一致
                        PCHardWareInfomation = str3;

                    }
                    catch { }
                    PCHardWareInfomation2 = str3;


                    // Room is left for another device, for example an allowed count of 10 against
                    // 9 existing.
                    if (int.Parse(AllowCount) > int.Parse(ExistCount))
                    {
                        // Both paths call ifbang to update or insert the device row and return
                        // "错误代码002" whatever ifbang reports.
                        try
                        {

                            //验证电脑硬件信息


                            if (ifbangding(DbName, DeviceID))
                            {
                                string GUID = GenerateId();
                                bool isok = ifbang(DbName, GUID, DeviceID, LoginID, LoginName);
                                bool retint = true;
                                if (retint)
                                {
                                    strresult = "错误代码002";
                                    return strresult;
                                }

                                strresult = "错误代码002";
                                return strresult;

                            }
                            // Reached for a device with no active row: ifbang inserts it with a
                            // new GUID.
                            string GUID1 = GenerateId();
                            bool isok1 = ifbang(DbName, GUID1, DeviceID, LoginID, LoginName);
                            strresult = "错误代码002";
                            return strresult;

                        }
                        catch (Exception)
                        {
                        }
                    }
                    else if (int.Parse(AllowCount) == int.Parse(ExistCount)) //判断标识信息是否一致，一致则++=1 
                    {
                        // At capacity (for example 10 allowed, 10 existing) only an already active
                        // device is accepted, with no write; a new device gets "错误代码005".
                        if (ifbangding(DbName, DeviceID))
                        {
                            strresult = "错误代码002";
                            return strresult;
                        }
                        else
                        {
                            strresult = "错误代码005";
                            return strresult;
                        }
                    }
                    else
                    {
                        // More existing devices than allowed refuses every login with "错误代码005".
                        strresult = "错误代码005";
                        return strresult;
                    }
                }
                catch (Exception)
                {


                }



                // Reached only when an exception was swallowed above, returning an empty string.
                return strresult;
            }
        }


        /// <summary>
        /// Belrator_RegisterUser      加入到注册数据库中  
        /// </summary>
        /// <param name="DeviceID"></param>
        /// <param name="LoginID"></param>
        /// <param name="LoginName"></param>
        /// <returns></returns>
        public bool InsertUser(string DbName, string Guid, string DeviceID, string LoginID, string LoginName)
        {
            string tmNow = DateTime.Now.ToString("yyyy-MM-dd"); ;
            bool ok = false;
            string strSql = "";
            // Looks for any row with this Imie, including removed and virtual rows.
            DataTable userbang = SQLDBManger.getDbHelper(DbName).Query("select * from Belrator_RegisterUser where Imie='" + SqlText(DeviceID) + "' ").Tables[0];

            if (userbang.Rows.Count > 0)
            {
                // The update only touches active rows, so for a device whose only row is removed
                // it changes nothing.
                strSql = " update Belrator_RegisterUser set Loginid='" + SqlText(LoginID) + "',UserName='" + SqlText(LoginName) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where Imie='" + SqlText(DeviceID) + "' and (deleted!='1' or deleted is null)   ";
                // That no-op still returns true, because only a negative count is a failure.
                bool retint = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql) < 0 ? false : true;

                if (retint)
                {
                    ok = true;
                }

            }
            else
            {
                // New rows get empty phone fields and Virtual '', so the non-virtual filters
                // elsewhere include them.
                strSql = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople,logindate,Virtual) values('" + SqlText(Guid) + "','" + SqlText(LoginID) + "','" + SqlText(LoginName) + "','" + SqlText(DeviceID) + "','','','','" + tmNow + "','') ";
                // An insert succeeds only when ExecuteSql reports more than zero rows.
                ok = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql) > 0;

            }
            return ok;
        }




        /// <summary>
        ///Belrator_RegisterUser获取信息
        /// </summary>
        /// <param name="imie"></param>
        /// <returns></returns>
        public DataTable Getifbang(string DbName, string imie)
        {
            // Returns at most one active, non-virtual row, with Guid, Loginid and IsStop, for the
            // device.
            string strSql = "select top 1 Guid,Loginid,IsStop from Belrator_RegisterUser where Imie='" + SqlText(imie) + "' and (deleted!='1' or deleted is null) and (Virtual is null or Virtual='')  ";


            DataTable table = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];




            return table;
        }

        /// <summary>
        /// 第一次登陆时  更新Belrator_RegisterUser数据库   加入GUID
        /// </summary>
        /// <param name="imie"></param>
        /// <param name="guid"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public bool update(string DbName, string imie, string guid, string loginid)
        {
            bool flag = false;
            // Sets Imie on the active, non-virtual row identified by both Guid and loginid. It
            // returns true only if a row changed.
            string strSql = "update Belrator_RegisterUser set Imie='" + SqlText(imie) + "' where Guid='" + SqlText(guid) + "' and loginid='" + SqlText(loginid) + "' and (deleted!='1' or deleted is null)  and (Virtual is null or Virtual='')   ";
            int rows = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql);
            if (rows > 0)
            {
                flag = true;
            }
            return flag;
        }



        /// <summary>
        /// 判断Belrator_RegisterUser数据库中是否存在该设备（未移除）
        /// </summary>
        /// <param name="imie"></param>
        /// <returns></returns>
        public bool ifbangding(string DbName, string imie)
        {
            bool flag = false;
            // Counts active rows for the Imie without any Virtual filter.
            string strSql = "select count(*) num from Belrator_RegisterUser where Imie='" + SqlText(imie) + "' and (deleted!='1' or deleted is null)    ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];
            // A count query returns a row, so the decision rests on the parsed count being above
            // zero.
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
        /// 判断Belrator_RegisterUser数据库是否存在设备
        /// </summary>
        /// <param name="DeviceID"></param>
        /// <returns></returns>
        public bool ifbangg(string DbName, string DeviceID)
        {
            bool flag = false;
            // Counts every row for the device, removed ones included, so Register can tell removed
            // devices from unknown ones.
            string strSql = "select count(*) from Belrator_RegisterUser where Imie='" + SqlText(DeviceID) + "'   ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];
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
        /// 如果没有       更新 Belrator_RegisterUser 此sql必须有 Belrator_RegisterUser
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="guid"></param>
        /// <param name="DeviceID"></param>
        /// <param name="LoginID"></param>
        /// <param name="LoginName"></param>
        /// <returns></returns>
        public bool ifbang(string DbName, string guid, string DeviceID, string LoginID, string LoginName)
        {
            bool flag = false;
            // Counts only active rows, so a device whose rows are all removed falls to the insert
            // branch and gains a new row.
            string strSql = "select count(*) from Belrator_RegisterUser where Imie='" + SqlText(DeviceID) + "' and (deleted!='1' or deleted is null)  ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    // Refreshes Loginid, UserName and logindate on the device's active rows,
                    // keeping the existing Guid.
                    string strSql2 = " update Belrator_RegisterUser set Loginid='" + SqlText(LoginID) + "',UserName='" + SqlText(LoginName) + "',logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where Imie='" + SqlText(DeviceID) + "' and (deleted!='1' or deleted is null)   ";
                    bool retint = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql2) < 0 ? false : true;

                    if (retint)
                    {
                        flag = true;
                    }


                }
                else
                {
                    // Inserts with the caller's guid and empty phone fields.
                    string strSql2 = " insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople,logindate,Virtual) values('" + SqlText(guid) + "','" + SqlText(LoginID) + "','" + SqlText(LoginName) + "','" + SqlText(DeviceID) + "','','','','" + DateTime.Now.ToString("yyyy-MM-dd") + "','') ";
                    // Both branches treat any non-negative ExecuteSql result as success.
                    bool retint = SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql2) < 0 ? false : true;

                    if (retint)
                    {
                        flag = true;
                    }

                }
            }
            return flag;
        }

        public string GetPCMACaddress()
        {

            // Builds a machine string: the registry value first, then the adapter addresses
            // appended.
            string bkK = "";
            try
            {
                // CreateSubKey opens the key under the current user or creates it if missing, so a
                // first run finds no GUID value.
                Microsoft.Win32.RegistryKey wlTGUID = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\WGUID\WID");
                if (wlTGUID != null)
                {
                    object objwlTGUID = wlTGUID.GetValue("GUID");
                    if (objwlTGUID == null)
                    {
                        bkK = bkK ?? "";
                    }
                    else
                    {
                        // A non-empty stored GUID becomes the start of the result.
                        if (objwlTGUID.ToString() != "")
                        {
                            bkK += objwlTGUID.ToString();
                        }
                    }
                }
                //版卡真实的MAC地址是在网卡硬件中的，一般从铭牌上能看到，但是我们可以访问网卡驱动，在注册表那肯定会有母版的记录。

                //你可以进入以下键和子键下查找
                string registryKey = @"SYSTEM\CurrentControlSet\Control\Network\{4D36E972-E325-11CE-BFC1-08002BE10318}\";
                // Collects physical addresses of the qualifying adapters, concatenated with no
                // separator in enumeration order.
                string MoBan = String.Empty;

                try
                {
                    NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
                    foreach (NetworkInterface adapter in adapters)
                    {
                        // Only Ethernet and Wi-Fi adapters with a non-empty physical address are
                        // considered.
                        if ((adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet || adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) &&
                            adapter.GetPhysicalAddress().ToString().Length != 0)
                        {
                            string fRegistryKey = registryKey + adapter.Id + @"\Connection";
                            // Each adapter's Connection key sits under the network class key,
                            // using the adapter Id; the key is opened read-only.
                            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(fRegistryKey, false);
                            if (rk != null)
                            {
                                string fPnpInstanceID = rk.GetValue("PnpInstanceID", "").ToString();
                                int fMediaSubType = Convert.ToInt32(rk.GetValue("MediaSubType", 0));
                                // Only adapters whose PnpInstanceID contains "PCI" are kept, so
                                // adapters with other instance IDs are skipped.
                                if (fPnpInstanceID.Length > 3 &&
                                    fPnpInstanceID.IndexOf("PCI") > -1)
                                {
                                    MoBan += adapter.GetPhysicalAddress().ToString();
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Whatever addresses were collected before any error in the loop are still
                // appended.
                bkK += MoBan.Replace(":", "");
            }
            catch { }
            // The outer catch returns whatever had been built when a registry or adapter call
            // failed.
            return bkK;
        }


        /// <summary>
        /// 判断是否被停用（后台停用）
        /// </summary>
        /// <returns></returns>
        public string GetIfISSTOP(string DbName)
        {
            string Allcount = "";
            // Returns the first license row's IsStop trimmed, or empty when no non-virtual row
            // exists.
            string strSql = "select IsStop from Belrator_Data where (Virtual is null or Virtual='');  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                Allcount = dt.Rows[0][0].ToString().Trim();
            }
            return Allcount;
        }

        public string GetIfRegister(string DbName)
        {
            string Allcount = "";
            // An empty result means no end time is set, which Register treats as an unregistered
            // trial.
            string strSql = "select RegisterEndTime from Belrator_Data where (Virtual is null or Virtual='');  ";
            DataTable dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                Allcount = dt.Rows[0][0].ToString().Trim();
            }
            return Allcount;
        }

        /// <summary>
        /// 判断Belrator_Data表是否存在   如果存在返回true  不存在返回false
        /// </summary>
        /// <returns></returns>
        public bool GetRegister(string DbName)
        {
            string recordCount = "-1";
            // The same existence check as GetRegisterr; Register calls this overload to decide
            // whether to read license values.
            string strSql = "Select Count(*) From sysobjects where name='Belrator_Data' ";
            recordCount = SQLDBManger.getDbHelper("RalmevelSystemData").sqltoname(strSql, 0);
            return recordCount == "0" ? false : true;
        }

        /// <summary>
        /// 向Belrator_RegisterUser注册表添加信息
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public bool SubmitPhoneInfo(Model.JsonClass.ReqJsonSubmitPhoneInfo json)
        {
            // Works like ifbang but also writes PhoneType, PhoneTel and UsePeople from the
            // request, and takes the database name from the request.
            bool ok = false;

            // Counts only active rows for the device, so a device that has only removed rows gets
            // a fresh row.
            string strSql = "select count(*) from Belrator_RegisterUser where Imie='" + SqlText(json.DeviceID) + "' and (deleted!='1' or deleted is null)  ";
            DataTable dt = SQLDBManger.getDbHelper(json.DbName).Query(strSql).Tables[0]; ;

            if (dt.Rows.Count > 0)
            {
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    // The CR LF and spaces inside the literal are just whitespace in the SQL
                    // between SET items.
                    strSql = @" update Belrator_RegisterUser set Loginid='" + SqlText(json.LoginID) + "',UserName='" + SqlText(json.LoginName)
                        + "',\r\n                                                            PhoneType='" + SqlText(json.PhoneType) + "',PhoneTel='" + SqlText(json.PhoneTel) + "',UsePeople='" + SqlText(json.UsePeople) + "',\r\n                                                            logindate='" + DateTime.Now.ToString("yyyy-MM-dd") + "' where Imie='" + SqlText(json.DeviceID) + "' and (deleted!='1' or deleted is null)   ";

                    bool retint = SQLDBManger.getDbHelper(json.DbName).ExecuteSql(strSql) < 0 ? false : true;

                    if (retint)
                    {
                        ok = true;
                    }

                }
                else
                {
                    // The generated Guid is hex text from GenerateId, so it is concatenated
                    // without SqlText.
                    string Guid = GenerateId();
                    strSql = @" insert into Belrator_RegisterUser(Guid,Loginid,UserName,Imie,PhoneType,PhoneTel,UsePeople,logindate,Virtual) values
                                    ('" + Guid + "','" + SqlText(json.LoginID) + "','" + SqlText(json.LoginName) + "','" + SqlText(json.DeviceID) + "','" + SqlText(json.PhoneType) + @"',
                                    '" + SqlText(json.PhoneTel) + "','" + SqlText(json.UsePeople) + "','" + DateTime.Now.ToString("yyyy-MM-dd") + "','') ";

                    // As in the update branch, any non-negative result counts as success.
                    bool retint = SQLDBManger.getDbHelper(json.DbName).ExecuteSql(strSql) < 0 ? false : true;

                    if (retint)
                    {
                        ok = true;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Doubles each single quote so the value stays inside its quoted literal; for example
            // it's becomes it''s. A null input returns null, which string concatenation then adds
            // as empty text.
            return value == null ? null : value.Replace("'", "''");
        }


    }
}
