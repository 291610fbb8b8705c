using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace Maticsoft.DBUtility
{
    /// <summary>
    /// SQLite数据访问类 (静态), connectionString = "Data Source=...\SystemConfig\AppDataModel.DB"
    /// </summary>
    public static class DbHelperSQLite
    {
        public static string connectionString = "";

        //Windows路径分隔符换为本机的
        private static SQLiteConnection Connect(string connString)
        {
            // Every backslash in the string is replaced, not only those in the path. For example,
            // Data Source=a\b.DB becomes Data Source=a/b.DB where the separator is '/'.
            return new SQLiteConnection(connString.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            using (SQLiteConnection connection = Connect(connectionString))
            {
                DataSet ds = new DataSet();
                connection.Open();
                new SQLiteDataAdapter(SQLString, connection).Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// 把DataSet第一个表中新增(Added)的行写入connStr所指的SQLite库, selectSql给出目标表和列
        /// </summary>
        public static int ExecuteSqlUpte(string selectSql, DataSet ds, string connStr)
        {
            using (SQLiteConnection connection = Connect(connStr))
            {
                connection.Open();
                using (SQLiteTransaction tran = connection.BeginTransaction())
                {
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(selectSql, connection);
                    adapter.SelectCommand.Transaction = tran;
                    // Must exist for Update to get generated commands. selectSql must name one
                    // table with a primary key for updates and deletes to work.
                    SQLiteCommandBuilder builder = new SQLiteCommandBuilder(adapter);
                    // Writes Added, Modified and Deleted rows of the first table only. Unchanged
                    // rows are skipped.
                    int rows = adapter.Update(ds.Tables[0]);
                    // Without this commit, disposing tran rolls back every row written.
                    tran.Commit();
                    return rows;
                }
            }
        }
    }
}
