/*
 * Reads the TypeValues of the SerVer and SerEdition rows from the system data table and returns
 * them as one column, stacked with UNION ALL and no ORDER BY.
 */
using System.Data;

using System.Data.SqlClient;
using System.Web;
using DBUtility.DBManager;


namespace DBUtility.PhoneInterface
{
   public class TestVersion
    {
        public DataTable GetList(string DbName)
       {
           DataTable dt = new DataTable();
           string strsql = " select TypeValues from Belrator_Sysdata WHERE (TypeName='SerVer' )   UNION ALL   select TypeValues from Belrator_Sysdata WHERE (TypeName='SerEdition')  ";
           dt = DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(strsql).Tables[0];
           return dt;
       }
    }
}
