/*
 * Manages account-set records in Belrator_ZT, each found by Virtual together with ZTCode or
 * ZTname. State '0' marks an active set and '3' one removed by DELZTinfo. Lookups, inserts,
 * updates and the soft delete run through DbHelperSQL's *testNew helpers. AddZTinfo then points
 * the shared DbHelperSQL.connectionString at the new set's database and stamps an encrypted date
 * there. The class also reads edition lists from SQLite, lists server databases, runs login
 * queries passed in by callers, and provides the DES-based MD5Encrypt and the quote-doubling
 * SqlLiteral.
 */
using System;
using System.Data;

using System.Security.Cryptography;//用于加密文件
using System.IO;//用于加密文件
using System.Text;//用于加密文件
using System.Xml;//用于写入本地文件
using System.Data.SqlClient;//用于SQL连接
using Maticsoft.DBUtility;//Please add references
using System.Net.Sockets;

namespace LanvaTro
{
    /// <summary>
    /// 创建以及获取账套信息
    /// </summary>
    public class SetIntercalate
    {

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="name">账套名称</param>
        public bool GetezistList(string name, string virtualname)
        {
            bool s = false;
            DataTable dt = new DataTable();
            string strSql = " select * from Belrator_ZT where State='0' and ZTname='" + SqlLiteral(name) + "' and Virtual='" + SqlLiteral(virtualname) + "'  ";
            dt = DbHelperSQL.QuerytestNew(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                s = true;
            }
            else
            {
                s = false;
            }

            return s;
        }
        /// <summary>
        /// 检测编码是否存在
        /// </summary>
        /// <param name="ztcode"></param>
        public DataTable GetezistSql(string ztcode,string virtualname)
        {
            DataTable dt = new DataTable();
            string strSql = " select top 1 * from Belrator_ZT where State='0' and ZTCode='" + SqlLiteral(ztcode) + "'  and Virtual='" + SqlLiteral(virtualname) + "' ";
            dt = DbHelperSQL.QuerytestNew(strSql).Tables[0];
            return dt;
        }

        /// <summary>
        /// 获取账套
        /// </summary>
        public DataTable GetList(string virtualname)
        {
            DataTable dt = new DataTable();
            string strSql = " select top 5 * from Belrator_ZT where State='0'  and Virtual='" + SqlLiteral(virtualname) + "' order by Nub ";
            dt = DbHelperSQL.QuerytestNew(strSql).Tables[0];
            return dt;
        }

        #region  SQLite版本数据库检索
        /// <summary>
        /// SQLite版本数据库检索
        /// </summary>
        /// <param name="strWhere"></param>
        public DataTable GetListData(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Num,Sort,UserCode,FullName,Deleted,Say,COMMENT ");
            strSql.Append(" FROM EditionType ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQLite.Query(strSql.ToString()).Tables[0];
        }

        /// <summary>
        /// SQLite版本数据库检索
        /// </summary>
        /// <param name="strWhere"></param>
        public DataTable GetTypeListData(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Num,Sort,Name,TypeNum,Edition,FullName,DBVer,Deleted,Say,xu,COMMENT ");
            strSql.Append(" FROM EditionList ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQLite.Query(strSql.ToString()).Tables[0];
        }
        #endregion

        /// <summary>
        /// SQLsalve 数据库检索
        /// </summary>
        public DataTable sysdatabases(string DefaultDbs)
        {
            string strSql;
            if (DefaultDbs == "new")
            {
                strSql = "Select name  From sysdatabases where name not in('master','model','msdb','northwind','pubs','tempdb') order by name";
            }
            else
            {
                strSql = "Select name  From sysdatabases ";
            }

            DataTable dt2 = new DataTable();
            DbHelperSQL.sql_tabletext(strSql, dt2);
            return dt2;
        }

        /// <summary>
        /// 添加账套信息
        /// </summary>
        public bool AddZTinfo(string sqlserver, string SqlUser, string SqlPwd, string virtualname, string ZTCode, string ZTname, string EditionType, string EditionName, string ShowEditionName, string SqlDatatBase)
        {
            int iok = 0;
            bool s = false;

            string strSql = " insert into Belrator_ZT(Virtual,ZTCode,ZTname,EditionType,EditionName,ShowEditionName,SqlDatatBase,State) values ('" + SqlLiteral(virtualname) + "','" + SqlLiteral(ZTCode) + "','" + SqlLiteral(ZTname) + "','" + SqlLiteral(EditionType) + "','" + SqlLiteral(EditionName) + "','" + SqlLiteral(ShowEditionName) + "','" + SqlLiteral(SqlDatatBase) + "','0') ";
            iok = DbHelperSQL.ExecuteSqltestNew(strSql);


            //***********此处为更新账套中的时间戳
            //------------------------------------------------
            DbHelperSQL.connectionString = "server='" + sqlserver + "';database=" + SqlDatatBase + ";uid='" + SqlUser + "';pwd='" + SqlPwd + "'";

            // Only rows whose TypeValues is still empty are stamped, so a set that already carries
            // a timestamp keeps its first one.
            string strSql_1 = "    update Belrator_Sysdata set TypeValues='" + MD5Encrypt(System.DateTime.Now.ToString("yyyy-MM-dd"), "KEY_ZTSV") + "' where TypeName='BelratorTimesTamp' and  TypeValues='' ";
            int iok_1 = DbHelperSQL.ExecuteSql(strSql_1);
            //------------------------------------------------





            if (iok > 0)
            {
                s = true;
            }

            return s;
        }


        /// <summary>
        /// 账户序列加密
        /// </summary>
        /// <param name="CDKEY"></param>
        public String MD5Encrypt(String CDKEY, string sKey)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] textBytes = System.Text.Encoding.Default.GetBytes(CDKEY); //将要加密的字符串转换为字节数组
            des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);  //key
            des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();

