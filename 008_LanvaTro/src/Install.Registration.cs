/*
 * Creates the belrator_data table when it is absent, seeds it with one row per tenant name, asks a
 * SOAP web service for a registration code, seeds per-login price-type limits for the recognised
 * edition names, and reads the four right tables Belrator_BRight, Belrator_PRight, Belrator_KRight
 * and Belrator_ARight. Values stored in belrator_data, apart from the tenant name, go through
 * MD5Encrypt with a key string chosen per column. Every identifier passed to a right-table query
 * goes through SqlLiteral, so a quote inside it cannot end the SQL literal.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Data;
using System.Management;
using System.Text.RegularExpressions;            //用于正则表达式   
using System.Runtime.InteropServices;          //用于调用API 
using System.Net.Sockets;
using System.Collections;
using Maticsoft.DBUtility;

using System.Data.SqlClient;
using System.Xml;
//Please add references
using LanvaTro.服装;
using zhuce = Renrevex.DBUtility.LineWay;
namespace LanvaTro
{
	/// <summary>
    /// 系统安装及检测
	/// </summary>
    public partial class Install
    {
        #region  注册页面信息初始化
        /// <summary>
        /// 用户初次注册
        /// </summary>
        public bool CeshiData()
        {
            //仅对登录系统用户有效 验证数据库中是否存在测试过或者正在测试使用的
            //*注意此处
            StringBuilder strSql = new StringBuilder();

            // The date uses a four-digit year and two-digit month and day joined by hyphens. It is
            // taken once, so all six rows store the same encrypted login date even if midnight
            // passes during the inserts.
            string NowLoginDate = System.DateTime.Now.ToString("yyyy-MM-dd");

            // The sysobjects lookup with xtype='U' looks for a user table of this name, so CREATE
            // TABLE runs only on the first call and later calls go straight to the inserts.
            strSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
            strSql.Append(" id = object_id(N'[dbo].[belrator_data]') And xtype='U')");

            strSql.Append(" Begin ");
            strSql.Append(" CREATE TABLE belrator_data( ");
            strSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
            // Every text column defaults to an empty string, so the inserts below, which set only
            // four columns, leave the registration columns as '' rather than NULL.
            strSql.Append(" [PCHardWareInfo] [nvarchar](3000) DEFAULT (''),");
            strSql.Append(" [FirstStartTime] [nvarchar](3000) DEFAULT (''), ");
            strSql.Append(" [NowLoginDate] [nvarchar](1000) DEFAULT (''), ");
            strSql.Append(" [RegisterTime] [nvarchar](3000) DEFAULT (''),");
            strSql.Append(" [RegisterEndTime] [nvarchar](3000) DEFAULT (''),");
            strSql.Append(" [RegisterUsercount] [nvarchar](3000) DEFAULT (''),");
            strSql.Append(" [RegisterHardWareInfo] [nvarchar](3000) DEFAULT (''),");
            strSql.Append(" [Virtual] [nvarchar](1000) DEFAULT (''),");
            strSql.Append(" [RegisterType] [nvarchar](600) DEFAULT (''),");
            strSql.Append(" [Type] [nvarchar](3000) DEFAULT (''),");
            strSql.Append(" [IsStop] [nvarchar](3000) DEFAULT ('')");
            strSql.Append(" );");
            strSql.Append(" end");
            DbHelperSQL.ExecuteSqltest(strSql.ToString());


            //直接插入测试版数据
            strSql = new StringBuilder();
            // Virtual holds the tenant name as plain text. The hardware info, first-start value
            // and login date are each encrypted with their own key string before being
            // concatenated into the VALUES list.
            strSql.Append(" insert into belrator_data(Virtual,PCHardWareInfo,FirstStartTime,NowLoginDate) values");
            strSql.Append(" ('tenant1','" + MD5Encrypt(GetPCMACaddress("tenant1"), "KEY_ADDR") + "','" + MD5Encrypt("2016-05-18", "KEY_LOGN") + "','" + MD5Encrypt(NowLoginDate, "KEY_LOGN") + "')");
            DbHelperSQL.ExecuteSqltest(strSql.ToString());
            // WriteRegisterKey receives the first-start value unencrypted, together with the same
            // tenant name used for the row.
            WriteRegisterKey("2016-05-18", "tenant1");

            strSql = new StringBuilder();
            strSql.Append(" insert into belrator_data(Virtual,PCHardWareInfo,FirstStartTime,NowLoginDate) values");
            strSql.Append(" ('tenant2','" + MD5Encrypt(GetPCMACaddress("tenant2"), "KEY_ADDR") + "','" + MD5Encrypt("2016-05-23", "KEY_LOGN") + "','" + MD5Encrypt(NowLoginDate, "KEY_LOGN") + "')");
            DbHelperSQL.ExecuteSqltest(strSql.ToString());
            WriteRegisterKey("2016-05-23", "tenant2");

            strSql = new StringBuilder();
            strSql.Append(" insert into belrator_data(Virtual,PCHardWareInfo,FirstStartTime,NowLoginDate) values");
            strSql.Append(" ('tenant3','" + MD5Encrypt(GetPCMACaddress("tenant3"), "KEY_ADDR") + "','" + MD5Encrypt("2016-05-25", "KEY_LOGN") + "','" + MD5Encrypt(NowLoginDate, "KEY_LOGN") + "')");
            DbHelperSQL.ExecuteSqltest(strSql.ToString());
            WriteRegisterKey("2016-05-25", "tenant3");

            strSql = new StringBuilder();
            strSql.Append(" insert into belrator_data(Virtual,PCHardWareInfo,FirstStartTime,NowLoginDate) values");
            strSql.Append(" ('tenant4','" + MD5Encrypt(GetPCMACaddress("tenant4"), "KEY_ADDR") + "','" + MD5Encrypt("2016-05-30", "KEY_LOGN") + "','" + MD5Encrypt(NowLoginDate, "KEY_LOGN") + "')");
            DbHelperSQL.ExecuteSqltest(strSql.ToString());
            WriteRegisterKey("2016-05-30", "tenant4");

            strSql = new StringBuilder();
            strSql.Append(" insert into belrator_data(Virtual,PCHardWareInfo,FirstStartTime,NowLoginDate) values");
            strSql.Append(" ('tenant5','" + MD5Encrypt(GetPCMACaddress("tenant5"), "KEY_ADDR") + "','" + MD5Encrypt("2016-05-27", "KEY_LOGN") + "','" + MD5Encrypt(NowLoginDate, "KEY_LOGN") + "')");
            DbHelperSQL.ExecuteSqltest(strSql.ToString());
            WriteRegisterKey("2016-05-27", "tenant5");

            strSql = new StringBuilder();
            strSql.Append(" insert into belrator_data(Virtual,PCHardWareInfo,FirstStartTime,NowLoginDate) values");
            strSql.Append(" ('tenant6','" + MD5Encrypt(GetPCMACaddress("tenant6"), "KEY_ADDR") + "','" + MD5Encrypt("2016-05-27", "KEY_LOGN") + "','" + MD5Encrypt(NowLoginDate, "KEY_LOGN") + "')");
            DbHelperSQL.ExecuteSqltest(strSql.ToString());
            WriteRegisterKey("2016-05-27", "tenant6");



            return true;
        }
        /// <summary>
        /// Sends one parameter, codenumber, to GetOldCodeNumber. Its value is a fixed prefix plus
        /// the trimmed hardware info for name, encrypted with a key string. The reply text is split
        /// on ':' and the second part is returned only when the first part is "ZCMD". For example,
        /// "ZCMD:AB12" gives "AB12" and "ERR:x" gives "". A bare "ZCMD" has no second part, so the
        /// index throws, and the catch returns "" too.
        /// </summary>
        public string GetZhuCeinfo(string name)
        {
            string strMessage = "";
            try
            {


                Hashtable hash = new Hashtable();
                // The Hashtable key is used as the SOAP parameter name, so it must match the
                // service's parameter exactly.
                hash.Add("codenumber", MD5Encrypt("WLTGY" + GetPCMACaddress(name).ToString().Trim(), "KEY_HWID"));

                // Whatever isping() returns is placed as the host part of the service address.
                string url = @"http://" + isping() + "/MD5Decrypt.asmx";

                XmlDocument doc = zhuce.QuerySoapWebService(url, "GetOldCodeNumber", hash);


                XmlNodeList nodelist = null;
                XmlElement root = doc.DocumentElement;
                nodelist = root.ChildNodes;

                String Decrypt = String.Empty;
                // The inner texts of all child nodes of the response root are joined with no
                // separator before the split on ':'.
                foreach (XmlNode node in nodelist)
                {
                    Decrypt += node.InnerText;

                }
                string str2 = Decrypt;
                string[] MessageArr = str2.Split(':');
                if (MessageArr[0].ToString() == "ZCMD")
                {
                    string codenumber = MessageArr[1];
                    strMessage = codenumber;
                }

                return strMessage;

            }
            catch
            {
                // Any failure, whether from the network, the XML or the indexing, yields the empty
                // string, so callers cannot tell an error from an unregistered reply.
                return strMessage;
            }
        }
        /// <summary>
        /// The first switch picks which edition check to run, and its result becomes the return
        /// value. The second switch sets the login id to "00000" for the same 24 edition names. For
        /// any other name the method returns false and the insert still runs, with an empty login
        /// id.
        /// </summary>
        public bool Belrator_PriceType(string EditionName)
        {
            bool ifping = false;

            switch (EditionName)//，此时添加版本检测，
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
                case "FZSIIV87":
                case "FZSIIV88":
                case "FZSIIV89":
                    ifping = FZSIIV54.Belrator_PriceType_FZSIIV54();
                    break;
                //添加服装版本 
                case "FZNetII81":
                case "FZNetII90":
                case "FZNetII93":
                case "FZNetII64":
                case "FZNetII66":
                case "FZNetII95":
                case "FZNetII96":
                case "FZNetII97":
                case "FZNetII98":
                case "FZNetII995":
                    ifping = FZNetII66.Belrator_PriceType_FZNetII66();
                    break;
                default:
                    break;
            }

            StringBuilder strSql = new StringBuilder();
            string loginid_ = "";

            switch (EditionName)//，此时添加版本检测，
            {
                case "FZNetII81":
                case "FZNetII90":
                case "FZNetII93":
                case "FZNetII64":
                case "FZNetII66":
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
                case "FZNetII95":
                case "FZNetII96":
                case "FZNetII97":
                case "FZNetII98":
                case "FZNetII995":
                case "FZSIIV87":
                case "FZSIIV88":
                case "FZSIIV89":
                    loginid_ = "00000";
                    break;
                default:
                    break;
            }
            strSql.Append("insert into Belrator_UserPriceLimit ");
            // Inserts, for loginid_, every row of Belrator_PriceType whose PriceType is not yet
            // listed for that login. If PriceType holds A, B and C and the limit table already has
            // A for "00000", only B and C are added, so repeated calls add nothing new. The GROUP
            // BY in the subquery does not change which values NOT IN excludes.
            strSql.Append(" Select '" + loginid_ + "',PriceType,FullName  From Belrator_PriceType where  PriceType not in (select PriceType FROM Belrator_UserPriceLimit  WHERE loginid='" + loginid_ + "'  ");
            strSql.Append(" GROUP BY PriceType ) ");
            DbHelperSQL.ExecuteSql(strSql.ToString());

            return ifping;
        }

        /// <summary>
        /// Returns every employee's entry in Belrator_BRight for one RightID, with its state, as
        /// the first table of the query result.
        /// </summary>
        public DataTable GetBtypeZT(string ptypeid)
        {
            DataTable dt = new DataTable();
            //注意此处
            string strSql = " select Etypeid,RightID,RState from Belrator_BRight where RightID='" + SqlLiteral(ptypeid) + "'   ";
            return DbHelperSQL.Query(strSql).Tables[0];


        }

        /// <summary>
        /// Returns the rows for one Etypeid and RightID pair; an empty table means that employee
        /// has no entry for that id.
        /// </summary>
        public DataTable GetIfRalmevelBtype(string etypeid, string Btypeid)
        {
            DataTable dt = new DataTable();
            string strSql = " select * from Belrator_BRight where  Etypeid='" + SqlLiteral(etypeid) + "' and RightID='" + SqlLiteral(Btypeid) + "' ";
            return DbHelperSQL.Query(strSql).Tables[0];

        }

        /// <summary>
        /// Returns every employee's entry for one RightID, the same way as GetBtypeZT but from
        /// Belrator_PRight.
        /// </summary>
        public DataTable GetPtypeZT(string ptypeid)
        {
            DataTable dt = new DataTable();
            //注意此处
            string strSql = " select Etypeid,RightID,RState from Belrator_PRight where RightID='" + SqlLiteral(ptypeid) + "'   ";
            return DbHelperSQL.Query(strSql).Tables[0];

        }

        /// <summary>
        /// Returns the Belrator_PRight rows for one Etypeid and RightID pair; an empty table means
        /// there is no entry.
        /// </summary>
        public DataTable GetIfRalmevelPtype(string etypeid, string ptypeid)
        {
            DataTable dt = new DataTable();
            string strSql = " select * from Belrator_PRight where  Etypeid='" + SqlLiteral(etypeid) + "' and RightID='" + SqlLiteral(ptypeid) + "' ";
            return DbHelperSQL.Query(strSql).Tables[0];

        }
        /// <summary>
        /// Returns all Belrator_KRight entries for one RightID across employees.
        /// </summary>
        public DataTable GetKtypeZT(string Ktypeid)
        {
            DataTable dt = new DataTable();
            //注意此处
            string strSql = " select Etypeid,RightID,RState from Belrator_KRight where RightID='" + SqlLiteral(Ktypeid) + "'   ";
            return DbHelperSQL.Query(strSql).Tables[0];
        }

        /// <summary>
        /// Returns the Belrator_KRight rows for one Etypeid and RightID pair; an empty table means
        /// there is no entry.
        /// </summary>
        public DataTable GetIfRalmevelKtype(string etypeid, string Ktypeid)
        {
            DataTable dt = new DataTable();
            string strSql = " select * from Belrator_KRight where  Etypeid='" + SqlLiteral(etypeid) + "' and RightID='" + SqlLiteral(Ktypeid) + "' ";
            return DbHelperSQL.Query(strSql).Tables[0];

        }
        //仓库权限检索仓库状态
        public DataTable GetAtypeZT(string Ktypeid)
        {
            DataTable dt = new DataTable();
            //注意此处
            string strSql = " select Etypeid,RightID,RState from Belrator_ARight where RightID='" + SqlLiteral(Ktypeid) + "'   ";
            // Returns all Belrator_ARight entries for one RightID across employees.
            return DbHelperSQL.Query(strSql).Tables[0];
        }

        /// <summary>
        /// Returns the Belrator_ARight rows for one Etypeid and RightID pair; an empty table means
        /// there is no entry.
        /// </summary>
        public DataTable GetIfRalmevelAtype(string etypeid, string Ktypeid)
        {
            DataTable dt = new DataTable();
            string strSql = " select * from Belrator_ARight where  Etypeid='" + SqlLiteral(etypeid) + "' and RightID='" + SqlLiteral(Ktypeid) + "' ";
            return DbHelperSQL.Query(strSql).Tables[0];

        }
        #endregion

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal, so O'Neil
            // becomes O''Neil. Null stays null, and concatenating null gives an empty string, so
            // the query then compares against ''.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
