/*
 * Reads and writes registration data through DbHelperSQL by building T-SQL text, most of it keyed
 * by a Virtual name, across Belrator_Data, Belrator_ImieInfo, Belrator_RegisterUser and
 * Belrator_ZT. Every caller-supplied string goes through EscapeSql before it is placed between
 * single quotes, while the integer count is inlined as is. The methods share no state and need no
 * call order; most send one statement, while GetIfRegister and Updatep read first and decide from
 * the result. Queries hand back the first table of the result set, and writes turn the returned
 * value into a bool, some treating zero as success.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
using System.Collections.Generic;
namespace LanvaTro
{
	/// <summary>
	/// 数据访问类:Belrator_Data
	/// </summary>
	public class Belrator_Data
	{
		#region  BasicMethod

        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' literal, e.g. O'Neil
        /// becomes O''Neil; null stays null, and string concatenation then puts nothing between the
        /// quotes.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

		/// <summary>
		/// 是否有数据
		/// </summary>
        public bool GetDatacount(string name)
        {
            bool f = false;
            // count(*) always yields exactly one row, so Rows[0] below exists even when no
            // Belrator_Data row matches the name.
            string sql = " select count(*) numcount from Belrator_Data where    Virtual='" + EscapeSql(name) + "' ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            if (Convert.ToInt32(dt.Rows[0]["numcount"]) > 0)
            {
                f = true;
            
            }


            return f;
        }
        public bool deleteinfo(string pcid, string uniqueid, string name)
        {
            bool f = false;
            // Marks Belrator_ImieInfo rows as stopped by setting IsStop to '1' instead of deleting
            // them; true only when a value above zero comes back.
            string sql = " UPDATE    Belrator_ImieInfo SET IsStop='1' where  Virtual='" + EscapeSql(name) + "' and RegisterUniqueID='" + EscapeSql(uniqueid) + "' and (Virtual is null or Virtual='')  ";
            f = ((DbHelperSQL.ExecuteSqltestNew(sql.ToString()) > 0)) ? true : false;
            return f;
        }

        public bool deleteinfoByvirtual(string pcid, string uniqueid, string name)
        {
            bool f = false;
            // Same IsStop='1' marking as deleteinfo, filtered only by Virtual and RegisterUniqueID
            // and sent through ExecuteSqltest.
            string sql = " UPDATE    Belrator_ImieInfo SET IsStop='1' where  Virtual='" + EscapeSql(name) + "' and RegisterUniqueID='" + EscapeSql(uniqueid) + "'   ";
            f = ((DbHelperSQL.ExecuteSqltest(sql.ToString()) > 0)) ? true : false;
            return f;
        }

        public DataTable GetDataBy(string name)
        {
            // top 1 has no ORDER BY, so when several rows share the Virtual the server picks which
            // PCHardWareInfo comes back; an unknown name gives an empty table.
            string sql = "  select top 1 PCHardWareInfo from Belrator_Data where  Virtual='" + EscapeSql(name) + "'      ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;
        }


        /// <summary>
        /// 获取多用户版的注册用户数
        /// </summary>
        public int GetUserRegisterCount(string name)
        {
            int count = 0;
            // Rows flagged deleted='1' are left out, and NULL deleted counts as present because
            // deleted!='1' alone is not true for NULL.
            string sql = "select count(*) from belrator_data where Virtual='" + EscapeSql(name) + "' and  (deleted!='1' or deleted is null)  ;  ";

            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            count = int.Parse(dt.Rows[0][0].ToString());

            return count;
        }

        /// <summary>
        /// 是否有数据
        /// </summary>
        public bool ifDATA(string name)
        {
            bool f = false;
            // Fetches every matching row and only tests whether any came back.
            string sql = "  select * from Belrator_data where    Virtual='" + EscapeSql(name) + "'  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                f = true;
            }
            return f;
        }
        public DataTable GetAllVirtual()
        {
            // Only active (State='0') rows with a non-empty Virtual; NULL Virtual also drops out
            // because Virtual!='' is not true for NULL, and DISTINCT with GROUP BY leaves one row
            // per name.
            string sql = "  select DISTINCT Virtual from Belrator_ZT where State='0' and  Virtual!=''  GROUP by Virtual ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;
        }

        public bool GetAllVirtualByone(string name)
        {
            // True when any active Belrator_ZT row has a Virtual other than name, e.g. rows for A
            // and B with name A gives true, rows for A alone gives false.
            string sql = "  select DISTINCT Virtual from Belrator_ZT where State='0' and  Virtual!='" + EscapeSql(name) + "' GROUP by Virtual ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            bool f = false;
            if (dt.Rows.Count > 0)
            {
                f = true;
            }
            return f;
        }

        public DataTable GetAllZtData()
        {
            // Grouping by every selected column collapses identical rows, so each distinct
            // combination appears once; empty and NULL Virtual rows are excluded.
            string sql = " select PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterType,Virtual  from Belrator_Data where ( Virtual<>'' ) group by PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterType,Virtual ";


            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;
        }

        /// <summary>
        /// 更改指定用户的上级用户
        /// </summary>
        public bool UpdateUserUpID(string Guid, string upid, string virtualname)
        {

            string sql = " update Belrator_RegisterUser set UpID='" + EscapeSql(upid) + "' WHERE Guid='" + EscapeSql(Guid) + "' and Virtual='" + EscapeSql(virtualname) + "' ";

            // Any non-negative value counts as success, so a Guid that matches no row still
            // returns true.
            return ((DbHelperSQL.ExecuteSql(sql) < 0) ? false : true);

        }


        public int GetZT(string virtualname)
        {
            // Counts active (State='0') Belrator_ZT rows for the Virtual; unlike Belrator_zt.GetZT
            // it does not also require EditionType='2'.
            string sql = "select count(*) num from Belrator_ZT where State='0' and Virtual='" + EscapeSql(virtualname) + "' ";
            int count = int.Parse(DbHelperSQL.QuerytestNew(sql).Tables[0].Rows[0][0].ToString());
            return count;

        }

        /// <summary>
        /// //删除指定IMIE号的用户
        /// </summary>
        public bool UpdateOne(string imie, string virtualname)
        {
            bool f = false;
            // Deletes, rather than updates, the Belrator_RegisterUser rows with this imie and
            // Virtual.
            string sql = "delete from  Belrator_RegisterUser where imie='" + EscapeSql(imie) + "'  and Virtual='" + EscapeSql(virtualname) + "' ";

            // Any non-negative value, including zero rows deleted, counts as success.
            int q = DbHelperSQL.ExecuteSql(sql);
            if (q >= 0)
                f = true;
            else
                f = false;
            return f;
        }
        public bool UodateLoginDate(string date, string virtualname)
        {
            bool f = false;
            // The date string is stored as given, without parsing, on every Belrator_Data row of
            // the Virtual.
            string sql = " update Belrator_Data set NowLoginDate='" + EscapeSql(date) + "' where Virtual='" + EscapeSql(virtualname) + "'  ";
            // Returns false when no Belrator_Data row carries this Virtual, so nothing was
            // updated.
            f = ((DbHelperSQL.ExecuteSqltestNew(sql) > 0)) ? true : false;
            return f;

        }


        /// <summary>
        /// //修改指定GUID的用户
        /// </summary>
        public bool UpdateUser(string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL, string virtualname)
        {
            bool f = false;
            // Only the three descriptive columns change; true when at least one row with this GUID
            // and Virtual was updated.
            string sql = " UPDATE  Belrator_RegisterUser  SET USEPEOPLE='" + EscapeSql(USEPEOPLE) + "',PHONETYPE='" + EscapeSql(PHONETYPE) + "',PHONETEL='" + EscapeSql(PHONETEL) + "' WHERE GUID='" + EscapeSql(GUID) + "' and Virtual='" + EscapeSql(virtualname) + "' ";
            f = ((DbHelperSQL.ExecuteSql(sql) > 0)) ? true : false;
            return f;
        }


        /// <summary>
        /// //删除指定Virtual下所有用户
        /// </summary>
        public bool DeleteAllUser(string virtualname)
        {
            bool f = false;
            // Removes every user of the Virtual, including the '超级用户' row that DelAllUser keeps;
            // false when the Virtual had no users.
            string sql = " delete from Belrator_RegisterUser where Virtual='" + EscapeSql(virtualname) + "'  ";

            f = ((DbHelperSQL.ExecuteSql(sql) > 0)) ? true : false;

            return f;
        }



        /// <summary>
        /// //删除指定GUID数的用户
        /// </summary>
        public bool DeleteUser(string guid, string virtualname)
        {
            bool f = false;
            string sql = " delete from Belrator_RegisterUser where guid='" + EscapeSql(guid) + "' and Virtual='" + EscapeSql(virtualname) + "'  ; ";

            // Non-negative counts as success, so deleting a guid that is absent still returns
            // true.
            f = ((DbHelperSQL.ExecuteSql(sql) < 0) ? false : true);


            return f;
        }

        /// <summary>
        ///插入用户到多用户表
        /// </summary>
        public bool insertuser(string guid, string loginid, string name, string inie, string virtualname)
        {
            bool f = false;
            // Num is not in the column list, so its value comes from the table definition rather
            // than this code; true only when a value above zero comes back.
            string sql = "insert into Belrator_RegisterUser(Virtual,Guid,Loginid,UserName,Imie)  values('" + EscapeSql(virtualname) + "','" + EscapeSql(guid) + "','" + EscapeSql(loginid) + "','" + EscapeSql(name) + "','" + EscapeSql(inie) + "')";
            f = ((DbHelperSQL.ExecuteSqltest(sql) > 0)) ? true : false;
            return f;
        }

        public DataTable Detdeleteone(int count, string virtualname)
        {
            DataTable dt = new DataTable();
            // Lists imie for the rows outside the first count non-'超级用户' users by num. The outer
            // filter has no UserName check, so '超级用户' rows are listed too. With count 0, top 0
            // matches nothing and every imie of the Virtual is returned.
            string sql = "select imie  From Belrator_RegisterUser  where   Virtual='" + EscapeSql(virtualname) + "'  and   num not in (select top " + count + " num  From Belrator_RegisterUser where UserName!='超级用户' and Virtual='" + EscapeSql(virtualname) + "'   order by num )";
            dt = DbHelperSQL.Query(sql).Tables[0];
            return dt;
        }
        /// <summary>
        /// 删除多余的注册户数
        /// </summary>
        public bool deleteone(int count, string virtualname)
        {
            bool f = false;
            // Keeps the count lowest-num users other than '超级用户' and deletes the rest of them,
            // e.g. nums 1 to 5 with count 3 keeps 1, 2, 3 and deletes 4 and 5; '超级用户' rows are
            // never removed, and count 0 removes every other user.
            string sql = "delete  From Belrator_RegisterUser  where UserName!='超级用户' and Virtual='" + EscapeSql(virtualname) + "' and   num not in (select top " + count + " num  From Belrator_RegisterUser where UserName!='超级用户' and  Virtual='" + EscapeSql(virtualname) + "'  order by num )";
            f = ((DbHelperSQL.ExecuteSql(sql) < 0) ? false : true);
            return f;
        }

        public bool GetRegister()
        {
            string f = "-1";
            // Checks whether the Belrator_Data table exists at all, not whether any account is
            // registered.
            string sql = "Select Count(*) From sysobjects where name='Belrator_Data'";
            f = DbHelperSQL.sqltonametextNew(sql, 0);
            // Any text other than "0" from the count query makes the result true.
            return f == "0" ? false : true;
        }

        public DataTable GetRegisterID(string virtualname)
        {
            // Picks the newest active submission, the highest Num with IsStop='0'; an empty table
            // means there is none.
            string sql = " select top 1 RegisterUniqueID,RegisterType from Belrator_ImieInfo WHERE IsStop='0' and Virtual='" + EscapeSql(virtualname) + "' ORDER by Num DESC ";
            return DbHelperSQL.QuerytestNew(sql).Tables[0];
        }

        public bool UpdateGetRegisterID(string Cusercode, string Company, string Sheng, string Shi, string RegisterType,
                        string Person, string Tel, string Usercount, string Payfor, string banben, string id, string virtualname)
        {
            bool f = false;
            string sql = " update Belrator_ImieInfo set Cusercode='" + EscapeSql(Cusercode) + "',Company='" + EscapeSql(Company) + "',Sheng='" + EscapeSql(Sheng) + "',Shi='" + EscapeSql(Shi) + "',RegisterType='" + EscapeSql(RegisterType) + "',Person='" + EscapeSql(Person) + "', Tel='" + EscapeSql(Tel) + "',Usercount='" + EscapeSql(Usercount) + "',Payfor='" + EscapeSql(Payfor) + "',banben='" + EscapeSql(banben) + "' where RegisterUniqueID='" + EscapeSql(id) + "'  and Virtual='" + EscapeSql(virtualname) + "' ";

            // Non-negative counts as success, so an id that matches no row still returns true.
            return ((DbHelperSQL.ExecuteSqltestNew(sql) < 0) ? false : true);
        }

        public DataTable GetRegisterIDIstop(string virtualname)
        {
            // Same as GetRegisterID but for the newest stopped (IsStop='1') submission.
            string sql = " select top 1 RegisterUniqueID from Belrator_ImieInfo WHERE IsStop='1' and Virtual='" + EscapeSql(virtualname) + "' ORDER by Num DESC ";
            return DbHelperSQL.QuerytestNew(sql).Tables[0];
        }






        public string GetTijiao(string virtualname)
        {
            string f = "";
            // Maps IsStop of the newest Belrator_ImieInfo row to "1" or "0"; any other value, or
            // no row at all, gives "". The query is sent again for each comparison.
            string sql = " select top 1 IsStop from Belrator_ImieInfo where Virtual='" + EscapeSql(virtualname) + "'   ORDER by Num DESC ";
            if (DbHelperSQL.QuerytestNew(sql).Tables[0].Rows.Count > 0)
            {
                if (DbHelperSQL.QuerytestNew(sql).Tables[0].Rows[0][0].ToString() == "1")
                {
                    f = "1";
                }
                else if (DbHelperSQL.QuerytestNew(sql).Tables[0].Rows[0][0].ToString() == "0")
                {
                    f = "0";
                }
                else
                {
                    f = "";
                }

            }




            return f;
        }

        public bool insertinfo(string pcid, string uniqueid, string virtualname)
        {
            bool f = false;
            // The new row starts active with IsStop '0'; true when a value above zero comes back.
            string sql = " insert INTO Belrator_ImieInfo(virtualname,RegisterUniqueID,PCHardWareInfo,IsStop) values('" + EscapeSql(virtualname) + "','" + EscapeSql(uniqueid) + "','" + EscapeSql(pcid) + "','0') ";
            f = ((DbHelperSQL.ExecuteSqltestNew(sql.ToString()) > 0)) ? true : false;
            return f;
        }

        public bool Updatep(string type, string uniqueid, string pcid, string Cusercode, string Company, string Sheng, string Shi,
                                       string Person, string Tel, string Usercount, string PayFor, string banben, string virtualname)
        {
            StringBuilder strSql = new StringBuilder();
            bool f = false;

            string sql = " select count(*) num from Belrator_ImieInfo   where RegisterUniqueID='" + EscapeSql(uniqueid) + "' and IsStop='0' and Virtual='" + EscapeSql(virtualname) + "' ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            // count(*) returns one row, so this check always passes and the decision rests on the
            // count itself.
            if (dt.Rows.Count > 0)
            {
                // An active row with this uniqueid already exists: report true without writing, so
                // repeated calls do not add a second one.
                if (int.Parse(dt.Rows[0][0].ToString()) > 0)
                {
                    f = true;
                }
                else
                {
                    // Otherwise insert a fresh active row with every submitted field; type goes to
                    // RegisterType.
                    strSql.Append("  insert into Belrator_ImieInfo(Virtual, RegisterType,RegisterUniqueID,PCHardWareInfo,Cusercode,Company,Sheng,Shi,Person,Tel,Usercount,Payfor,banben,IsStop) values('" + EscapeSql(virtualname) + "','" + EscapeSql(type) + "','" + EscapeSql(uniqueid) + "','" + EscapeSql(pcid) + "','" + EscapeSql(Cusercode) + "','" + EscapeSql(Company) + "','" + EscapeSql(Sheng) + "','" + EscapeSql(Shi) + "','" + EscapeSql(Person) + "','" + EscapeSql(Tel) + "','" + EscapeSql(Usercount) + "','" + EscapeSql(PayFor) + "','" + EscapeSql(banben) + "','0')");
                    f = ((DbHelperSQL.ExecuteSqltestNew(strSql.ToString()) > 0)) ? true : false;
                }

            }







            return f;
        }


        public DataTable GetAllRegisterInfo(string virtualname)
        {
            // Newest submission by Num whatever its IsStop, unlike GetRegisterID.
            string sql = " select top 1 RegisterUniqueID,PCHardWareInfo, cusercode,company,sheng,shi,person,tel,usercount,payfor,banben from   Belrator_ImieInfo where  Virtual='" + EscapeSql(virtualname) + "'   ORDER by Num DESC   ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;
        }

        /// <summary>
        /// 是否注册
        /// </summary>
        public string GetIfRegister(string virtualname)
        {
            string f = "";
            string ite = "";
            // First checks through sysobjects that Belrator_Data exists; only a result of exactly
            // "1" goes on, anything else returns "".
            string sql = "Select Count(*) From sysobjects where name='Belrator_Data'";
            f = DbHelperSQL.sqltonameNew(sql, 0);
            if (f == "1")
            {
                string sql2 = "select RegisterEndTime from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "'   ";
                DataTable dt = DbHelperSQL.QuerytestNew(sql2).Tables[0];
                if (dt.Rows.Count > 0)
                {
                    // Only the first row is examined; a NULL RegisterEndTime reads as empty
                    // because DBNull.ToString() gives "", yielding '试用期', while any non-blank
                    // value yields '已注册'; no row yields "".
                    if (dt.Rows[0][0].ToString().Trim() == "")
                    {
                      
                        ite = "试用期";
                    }
                    else
                    {
                        ite = "已注册";
                    }
                }
            }
            return ite;

        }


        /// <summary>
        /// 更新注册表
        /// </summary>
        public bool Update(Model.Belrator_Register model)
        {
            StringBuilder strSql = new StringBuilder();
            // Each column branch appends either a quoted value or null followed by a comma, so the
            // SET list always ends in exactly one comma that is stripped below.
            strSql.Append("update Belrator_Data set ");
            if (model.RegisterTime != null)
            {
                strSql.Append("RegisterTime='" + EscapeSql(Convert.ToString(model.RegisterTime)) + "',");
            }
            else
            {
                strSql.Append("RegisterTime= null ,");
            }
            if (model.RegisterEndTime != null)
            {
                strSql.Append("RegisterEndTime='" + EscapeSql(Convert.ToString(model.RegisterEndTime)) + "',");
            }
            else
            {
                strSql.Append("RegisterEndTime= null ,");
            }
            if (model.RegisterUsercount != null)
            {
                strSql.Append("RegisterUsercount='" + EscapeSql(Convert.ToString(model.RegisterUsercount)) + "',");
            }
            else
            {
                strSql.Append("RegisterUsercount= null ,");
            }
            if (model.RegisterHardWareInfo != null)
            {
                strSql.Append("RegisterHardWareInfo='" + EscapeSql(Convert.ToString(model.RegisterHardWareInfo)) + "',");
            }
            else
            {
                strSql.Append("RegisterHardWareInfo= null ,");
            }
            if (model.Type != null)
            {
                strSql.Append("Type='" + EscapeSql(Convert.ToString(model.Type)) + "',");
            }
            else
            {
                strSql.Append("Type= null ,");
            }

            // model.Type is written twice, to Type and to registertype, so both columns end up
            // equal.
            if (model.Type != null)
            {
                strSql.Append("registertype='" + EscapeSql(Convert.ToString(model.Type)) + "',");
            }
            else
            {
                strSql.Append("registertype= null ,");
            }
            if (model.IsStop != null)
            {
                strSql.Append("IsStop='" + EscapeSql(Convert.ToString(model.IsStop)) + "',");
            }
            else
            {
                strSql.Append("IsStop= null ,");
            }
            // e.g. "...IsStop='0'," becomes "...IsStop='0'" before the WHERE is added; a comma is
            // always found since every branch added one.
            int n = strSql.ToString().LastIndexOf(",");
            strSql.Remove(n, 1);
            // Every Belrator_Data row with this Virtual is updated, not just one.
            strSql.Append(" where   Virtual='" + EscapeSql(Convert.ToString(model.VirtualNAME)) + "' ");
            int rows = DbHelperSQL.ExecuteSqltestNew(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }


        }

        public bool updateisstop(string isstop, string virtualname)
        {
            // T-SQL UPDATE ... FROM form; sets IsStop on every Belrator_Data row of the Virtual
            // and returns true when at least one changed.
            string sql = " update Belrator_Data set IsStop='" + EscapeSql(isstop) + "' from belrator_data WHERE Virtual='" + EscapeSql(virtualname) + "';  ";
            bool f = ((DbHelperSQL.ExecuteSqltestNew(sql) > 0)) ? true : false;
            return f;

        }


        /// <summary>
        /// 得到详细信息
        /// </summary>
        public DataTable GetAll(string virtualname)
        {
            string sql = "select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,Type,IsStop from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "';  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;

        }


        /// <summary>
        /// 得到详细信息
        /// </summary>
        public DataTable GetAllregister(string virtualname)
        {
            // Differs from GetAll only by IsStop='0', so a stopped account gives an empty table
            // here.
            string sql = "select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,Type,IsStop from Belrator_Data where IsStop='0' and Virtual='" + EscapeSql(virtualname) + "' ;  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;

        }


        /// <summary>
        /// 得到数据
        /// </summary>
        public DataTable GetData(string virtualname)
        {
            DataTable dt = new DataTable();
            // Same columns as GetAll plus RegisterHardWareInfo.
            string sql = " select top 1 PCHardWareInfo,FirstStartTime,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,IsStop from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ";
            dt = DbHelperSQL.QuerytestNew(sql).Tables[0];

            return dt;
        }



        /// <summary>
        /// 是否注册
        /// </summary>
        public bool IfRegister(string virtualname)
        {
            bool f = false;
            // Like GetIfRegister without the table check: true only when the first row's
            // RegisterEndTime is non-blank; no row, a blank or a NULL date gives false.
            string sql2 = "select RegisterEndTime from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ;  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql2).Tables[0];
            if (dt.Rows.Count > 0)
            {
                if (dt.Rows[0][0].ToString().Trim() == "")
                {
                    f = false;
                }
                else
                {
                    f = true;
                }

            }
            return f;
        }
        /// <summary>
        /// 是得到机器码信息
        /// </summary>
        public DataTable GetMacAddress(string virtualname)
        {
            // Returns every matching row, not just one.
            string sql = "select PCHardWareInfo,RegisterHardWareInfo,RegisterEndTime from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ;  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;
        }


        /// <summary>
        ///得到试用周期
        /// </summary>
        public DataTable GetUserLife(string virtualname)
        {
            string sql = "select RegisterEndTime,IsStop from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ;  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;

        }



        /// <summary>
        ///得到类型
        /// </summary>
        public DataTable Getpc(string virtualname)
        {
            string sql = "select top 1 RegisterHardWareInfo,Type from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ;  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;

        }
        /// <summary>
        /// 得到用户类型
        /// </summary>
        public string GetUsertype(string virtualname)
        {

            string sql = "select top 1 Type from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ;  ";
            // Rows[0] is read without a row check, so a Virtual with no Belrator_Data row throws
            // instead of returning a value.
            string type = DbHelperSQL.QuerytestNew(sql).Tables[0].Rows[0][0].ToString();
            return type;
        }


        /// <summary>
        ///得到最后登录时间
        /// </summary>
        public string GetLasttime(string virtualname)
        {
            string f = "";
            // Returns "" when no row exists; a NULL NowLoginDate also reads as "" through
            // DBNull.ToString().
            string sql = "select top 1 NowLoginDate from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ;  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                f = dt.Rows[0][0].ToString();
            }
            return f;
        }

        /// <summary>
        /// 得到试用时间
        /// </summary>
        public DataTable GetShiyong(string virtualname)
        {
            string sql = "select top 1 FirstStartTime from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ;  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;
        }

        public string GetUserCount(string virtualname)
        {
            string f = "";
            string sql = "select RegisterUsercount from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ;  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                // Both branches return the first row's text, so an empty value and a missing row
                // both come back as "".
                if (dt.Rows[0][0].ToString() == "")
                {
                    f = "";
                }
                else
                {
                    f = dt.Rows[0][0].ToString();
                }
            }
            return f;
        }
        public string GetRegistertime(string virtualname)
        {
            string f = "";
            string sql = "select RegisterTime from Belrator_Data where Virtual='" + EscapeSql(virtualname) + "' ;  ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                f = dt.Rows[0][0].ToString();

            }

            return f;
        }


        /// <summary>
        /// 修改用户停用启用状态
        /// </summary>
        public bool UpdateSettrue(string guid, string isstop, string virtualname)
        {
            // Sets isstop for the user with this guid; true only when a row changed.
            string sql = "update  Belrator_RegisterUser set isstop='" + EscapeSql(isstop) + "' where guid='" + EscapeSql(guid) + "' and Virtual='" + EscapeSql(virtualname) + "' ;  ";
            bool f = ((DbHelperSQL.ExecuteSql(sql) > 0)) ? true : false;
            return f;

        }

        /// <summary>
        /// 多用户版显示用户信息
        /// </summary>
        public DataTable GetUserRegisterInfo(string virtualname)
        {
            // Hides the '超级用户' row and orders by num, the same order deleteone uses to pick which
            // users to keep.
            string sql = "select * from Belrator_RegisterUser where  UserName!='超级用户' and Virtual='" + EscapeSql(virtualname) + "'  order by num;  ";
            DataTable dt = DbHelperSQL.Query(sql).Tables[0];

            return dt;
        }

        public DataTable GetisstopUserRegisterInfo(string virtualname)
        {
            // Unlike GetUserRegisterInfo, includes the '超级用户' row and applies no ordering.
            string sql = "select * from Belrator_RegisterUser where Virtual='" + EscapeSql(virtualname) + "'  ;  ";
            DataTable dt = DbHelperSQL.Query(sql).Tables[0];

            return dt;
        }

        public DataTable GetisstopUserRegister(string imie, string name, string type, string tel, string virtualname)
        {
            string sql2 = "";
            // Each non-blank criterion appends an " and ... like '%value%'" clause after the fixed
            // 1=1, so any mix of filters joins the same way; e.g. only name "li" gives "where 1=1
            // and UserName like '%li%' and Virtual=...". No argument may be null, since Trim is
            // called on each.
            if (name.Trim() != "")
            {
                sql2 = sql2 + " and  UserName like '%" + EscapeSql(name) + "%'";
            }
            if (type.Trim() != "")
            {
                sql2 = sql2 + " and  PhoneType like '%" + EscapeSql(type) + "%'";
            }
            if (tel.Trim() != "")
            {
                sql2 = sql2 + " and  PhoneTel like '%" + EscapeSql(tel) + "%'";
            }
            if (imie.Trim() != "")
            {
                sql2 = sql2 + " and  Imie like '%" + EscapeSql(imie) + "%'";
            }
            string sql = "select * from Belrator_RegisterUser where 1=1    " + sql2 + " and Virtual='" + EscapeSql(virtualname) + "'   order by num ";
            DataTable dt = DbHelperSQL.Query(sql).Tables[0];
            return dt;
        }


        /// <summary>
        /// 删除所有用户
        /// </summary>
        public bool DelAllUser(string virtualname)
        {
            bool f = false;
            // Keeps the '超级用户' row; false when no other user existed.
            string sql = "delete from Belrator_RegisterUser where   UserName!='超级用户' and Virtual='" + EscapeSql(virtualname) + "' ;  ";

            f = ((DbHelperSQL.ExecuteSql(sql) > 0)) ? true : false;
            return f;
        }


        /// <summary>
        /// 查询用户的效息
        /// </summary>
        public DataTable GetUserRegisterInfo(string name, string type, string xu, string tel, string virtualname)
        {
            string sql2 = "";
            // Same filter building as GetisstopUserRegister, with xu matched against imie and no
            // ordering of the result.
            if (name.ToString().Trim() != "")
            {
                sql2 = sql2 + " and USERname like '%" + EscapeSql(name) + "%' ";
            }
            if (type.ToString().Trim() != "")
            {
                sql2 = sql2 + " and phonetype like '%" + EscapeSql(type) + "%' ";
            }
            if (xu.ToString().Trim() != "")
            {
                sql2 = sql2 + " and imie like '%" + EscapeSql(xu) + "%' ";
            }
            if (tel.ToString().Trim() != "")
            {
                sql2 = sql2 + " and phonetel like '%" + EscapeSql(tel) + "%' ";
            }


            string sql = "select * from Belrator_RegisterUser where 1=1   " + sql2 + " and Virtual='" + EscapeSql(virtualname) + "'  ";
            DataTable dt = DbHelperSQL.Query(sql).Tables[0];
            return dt;
        }


        /// <summary>
        /// 启用或停用用户
        /// </summary>
        public bool QiUser(string isstop, string num, string virtualname)
        {
            // Selects the user by Num rather than by guid as UpdateSettrue does; true only when a
            // row changed.
            string sql = "update  Belrator_RegisterUser set IsStop='" + EscapeSql(isstop) + "' where Num='" + EscapeSql(num) + "' and Virtual='" + EscapeSql(virtualname) + "' ;  ";
            bool f = ((DbHelperSQL.ExecuteSql(sql) > 0)) ? true : false;
            return f;

        }

        #endregion  BasicMethod
    }
}
