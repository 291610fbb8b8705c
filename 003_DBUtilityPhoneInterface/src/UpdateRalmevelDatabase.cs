/*
 * Builds SQLite database files from a SQL Server database and offers them as zip files under fixed
 * names in a configured folder. UpdateRalmevelDatabases first checks a one-minute throttle stamp
 * and an on/off switch in belrator_sysdata. It then fills a uniquely named .db file through
 * DbTable and a BasePhoneInterface chosen by EditionName, stamps the update time, renames the file
 * to DbName.db and zips it to DbName.zip. It returns that zip name, "-1" or "UpdateDBClose".
 * UpdateRalmevelPicDatabases follows the same path for a picture database with a _Pic suffix. Both
 * hold the static LockObj while they replace the fixed-name files, so two requests never rename or
 * zip over the same names at once.
 */
using System;
using System.Linq;
using System.Web;
using System.Configuration;
using System.Data;
using System.IO;
using System.Data.SqlClient;
using DBUtility.DBManager;
using DBUtility.PhoneInterface;
using System.Diagnostics;
namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// 业务逻辑类UpdateRalmevelDatabase 手机更新类
    /// </summary>
    public class UpdateRalmevelDatabase
    {
        /// <summary>
        /// 创建随机文件名
        /// </summary>
        /// <returns></returns>
        public string FnameRandom()
        {
            // Produces 18 digits: year, month, day, hour, minute and second, then four digits of
            // fractional seconds. Two calls in the same ten-thousandth of a second give the same
            // name.
            DateTime timeInfo = DateTime.Now;
            return string.Format("{0:yyyyMMddHHmmssffff}", timeInfo);
        }

        /// <summary>
        /// One static lock for the whole process, so full rebuilds run one at a time even for
        /// different databases. The picture rebuild takes it for its file steps.
        /// </summary>
        private static object LockObj = new object();

        /// <summary>
        /// Returns DbName + "_Pic.zip" when the picture database was built and zipped, otherwise
        /// "-1". Only the file steps run under LockObj, so several copy phases can run at the same
        /// time.
        /// </summary>
        public string UpdateRalmevelPicDatabases(string DbName, string EditionName,string xiwamaxtime)
        {

            string warn = "-1";
            int tableCount = 11;//对应阶段数
            bool[] IsRefreshTimer = new bool[tableCount];

            for (int i = 1; i < 11; i++)
            {
                IsRefreshTimer[i] = true;
            }

            // DbName becomes part of file names, so a name holding path separators or other
            // invalid file name characters is refused before any file is created.
            if (!IsPlainFileName(DbName))
            {
                return warn;
            }

            string sqliteDbPath = System.Configuration.ConfigurationManager.AppSettings["SqliteFileData"];
           
            // The first 12 characters of the SqliteFileData setting are cut off to get the
            // physical folder, while the full setting is the path handed to DbTable. A setting
            // shorter than 12 characters makes Substring throw.
            string tempDir = sqliteDbPath.Substring(12, sqliteDbPath.Length - 12);//文件实际物理路径
            // The timestamp in the name keeps concurrent builds for the same DbName writing to
            // different files until the rename under the lock.
            string fName = DbName + FnameRandom() + "_Pic.db";
            string virDbPath = sqliteDbPath + fName;
            string phyDbPath = tempDir + fName;
            DBUtility.PhoneInterface.DbTable.CreateSqliteDbPic(phyDbPath);

            // If the copy fails, "-1" is returned and the timestamped file is left in the folder.
            if (!DbTable.SQLServerReadToSQLitePic_Public(DbName, "Public", virDbPath, xiwamaxtime))
            {
                return warn;
            }


            // 生成滴滴文件，压缩成Zip对压缩完成DB文件名进行删除 
            string zipError = string.Empty;
            lock (LockObj)
            {
                try
                {
                    // File.Delete does not throw for a missing file. The old fixed-name files are
                    // removed first because MoveTo throws when the target already exists.
                    File.Delete(tempDir + DbName + "_Pic.db");
                    File.Delete(tempDir + DbName + "_Pic.zip");
                    FileInfo fileInf = new FileInfo(tempDir + fName);//文件信息
                    // Path.Combine with a single element returns that element unchanged, so this
                    // is a plain rename in the same folder.
                    fileInf.MoveTo(System.IO.Path.Combine(new string[] { tempDir + DbName + "_Pic.db" }));//文件改名
                    if (!ZipFile(tempDir + DbName + "_Pic.db", tempDir + DbName + "_Pic.zip", out zipError))//生成zip压缩文件
                    {
                        return warn;
                    }
                    // Only the zip file name is returned, not its folder.
                    return DbName + "_Pic.zip";
                }
                catch (Exception)
                {
                    // The rename or zip step did not complete, so no zip can be offered.
                    return warn;
                }
            }
        }

        /// <summary>
        /// 更新手机数据库
        /// </summary>
        public string UpdateRalmevelDatabases(string DbName, string EditionName)
        {
            lock (LockObj)
            {
                // The name check runs inside the lock, so a refused name still waits its turn.
                if (!IsPlainFileName(DbName))
                {
                    return "-1";
                }
                //控制更新时间
                string TimerData = "";
                double TimerInv = 100;
                string Stu = " select typevalues from belrator_sysdata where typename='UpdateDBTimer'  ";
                DataTable Stbl = SQLDBManger.getDbHelper(DbName).Query(Stu).Tables[0];
                if (Stbl.Rows.Count > 0)
                {
                    try
                    {
                        // Any failure reading the value leaves TimerData empty, which skips the
                        // throttle.
                        TimerData = Stbl.Rows[0][0].ToString();
                    }
                    catch
                    {
                    }
                }
                string T1 = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                if (TimerData.Length > 0)//时间存在存在一分钟有效值
                {
                    // T1 is formatted and parsed back, which drops fractions of a second. For
                    // example, with a stored 10:00:00 and a current 10:00:40, TimerInv is about
                    // 0.67, so the existing zip name is returned without a rebuild. An unparseable
                    // stored value makes Convert.ToDateTime throw.
                    TimerInv = (Convert.ToDateTime(T1) - Convert.ToDateTime(TimerData)).TotalMinutes;
                }
                // A negative interval (stored time ahead of now), an interval of one minute or
                // more, or the default 100 when no time is stored all lead to a rebuild.
                if (TimerInv < 1 && TimerInv >= 0)//一分钟以上进行数据的更新
                {
                    return DbName + ".zip";
                }

                string warn = "-1";
                int tableCount = 11;//对应阶段数
                bool[] IsRefreshTimer = new bool[tableCount];

                for (int i = 1; i < 11; i++)
                {
                    IsRefreshTimer[i] = true;
                }
                string strSql = "select typevalues from belrator_sysdata where typename='IfNewDataUpdate'";
                DataTable ttbl = SQLDBManger.getDbHelper(DbName).Query(strSql).Tables[0];
                if (ttbl.Rows.Count > 0)
                {
                    // The value "否" turns updating off, and callers receive "UpdateDBClose"
                    // instead of a file name.
                    if (ttbl.Rows[0][0].ToString() == "否")
                    {
                        return "UpdateDBClose";
                    }
                }

                //全局变量，存储DB路径
                string sqliteDbPath = System.Configuration.ConfigurationManager.AppSettings["SqliteFileData"];//虚拟路径

                string tempDir = sqliteDbPath.Substring(12, sqliteDbPath.Length - 12);//文件实际物理路径
                string fName = DbName + FnameRandom() + ".db";//生成随机数文件名称
                string virDbPath = sqliteDbPath + fName;//系统创建生成DB文件虚拟路径
                string phyDbPath = tempDir + fName;//系统创建生成DB文件物理路径
                //在程序目录下创建数据库文件
                DBUtility.PhoneInterface.DbTable.CreateSqliteDb(phyDbPath);//在程序目录下创建数据库文件
                //从SqlServer读取数据到SQLite数据库中,(参数虚拟路径)
                BasePhoneInterface temInf = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
                // The version object picked by EditionName writes its data into the new file
                // before the shared Public tables are copied.
                temInf.Belrator_PriceType_BasicInfoData_FillSqlite(DbName, virDbPath, "2", EditionName);//更新权限
                // ReadataVirual supplies the application's folder name, or an empty string when
                // the application sits at the site root.
                if (!DbTable.SQLServerReadToSQLite_Public(EditionName, DbName, "Public", virDbPath, ReadataVirual()))
                {
                    return warn;
                }
                // SQL Server style 120 writes yyyy-mm-dd hh:mi:ss, the same text form that the
                // throttle check parses back. Setting UpdateDBTimer here starts the one-minute
                // window before the zip exists.
                strSql = @"update belrator_sysdata set typevalues =convert(varchar(100), getdate(), 120)  where typename='DbDateTimer';
                                               update  belrator_sysdata set typevalues=convert(varchar(100), getdate(), 120)   where typename='UpdateDBTimer'";   //更新计时器
                SQLDBManger.getDbHelper(DbName).ExecuteSql(strSql);
                // 生成滴滴文件，压缩成Zip对压缩完成DB文件名进行删除 
                string zipError = string.Empty;
                try
                {
                    File.Delete(tempDir + DbName + ".db");
                    File.Delete(tempDir + DbName + ".zip");
                    FileInfo fileInf = new FileInfo(tempDir + fName);//文件信息
                    fileInf.MoveTo(System.IO.Path.Combine(new string[] { tempDir + DbName + ".db" }));//文件改名
                    if (!ZipFile(tempDir + DbName + ".db", tempDir + DbName + ".zip", out zipError))//生成zip压缩文件
                    {
                        return warn;
                    }
                    // DbDateTimer is written a second time, now from the web server's clock, once
                    // the zip is complete.
                    DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql("  update   belrator_sysdata set typevalues='" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'      where typename='DbDateTimer'  ");

                    return DbName + ".zip";
                }
                catch (Exception)
                {
                    // When the rename or zip throws, every file in the folder created more than
                    // one day ago is deleted. Failures on single files are ignored.
                    DirectoryInfo aDirectory = new DirectoryInfo(tempDir);
                    foreach (FileInfo item in aDirectory.GetFiles())
                    {
                        TimeSpan dayNum;
                        TimeSpan ffDateNow = new TimeSpan(System.DateTime.Now.Ticks);
                        dayNum = ffDateNow.Subtract(new TimeSpan(item.CreationTime.Ticks));
                        if (dayNum.TotalDays > 1)
                        {
                            try
                            {
                                item.Delete();
                            }
                            catch
                            { }
                        }
                    }

                    try {
                        // The helper path is the part of tempDir before its first "DB", followed
                        // by bin\deleteDB.exe. If tempDir has no "DB", Substring throws and the
                        // inner catch below handles it.
                        string dpPath = tempDir.Substring(0, tempDir.IndexOf("DB")) + @"bin\" + "deleteDB.exe";
                        // The helper is waited for, so it has finished before the rename and zip
                        // below.
                        System.Diagnostics.Process.Start(dpPath, tempDir + DbName + ".zip").WaitForExit();
                        // 文件已经使用，无法生成压缩文件。返回值。执行删除文件操作，重新对文件进行名称变更
                        FileInfo fileInf = new FileInfo(tempDir + fName);//文件信息
                        // The rename and zip are tried once more, after the helper has run on the
                        // zip path.
                        fileInf.MoveTo(System.IO.Path.Combine(new string[] { tempDir + DbName + ".db" }));//文件改名
                        if (!ZipFile(tempDir + DbName + ".db", tempDir + DbName + ".zip", out zipError))//生成zip压缩文件
                        {
                            return warn;
                        }

                        DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).ExecuteSql("  update   belrator_sysdata set typevalues='" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'      where typename='DbDateTimer'  ");
                        return DbName + ".zip";
                    }
                    catch (Exception)
                    {}

                    // Neither attempt produced the zip, so no zip can be offered.
                    return warn;
                }
            }
        }

        #region  手机出入库，销售，采购数据下传

        //出入库
        public object GetRalmevelCYDatabase(string EditionName, string xiwamaxtime, string xiwamaxnumber, string Table, string DbName, string LoginID)
        {
            // Passes the arguments on with DbName moved to the second position, matching the order
            // that UpdateRalmevelCYDatabase takes.
            UpdateRalmevelCYDatabase upd = new UpdateRalmevelCYDatabase();
            return upd.GetRalmevelCYDatabase(EditionName, DbName, xiwamaxtime, xiwamaxnumber, Table, LoginID);
        }
        public DataTable GetPTypeImage(string dbname, string EditionName, string ptypeid, string nubcount)
        {
            string sub = "";
            // A nubcount of "0" adds no filter, so every image row of the product is returned; any
            // other value limits the rows to that NubCount.
            if (nubcount == "0")
            { }
            else
            {
                sub = " and nubcount='" + SqlText(nubcount) + "' ";
            }
            string str = @"  select PtypeID_,NubCount,XiwamaxTime,Image from Belrator_PtypeImage where ptypeid_='" + SqlText(ptypeid) + "'  " + sub + "";
            DataTable ret = new DataTable();
            // Returns the first table of the query result directly.
            return SQLDBManger.getDbHelper(dbname).Query(str).Tables[0];
        }
        #endregion


        #region 辅助
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 判断名称可否作为单一文件名（不含路径分隔符等字符）
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            // Returns false for null and for any name containing a character from
            // Path.GetInvalidFileNameChars, such as a path separator.
            return name != null && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// 读取无虚拟目录中的应用程序的名
        /// </summary>
        /// <returns></returns>
        private string ReadataVirual()
        {
            //需初始化数据库文件存储目录、RsSQLite数据库
            string xpath = HttpContext.Current.Server.MapPath("~/").TrimEnd('\\');//向服务器索取当前路径（包含web程序文件夹Datadir/)
            // MapPath("~/") gives the application root and MapPath("/") gives the site root. Both
            // need a current HttpContext, so this works only on a request thread.
            string ypath = HttpContext.Current.Server.MapPath("/").TrimEnd('\\');//向服务器索取当前路径（不包含Web文件夹）
            int xindex = xpath.LastIndexOf("\\");
            int yindex = ypath.LastIndexOf("\\");
            string xname = xpath.Substring(xindex + 1);
            string yname = ypath.Substring(yindex + 1);
            // The last folder names are compared without regard to case. For example, an
            // application root ending in \site\app and a site root ending in \site give "app".
            if (xname.ToUpper().Trim() != yname.ToUpper().Trim())//程序目录															 
            {
                return xname;//与数据库一一对应的目录
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 压缩文件（c#）
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="zipFilePath"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ZipFile(string FilePath, string zipFilePath, out string err)
        {
            err = "";
            // Only an empty string is caught here. A null path fails later inside the try and also
            // returns false.
            if (FilePath == string.Empty)
            {
                err = "要压缩的文件不能为空！";
                return false;
            }
            try
            {
                using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream s = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(zipFilePath)))
                {
                    // SharpZipLib levels run from 0 to 9, so 2 gives light compression in exchange
                    // for speed.
                    s.SetLevel(2);//压缩质量和压缩速度的平衡点               
                    byte[] buffer = new byte[2048];
                    // The entry holds only the file name, so the zip contains a single entry with
                    // no folders.
                    ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(Path.GetFileName(FilePath));
                    entry.DateTime = DateTime.Now;
                    s.PutNextEntry(entry);
                    using (FileStream fs = File.OpenRead(FilePath))
                    {
                        int sourceBytes;
                        do
                        {
                            // Copies in 2048-byte chunks until Read returns 0. The last Write of
                            // zero bytes adds nothing.
                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                            s.Write(buffer, 0, sourceBytes);
                        } while (sourceBytes > 0);
                    }
                    // Finish writes the zip's closing directory, and without it the archive cannot
                    // be opened.
                    s.Finish();
                    s.Close();
                }
            }
            catch (Exception ex)
            {
                err = ex.Message;
                return false;
            }
            return true;
        }
        #endregion
    }
}
