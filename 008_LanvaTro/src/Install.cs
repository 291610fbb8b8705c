/*
 * Supports installation and registration by checking SQL Server catalogs (sysdatabases,
 * sysobjects) for the expected tables, reading and updating Belrator_Sysdata rows, and dropping a
 * fixed set of tables. All database work goes through the static DbHelperSQL helper, so the class
 * keeps no state of its own. It also builds a machine fingerprint from getmac output and the WMI
 * processor id. WriteRegisterKey ties the pieces together: it puts the MAC text into
 * GetPCMACaddress, encrypts it with MD5Encrypt, then writes registry values and a GenerateId value
 * under the current user's hive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.DBUtility;

using System.Data.SQLite;
using Renrevex.DBUtility;
using System.IO;
using System.Runtime.InteropServices;
using System.Management;
using System.Net.NetworkInformation;
using System.Security.Cryptography;

namespace LanvaTro
{

    public partial class Install
    {

        public DataTable GetTable()
        {
            DataTable dt = new DataTable();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select *  ");
            strSql.Append(" FROM Belrator_Sysdata where TypeName='Timeset' ");
            // sql_table receives the empty table and its result is returned directly, giving every
            // column of the 'Timeset' rows.
            return DbHelperSQL.sql_table(strSql.ToString(), dt);
        }

        /// <summary>
        /// 删除订货系统
        /// </summary>
        public void DeletedB()
        {
            // All eight drops run as one batch in a single ExecuteSql call.
            string strsql = "drop table Belrator_BillCode_Seed; drop table Belrator_ManageNotice; drop table Belrator_ManagePromotion; drop table Belrator_ManageRecommended; drop table Belrator_DispatchVisit; drop table Belrator_User; drop table Belrator_Signing; drop table Belrator_SignCount;";
            DbHelperSQL.ExecuteSql(strsql);
        }

        /// <summary>
        /// 得到安装信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetSqlProcedure_SerEdition()
        {
            DataTable dt = new DataTable();
            dt.Clear();
            string SQLString = null;
            // Ordering by SysID keeps the two version rows in a stable order, so callers can read
            // them by position.
            SQLString = " Select TypeName,TypeValues From Belrator_Sysdata Where TypeName='SqlProcedureVer' or TypeName='SqlProcedureEdition' Order by SysID ASC ";
            return DbHelperSQL.sql_table(SQLString, dt);
        }

        /// <summary>
        /// 判断是否打开数据库
        /// </summary>
        /// <returns></returns>
        public bool IsOpen()
        {
            string sql = "Select name From sysdatabases where name='master'";
            string userm = DbHelperSQL.sqltonametext(sql, 0);
            // Only the helper's "-1" result counts as not open; any other text, including an empty
            // one, yields true.
            return userm == "-1" ? false : true;
        }

        /// <summary>
        /// 判断Vroject数据库是否存在已有数据库
        /// </summary>
        /// <returns></returns>
        public bool IsNew()
        {
            string sql = "Select Count(*) From sysobjects where name='Belrator_User'";
            string userm = DbHelperSQL.sqltoname(sql, 0);
            // Returns false only when the helper gives "-1". A Count(*) of "0" still yields true,
            // so this tells helper failure apart from success, not whether the table exists.
            return userm == "-1" ? false : true;
        }

        /// <summary>
        /// 判断Belrator__registerkey数据库是否存在已有数据库
        /// </summary>
        /// <returns></returns>
        public bool ifexistsregister()
        {
            string sql = "Select Count(*) From sysobjects where name='Belrator_Data'";
            string userm = DbHelperSQL.sqltonameNew(sql, 0);
            // Same rule as IsNew, but it goes through sqltonameNew, so the result may come from a
            // different connection.
            return userm == "-1" ? false : true;
        }

        /// <summary>
        /// 得到登陆用户
        /// </summary>
        /// <returns></returns>
        public DataTable GetLoginUserSqlStr(string sqlstr)
        {
            DataTable dt = new DataTable();
            // The helper's return value is ignored; the caller's SQL text fills dt, and dt is
            // returned.
            DbHelperSQL.sql_table(sqlstr, dt);
            return dt;
        }

        public bool GetTableInstall()
        {
            string status = "-1";
            string local = "Select Count(*) From sysobjects where name='Belrator_SysdataType'";
            status = DbHelperSQL.sqltoname(local, 0);
            // Unlike IsNew, the test here is against "0": a zero count means not installed, while
            // "-1" or any other value returns true.
            return status == "0" ? false : true;
        }


        /// <summary>
        /// 得到网卡信息
        /// </summary>
        /// <returns></returns>
        public static NetworkInterface[] NetCardInfo()
        {
            return NetworkInterface.GetAllNetworkInterfaces();
        }

        /// <summary>
        /// 得到MAC地址列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetPCMACaddressList()
        {
            List<string> list = new List<string>();
            System.Net.NetworkInformation.NetworkInterface[] fNetworkInterface = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in fNetworkInterface)
            {
                // An adapter with no hardware address adds an empty string, so the list keeps one
                // entry per interface.
                list.Add(networkInterface.GetPhysicalAddress().ToString());
            }
            return list;
        }

        /// <summary>
        /// 获取MAC地址
        /// </summary>
        /// <returns></returns>
        public string GetPCMACaddress(string virtualname)
        {
            string vpath = "";
            string reVal = "";
            System.Diagnostics.Process pp = new System.Diagnostics.Process();
            pp.StartInfo = new System.Diagnostics.ProcessStartInfo("getmac", "/v");
            pp.StartInfo.CreateNoWindow = true;
            pp.StartInfo.UseShellExecute = false;
            pp.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            pp.StartInfo.RedirectStandardOutput = true;
            pp.Start();

            // Lowercasing and then stripping the localized column labels, spaces, '=', line breaks
            // and the device-path prefix turns the getmac /v table into one run of text.
            string type = pp.StandardOutput.ReadToEnd().ToLower().Replace("物理地址", "").Replace("传输名称", "").Replace("连接名", "").Replace("网络适配器", "");
            type = type.Replace(" ", "").Replace("=", "").Replace("\r\n", "").Replace("\\device\\tcpip_", "");

            // Splitting on '}' gives one block per adapter, because each getmac row ends with the
            // braced transport GUID.
            string[] newLine = type.Split('}');

            for (int i = 0; i < newLine.Length; i++)
            {
                // Only blocks that hold this connection-name marker add to the result; if none
                // match, the method returns just "," plus virtualname.
                if (newLine[i].Contains("本地连接"))
                {
                    vpath = newLine[i] + "}";//强制取得Mac地址
                    System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?<=\{).*?(?=\})", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                    // The regex empties everything inside the braces, then the braces are removed,
                    // so the GUID text is dropped and the MAC stays at the end of the block.
                    vpath = reg.Replace(vpath, "").Replace("{", "").Replace("}", "");
                    if (vpath.Contains("-"))
                    {
                        int sStartIndex = vpath.IndexOf("-");
                        // The MAC starts two hex characters before its first dash. For example,
                        // "...adapter00-1a-2b-3c-4d-5e" gives a start at "00" and, after the
                        // dashes are removed, "001a2b3c4d5e".
                        sStartIndex = sStartIndex - 2;

                        int length = vpath.Length;
                        vpath = vpath.Substring(sStartIndex, length - sStartIndex);

                        vpath = vpath.Replace("-", "");
                        reVal += vpath;
                    }


                }
            }


            // virtualname is appended even when it is empty, so the value always ends with a comma
            // and that name.
            reVal += "," + virtualname;
            return reVal;
        }


        /// <summary>
        /// 获取CPUID
        /// </summary>
        /// <returns></returns>
        public string GetProcessorId()
        {

            string processorId = "";

            ManagementClass mc = new ManagementClass("Win32_Processor");

            ManagementObjectCollection moc = mc.GetInstances();



            foreach (ManagementObject mo in moc)
            {

                // Only the first processor instance is read; with no instances, the empty string
                // is returned.
                processorId = mo.Properties["ProcessorId"].Value.ToString();

                break;

            }

            return processorId;



        }
        /// <summary>
        /// 1.加密注册序号码
        /// </summary>
        /// <param name="CDKEY"></param>
        /// <returns></returns>
        public string MD5Encrypt(string CDKEY, string sKey)
        {
            // DES needs an 8-byte key. Callers pass 8-character ASCII keys, and the same bytes
            // serve as the IV. The output is uppercase hex, two characters per byte; under the
            // default PKCS7 padding, a 10-byte input fills 16 bytes, which gives 32 characters.
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            //把字符串放到byte数组中
            byte[] inputByteArray = Encoding.Default.GetBytes(CDKEY);
            //建立加密对象的密钥和偏移量
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            StringBuilder sb = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                sb.AppendFormat("{0:X2}", b);
            }
            sb.ToString();
            return sb.ToString();
        }

        /// <summary>
        /// 2.写注册表KEY
        /// </summary>
        /// <returns>1;成功</returns>
        public int WriteRegisterKey(string datetime,string virtualname)
        {
            int state = 1;
            try
            {
                // A blank virtualname makes the key name "TestInfo", but the raw virtualname is
                // still what goes into the hardware fingerprint.
                String strName = ""; if (virtualname.Trim() == "") { strName = "TestInfo"; } else { strName = virtualname; }
                string CTMac = System.DateTime.Now.ToString("yyyy-MM-dd");
                // 创建键
                Microsoft.Win32.RegistryKey hkml = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Belrator_Register\\" + strName);
                //写入键值
                hkml.SetValue("PCHardWareInfo", MD5Encrypt(GetPCMACaddress(virtualname), "PCHardWa"));//PC硬件信息
                // FirstStartTime comes from the caller, while NowLoginDate is today's date as
                // yyyy-MM-dd. Both are encrypted with the same key.
                hkml.SetValue("FirstStartTime", MD5Encrypt(datetime.Trim(), "loginnnn"));//第一次运行系统时间
                hkml.SetValue("NowLoginDate", MD5Encrypt(CTMac.Trim(), "loginnnn"));//时间戳
                // The registration fields start empty, marking an unregistered install.
                hkml.SetValue("RegisterTime", "");
                hkml.SetValue("RegisterEndTime", "");
                hkml.SetValue("RegisterUsercount", "");
                hkml.SetValue("RegisterHardWareInfo", "");
                hkml.SetValue("Type", "");
                hkml.SetValue("Isstop", "");
                //关闭当前键
                hkml.Close();


                // The GUID goes under a separate WGUID key whose name falls back to "WID" when
                // virtualname is blank.
                string guid_new = GenerateId();//产生GUID
                String guidname = ""; if (virtualname.Trim() == "") { guidname = "WID"; } else { guidname = virtualname; }
                Microsoft.Win32.RegistryKey hkml_guid = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WGUID\\" + guidname);
                hkml_guid.SetValue("GUID", guid_new);
                //关闭当前键
                hkml_guid.Close();

            }
            catch (Exception ex)
            {
                state = 2;
                // The exception is rethrown after state is set to 2, so callers get either 1 or
                // the exception, never 2.
                throw ex;
            }
            return state;
        }

        /// <summary>
        /// 生成GUID
        /// </summary>
        /// <returns></returns>
        private string GenerateId()
        {
            Int64 i = 1;
            foreach (byte b in Guid.NewGuid().ToByteArray())
                i *= ((int)b + 1);
            return string.Format("{0:x}", i - System.DateTime.Now.Ticks);
        }
        /// <summary>
        /// 修改系统表等
        /// </summary>
        /// <param name="SqlDbs">数据名</param>
        /// <param name="EditionName">显示名称</param>
        /// <param name="CopyRightShow">是否显示作者</param>
        /// <returns></returns>
        public bool BelratorSysdataWork(string SqlDbs, string EditionName, string SerVer, string SerEdition, bool CopyRightShow)
        {
            StringBuilder strSql = new StringBuilder();
            // Each value passes through SqlText before it is placed in the quoted literal of its
            // UPDATE statement.
            strSql.Append(" Update Belrator_Sysdata set TypeValues='" + SqlText(SqlDbs) + "' where TypeName='SqlDbs';");
            strSql.Append(" Update Belrator_Sysdata set TypeValues='" + SqlText(EditionName) + "' where TypeName='EditionType';");
            strSql.Append(" Update Belrator_Sysdata set TypeValues='" + SqlText(SerVer) + "' where TypeName='SerVer';");
            strSql.Append(" Update Belrator_Sysdata set TypeValues='" + SqlText(SerEdition) + "' where TypeName='SerEdition';");
            // Clearing these three timer entries resets the scheduled-time settings in the same
            // batch.
            strSql.Append(" Update Belrator_Sysdata set TypeValues='' WHERE TypeName='DbDateTimer' or TypeName='DbDownloadTimer' or TypeName='GoodsStockDBDateTimer';");
            string strCopyRightShow = "是";
            if (!CopyRightShow)
            {
                strCopyRightShow = "否";
            }
            strSql.Append(" Update Belrator_Sysdata set TypeValues='" + strCopyRightShow + "' where TypeName='CopyRightShow';");
            // The batch succeeds when the helper's returned count is positive, so one matching row
            // among the six updates is enough to return true.
            return DbHelperSQL.ExecuteSql(strSql.ToString()) > 0 ? true : false;
        }
    }
}
