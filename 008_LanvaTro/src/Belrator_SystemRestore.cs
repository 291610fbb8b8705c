/*
 * Drops the PR_BelratorRestore procedure, then runs the text of a GB2312 script from
 * SqlProcedure\PR_BelratorRestore.DB under the application base directory; separately, copies the
 * ZtUnique value into the ZtUnique_Restore row of Belrator_Sysdata and executes that procedure
 * with a '是' or '否' argument. The Exec in WlgjSystemRestore needs PR_BelratorRestore to exist in
 * the database.
 */
using System;
using System.Linq;
using System.Text;
using Maticsoft.DBUtility;
using System.Data.SqlClient;

namespace LanvaTro
{
    public class Belrator_SystemRestore
    {

        /// <summary>
        /// WLGJ系统恢复
        /// </summary>
        /// <returns>bool</returns>
        public bool wlgjSystemRestore()
        {
            int exec_srs = -1;
            string path = null;

            bool success = true;

            string sql = @"Drop procedure [dbo].[PR_BelratorRestore];";
            exec_srs = DbHelperSQL.ExecuteSql(sql);

            try
            {
                path = AppDomain.CurrentDomain.BaseDirectory + "\\SqlProcedure\\PR_BelratorRestore.DB";
                System.IO.StreamReader sr = new System.IO.StreamReader(path, System.Text.Encoding.GetEncoding("GB2312"));
                string line = "";
                string conn = "";
                while (line != null)
                {
                    line = sr.ReadLine();
                    // Blank lines are skipped and the rest rejoined with CRLF; a missing file
                    // makes the reader throw, and the catch returns false.
                    if (line != null && !line.Equals(""))
                        conn += line + "\r\n";
                }
                sr.Close();
                sql = conn.ToString();
                // A script that is empty or only whitespace is not executed, and success stays
                // true.
                if (!string.IsNullOrEmpty(sql.Trim()))
                {
                    int k;
                    // Only a result below -1 counts as failure; an exception in the try also
                    // makes the method return false.
                    if (DbHelperSQL.ExecuteSql(sql) < -1)
                        k = 0;
                    else
                        k = 1;

                    success = (k == 0) ? false : true;
                }
            }
            catch { success = false; }

            return success;
        }

        /// <summary>
        /// WLGJ系統恢復
        /// </summary>
        /// <param name="RestoreAll">是否還原所有數據</param>
        /// <returns>bool</returns>
        public bool WlgjSystemRestore(bool RestoreAll)
        {
            bool success = false;
            success = false;
            StringBuilder strSql = new StringBuilder();

            strSql.Append("Update Belrator_Sysdata Set TypeValues=");
            strSql.Append("(Select Top 1 TypeValues From Belrator_Sysdata Where TypeName='ZtUnique') ");
            strSql.Append("Where TypeName='ZtUnique_Restore';");
            DbHelperSQL.ExecuteSql(strSql.ToString());

            // Clearing Length reuses the builder, so only the Exec statement is sent next.
            strSql.Length = 0;
            if (RestoreAll)
            {
                strSql.Append("Exec PR_BelratorRestore '是';");
            }
            else
            {
                strSql.Append("Exec PR_BelratorRestore '否';");
            }

            DbHelperSQL.ExecuteSql(strSql.ToString());
            
            // The results of both statements are ignored; true comes back whenever no exception
            // escapes.
            success = true;

            return success;
        }
    }
}
