/*
 * Caches one DbHelperSQL per database name, each pointing at that catalog of the shared connection
 * string. The static dictionary is read and written only under one lock. Two threads can both
 * build a helper for a new name; only the first is stored, and the other caller keeps its own
 * uncached copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace DBUtility.DBManager
{
    public class SQLDBManger
    {
        public static Dictionary<string, object> operClassesDict = new Dictionary<string, object>();
        private static object obj = new object();
        public static DbHelperSQL getDbHelper(string DBName)
        {
            bool exists;
            lock (obj)
                exists = operClassesDict.Keys.Contains(DBName);
            if (!exists)
            {
                DbHelperSQL operObj = new DbHelperSQL();
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(PubConstant.ConnectionDBString);
                builder.InitialCatalog = DBName;
                builder.ApplicationName = "dranevel";
                operObj.connectionString = builder.ConnectionString;
                // Checking again under the lock stops Add from throwing when another thread stored
                // the name first.
                lock (obj)
                {
                    if (!operClassesDict.Keys.Contains(DBName))
                        operClassesDict.Add(DBName, operObj);
                }
                return operObj;
            }
            else
            {
                object operObj=null;
                lock (obj)
                    operClassesDict.TryGetValue(DBName, out operObj);
                return operObj as DbHelperSQL;
            }
        }
    }
}
