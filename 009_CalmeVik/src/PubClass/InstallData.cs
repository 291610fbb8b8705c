/*
 * Static setup helpers for the host machine: creating the SQL Server database and its base data,
 * copying folders, probing ports with netstat, registering a program in the machine-wide Run key,
 * and checking Windows services and paths. CreateSqlDBAndData builds its connection string from
 * PubClass's SQL server, user and password fields, so those must be filled before it runs. On
 * success it leaves DbHelperSQL.connectionStringtextSqlNew pointing at the created or existing
 * database.
 */
using System; 
using System.Collections.Generic; 
using System.IO;
using Microsoft.Win32; 
using System.ServiceProcess; 
using System.Security.AccessControl; 
using System.Data; 
using Maticsoft.DBUtility;
using RenrevexBLL = LanvaTro;

namespace CalmeVik.PubClass
{
    public class InstallData
    {
        /// <summary>
        ///   生成系统唯一标识
        /// </summary>
        /// <returns></returns>
        public static string GenerateId()
        {
            // Multiplies (b + 1) over the 16 GUID bytes, each factor 1 to 256, so the product far
            // exceeds 64 bits and, without overflow checking, wraps modulo 2^64. The current tick
            // count is then subtracted, and {0:x} prints a negative result as 16 hex digits of its
            // two's complement.
            long i = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
                i *= (b + 1);
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }

