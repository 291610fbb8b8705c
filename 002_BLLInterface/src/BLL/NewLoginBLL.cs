/*
 * Reads rows from Belrator_ZT in the RalmevelSystemData database, keeping only rows whose state is
 * not '3' and whose EditionType is 2, and filters them either by Virtual value or by ZTCode.
 */
using System;
using System.Linq;

using System.Data;
using System.Data.SqlClient;

namespace BLL
{
    /// <summary>
    /// 新登陆界面BLL
    /// </summary>
    public class NewLoginBLL
    {
        public DataTable GetZTInfo(string virtualname)
        {
            // A null or empty name matches rows whose Virtual is empty or NULL instead of
            // comparing against a value.
            if (!string.IsNullOrEmpty(virtualname))
            {
                // Single quotes are doubled so the name stays inside the SQL string literal.
                return DBUtility.DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query("select * from Belrator_ZT where state!='3'  and EditionType=2 and Virtual='" + virtualname.Replace("'", "''") + "' ").Tables[0];
            }
            else
            {
                return DBUtility.DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query("select * from Belrator_ZT where state!='3' and EditionType=2 and ( Virtual='' or Virtual is null) ").Tables[0];

            }
        }

        public DataTable GetZTInfoWithZTCode(string ZTCode)
        {
            // A null ZTCode is treated as empty, so it matches rows whose ZTCode is empty.
            return DBUtility.DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query("select * from Belrator_ZT where state!='3' and EditionType=2 and ZTCode='" + (ZTCode ?? "").Replace("'", "''") + "' ").Tables[0];
        }
    }
}
