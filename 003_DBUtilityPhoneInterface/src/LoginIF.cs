/*
 * Checks logins and changes passwords in Belrator_User of the database that DbName selects. Every
 * quoted value is built into the SQL text through SqlSafe.
 */
using System;
using System.Linq;
using DBUtility.DBManager;
using System.Data;
namespace DBUtility.PhoneInterface
{
    public class LoginIF
    {
        public bool GetLogin(string DbName, string UserID, string PassWord)
        {
            bool result = false;
            // UserID may match either loginid or LoginName. Only users with IsStop and Deleted
            // both '0' count, and any returned row means true.
            string sql = " select * from Belrator_User where (loginid='" + SqlSafe(UserID) + "' or LoginName='" + SqlSafe(UserID) + "') and PassWord='" + SqlSafe(PassWord) + "' and IsStop='0' and Deleted='0';";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                result = true;
            }
            return result;
        }
        public string UpdatePassword(string DbName, string userid, string oldpwd,string newpwd)
        {
            string result = "";
            string sql = " select * from belrator_user where  LoginID ='"+SqlSafe(userid)+"' ";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];

            if (dt.Rows.Count > 0)
            {
                // oldpwd is compared, unescaped, with the stored PassWord by exact, case-sensitive
                // equality. An unknown userid leaves the result as "".
                if (dt.Rows[0]["PassWord"].ToString() == oldpwd)
                {
                    string sql1 = " update belrator_user set PassWord='"+SqlSafe(newpwd)+"' where  LoginID ='"+SqlSafe(userid)+"' ";
                 int iii=   SQLDBManger.getDbHelper(DbName).ExecuteSql(sql1);
                 if (iii > 0)
                 {
                     result = "true";
                 }
                 else
                 {
                     result = "fasle";
                 }

                }
                else
                {
                    result = "原密码不正确！";
                }
            }
            return result;
        }

        private static string SqlSafe(string value)
        {
            // Doubles each single quote so the value stays inside its SQL literal, turning a'b
            // into a''b. Null stays null, and concatenating null yields the empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
