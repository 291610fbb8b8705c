/*
 * Reads every auto-sign-set row (sign period, weeks, login and max-time fields) from the named
 * database's belrator_autosignset table as a DataSet.
 */
using System.Data;
using System.Text;
namespace DBUtility
{
	public class DbBelrator_AutoSignSet
	{
        public DataSet GetCYList(string DbName,string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT num,billnumberid,signbegindate,signenddate,signweeks,loginname,loginid,xiwamaxtime FROM belrator_autosignset    ");
            // The query has no WHERE clause, so the returned DataSet holds all rows of the table.
            return DBManager.SQLDBManger.getDbHelper(DbName).Query(strSql.ToString());
           
        }
	}
}
