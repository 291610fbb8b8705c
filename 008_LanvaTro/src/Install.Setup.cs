/*
 * Prepares a SQL Server database for the application and records machine registrations in it.
 * InstallBase, UpdateDataEdition and InsertPtypeImg write seed rows: permission rows for the user
 * "00000", the edition family, a first super user, and product images.
 * InstallProcedureUpdateSysData installs stored procedures from script files beside the
 * executable, using CreateSqlProcedure's retry passes. CreateZt and InsertRegister create tables
 * or add columns when they are missing. isping and InsertRegister call a SOAP "GetDatetime" method
 * the same way GetDate does, treating "false" or an empty reply as an unreachable host. Database
 * access goes through DbHelperSQL, mostly as concatenated batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using System.Management;
using System.Security.Cryptography;
using Maticsoft.DBUtility;
using System.Collections;

namespace LanvaTro
{
    public partial class Install
    {
        /// <summary>
        /// 安装基础数据
        /// </summary>
        public void InstallBase(string EditionName)
        {
            string UserId = string.Empty;
            System.Text.StringBuilder SQLStringSelect = new System.Text.StringBuilder();
            // The fixed ID "00000" is the same LoginID that UpdateDataEdition gives the super
            // user, so every row written below belongs to that account.
            UserId = "00000";

            // 权限
            SQLStringSelect.Length = 0;
            // Clears the four rights tables before the inserts further down, so running the
            // install again leaves one row per table instead of duplicates. The deletes and
            // inserts share one batch, so the deletes run first.
            SQLStringSelect.Append("delete from Belrator_BRight WHERE Etypeid='" + UserId + "'; ");
            SQLStringSelect.Append("delete from Belrator_KRight WHERE Etypeid='" + UserId + "';  ");
            SQLStringSelect.Append("delete from Belrator_PRight WHERE Etypeid='" + UserId + "';  ");
            SQLStringSelect.Append("delete from Belrator_ARight WHERE Etypeid='" + UserId + "';  ");

            // 权限控制
            SQLStringSelect.Append("delete from Belrator_UserPriceLimit WHERE LoginId='" + UserId + "';  ");
            // Adds one price-limit row for each row in Belrator_PriceType, in PriceTypeID order.
            SQLStringSelect.Append("  INSERT INTO Belrator_UserPriceLimit(LoginId,PriceType,FullName )  ");
            SQLStringSelect.Append("    select '" + UserId + "', PriceType,FullName from Belrator_PriceType  order by PriceTypeID     ");

            // 用户权限
            SQLStringSelect.Append("delete from Belrator_UserRight WHERE LoginID='" + UserId + "';  ");
            SQLStringSelect.Append("  INSERT INTO Belrator_UserRight(LoginID,RightID )  ");
            // Gives the super user one row for each user that is not deleted and not stopped,
            // except itself. RightID holds that other user's LOGINID.
            SQLStringSelect.Append("  select '" + UserId + "',LOGINID from Belrator_user   where  Deleted='0' AND IsStop='0' AND LOGINID!='" + UserId + "'  ");

            // 初始化流程状态
            SQLStringSelect.Append("delete from Belrator_eRight WHERE Etypeid='" + UserId + "';  ");
            // Each rights table ends with a single row: RightID '00000', RState '2'.
            // Belrator_eRight is cleared just above, and the other four at the top.
            SQLStringSelect.Append("INSERT INTO Belrator_eRight(Etypeid,RightID,RState) Values('" + UserId + "','00000','2'); ");
            SQLStringSelect.Append("INSERT INTO Belrator_BRight(Etypeid,RightID,RState) Values('" + UserId + "','00000','2'); ");
            SQLStringSelect.Append("INSERT INTO Belrator_KRight(Etypeid,RightID,RState) Values('" + UserId + "','00000','2'); ");
            SQLStringSelect.Append("INSERT INTO Belrator_PRight(Etypeid,RightID,RState) Values('" + UserId + "','00000','2'); ");
            SQLStringSelect.Append("INSERT INTO Belrator_ARight(Etypeid,RightID,RState) Values('" + UserId + "','00000','2'); ");

            //系统状态
            SQLStringSelect.Append("delete from Belrator_SRight WHERE Etypeid='" + UserId + "';  ");
            SQLStringSelect.Append("INSERT INTO Belrator_SRight(Etypeid, RightID, RState)" +
                "values('" + UserId + "', '00000', 2)");

            // The whole batch goes to the server in one call, so a failing statement surfaces
            // through that single ExecuteSql.
            if (SQLStringSelect.ToString().Trim().Length > 5)
            {
                DbHelperSQL.ExecuteSql(SQLStringSelect.ToString());
            }
        }

        /// <summary>
        /// 安装用户权限
        /// </summary>
        public bool Initial_Belrator_UserLimit(string EditionName)
        {
            LimitInit InitLimitBll = new LimitInit();
            // Hands the work to LimitInit and passes its result back unchanged.
            return InitLimitBll.Initial_Belrator_UserLimit(EditionName);
        }

        /// <summary>
        /// 安装存储过程
        /// </summary>
        /// <returns></returns>
        public bool InstallProcedureUpdateSysData(string SerVer, string SerEdition,string EditionName)
        {
            System.Text.StringBuilder SQLStringSelect = new System.Text.StringBuilder();
            string initSelect = null;
            try
            {
                #region 更新存储过程版本
                // Single quotes are doubled so a version text with an apostrophe stays one
                // literal. A null SerVer or SerEdition throws on Trim, and the catch turns that
                // into false.
                initSelect = " Update Belrator_Sysdata set TypeValues='" + SerVer.Trim().Replace("'", "''") + "' where TypeName='SqlProcedureVer'; " +
                    "Update Belrator_Sysdata set TypeValues='" + SerEdition.Trim().Replace("'", "''") + "' where TypeName='SqlProcedureEdition';";
                DbHelperSQL.ExecuteSql(initSelect);
                #endregion
                #region 基础sql
                /////1=SqlProcedure
                FileSystemInfo[] fsinfo = Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\SqlProcedure\\").GetFileSystemInfos();
                // Directory.CreateDirectory returns the existing folder or creates an empty one,
                // so a missing SqlProcedure folder gives an empty list. Only files are kept, so
                // edition subfolders are left out of this base pass.
                var FilesOnly = from t in fsinfo where t is FileInfo select t;
                List<FileSystemInfo> drinfo = FilesOnly.ToList();
                // An empty editName makes CreateSqlProcedure use each whole file name, minus its
                // last three characters, as the procedure name.
                bool aa = CreateSqlProcedure(drinfo.ToArray(),0,"");
                #endregion

                #region 不同版本sql
                /////2=SqlProcedure\EditionName
                FileSystemInfo[] Efsinfo = Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\SqlProcedure\\" + EditionName + "\\").GetFileSystemInfos();
                // Edition files carry the edition name as a prefix, which CreateSqlProcedure
                // strips. This pass runs after the base pass, so edition scripts replace base
                // procedures of the same name.
                aa= CreateSqlProcedure(Efsinfo,0,EditionName);
                #endregion
                // Runs pr_Belrator_Updateunitsprice with both parameters "0", after all procedure
                // scripts have been applied.
                SqlParameter[] prams ={  
                    new SqlParameter("@SysType","0"),
                    new SqlParameter("@XiWaMaxNum","0")
                     };
                Dictionary<string, object> OutList = new Dictionary<string, object>();
                DbHelperSQL.IsRunProcedure("pr_Belrator_Updateunitsprice", prams);

            }
            catch
            {
                // An exception from the version update, a directory call or the final procedure
                // returns false. Failures of single scripts are absorbed inside
                // CreateSqlProcedure.
                return false;
            }
            return true;
        }
        /// <summary>
        /// Runs each script file as DROP then CREATE and retries the failures until a pass makes no
        /// progress. A file fails when ExecuteSql returns -10 or anything throws. Failed files are
        /// passed back with count set to how many failed. Example: 5 files with 2 failures recurse
        /// with count 2. If both fail again, 2 == 2 and the result is false. If one succeeds, the
        /// method recurses with count 1. Success on every file returns true. An empty list on the
        /// first call (count 0) returns false.
        /// </summary>
        public bool CreateSqlProcedure(FileSystemInfo[] fsinfos,int count,string editName)
        {
            List<FileSystemInfo> fsinfolist = new List<FileSystemInfo>();
            foreach (FileSystemInfo item in fsinfos)
            {
                try
                {
                    #region PR_Belrator_UpdateUnitsPrice
                    // Computes the procedure name by removing editName from the front and three
                    // characters from the end. Example: editName "ED" and a file "EDabcdefg" (9
                    // characters) give Substring(2, 4) = "abcd". PR_Belrator_UpdateUnitsPrice is
                    // skipped only in edition folders. A name shorter than editName plus three
                    // throws, and that file is queued for retry.
                    if (item.Name.Substring(editName.Length, item.Name.Length - 3 - editName.Length) == "PR_Belrator_UpdateUnitsPrice" && !string.IsNullOrEmpty(editName))
                    {
                    }
                    else
                    {
                        // The old procedure is dropped before its script is read, so the CREATE in
                        // the file does not collide with an existing definition.
                        string selects = "Drop procedure [dbo].[" + item.Name.Substring(editName.Length, item.Name.Length - 3 - editName.Length) + "];";
                        DbHelperSQL.sqltoname(selects, 0);
                        StreamReader sr = null;
                        string CreSql = "";
                        string selectSQL = item.FullName;
                        // Script files are read as GB2312 text.
                        sr = new StreamReader(selectSQL, Encoding.GetEncoding("GB2312"));
                        string str1 = "", selectsql = "";
                        while (str1 != null)
                        {
                            str1 = sr.ReadLine();
                            // Blank lines are dropped and the other lines rejoined with CRLF. An
                            // empty or all-blank file sends nothing to the server and counts as
                            // done.
                            if (str1 != null && !str1.Equals(""))
                                selectsql = selectsql + str1 + "\r\n";
                        }
                        CreSql = selectsql.ToString();
                        sr = null;
                        if (CreSql.Trim() != "")
                        {
                            int i = DbHelperSQL.ExecuteSql(CreSql);
                            // A return of -10 from ExecuteSql is treated as a failed CREATE, and
                            // the file is queued for the next pass.
                            if (i == -10)
                            {
                                fsinfolist.Add(item);
                            }
                        }
                    }
                    #endregion
                }
                catch (Exception)
                {
                    // Any exception, such as a read error or a name too short to cut, also queues
                    // the file for retry.
                    fsinfolist.Add(item);
                }
            }
            // The method recurses only while some files failed and that number changed since the
            // previous pass.
            if (fsinfolist.Count > 0 && count != fsinfolist.Count)
            {
                return CreateSqlProcedure(fsinfolist.ToArray(),fsinfolist.Count,editName);
            }
            else if (fsinfolist.Count == count)
                return false;
            else
                return true;

        }

        /// <summary>
        /// 更新授权数据
        /// </summary>
        /// <param name="EditionName">版本名称</param>
        public bool UpdateDataEdition(string EditionName)
        {
            #region 设置版本类型
            // Writes the edition family to the UserEditionType row in Belrator_Sysdata, then
            // creates the super user when Belrator_User holds exactly one row.
            System.Text.StringBuilder SQLStringSelect = new System.Text.StringBuilder();
            bool flag = false;
            // Matching is exact and case-sensitive. A null or unlisted name falls to default and
            // stores 'Normal'.
            switch (EditionName)
            {
                case "FZSJ20":
                case "FZSJ32":
                case "FZSII452":
                case "FZPJV10":
                case "FZSII51orTop51":
                case "FZSIIV53":
                case "FZNetII64":
                case "FZNetII66":
                case "FZNetII81":
                case "FZNetII90":
                case "FZNetII95":
                case "FZNetII96":
                case "FZNetII97":
                case "FZNetII98":
                case "FZNetII995":
                case "FZSIIV87":
                case "FZSIIV88":
                case "FZSIIV89":
                case "FZNetII93":
                case "FZSIIV54":
                case "FZPJ55":
                case "FZSIIV30":
                case "FZSIIV80":
                case "FZPJ58":
                case "FZPJ59":
                case "FZMYDPV1_0":
                case "FZBANV58":
                case "FZBANV90":
                case "FZBANV30":
                case "FZBANV55":
                case "FoodTop64":
                    SQLStringSelect.Append("Update Belrator_Sysdata Set TypeValues='GraspFZ' where TypeName='UserEditionType';");
                    break;
                case "ERPV341":
                case "ERPV3II60":
                case "ERPV3II63":
                case "ERPV3IITop82":
                case "ERPV3IITop90":
                case "ERPV3IITop91":
                case "ERPV3IITop92":
                case "ERPV3IITop95":
                case "ERPV3IITop96":
                case "ERPV3IITop94":
                case "ERPV3IITop97":
                case "ERPA8Top95":
                case "ERPA8Top96":
                case "ERPA8Top97":
                case "ERPV3IITop815":
                case "ERPA8Top82":
                case "ERPA8Top90":
                case "ERPA8Top91":
                case "ERPA8Top92":
                case "FoodTopV81":
                case "FoodTopV82":
                case "FoodTopV85":
                case "QFBJII74":
                case "QFBJII80":
                    SQLStringSelect.Append("Update Belrator_Sysdata Set TypeValues='GraspERP' where TypeName='UserEditionType';");
                    break;
                case "CMBV88":
                case "CMBV111":
                case "CMBV111PLUSPLUS":
                case "CMBV111PLUS":
                case "CMBV13":
                case "CMBNETV135":
                case "GMBV13":
                case "GMBV148":
                case "CMBV145":
                case "CMBV148":
                case "CMBV151":
                case "CMBV155":
                case "CMBV158":
                case "CMBV160":
                case "CMBV145J":
                case "CMNET148":
                    SQLStringSelect.Append("Update Belrator_Sysdata Set TypeValues='GraspCGMB' where TypeName='UserEditionType';");
                    break;
                case "QFBJII72":
                    SQLStringSelect.Append("Update Belrator_Sysdata Set TypeValues='GraspQFBJ' where TypeName='UserEditionType';");
                    break;
                case "FYERP65":
                    SQLStringSelect.Append("Update Belrator_Sysdata Set TypeValues='FYERP' where TypeName='UserEditionType';");
                    break;
                default:
                    SQLStringSelect.Append("Update Belrator_Sysdata Set TypeValues='Normal' where TypeName='UserEditionType';");
                    break;
            }
            // flag is true for any non-negative result from ExecuteSql.
            flag = (DbHelperSQL.ExecuteSql(SQLStringSelect.ToString()) > -1 ? true : false);
            #endregion
            #region  生成超级用户
            string Brows = "-1";
            string UserCount = "Select COUNT(*) From Belrator_User;";
            // The row count comes back as text and is compared with "1". With zero or more than
            // one row the insert is skipped, and flag keeps the edition update's result.
            Brows = DbHelperSQL.sqltoname(UserCount, 0);
            if (Brows == "1")
            {
                System.Text.StringBuilder SQLStringInser = new System.Text.StringBuilder();
                switch (EditionName)
                {
                    case "FZSJ20":
                    case "FZSJ32":
                    case "FZSII452":
                    case "FZPJV10":
                    case "FZSII51orTop51":
                    case "FZSIIV53":
                    case "FZNetII64":
                    case "FZNetII66":
                    case "FZNetII81":
                    case "FZNetII90":
                    case "FZNetII95":
                    case "FZNetII96":
                    case "FZNetII97":
                    case "FZNetII98":
                    case "FZNetII995":
                    case "FZSIIV87":
                    case "FZSIIV88":
                    case "FZSIIV89":
                    case "FZNetII93":
                    case "FZSIIV54":
                    case "FZPJ55":
                    case "FZSIIV30":
                    case "FZSIIV80":
                    case "FZPJ58":
                    case "FZPJ59":
                    case "FZMYDPV1_0":
                    case "FZBANV58":
                    case "FZBANV90":
                    case "FZBANV30":
                    case "FZBANV55":
                        // This list repeats the FZ group of the first switch except FoodTop64,
                        // which falls to default here and gets only the super user.
                        SQLStringInser.Append(" Insert Into Belrator_User(SysType,LoginID,LoginName,TypeID_,FullName,PassWord,Comment,WeiXinIsStop,loginset) Values");
                        SQLStringInser.Append(" ('1','00000','超级用户','00000','超级用户','','','0','1')");
                        SQLStringInser.Append(" Insert Into Belrator_User(SysType,LoginID,LoginName,TypeID_,FullName,PassWord,Comment,WeiXinIsStop,loginset) ");
                        // Copies each employee linked to a loginuser other than '00000', with
                        // usercode as LoginID and typeid as TypeID_. The alias soncount only
                        // labels the literal '0' that fills SysType.
                        SQLStringInser.Append(" select '0' as soncount,usercode,fullname,typeid,fullname,'',comment,'0','1' from employee em,loginuser lu  ");
                        SQLStringInser.Append(" where lu.EtypeId=em.TypeId and lu.EtypeId!='00000'  ");
                        break;
                    default:
                        SQLStringInser.Append(" Insert Into Belrator_User(SysType,LoginID,LoginName,TypeID_,FullName,PassWord,Comment,WeiXinIsStop,loginset) Values");
                        SQLStringInser.Append(" ('1','00000','超级用户','00000','超级用户','','','0','1')");
                        break;
                }
                // flag is overwritten by the insert's result, so the method reports the later step
                // when the insert runs.
                flag = (DbHelperSQL.ExecuteSql(SQLStringInser.ToString()) > -1 ? true : false);
            }
            #endregion
            return flag;
        }

        /// <summary>
        /// 处理商品关联月份图片
        /// </summary>
        /// <param name="Editionname"></param>
        /// <returns></returns>
        public bool InsertPtypeImg(string Editionname)
        {
            // For the listed FZ editions, copies PTypeGraph images into Belrator_PtypeImage and
            // then stops.
            string InsertSql = "";
            bool flag = false;
            switch (Editionname)
            {
                case "FZSIIV54":
                case "FZPJ55":
                case "FZSIIV30":
                case "FZSIIV80":
                case "FZPJ58":
                case "FZPJ59":
                case "FZMYDPV1_0":
                case "FZBANV58":
                case "FZBANV90":
                case "FZBANV30":
                case "FZBANV55":
                case "FZNetII81":
                case "FZNetII90":
                case "FZNetII95":
                case "FZNetII96":
                case "FZNetII97":
                case "FZNetII98":
                case "FZNetII995":
                case "FZSIIV87":
                case "FZSIIV88":
                case "FZSIIV89":
                case "FZNetII93":
                case "FZNetII64":
                case "FZNetII66":
                    // Tries slot NubCount '1' first, skipping products that already have an image
                    // there. If it inserts nothing, slot '2' is tried, then '3'. Example: every
                    // product already filled in slot 1 gives 0 rows, so slot 2 is attempted. A
                    // negative result also moves on.
                    InsertSql = "insert into Belrator_PtypeImage(PtypeID_,NubCount,Image) " +
                                "SELECT ptypeId,'1', Graph FROM PTypeGraph WHERE ptypeId " +
                                "  not in (select PtypeID_ from  Belrator_PtypeImage where NubCount='1')";
                    if (DbHelperSQL.ExecuteSql(InsertSql) <= 0)
                    {
                        InsertSql = "";
                        InsertSql = "insert into Belrator_PtypeImage(PtypeID_,NubCount,Image) " +
                                    "SELECT ptypeId,'2', Graph FROM PTypeGraph WHERE ptypeId " +
                                    "  not in (select PtypeID_ from  Belrator_PtypeImage where NubCount='2')";
                        if (DbHelperSQL.ExecuteSql(InsertSql) <= 0)
                        {
                            InsertSql = "";
                            InsertSql = "insert into Belrator_PtypeImage(PtypeID_,NubCount,Image) " +
                                        "SELECT ptypeId,'3', Graph FROM PTypeGraph WHERE ptypeId " +
                                        "  not in (select PtypeID_ from  Belrator_PtypeImage where NubCount='3')";
                            DbHelperSQL.ExecuteSql(InsertSql);
                        }
                    }
                    break;
            }
            // Returns true for every edition, whether or not rows were inserted. Editions not
            // listed do nothing.
            return true;
        }
        public bool CreateZt() {
            // Creates Belrator_ZT when missing, then adds a Virtual column to tables that lack it.
            // Each step is a separate ExecuteSqltest batch.
            StringBuilder zb = new StringBuilder();
            zb.Append(" IF Not exists (Select * From dbo.sysobjects where ");
            zb.Append(" id = object_id(N'[dbo].[Belrator_ZT]') And xtype='U')");
            zb.Append(" Begin ");
            zb.Append(" CREATE TABLE [Belrator_ZT] (  ");
            // A freshly created Belrator_ZT already has Virtual as varchar(1000), so the ALTER in
            // the next batch only applies to a table built without that column.
            zb.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
            zb.Append(" [ZTCode]  [varchar] (100) default '' ,  ");
            zb.Append(" [ZTname] [varchar] (100) default '' ,  ");
            zb.Append(" [EditionType]  [varchar] (100) default '' ,  ");
            zb.Append(" [EditionName] [varchar] (100) default '' ,  ");
            zb.Append(" [ShowEditionName] [varchar] (100) default '' ,  ");
            zb.Append(" [SqlDatatBase]  [varchar] (100) default '' ,  ");
            zb.Append(" [Virtual]  [varchar] (1000) default '' , ");
            zb.Append(" [State]  [varchar] (100) default '0' );  ");
            zb.Append(" End ");
            DbHelperSQL.ExecuteSqltest(zb.ToString());
            zb.Length = 0;
            // The ALTER runs only when the table exists and has no Virtual column, so repeated
            // calls leave an existing column alone.
            zb.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_ZT')) ");
            zb.Append(" BEGIN ");
            zb.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            zb.Append(" a.name='Belrator_ZT' And a.xtype='U' and b.name='Virtual') ");
            zb.Append(" Begin  ");
            zb.Append(" Alter Table Belrator_ZT add Virtual [varchar] (3500); ");
            zb.Append(" End  ");
            zb.Append(" END ");
            DbHelperSQL.ExecuteSqltest(zb.ToString());

            zb.Length = 0;
            zb.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_ZT')) ");
            zb.Append(" BEGIN ");
            zb.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            zb.Append(" a.name='belrator_data' And a.xtype='U' and b.name='Virtual') ");
            zb.Append(" Begin  ");
            zb.Append(" Alter Table belrator_data add Virtual [varchar] (3500); ");
            zb.Append(" End  ");
            zb.Append(" END ");
            DbHelperSQL.ExecuteSqltest(zb.ToString());


            zb.Length = 0;
            // Belrator_ImieInfo is altered only when that table already exists.
            zb.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_ImieInfo')) ");
            zb.Append(" BEGIN ");
            zb.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            zb.Append(" a.name='Belrator_ImieInfo' And a.xtype='U' and b.name='Virtual') ");
            zb.Append(" Begin  ");
            zb.Append(" Alter Table Belrator_ImieInfo add Virtual [varchar] (3500); ");
            zb.Append(" End  ");
            zb.Append(" END ");
            DbHelperSQL.ExecuteSqltest(zb.ToString());
            // Always returns true; the ExecuteSqltest results are not checked.
            return true;
        }

        /// <summary>
        /// 获得当前服务器时间
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string GetDate(string url)
        {

            try
            {
                // Calls GetDatetime with no parameters on the MD5Decrypt.asmx service at the given
                // host.
                string AuthURL = "http://" + url + "/MD5Decrypt.asmx";

                System.Collections.Hashtable MYHASH = new System.Collections.Hashtable();


                XmlDocument AAA = Renrevex.DBUtility.LineWay.QuerySoapWebService(AuthURL, "GetDatetime", MYHASH);

                System.Xml.XmlNodeList aInfo = null;

                XmlElement y = AAA.DocumentElement;

                aInfo = y.ChildNodes;
                string result = string.Empty;

                // The reply is the inner text of the root's child nodes joined in order. A root
                // with no children gives an empty string.
                foreach (XmlNode h in aInfo)
                {

                    result += h.InnerText;

                }
                return result;
            }
            catch (Exception)
            {
                // Any failure, including an unreachable host or a missing root element, returns
                // the literal "false". Callers treat that and "" as no answer.
                return @"false";
            }
        }

        /// <summary>
        /// 抓取最新的服务器
        /// </summary>
        /// <returns></returns>
        public string isping()
        {
            try
            {
                // The first host is asked first and the second only when the first gives "false"
                // or "". The method returns the host that answered, or "false" when neither did.
                string newserver = GetDate("register.example");
                if (newserver == "false" || newserver == "")
                {
                    string oneserver = GetDate("203.0.113.10");
                    if (oneserver == "false" || oneserver == "")
                    {
                        return "false";
                    }
                    return "203.0.113.10";
                }
                return "register.example";
            }
            catch (Exception)
            {
                return @"false";
            }
        }
        /// <summary>
        /// 得到所有虚拟机名次
        /// </summary>
        /// <returns></returns>
        public bool GetALl(string pathname)
        {
            // A null pathname is compared as the empty string, and quotes are doubled. The result
            // is true when any Belrator_Data row has that Virtual value.
            var cc = " select * from Belrator_Data where Virtual='" + (pathname ?? "").Replace("'", "''") + "' ;  ";
            var count = DbHelperSQL.QuerytestNew(cc).Tables[0].Rows.Count > 0 ? true : false;
            return count;
        }
        /// <summary>
        /// 判断数据库是否注册虚拟机
        /// </summary>
        /// <param name="virtualname"></param>
        /// <returns></returns>
        public bool IfReExistData(string virtualname)
        {
            bool data = false;
            // Works the same way as GetALl: true when at least one row matches virtualname.
            string sql = " select * from belrator_data  where (   Virtual='" + (virtualname ?? "").Replace("'", "''") + "') ";
            DataTable str = DbHelperSQL.QuerytestNew(sql).Tables[0];
            if (str.Rows.Count > 0)
            {
                data = true;
            }
            return data;
        }
        /// <summary>
        /// 判断是否存在虚拟机
        /// </summary>
        /// <param name="VIRTUALNAME"></param>
        /// <returns></returns>
        public bool IFvIRTUAL(string VIRTUALNAME)
        {
            // count(*) always returns one row, so reading Rows[0][0] yields the number of matches.
            DataTable data = DbHelperSQL.QuerytestNew("select count(*) from Belrator_Data where " +
                                                      " virtual='" + (VIRTUALNAME ?? "").Replace("'", "''") + "'").Tables[0];
            bool flag = false;
            if (Convert.ToInt32(data.Rows[0][0]) > 0)
            {
                flag = true;
               
            }
            return flag;
        }
        /// <summary>
        /// 新增虚拟机记录
        /// </summary>
        public void InsertRegister(string virtualname)
        {
            string starttime = "";
            try
            {
                Hashtable MYHASH = new Hashtable();

                string time = "";
                // isping returns a host name or "false". With "false" the URL cannot resolve, the
                // call throws, and the catch below ignores it.
                string AuthURL = "http://" + isping() + "/MD5Decrypt.asmx";


                XmlDocument AAA = Renrevex.DBUtility.LineWay.QuerySoapWebService(AuthURL, "GetDatetime", MYHASH);

                System.Xml.XmlNodeList aInfo = null;


                XmlElement y = AAA.DocumentElement;

                aInfo = y.ChildNodes;
                string result = string.Empty;

                foreach (XmlNode h in aInfo)
                {

                    result += h.InnerText;

                }
                // The reply lands only in the local variable time, and nothing later reads it.
                time = result;
            }
            catch (Exception)
            {
            }
            // starttime is still empty here, so FirstStartTime and NowLoginDate both get the local
            // clock formatted as yyyy-MM-dd HH:mm:ss.
            if (starttime.ToString().Trim() == "")
            {
                starttime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
            StringBuilder zb = new StringBuilder();
            zb.Append(" insert into Belrator_Data(Virtual,PCHardWareInfo,FirstStartTime,NowLoginDate) values");
            // PCHardWareInfo stores MD5Encrypt, with key "addresss", of a fixed prefix followed by
            // GetPCMACaddress(virtualname).
            zb.Append(" ('" + (virtualname ?? "").Replace("'", "''") + "','" + MD5Encrypt("WLTGY" + GetPCMACaddress(virtualname), "addresss") + "','" + starttime + "','" + starttime + "')");
            bool flag = DbHelperSQL.ExecuteSqltestNew(zb.ToString())>0 ? true : false;
            // When the insert reports no affected rows, the batch below creates Belrator_Data and
            // repeats the insert. Both sit inside the same IF block, so nothing happens when the
            // table already exists.
            if (!flag)
            {
                zb = new StringBuilder();
                zb.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                zb.Append(" id = object_id(N'[dbo].[Belrator_Data]') And xtype='U')");
                zb.Append(" Begin ");
                zb.Append(" CREATE TABLE Belrator_Data( ");
                zb.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                zb.Append(" [PCHardWareInfo] [nvarchar](3000) DEFAULT (''),");
                zb.Append(" [FirstStartTime] [nvarchar](3000) DEFAULT (''), ");
                zb.Append(" [NowLoginDate] [nvarchar](1000) DEFAULT (''), ");
                zb.Append(" [RegisterTime] [nvarchar](3000) DEFAULT (''),");
                zb.Append(" [RegisterEndTime] [nvarchar](3000) DEFAULT (''),");
                zb.Append(" [RegisterUsercount] [nvarchar](3000) DEFAULT (''),");
                zb.Append(" [RegisterHardWareInfo] [nvarchar](3000) DEFAULT (''),");
                zb.Append(" [Virtual] [nvarchar](1000) DEFAULT (''),");
                zb.Append(" [RegisterType] [nvarchar](600) DEFAULT (''),");
                zb.Append(" [Type] [nvarchar](3000) DEFAULT (''),");
                zb.Append(" [IsStop] [nvarchar](3000) DEFAULT ('')");
                zb.Append(" );");
                zb.Append(" insert into Belrator_Data(Virtual,PCHardWareInfo,FirstStartTime,NowLoginDate) values");
                zb.Append(" ('" + (virtualname ?? "").Replace("'", "''") + "','" + MD5Encrypt("WLTGY" + GetPCMACaddress(virtualname), "addresss") + "','" + starttime + "','" + starttime + "')");
                zb.Append(" end");
                DbHelperSQL.ExecuteSqltestNew(zb.ToString());
            }
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="CDKEY">十六进制密文</param>
        /// <param name="sKey">密钥</param>
        /// <returns></returns>
        public string MD5Decrypt(string CDKEY, string sKey)
        {
            // Despite its name, this method decrypts with DES in the provider's default CBC mode
            // and PKCS7 padding.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // Reads the hex text two characters per byte: "0AFF" becomes {0x0A, 0xFF}. With an odd
            // length the last character is ignored, because Length / 2 rounds down.
            byte[] inputBytes = new byte[CDKEY.Length / 2];
            for (int x = 0; x < CDKEY.Length / 2; x++)
            {
                int value = Convert.ToInt32(CDKEY.Substring(x * 2, 2), 16);
                inputBytes[x] = (byte)value;
            }
            // Key and IV both come from the ASCII bytes of sKey, which must be 8 bytes long, or
            // the DES setters throw.
            des.Key = Encoding.ASCII.GetBytes(sKey);
            des.IV = Encoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputBytes, 0, inputBytes.Length);
            // FlushFinalBlock throws on wrong padding, which happens with a wrong key or damaged
            // text. The plaintext bytes are decoded with Encoding.Default.
            cs.FlushFinalBlock();
            return Encoding.Default.GetString(ms.ToArray());
        }
    }
}
