/*
 * Returns the DbDateTimer value from Belrator_Sysdata, but only when DbName.zip exists in the
 * directory given by the SqliteFileData setting. It returns "-1" when the file is missing or the
 * value is blank.
 */
using System;
using DBUtility.DBManager;
namespace DBUtility.PhoneInterface
{
    public class GetDBtime
    {
        public string GetTimes(string DbName)
        {
            // Drops the first 12 characters of the setting. Substring throws if the setting is
            // missing or shorter than 12 characters.
            string FilePath = System.Configuration.ConfigurationManager.AppSettings["SqliteFileData"].Substring(12, System.Configuration.ConfigurationManager.AppSettings["SqliteFileData"].Length - 12);
            if (System.IO.File.Exists(FilePath + DbName + @".zip"))
            {
                if (GetTimess(DbName).Trim().Length == 0)
                {
                    return "-1";
                }
                else
                {
                    return GetTimess(DbName).Trim();
                }
            }
            else
            {
                return "-1";
            }

        }

        public string GetTimess(string DbName)
        {
            string sql = @" SELECT typevalues FROM Belrator_Sysdata WHERE TypeName='DbDateTimer'";
            return SQLDBManger.getDbHelper(DbName).sqltoname(sql, 0);
        }
    }
}