        public static void AddSecurityControll2Folder(string dirPath)
        {
        }
        /// <summary>
        ///创建数据库 
        /// </summary>
        public static void CreateSqlDBAndData()
        {
            // Database files go beside the executable, e.g.
            // <StartupPath>\SqlDataBase\RalmevelSystemDataData.mdf. The folder is made first
            // because CREATE DATABASE does not create missing directories.
            string RootPath = System.Windows.Forms.Application.StartupPath + "\\SqlDataBase";

            if (!System.IO.Directory.Exists(RootPath))
            {
                System.IO.Directory.CreateDirectory(RootPath);
            }

            //先建库
            try
            {
                String sql = "  select COUNT(*) countt From master.dbo.sysdatabases where name='RalmevelSystemData'";
                DataTable dt = DbHelperSQL.Querytest(sql).Tables[0];
                // A count of 0 means master's sysdatabases has no database of that name, so it is
                // created. Otherwise only the connection string is switched to it. If this query
                // throws, the outer catch skips both and the connection string keeps its previous
                // value.
                if (int.Parse(dt.Rows[0][0].ToString()) == 0)
                {
                    string databaseName = "RalmevelSystemData";
                    string strSqlCreatDataBase = string.Format("CREATE DATABASE {0} ON PRIMARY" + "(NAME = {0}_Data, FILENAME = '" + RootPath + "\\{0}Data.mdf', SIZE = 3MB, MAXSIZE = 10MB, FILEGROWTH = 10%)" + " LOG ON " + "(NAME = {0}_Log, FILENAME='" + RootPath + "\\{0}Log.ldf', SIZE = 1MB, MAXSIZE = 5MB, FILEGROWTH = 10%)", databaseName);

                    try
                    {
                        int i = DbHelperSQL.ExecuteSqltest(strSqlCreatDataBase);

                        //执行完后把数据库连接串改一下
                        DbHelperSQL.connectionStringtextSqlNew = "server=" + PubClass.SqlServer + ";database=RalmevelSystemData;uid=" + PubClass.SqlUser + ";pwd=" + PubClass.SqlPwd + " ";
                    }
                    catch { } //数据存在建库会报错
                }
                else
                {
                    DbHelperSQL.connectionStringtextSqlNew = "server=" + PubClass.SqlServer + ";database=RalmevelSystemData;uid=" + PubClass.SqlUser + ";pwd=" + PubClass.SqlPwd + " ";
                }
            }
            catch { }

            // Runs whether or not the database step succeeded, passing PubClass.Virtuallnamee.
            RenrevexBLL.Install bll_Install = new RenrevexBLL.Install();

            //先看有没有插入基础数据的表
            bll_Install.NewCreateDB(PubClass.Virtuallnamee);//创建基础数据表和数据插入//也有更新（现在只有zt一个基础数据表需要更改）
        }
        /// <summary>
        ///复制文件夹（只复制事实文件)
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="copySubDirs"></param>
        /// <returns></returns>
        public static bool CopyDirectory(DirectoryInfo source, DirectoryInfo destination, bool copySubDirs)
        {
            try
            {
                // Files are copied straight into destination.FullName, so destination must already
                // exist; otherwise CopyTo throws and the method returns false. Recursive calls
                // meet this because each subdirectory is created first.
                FileInfo[] files = source.GetFiles();
                foreach (FileInfo file in files)
                {
                    file.CopyTo(System.IO.Path.Combine(destination.FullName, file.Name), true);//覆盖
                }
                if (copySubDirs)
                {
                    DirectoryInfo[] dirs = source.GetDirectories();
                    foreach (DirectoryInfo dir in dirs)
                    {
                        string destinationDir = System.IO.Path.Combine(destination.FullName, dir.Name);
                        System.IO.Directory.CreateDirectory(destinationDir);
                        //递归拷贝
                        if (!CopyDirectory(dir, new DirectoryInfo(destinationDir), copySubDirs)) return false;
                    }
                }
                return true;
            }
            catch
            {
                // Any I/O or permission error ends the copy with false; files already copied stay
                // in place.
                return false;
            }
        }
        /// <summary>
        /// 检查端口是否被占用
        /// </summary>
        /// <param name="port2"></param>
        /// <returns></returns>
        public static bool ports(int port2)
        {
            System.Diagnostics.Process pro = new System.Diagnostics.Process();
            pro.StartInfo = new System.Diagnostics.ProcessStartInfo("netstat", "-a -n");
            pro.StartInfo.CreateNoWindow = true;
            pro.StartInfo.UseShellExecute = false;
            pro.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            pro.StartInfo.RedirectStandardOutput = true;
            pro.Start();
            string sb = pro.StandardOutput.ReadToEnd().ToLower();
            // True means the port is free. The test is a plain substring search over the whole
            // netstat text, so 68 would also be found inside 6868 or inside an address.
            if (sb.IndexOf(port2.ToString()) < 0)
            {
                pro.Close();
                return true;
            }
            else
            {
                pro.Close();
                return false;
            }
        }
        /// <summary>
        /// 设置开机自动启动
        /// </summary>
        /// <param name="fileName">文件</param>
        /// <param name="isAutoRun">开机启动</param>
        public static void SetAutoRun(string fileName, bool isAutoRun, string SqlDbs)
        {
            try
            {
                if (!File.Exists(fileName)) throw new Exception("该文件不存在!");

                string name = SqlDbs;//数据库名字
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", true);
                if (reg == null)
                {
                    reg = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run");
                }
                // Looks for a value whose data, trimmed, equals fileName exactly, case included.
                // The first match is deleted and, when isAutoRun is true, re-added under the name
                // given in SqlDbs. With isAutoRun false, this removes that one entry and nothing
                // else.
                foreach (string key in reg.GetValueNames())
                {
                    if (reg.GetValue(key).ToString().Trim() == fileName)
                    {
                        reg.DeleteValue(key); if (isAutoRun) reg.SetValue(name, fileName); return;
                    }
                }
                if (isAutoRun) reg.SetValue(name, fileName);

                if (reg != null) reg.Close();
            }
            catch (Exception ex)
            {
                // Every failure, including the missing-file check, reaches callers as a plain
                // Exception whose message is the full text of the original.
                throw new Exception(ex.ToString());
            }
        }
        /// <summary>
        /// 检查sqlserver服务是否已经存在
        /// </summary>
        /// <returns></returns>
        public static bool ExistSqlServerService()
        {
            bool serviceExists = false;

            ServiceController[] services;
            try
            {
                services = ServiceController.GetServices();
            }
            catch (NotImplementedException)
            {
                return false;//没有Windows服务管理器(Mono)
            }

            for (int i = 0; i < services.Length; i++)
            {
                // Compares DisplayName, not ServiceName, with exact case; the loop checks every
                // service without stopping at a match.
                if (services[i].DisplayName.ToString() == "MSSQLSERVER")
                {
                    serviceExists = true;
                }
            }

            return serviceExists;
        }
        /// <summary>
        /// 得到系统是否启动的服务。------我们通过服务的状态查看是否启动，如果没启动，则启动该系统
        /// </summary>
        /// <param name="psc"></param>
        /// <returns></returns>
        public static bool IsServiceControllerStart(ServiceController psc)
        {
            bool flag = false;
            try
            {
                // Only Stopped counts as not started, so Running, Paused and every pending state
                // return true. The method reads the status and does not start anything.
                if (!(psc.Status.Equals(ServiceControllerStatus.Stopped)))
                {
                    flag = true;
                }

                return flag;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// 判断文件夹是否存在
        /// </summary>
        /// <param name="Str_Path">文件夹绝对路径</param>
        /// <returns>布尔值</returns>
        public static bool Boo_DirExist(string Str_Path)
        {
            return System.IO.Directory.Exists(Str_Path);
        }
        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <param name="Str_File">文件绝对路径</param>
        /// <returns>布尔值</returns>
        public static bool Boo_FileExist(string Str_File)
        {
            return System.IO.File.Exists(Str_File);
        }
    }
}
