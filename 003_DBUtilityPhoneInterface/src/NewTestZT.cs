/*
 * Queries Belrator_ZT in the fixed RalmevelSystemData database and skips rows whose state is '3'.
 * Two methods report whether a ZTCode exists, with or without a matching Virtual name. The other
 * two return whole rows with State '0' and EditionType 2, either for one Virtual name or for rows
 * without one.
 */
using System;
using DBUtility.DBManager;
using System.Data;
namespace DBUtility.PhoneInterface
{
    public class NewTestZT
    {
        public bool GetList(string ZTCode)
        {
            bool resl = false;
            DataTable dt = new DataTable();
            string sql = @" Select *  From Belrator_ZT where 1=1 and  ZTCode='" + SqlSafe(ZTCode) + "' and state!='3'";

            dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                resl = true;
            }
            else
            {
                resl = false;
            }
            return resl;
        }
        /// <summary>
        /// Returns true only when one row matches both ZTCode and Virtual.
        /// </summary>
        public bool GetListvirytual(string ZTCode,string virtualname)
        {
            bool resl = false;
            DataTable dt = new DataTable();
            string sql = @" Select *  From Belrator_ZT where 1=1 and  ZTCode='" + SqlSafe(ZTCode) + "'  and Virtual='" + SqlSafe(virtualname) + @"'  and state!='3' ";

            dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                resl = true;
            }
            else
            {
                resl = false;
            }
            return resl;
        }
        public DataTable GetListvirtualData( string virtualname)
        {
            DataTable dt = new DataTable();
            string sql = @" Select *  From Belrator_ZT  where 1=1 and State='0'  and Virtual='" + SqlSafe(virtualname) + @"'  and state!='3'  AND EditionType=2 ";

            dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];           
            return dt;
        }

        public DataTable GetListData()
        {
            DataTable dt = new DataTable();
            // A row counts as non-virtual when Virtual is either empty or NULL. Both tests are
            // needed because = '' never matches NULL.
            string sql = @" Select *  From Belrator_ZT  where 1=1 and State='0'  and (Virtual='' or Virtual is null ) and state!='3'  AND EditionType=2 ";

            dt = SQLDBManger.getDbHelper("RalmevelSystemData").Query(sql).Tables[0];
            return dt;
        }

        /// <summary>
        /// Uses the same quote doubling as LoginIF: a'b becomes a''b, and null passes through.
        /// </summary>
        private static string SqlSafe(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
