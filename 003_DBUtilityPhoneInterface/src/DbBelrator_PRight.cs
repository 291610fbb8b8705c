using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 权限表（商品、仓库、职员、科目、机构）的下载查询，同 RalmevelBtype.GetwltbrightCYList：按登录人取其权限行，
    /// 带 xiwamaxtime 的只取比它新的行。
    /// </summary>
    public class DbBelrator_PRight
    {
        //商品权限 Belrator_PRight
        public DataSet GetCYList(string DbName, string LoginID)
        {
            return GetRights(DbName, "Belrator_PRight", LoginID, null);
        }

        //仓库权限 Belrator_KRight
        public DataSet GetCYkTYPEList(string DbName, string LoginID)
        {
            return GetRights(DbName, "Belrator_KRight", LoginID, null);
        }

        //职员权限 Belrator_ERight
        public DataSet GetCYeTYPEList(string DbName, string xiwamaxtime)
        {
            // Employee rights are not narrowed to the login: every user's rows newer than
            // xiwamaxtime come back.
            return GetRights(DbName, "Belrator_ERight", null, xiwamaxtime);
        }

        //科目权限 Belrator_ARight
        public DataSet GetCYATYPEList(string DbName, string xiwamaxtime, string LoginID)
        {
            return GetRights(DbName, "Belrator_ARight", LoginID, xiwamaxtime);
        }

        //机构权限 Belrator_SRight
        public DataSet GetCYsTYPEList(string DbName, string xiwamaxtime, string LoginID)
        {
            return GetRights(DbName, "Belrator_SRight", LoginID, xiwamaxtime);
        }

        /// <summary>
        /// A null LoginID or xiwamaxtime drops that filter. Both parameters are always sent, null
        /// ones as empty strings, even when the SQL does not reference them.
        /// </summary>
        private DataSet GetRights(string DbName, string table, string LoginID, string xiwamaxtime)
        {
            // distinct collapses repeated rows that have the same four columns.
            string sql = "select distinct Etypeid,RightID,RState,xiwamaxtime FROM " + table + " where 1=1";
            if (LoginID != null)
            {
                sql += " and Etypeid=@LoginID";
            }
            if (xiwamaxtime != null)
            {
                sql += " and xiwamaxtime>@xiwamaxtime";
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql, new SqlParameter("@LoginID", LoginID ?? ""), new SqlParameter("@xiwamaxtime", xiwamaxtime ?? ""));
        }
    }
}
