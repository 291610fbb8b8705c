/*
 * Returns one row per distinct PtypeID_ in Belrator_PtypeImage, optionally only for rows whose
 * xiwamaxtime is later than the given value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 数据访问类:Belrator_PtypeImage
    /// </summary>
    public class Belrator_PtypeImage
    {
        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="xiwamaxtime">时间 time!=""</param>
        /// <returns></returns>
        public DataTable CYGetList(string DbName, string xiwamaxtime)
        {
            DataTable dt = new DataTable();
            string SQLWhere = "";
            // A blank time adds no filter. Otherwise single quotes are doubled and the value is
            // quoted, and the database compares it with the column.
            if (xiwamaxtime.ToString().Trim() != "")
            {
                SQLWhere = " and  xiwamaxtime>'" + xiwamaxtime.Replace("'", "''") + "' ";
            }
            // where 1=1 lets the optional "and" clause be appended with no extra branch.
            string strSql = " select  PtypeID_  from Belrator_PtypeImage where 1=1 " + SQLWhere + "  group by PtypeID_ ";
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];
        }

    }

}