            using (Stream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(textBytes, 0, textBytes.Length);
                ((CryptoStream)cs).FlushFinalBlock();
                StringBuilder ret = new StringBuilder();
                // The buffer is read after FlushFinalBlock, so the final padded block is included.
                // Each byte becomes two uppercase hex digits.
                foreach (byte b in ms.ToArray())
                {
                    ret.AppendFormat("{0:X2}", b);
                }
                ret.ToString();
                return ret.ToString();
            }
        }

        /// <summary>
        /// 是否已经建立账套
        /// </summary>
        public bool UifZTinfo(string ZTname, string virtualname)
        {
            bool s = false;


            string strSql = " select * from  Belrator_ZT where ztname='" + SqlLiteral(ZTname) + "' and Virtual='" + SqlLiteral(virtualname) + "' ";


            DataTable dt = DbHelperSQL.QuerytestNew(strSql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                s = true;
            }

            return s;
        }
        /// <summary>
        /// 更新账套
        /// </summary>
        public bool UpdateZTinfo(string virtualname, string ZTCode, string ZTname, string EditionType, string EditionName, string ShowEditionName, string SqlDatatBase)
        {
            int iok = 0;
            bool s = false;

            string strSql = " update Belrator_ZT set ZTname='" + SqlLiteral(ZTname) + "',EditionType='" + SqlLiteral(EditionType) + "',EditionName='" + SqlLiteral(EditionName) + "',ShowEditionName='" + SqlLiteral(ShowEditionName) + "',SqlDatatBase='" + SqlLiteral(SqlDatatBase) + "' where  ZTCode='" + SqlLiteral(ZTCode) + "' and Virtual='" + SqlLiteral(virtualname) + "'";
            iok = DbHelperSQL.ExecuteSqltestNew(strSql);


            if (iok > 0)
            {
                s = true;
            }

            return s;
        }

        /// <summary>
        /// 删除账套
        /// </summary>
        public bool DELZTinfo(string virtualname, string ZTCode)
        {
            int iok = 0;
            bool s = false;

            string strSql = " update Belrator_ZT set State='3' where  ZTCode='" + SqlLiteral(ZTCode) + "' and Virtual='" + SqlLiteral(virtualname) + "' ";
            iok = DbHelperSQL.ExecuteSqltestNew(strSql);


            if (iok > 0)
            {
                s = true;
            }

            return s;
        }


        /// <summary>
        /// 账套登录
        /// </summary>
        public DataTable GetLoginUserSqlStr(string sqlstr)
        {
            DataTable dt = new DataTable();
            DbHelperSQL.sql_table(sqlstr, dt);
            return dt;

        }

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
