using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 手机数据库文件：建立空的 SQLite 文件，并写入各版本共用(Public)的 Belrator_ 表与商品图片
    /// </summary>
    public static class DbTable
    {
        /// <summary>
        /// 各版本共用的手机表（基础资料由各版本的 BasicInfoData_FillSqlite 写入）
        /// </summary>
        private static readonly string[] PublicTables = {
            "Belrator_PriceType", "Belrator_Units", "Belrator_User", "Belrator_Sysdata", "Belrator_UserPriceLimit", "Belrator_UserLimitMain",
            "Belrator_PRight", "Belrator_KRight", "Belrator_BRight", "Belrator_ARight", "Belrator_ERight", "Belrator_SRight" };

        /// <summary>
        /// 创建手机数据库文件（表由 SQLiteFill 写入时建立）
        /// </summary>
        public static void CreateSqliteDb(string physicalPath)
        {
            // Backslashes become the platform separator, so a Windows-style path also works where
            // '/' is the separator.
            SQLiteConnection.CreateFile(physicalPath.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// 创建手机图片数据库文件
        /// </summary>
        public static void CreateSqliteDbPic(string physicalPath)
        {
            CreateSqliteDb(physicalPath);
        }

        /// <summary>
        /// 从SqlServer读取共用表到SQLite数据库中，任何一表失败即返回 false
        /// </summary>
        public static bool SQLServerReadToSQLite_Public(string EditionName, string DbName, string schema, string connectstr, string virtualName)
        {
            DbHelperSQL db = SQLDBManger.getDbHelper(DbName);
            // Tables are filled in array order and the loop stops at the first failure, so the
            // tables before it stay written in the SQLite file.
            foreach (string table in PublicTables)
            {
                if (!SQLiteFill.SQLiteDataFill(db, "select * from " + table, table, connectstr, EditionName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 把 xiwamaxtime 之后（为空时全部）的商品图片写入图片库的 Belrator_PtypeImage 表
        /// </summary>
        public static bool SQLServerReadToSQLitePic_Public(string DbName, string schema, string connectstr, string xiwamaxtime)
        {
            string sql = "select PtypeID_,NubCount,XiwamaxTime,Image from Belrator_PtypeImage";
            // A null or blank xiwamaxtime downloads every image; otherwise only rows newer than it
            // are read.
            if (!string.IsNullOrWhiteSpace(xiwamaxtime))
            {
                sql += " where xiwamaxtime>@xiwamaxtime";
            }
            DataTable dt;
            try
            {
                dt = SQLDBManger.getDbHelper(DbName).Query(sql, new SqlParameter("@xiwamaxtime", xiwamaxtime ?? "")).Tables[0];
            }
            catch (SqlException)
            {
                return false;
            }
            return SQLiteFill.SQLiteDataFill(dt, "Belrator_PtypeImage", connectstr);
        }
    }
}
