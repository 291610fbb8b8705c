/*
 * Wraps SQL Server access for one connection string. Each public call builds its own SqlConnection
 * and SqlCommand in using blocks, so no connection or transaction outlives a call, and calls on
 * one instance share nothing but connectionString. Plain commands go through BuildCommand, which
 * turns null parameter values into DBNull. Stored-procedure calls that take a name→value
 * dictionary go through RunProcedure, which can also return output parameters as a one-row table.
 * Only SqlException is turned into a return code; other exceptions, such as an unset connection
 * string or a bad column index, reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DBUtility
{
    /// <summary>
    /// 数据访问类(SQL Server)。SQLDBManger 为每个账套建一个实例并共用，故每次调用各开一个连接。
    /// ExecuteSql/ExecuteNonQuery/ExecuteSqlTran/WriteImage 出错返回 -1，GetSingle 返回 null，
    /// IsRunProcedure 与 sql_table_run* 返回 false，sqltoname 返回 "-1"；查询出错时抛出 SqlException。
    /// </summary>
    public class DbHelperSQL
    {
        /// <summary>
        /// Must be set before the first call, because each method builds a new SqlConnection from
        /// it.
        /// </summary>
        public string connectionString;

        public DbHelperSQL()
        {
        }

        #region 执行SQL语句
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                using (SqlCommand cmd = BuildCommand(connection, SQLString, cmdParms))
                {
                    // ExecuteNonQuery needs an open connection, unlike the adapter-based queries
                    // below, where Fill opens and closes it itself.
                    connection.Open();
                    int rows = cmd.ExecuteNonQuery();
                    // Clearing detaches the caller's SqlParameter objects, because a parameter can
                    // belong to only one SqlParameterCollection; without this, reusing them in
                    // another command would throw.
                    cmd.Parameters.Clear();
                    return rows;
                }
            }
            catch (SqlException)
            {
                // Only SqlException becomes -1; an InvalidOperationException from a missing
                // connection string still propagates.
                return -1;
            }
        }

        public int ExecuteNonQuery(string SQLString)
        {
            return ExecuteSql(SQLString);
        }

        /// <summary>
        /// 执行多条SQL语句，实现数据库事务。返回影响的记录数，失败回滚并返回 -1
        /// </summary>
        public int ExecuteSqlTran(List<string> SQLStringList)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlTransaction tx = connection.BeginTransaction();
                try
                {
                    int count = 0;
                    foreach (string strsql in SQLStringList)
                    {
                        // Skips entries that are one character or shorter after trimming, such as
                        // "" or ";". A null entry would throw NullReferenceException, which this
                        // catch does not handle.
                        if (strsql.Trim().Length > 1)
                        {
                            SqlCommand cmd = new SqlCommand(strsql, connection, tx);
                            // Sums the affected rows of every statement: three statements touching
                            // 2, 0 and 5 rows return 7.
                            count += cmd.ExecuteNonQuery();
                        }
                    }
                    tx.Commit();
                    return count;
                }
                catch (SqlException)
                {
                    // Rolling back undoes every statement already run, so the batch is applied
                    // whole or not at all.
                    tx.Rollback();
                    return -1;
                }
            }
        }

        /// <summary>
        /// 向数据库里插入图像格式的字段(语句中的参数为 @image)
        /// </summary>
        public int WriteImage(string strSQL, byte[] fs)
        {
            // The SQL text must name its parameter @image, since that is the only parameter added.
            SqlParameter myParameter = new SqlParameter("@image", SqlDbType.Image);
            myParameter.Value = fs;
            return ExecuteSql(strSQL, myParameter);
        }

        /// <summary>
        /// 执行一条计算查询结果语句，返回查询结果（object），无结果或出错时为 null
        /// </summary>
        public object GetSingle(string SQLString)
        {
            try
            {
                object obj = GetFirstCell(SQLString);
                // Maps both a missing result and a NULL cell to null, so callers test a single
                // value.
                if ((Object.Equals(obj, null)) || (Object.Equals(obj, System.DBNull.Value)))
                {
                    return null;
                }
                return obj;
            }
            catch (SqlException)
            {
                return null;
            }
        }

        /// <summary>
        /// 返回第一行第一列
        /// </summary>
        public object GetFirstCell(string SQLString, params SqlParameter[] paraList)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = BuildCommand(connection, SQLString, paraList))
            {
                connection.Open();
                return cmd.ExecuteScalar();
            }
        }

        public bool Exists(string strSql)
        {
            object obj = GetSingle(strSql);
            // A non-numeric first cell makes Convert.ToInt32 throw. For a COUNT query, 0 gives
            // false and any other count gives true.
            return obj != null && Convert.ToInt32(obj) != 0;
        }

        public bool GetCounts(string strSql)
        {
            return Exists(strSql);
        }

        public int GetMaxID(string DbName, string FieldName, string TableName)
        {
            // MAX over an empty table is NULL, and NULL+1 stays NULL, which GetSingle returns as
            // null, so the first ID is 1. A current maximum of 41 gives 42.
            object obj = GetSingle("select max(" + FieldName + ")+1 from " + TableName);
            return obj == null ? 1 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 第一行第 index 列的文本，无行时为 ""，出错时为 "-1"
        /// </summary>
        public string sqltoname(string SQLString, int index)
        {
            try
            {
                DataTable dt = QueryTable(SQLString);
                // An index past the last column throws IndexOutOfRangeException, which is not
                // caught.
                return dt.Rows.Count > 0 ? dt.Rows[0][index].ToString() : "";
            }
            catch (SqlException)
            {
                return "-1";
            }
        }
        #endregion

        #region 查询
        public DataSet Query(string SQLString, params SqlParameter[] paraList)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = BuildCommand(connection, SQLString, paraList))
            {
                DataSet ds = new DataSet();
                // Fill opens the connection and closes it again itself. The result table is named
                // "ds".
                new SqlDataAdapter(cmd).Fill(ds, "ds");
                cmd.Parameters.Clear();
                return ds;
            }
        }

        public DataSet Query(string SQLString, int Times)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                // Times is in seconds, and 0 removes the limit. This overload takes no parameters,
                // so it skips BuildCommand.
                cmd.CommandTimeout = Times;
                DataSet ds = new DataSet();
                new SqlDataAdapter(cmd).Fill(ds, "ds");
                return ds;
            }
        }

        public DataTable QueryTable(string SQLString, params SqlParameter[] paraList)
        {
            return sql_table(SQLString, new DataTable(), paraList);
        }

        /// <summary>
        /// 执行 "exec 过程 @a=…" 之类的语句，返回第一个结果集(无结果集时为空表)
        /// </summary>
        public DataTable Table_strProc(string SQLString)
        {
            return sql_table(SQLString, new DataTable());
        }

        public DataTable sql_table(string SQLString, DataTable dt, params SqlParameter[] paraList)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = BuildCommand(connection, SQLString, paraList))
            {
                // Fill adds rows to the caller's table, so any rows or columns already in dt
                // remain.
                new SqlDataAdapter(cmd).Fill(dt);
                cmd.Parameters.Clear();
                return dt;
            }
        }

        /// <summary>
        /// 分页查询：isNeedPaging 为 true 时取第 startIndex 页(从1起)，每页 pageLength 行
        /// </summary>
        public DataTable sql_table(string SQLString, Dictionary<string, object> dic, SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = BuildCommand(connection, SQLString, parameters))
            {
                DataTable dt = new DataTable();
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                // Without "isNeedPaging", or when it is false, every row is loaded; when it is
                // true, "pageLength" and "startIndex" must both be present or the indexer throws
                // KeyNotFoundException.
                if (dic.ContainsKey("isNeedPaging") && Convert.ToBoolean(dic["isNeedPaging"]))
                {
                    int pageLength = Convert.ToInt32(dic["pageLength"]);
                    // Example: startIndex 3 with pageLength 20 gives startRecord 40, so rows 41–60
                    // are returned. A startIndex of 0 or below is clamped to the first page. Fill
                    // still reads the skipped rows from the server and discards them.
                    int startRecord = Math.Max(0, (Convert.ToInt32(dic["startIndex"]) - 1) * pageLength);
                    adapter.Fill(startRecord, pageLength, dt);
                }
                else
                {
                    adapter.Fill(dt);
                }
                cmd.Parameters.Clear();
                return dt;
            }
        }

        public DataTable Sql_table(string SQLString, Dictionary<string, object> dic)
        {
            return sql_table(SQLString, dic, new SqlParameter[0]);
        }

        /// <summary>
        /// 把逗号分隔的值拆成参数：[0] 为 "@p0,@p1…"，[1] 为对应的 List&lt;SqlParameter&gt;
        /// </summary>
        public List<object> ParameterSplit(string strValues)
        {
            List<string> names = new List<string>();
            List<SqlParameter> parameters = new List<SqlParameter>();
            // RemoveEmptyEntries drops empty entries but not blank ones. Names follow the running
            // count: "a,,b" gives @p0 and @p1, while " " gives a parameter bound to "". A null
            // strValues throws NullReferenceException.
            foreach (string value in strValues.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = "@p" + parameters.Count;
                names.Add(name);
                parameters.Add(new SqlParameter(name, SqlDbType.VarChar) { Value = value.Trim() });
            }
            // Callers must cast element 0 to string and element 1 to List<SqlParameter>.
            return new List<object>() { string.Join(",", names), parameters };
        }
        #endregion

        #region 存储过程
        /// <summary>
        /// 执行存储过程，成功返回 true
        /// </summary>
        public bool IsRunProcedure(string storedProcName, IDataParameter[] parameters)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                using (SqlCommand cmd = BuildCommand(connection, storedProcName, parameters))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    connection.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.Clear();
                    return true;
                }
            }
            catch (SqlException)
            {
                return false;
            }
        }

        /// <summary>
        /// 过账：PR_BelratorDlyAccount 按位置接收单据号与新单据号/授权码，返回其结果集
        /// </summary>
        public DataTable sql_table_billposting(string procName, string vchcode, string newVchcode)
        {
            // Passes both values by position, in this order; the empty dictionary means no paging.
            return sql_table("exec " + procName + " @vchcode,@newVchcode", new Dictionary<string, object>(),
                new SqlParameter[] { new SqlParameter("@vchcode", vchcode), new SqlParameter("@newVchcode", newVchcode) });
        }

        public DataTable sql_table_cz(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            // This and the other sql_table_* wrappers without output names forward to RunProcedure
            // unchanged; they differ only in name.
            return RunProcedure(procName, dt, dic);
        }

        public DataTable sql_table_erp(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            return RunProcedure(procName, dt, dic);
        }

        public DataTable sql_table_erpfz(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            return RunProcedure(procName, dt, dic);
        }

        public DataTable sql_table_erpfzNET(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            return RunProcedure(procName, dt, dic);
        }

        public DataTable sql_table_erpfzyaohuo(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            return RunProcedure(procName, dt, dic);
        }

        /// <summary>
        /// 新增往来单位；出错时返回首格为 ParID 的一行
        /// </summary>
        public DataTable sql_table_fz(string procName, DataTable dt, Dictionary<string, object> dic, string ParID)
        {
            try
            {
                return RunProcedure(procName, dt, dic);
            }
            catch (SqlException)
            {
                // Returns a one-column table named ParID holding the caller's ParID in place of
                // the procedure result. Non-SQL exceptions are not caught.
                DataTable err = new DataTable();
                err.Columns.Add("ParID");
                err.Rows.Add(ParID);
                return err;
            }
        }

        public DataTable sql_table_fzban(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            return RunProcedure(procName, dt, dic);
        }

        public DataTable sql_table_fznet93(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            return RunProcedure(procName, dt, dic);
        }

        public DataTable sql_table_fzpj(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            return RunProcedure(procName, dt, dic);
        }

        /// <summary>
        /// 当前余额：输出参数 dTotal、dQty
        /// </summary>
        public DataTable sql_table_fzye(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            // A value comes back only if dic contains a key dTotal or dQty, with or without @,
            // because only those keys become InputOutput parameters.
            return RunProcedure(procName, dt, dic, "dTotal", "dQty");
        }

        /// <summary>
        /// 取单据编号：输出参数 BillCode
        /// </summary>
        public DataTable sql_table_GetBillCode(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            return RunProcedure(procName, dt, dic, "BillCode");
        }

        /// <summary>
        /// 取 UpdateTag：输出参数 UpdateTag
        /// </summary>
        public DataTable sql_table_updatebtype(string procName, DataTable dt, Dictionary<string, object> dic)
        {
            return RunProcedure(procName, dt, dic, "UpdateTag");
        }

        public bool sql_table_run(string procName)
        {
            return sql_table_runfz(procName, new Dictionary<string, object>());
        }

        public bool sql_table_run80U(string procName, Dictionary<string, object> dic)
        {
            return sql_table_runfz(procName, dic);
        }

        public bool sql_table_runfzz(string procName, Dictionary<string, object> dic)
        {
            return sql_table_runfz(procName, dic);
        }

        public bool sql_table_runfzzbar(string procName, Dictionary<string, object> dic)
        {
            return sql_table_runfz(procName, dic);
        }

        /// <summary>
        /// 执行存储过程，成功返回 true
        /// </summary>
        public bool sql_table_runfz(string procName, Dictionary<string, object> dic)
        {
            try
            {
                // The result set is discarded; only success or a SqlException matters.
                RunProcedure(procName, new DataTable(), dic);
                return true;
            }
            catch (SqlException)
            {
                return false;
            }
        }

        /// <summary>
        /// 执行存储过程(字典为 参数名→值，名字可不带 @)，把结果集填入 dt；
        /// 没有结果集而有输出参数时，dt 得一行输出参数的值
        /// </summary>
        private DataTable RunProcedure(string procName, DataTable dt, Dictionary<string, object> dic, params string[] outNames)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            foreach (KeyValuePair<string, object> item in dic)
            {
                // Adds @ when it is missing, so "BillCode" and "@BillCode" give the same parameter
                // name. A null value becomes DBNull.
                SqlParameter par = new SqlParameter(item.Key.StartsWith("@") ? item.Key : "@" + item.Key, item.Value ?? DBNull.Value);
                // Matches keys against outNames after stripping @, case-sensitively. For example,
                // {"@BillCode": ""} with outNames "BillCode" becomes an InputOutput parameter.
                if (Array.IndexOf(outNames, item.Key.TrimStart('@')) >= 0)
                {
                    par.Direction = ParameterDirection.InputOutput;
                    // A variable-length output parameter needs an explicit Size; otherwise its
                    // size comes from the input value (0 for "") and a longer output cannot be
                    // returned.
                    par.Size = 4000;
                }
                parameters.Add(par);
            }
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = BuildCommand(connection, procName, parameters.ToArray()))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                new SqlDataAdapter(cmd).Fill(dt);
                // Output values can be read only after the reader closes, which Fill has done by
                // now. They are copied into dt only when the procedure returned no rows; if it
                // returned rows, the outputs are dropped.
                if (dt.Rows.Count == 0 && outNames.Length > 0)
                {
                    DataRow row = dt.NewRow();
                    foreach (SqlParameter par in parameters)
                    {
                        if (par.Direction == ParameterDirection.InputOutput)
                        {
                            // Drops the leading @, so the column is named e.g. BillCode.
                            string name = par.ParameterName.Substring(1);
                            // The column may already exist if the result set had that column but
                            // no rows.
                            if (!dt.Columns.Contains(name))
                                dt.Columns.Add(name, typeof(object));
                            row[name] = par.Value;
                        }
                    }
                    dt.Rows.Add(row);
                }
                return dt;
            }
        }

        /// <summary>
        /// Skips null entries. A null Value on an Input or InputOutput parameter is replaced with
        /// DBNull, because SqlClient treats a null Value as an omitted parameter. The caller's
        /// parameter objects are modified in place.
        /// </summary>
        private static SqlCommand BuildCommand(SqlConnection connection, string cmdText, IDataParameter[] cmdParms)
        {
            SqlCommand cmd = new SqlCommand(cmdText, connection);
            if (cmdParms != null)
            {
                foreach (IDataParameter parameter in cmdParms)
                {
                    if (parameter == null)
                        continue;
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) && parameter.Value == null)
                        parameter.Value = DBNull.Value;
                    cmd.Parameters.Add(parameter);
                }
            }
            return cmd;
        }
        #endregion
    }
}
