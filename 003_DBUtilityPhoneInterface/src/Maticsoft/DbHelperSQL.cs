using System;
using System.Data;
using System.Data.SqlClient;

namespace Maticsoft.DBUtility
{
    /// <summary>
    /// 数据访问抽象基础类 (静态)
    /// connectionString = 账套数据库, connectionStringtext = master, connectionStringtextSqlNew = RalmevelSystemData
    /// 方法名后缀选择连接: 无后缀 = connectionString, text/test = master, New/testNew/textNew = RalmevelSystemData
    /// </summary>
    public static class DbHelperSQL
    {
        //数据库连接字符串
        public static string connectionString = "";
        /// <summary>
        /// Set all three before first use. Every call builds a new connection from the value
        /// current at that moment.
        /// </summary>
        public static string connectionStringtext = "";
        public static string connectionStringtextSqlNew = "";

        #region 执行简单SQL语句

        /// <summary>
        /// 执行SQL语句，返回影响的记录数 (出错时抛出异常)
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            return ExecuteSql(connectionString, SQLString);
        }

        public static int ExecuteSqltest(string SQLString)
        {
            return ExecuteSql(connectionStringtext, SQLString);
        }

        public static int ExecuteSqltestNew(string SQLString)
        {
            return ExecuteSql(connectionStringtextSqlNew, SQLString);
        }

        private static int ExecuteSql(string connString, string SQLString)
        {
            // One connection per call, disposed on return or on exception. Errors reach the
            // caller.
            using (SqlConnection connection = new SqlConnection(connString))
            {
                using (SqlCommand cmd = new SqlCommand(SQLString, connection))
                {
                    connection.Open();
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 执行带参数的SQL语句，返回影响的记录数 (出错时抛出异常)
        /// </summary>
        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand cmd = new SqlCommand(SQLString, connection))
                {
                    // The parameters stay attached to this command afterwards, so pass new
                    // SqlParameter objects on each call rather than reusing an array.
                    cmd.Parameters.AddRange(cmdParms);
                    connection.Open();
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet (出错时抛出异常)
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return Query(connectionString, SQLString, "ds");
        }

        public static DataSet Query(string SQLString, string tableName)
        {
            return Query(connectionString, SQLString, tableName);
        }

        public static DataSet Querytest(string SQLString)
        {
            return Query(connectionStringtext, SQLString, "ds");
        }

        public static DataSet QuerytestNew(string SQLString)
        {
            return Query(connectionStringtextSqlNew, SQLString, "ds");
        }

        private static DataSet Query(string connString, string SQLString, string tableName)
        {
            using (SqlConnection connection = new SqlConnection(connString))
            {
                DataSet ds = new DataSet();
                connection.Open();
                SqlDataAdapter command = new SqlDataAdapter(SQLString, connection);
                // A batch that returns several result sets fills tableName, tableName1, and so on.
                command.Fill(ds, tableName);
                return ds;
            }
        }

        /// <summary>
        /// 执行查询语句，填充传入的DataTable并返回
        /// </summary>
        public static DataTable sql_table(string SQLString, DataTable dt)
        {
            return sql_table(connectionString, SQLString, dt);
        }

        public static DataTable sql_tabletext(string SQLString, DataTable dt)
        {
            return sql_table(connectionStringtext, SQLString, dt);
        }

        private static DataTable sql_table(string connString, string SQLString, DataTable dt)
        {
            using (SqlConnection connection = new SqlConnection(connString))
            {
                connection.Open();
                // Rows are added to whatever dt already holds, and the caller's own DataTable is
                // returned.
                new SqlDataAdapter(SQLString, connection).Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// 返回第一行第i列的值; 无记录返回空字符串, 出错返回"-1"
        /// </summary>
        public static string sqltoname(string SQLString, int i)
        {
            return sqltoname(connectionString, SQLString, i);
        }

        public static string sqltonametext(string SQLString, int i)
        {
            return sqltoname(connectionStringtext, SQLString, i);
        }

        public static string sqltonameNew(string SQLString, int i)
        {
            // Same database as sqltonametextNew.
            return sqltoname(connectionStringtextSqlNew, SQLString, i);
        }

        public static string sqltonametextNew(string SQLString, int i)
        {
            return sqltoname(connectionStringtextSqlNew, SQLString, i);
        }

        private static string sqltoname(string connString, string SQLString, int i)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(connString))
                {
                    using (SqlCommand cmd = new SqlCommand(SQLString, connection))
                    {
                        connection.Open();
                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Only the first row is read. A NULL value also gives "", so it looks
                            // the same as no row.
                            return dr.Read() ? Convert.ToString(dr[i]) : "";
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including i out of range, gives "-1", which cannot be told apart
                // from a stored "-1".
                return "-1";
            }
        }

        #endregion

        #region 存储过程操作

        /// <summary>
        /// 执行存储过程 (出错时抛出异常)
        /// </summary>
        public static bool IsRunProcedure(string storedProcName, IDataParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                using (SqlCommand command = new SqlCommand(storedProcName, connection))
                {
                    command.CommandType = CommandType.StoredProcedure;
                    // A null parameters array throws here, before the connection opens.
                    foreach (IDataParameter parameter in parameters)
                    {
                        command.Parameters.Add(parameter);
                    }
                    connection.Open();
                    command.ExecuteNonQuery();
                    // Detaches the parameters so the caller can reuse them. This is skipped when
                    // execution throws, and the method never returns false.
                    command.Parameters.Clear();
                    return true;
                }
            }
        }

        #endregion
    }
}
