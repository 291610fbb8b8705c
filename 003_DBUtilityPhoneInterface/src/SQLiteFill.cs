using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 手机 SQLite 数据填充：把 SQL Server 查询结果写入 connectstr 所指 SQLite 库的 TablesName 表。
    /// 各版本所查的列不同，表不存在时按查询结果的列建立（手机库的表即各版本查询所给的列）
    /// </summary>
    public static class SQLiteFill
    {
        /// <summary>
        /// SQLite 数据填充：查询出错或写入出错时返回 false
        /// </summary>
        public static bool SQLiteDataFill(DbHelperSQL db, string sqlstr, string TablesName, string connectstr, string EditionName)
        {
            DataTable dt;
            try
            {
                // Only the first result table is copied, and a query error writes nothing.
                dt = db.Query(sqlstr).Tables[0];
            }
            catch
            {
                return false;
            }
            return SQLiteDataFill(dt, TablesName, connectstr);
        }

        /// <summary>
        /// SQLite 数据填充：把 dt 的全部行写入 TablesName 表
        /// </summary>
        public static bool SQLiteDataFill(DataTable dt, string TablesName, string connectstr)
        {
            List<string> columns = new List<string>();
            List<string> values = new List<string>();
            foreach (DataColumn column in dt.Columns)
            {
                // Columns get no declared type, so SQLite stores each value with the type it is
                // bound with.
                columns.Add("[" + column.ColumnName + "]");
                // Placeholders @p0, @p1, ... follow column order and are bound by ordinal below.
                values.Add("@p" + values.Count);
            }
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(connectstr.Replace('\\', Path.DirectorySeparatorChar)))
                {
                    connection.Open();
                    using (SQLiteTransaction tran = connection.BeginTransaction())
                    {
                        // An existing table is kept as it is. Rows are appended, so filling twice
                        // duplicates them, and columns that differ from dt's make the insert fail.
                        new SQLiteCommand("CREATE TABLE IF NOT EXISTS [" + TablesName + "] (" + string.Join(",", columns) + ")", connection, tran).ExecuteNonQuery();
                        SQLiteCommand cmd = new SQLiteCommand("INSERT INTO [" + TablesName + "] (" + string.Join(",", columns) + ") VALUES (" + string.Join(",", values) + ")", connection, tran);
                        foreach (DataRow row in dt.Rows)
                        {
                            cmd.Parameters.Clear();
                            for (int i = 0; i < values.Count; i++)
                            {
                                cmd.Parameters.AddWithValue(values[i], row[i]);
                            }
                            cmd.ExecuteNonQuery();
                        }
                        // Any failed row throws before this point, so nothing is kept, table
                        // creation included.
                        tran.Commit();
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
