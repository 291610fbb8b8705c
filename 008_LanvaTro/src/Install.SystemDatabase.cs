/*
 * Prepares the registration and configuration tables for the LanvaTro install and copies existing
 * rows into RalmevelSystemData. NewCreateDB builds one SQL batch at a time in a shared
 * StringBuilder and runs each through DbHelperSQL.ExecuteSqltestNew in a fixed order. Each of the
 * five tables is created only if missing, then rows are copied from its master.dbo counterpart.
 * Along the way a start time is fetched from a SOAP service, and decrypted registration data may
 * add a row to Belrator_Data. Tables named without a database are created in whatever database the
 * DbHelperSQL connection uses.
 */
using System;
using System.Text;
using System.Data;
using Maticsoft.DBUtility;
using System.Collections;

using System.Net.Sockets;
using System.Management;
using System.Xml;
using System.Xml.Serialization;
using ClassLibraryMD;
using Renrevex.DBUtility;
namespace LanvaTro
{
    public partial class Install
    {
        /// <summary>
        /// The return value is always true once the last copy has run, because no step's result is
        /// checked; virtualname is passed to GetZhuCeinfo and GetPCMACaddress.
        /// </summary>
        public bool NewCreateDB(string virtualname)
        {
            StringBuilder strDb = new StringBuilder();

            #region  机器码记录表
            // Checking dbo.sysobjects for a user table (xtype 'U') makes this CREATE TABLE safe to
            // run again on every install.
            strDb.Append(" IF Not exists (Select * From dbo.sysobjects where ");
            strDb.Append(" id = object_id(N'[dbo].[Belrator_Data]') And xtype='U')");
            strDb.Append(" Begin ");
            strDb.Append(" CREATE TABLE Belrator_Data( ");
            strDb.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
            strDb.Append(" [PCHardWareInfo] [nvarchar](4000) DEFAULT (''),");
            strDb.Append(" [FirstStartTime] [nvarchar](3000) DEFAULT (''), ");
            strDb.Append(" [NowLoginDate] [nvarchar](1000) DEFAULT (''), ");
            strDb.Append(" [RegisterTime] [nvarchar](1000) DEFAULT (''),");
            strDb.Append(" [RegisterEndTime] [nvarchar](700) DEFAULT (''),");
            strDb.Append(" [RegisterUsercount] [nvarchar](500) DEFAULT (''),");
            strDb.Append(" [RegisterHardWareInfo] [nvarchar](4000) DEFAULT (''),");
            strDb.Append(" [Type] [nvarchar](500) DEFAULT (''),");
            strDb.Append(" [RegisterType] [nvarchar](500) DEFAULT (''),");
            strDb.Append(" [Virtual] [nvarchar](100) DEFAULT (''),");
            strDb.Append(" [IsStop] [nvarchar](100) DEFAULT ('')");
            strDb.Append(" );");
            strDb.Append(" end");
            // The table must exist before the inserts below, which target Belrator_Data without a
            // database prefix.
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());

            string StartTime = "";
            string RegisterEndTime = "";
            string Usercount = "";
            string RegisterHardWareInfo = "";
            string Type = "";
            string RegisterTime = "";
            string temp;
            DataTable dt;
            #region 第一次启动时间
            try
            {
                Hashtable ht = new Hashtable();
                // The host part comes from isping(), so the service address follows whatever that
                // method returns.
                string url = "http://" + isping() + "/MD5Decrypt.asmx";

                // GetDatetime is called with an empty Hashtable, so no parameters are sent.
                XmlDocument xmldoc = LineWay.QuerySoapWebService(url, "GetDatetime", ht);
                XmlNodeList nodeList;
                nodeList = null;
                XmlElement root = xmldoc.DocumentElement;
                nodeList = root.ChildNodes;
                string kk = string.Empty;
                // The InnerText of every child of the response root is joined into one string; a
                // reply split over several nodes still becomes one value.
                foreach (XmlNode node in nodeList)
                {
                    kk += node.InnerText;
                }
                // A joined result of five characters or fewer is ignored and StartTime stays
                // empty, as it also does when the catch below swallows a failed call.
                if (kk.Length > 5)
                {
                    StartTime = kk;
                }
            }
            catch
            {

            }
            // Whenever the service gave nothing usable, the local clock is used, formatted by the
            // current culture's DateTime.ToString().
            if (StartTime.ToString().Trim() == "")
            {
                StartTime = DateTime.Now.ToString();
            }
            #endregion
            #region 注册信息
            // The decrypted text must hold at least five parts separated by '_'. For "a_b_c_d_e":
            // a goes through MD5Decrypt to give RegisterHardWareInfo, b is RegisterEndTime, c is
            // Usercount, d is Type and e is RegisterTime.
            temp = RSAHelper.DecryptString(GetZhuCeinfo(virtualname));
            if (!string.IsNullOrEmpty(temp))
            {
                string[] aa = temp.Split('_');
                Usercount = aa[2];
                RegisterHardWareInfo = MD5Decrypt(aa[0], "RHardWar");
                RegisterEndTime = aa[1];
                Type = aa[3];
                RegisterTime = aa[4];

                // Setting Length to 0 empties the shared builder so the CREATE batch is not sent
                // again ahead of the insert.
                strDb.Length = 0;
                strDb.Append(" insert into Belrator_Data(PCHardWareInfo,FirstStartTime,NowLoginDate,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type) values");
                // FirstStartTime and NowLoginDate both get the same StartTime, and every value
                // goes through SqlText before it is placed inside quotes. Virtual is not listed,
                // so it takes the column default.
                strDb.Append(" ('" + SqlText(MD5Encrypt(GetPCMACaddress(virtualname), "addresss")) + "','" + SqlText(StartTime) + "','" + SqlText(StartTime) + "','" + SqlText(RegisterTime) + "','" + SqlText(RegisterEndTime) + "','" + SqlText(Usercount) + "','" + SqlText(RegisterHardWareInfo) + "','" + SqlText(Type) + "')");
                DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            }
            #endregion
            // This is the first copy into RalmevelSystemData.dbo.belrator_data; ORDER BY num sets
            // the order in which the rows are inserted.
            strDb.Length = 0;
            // Master rows are copied only when their PCHardWareInfo is not already present in
            // RalmevelSystemData. Running this again therefore adds no duplicates for matching hardware
            // info.
            strDb.Append(string.Format(@"insert into  RalmevelSystemData.dbo.belrator_data (PCHardWareInfo,FirstStartTime,NowLoginDate,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,RegisterType,Virtual,IsStop ) 
            SELECT PCHardWareInfo,FirstStartTime,NowLoginDate,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,RegisterType,Virtual,IsStop  
             FROM  master.dbo.belrator_data WHERE PCHardWareInfo NOT IN (SELECT PCHardWareInfo FROM RalmevelSystemData.dbo.belrator_data)  ORDER BY num 
            "));
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());

            strDb.Length = 0;
            // When the table was created above, its '' default on Virtual means a registration row
            // inserted earlier already matches this filter, so the fallback row below is then
            // skipped.
            strDb.Append(" select  * from Belrator_Data where Virtual is null or Virtual='' ");
            dt = DbHelperSQL.QuerytestNew(strDb.ToString()).Tables[0];
            // With no row for the unnamed scheme, a row is added with only the hardware info and
            // start times filled; the five registration fields are written as empty strings.
            if (dt.Rows.Count == 0)
            {
                strDb.Length = 0;
                strDb.Append(" insert into Belrator_Data(PCHardWareInfo,FirstStartTime,NowLoginDate,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type) values");
                strDb.Append(" ('" + SqlText(MD5Encrypt(GetPCMACaddress(virtualname), "addresss")) + "','" + SqlText(StartTime) + "','" + SqlText(StartTime) + "','" + string.Empty + "','" + string.Empty + "','" + string.Empty + "','" + string.Empty + "','" + string.Empty + "')");
                DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            }
            #endregion
            #region 厂商信息
            strDb = new StringBuilder();
            // The copy further down selects Virtual from master.dbo.Belrator_ImieInfo, so the
            // column is first added to older master tables that lack it.
            strDb.Append(" if not exists(select 1 from syscolumns  where id=object_id('master.dbo.Belrator_ImieInfo') and name='Virtual') ");
            strDb.Append(" Begin  ");
            strDb.Append(" alter table master.dbo.Belrator_ImieInfo add Virtual varchar(1000) default ('')");
            strDb.Append(" End  ");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            strDb = new StringBuilder();
            strDb.Append(" IF Not exists (Select * From dbo.sysobjects where ");
            strDb.Append(" id = object_id(N'[dbo].[Belrator_ImieInfo]') And xtype='U')");
            strDb.Append(" Begin ");
            strDb.Append(" CREATE TABLE Belrator_ImieInfo( ");
            strDb.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
            strDb.Append(" [RegisterUniqueID] [nvarchar](3000) DEFAULT (''),");
            strDb.Append(" [PCHardWareInfo] [nvarchar](3000) DEFAULT (''), ");
            strDb.Append(" [Cusercode] [nvarchar](3000) DEFAULT (''),");
            strDb.Append(" [Company] [nvarchar](3000) DEFAULT (''), ");
            strDb.Append(" [Sheng] [nvarchar](3000) DEFAULT (''),");
            strDb.Append(" [Shi] [nvarchar](3000) DEFAULT (''),");
            strDb.Append(" [RegisterType] [nvarchar](600) DEFAULT (''),");
            strDb.Append(" [Person] [nvarchar](3000) DEFAULT (''),");
            strDb.Append(" [Tel] [nvarchar](3000) DEFAULT (''),");
            strDb.Append(" [Usercount] [nvarchar](3000) DEFAULT (''),");
            strDb.Append(" [Payfor] [nvarchar](3000) DEFAULT (''),");
            strDb.Append(" [banben] [nvarchar](3000) DEFAULT (''),");
            strDb.Append(" [Virtual]  [varchar] (1000) default '' ,  ");
            // IsStop defaults to '0' here, while Belrator_Data uses ''.
            strDb.Append(" [IsStop] [nvarchar](3000) DEFAULT ('0')");
            strDb.Append(" );");
            strDb.Append(" end");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());

            strDb.Length = 0;
            // Standard NOT IN semantics apply: master rows with a NULL PCHardWareInfo are never
            // copied. A single NULL in the target column makes the filter match nothing, so no
            // rows are copied at all. Num is not copied, so the target gives each row a new
            // identity value.
            strDb.Append(string.Format(@" insert into  RalmevelSystemData.dbo.Belrator_ImieInfo (RegisterUniqueID,PCHardWareInfo,Cusercode,Company,Sheng,Shi,RegisterType,Person,Tel,Usercount,Payfor,banben,IsStop,Virtual ) 
            SELECT RegisterUniqueID,PCHardWareInfo,Cusercode,Company,Sheng,Shi,RegisterType,Person,Tel,Usercount,Payfor,banben,IsStop,Virtual  FROM master.dbo.Belrator_ImieInfo  
            WHERE PCHardWareInfo NOT IN (SELECT PCHardWareInfo FROM RalmevelSystemData.dbo.Belrator_ImieInfo) ORDER BY num "));
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            #region  虚拟方案
            strDb = new StringBuilder();
            // Belrator_VirtualZT has no identity or defaults, and all of its columns allow NULL.
            strDb.Append(" IF Not exists (Select * From dbo.sysobjects where ");
            strDb.Append(" id = object_id(N'[dbo].[Belrator_VirtualZT]') And xtype='U')");
            strDb.Append(" Begin ");
            strDb.Append(" CREATE TABLE Belrator_VirtualZT( ");
            strDb.Append(" [SqlDatatBase] [nvarchar](150) NULL,  ");
            strDb.Append(" [ZTname] [nvarchar](150) NULL,");
            strDb.Append(" [EditionName] [nvarchar](150) NULL ");
            strDb.Append(" );");
            strDb.Append(" end");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            strDb.Length = 0;
            strDb.Append("   insert into  RalmevelSystemData.dbo.Belrator_VirtualZT (SqlDatatBase,ZTname,EditionName  ) ");
            // Rows are matched on SqlDatatBase only. With no ORDER BY, the insert order of the
            // copied rows is not set.
            strDb.Append("SELECT SqlDatatBase,ZTname,EditionName  FROM master.dbo.Belrator_VirtualZT where SqlDatatBase NOT IN (SELECT SqlDatatBase FROM RalmevelSystemData.dbo.Belrator_VirtualZT)  ");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            #endregion
            #region  方案信息
            strDb = new StringBuilder();
            // The Belrator_ZT copy below selects Virtual from master, so the column is added there
            // first if it is missing.
            strDb.Append(" if not exists(select 1 from syscolumns  where id=object_id('master.dbo.Belrator_ZT') and name='Virtual') ");
            strDb.Append(" Begin  ");
            strDb.Append(" alter table master.dbo.Belrator_ZT add Virtual varchar(1000) default ('')");
            strDb.Append(" End  ");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            strDb = new StringBuilder();
            strDb.Append(" IF Not exists (Select * From dbo.sysobjects where ");
            strDb.Append(" id = object_id(N'[dbo].[Belrator_ZT]') And xtype='U')");
            strDb.Append(" Begin ");
            strDb.Append(" CREATE TABLE [Belrator_ZT] (  ");
            strDb.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
            strDb.Append(" [ZTCode]  [varchar] (100) default '' ,  ");
            strDb.Append(" [ZTname] [varchar] (100) default '' ,  ");
            strDb.Append(" [EditionType]  [varchar] (100) default '' ,  ");
            strDb.Append(" [EditionName] [varchar] (100) default '' ,  ");
            strDb.Append(" [ShowEditionName] [varchar] (100) default '' ,  ");
            strDb.Append(" [SqlDatatBase]  [varchar] (100) default '' ,  ");
            strDb.Append(" [Virtual]  [varchar] (1000) default '' ,  ");
            // State defaults to '0'. Nub is an identity column and is left out of the copy, so the
            // target numbers its rows itself.
            strDb.Append(" [State]  [varchar] (100) default '0' );  ");
            strDb.Append(" End ");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());

            strDb.Length = 0;
            // Rows are matched on ZTCode. ORDER BY nub makes the new Nub identity values follow
            // the master order.
            strDb.Append("   insert into  RalmevelSystemData.dbo.belrator_zt (ZTCode,ZTname,EditionType,EditionName,ShowEditionName,SqlDatatBase,State,Virtual ) ");
            strDb.Append(" SELECT ZTCode,ZTname,EditionType,EditionName,ShowEditionName,SqlDatatBase,State,Virtual  FROM master.dbo.belrator_zt  WHERE ZTCode NOT IN (SELECT ZTCode FROM RalmevelSystemData.dbo.belrator_zt) ");
            strDb.Append("    ORDER BY nub ");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            #endregion

            #region 服务器信息
            strDb = new StringBuilder();
            // Here the column is added as lowercase virtual, varchar(500), matching the CREATE
            // TABLE below and the copy that selects it.
            strDb.Append(" if not exists(select 1 from syscolumns  where id=object_id('master.dbo.Belrator_UserPCInfo') and name='virtual') ");
            strDb.Append(" Begin  ");
            strDb.Append(" alter table master.dbo.Belrator_UserPCInfo add virtual varchar(500) default ('')");
            strDb.Append(" End  ");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            strDb = new StringBuilder();
            // Unlike the other existence checks, this one does not test xtype, so any object with
            // this name stops the table from being created.
            strDb.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_UserPCInfo')) ");
            strDb.Append(" Begin ");
            strDb.Append("  CREATE TABLE [Belrator_UserPCInfo]( ");
            strDb.Append("  [SysID] [varchar](50) NOT NULL, ");
            strDb.Append("  [Compary] [varchar](1000) NOT NULL, ");
            strDb.Append("  [Industry] [varchar](50)  NULL, ");
            strDb.Append("  [Area] [varchar](50)  NULL,  ");
            strDb.Append("  [Person] [varchar] (50) NULL, ");
            strDb.Append("  [Mobile] [varchar] (50) NULL, ");
            strDb.Append("  [PCUrl] [varchar](50) NULL, ");
            strDb.Append("  [PCPort] [varchar](50) NULL, ");
            strDb.Append("  [Comment] [varchar](500) NULL, ");
            strDb.Append("  [virtual] [varchar](500) NULL, ");
            strDb.Append("  [WXSerUrl] [varchar](500) NULL ");
            strDb.Append(" ) ");
            strDb.Append(" End ");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());

            strDb.Length = 0;
            // SysID is copied from master because it is NOT NULL in the table created above.
            strDb.Append(" insert into  RalmevelSystemData.dbo.Belrator_UserPCInfo (SysID,Compary,Industry,Area,Person,Mobile,PCUrl,PCPort,Comment,WXSerUrl, virtual) ");
            strDb.Append(" SELECT SysID,Compary,Industry,Area,Person,Mobile,PCUrl,PCPort,Comment,WXSerUrl,virtual   FROM master.dbo.Belrator_UserPCInfo  ");
            // WXSerUrl is nullable in this table, so under NOT IN a master row with a NULL
            // WXSerUrl is never copied, and a NULL in the target blocks every row. ORDER BY SysID
            // sets the insert order.
            strDb.Append(" WHERE WXSerUrl NOT IN (SELECT WXSerUrl FROM RalmevelSystemData.dbo.Belrator_UserPCInfo)  ");
            strDb.Append(" ORDER BY SysID ");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());
            #endregion
            #endregion



            strDb = new StringBuilder();
            // This copy has no NOT IN filter, so every master belrator_data row is inserted again
            // on each call.
            strDb.Append("   insert into  RalmevelSystemData.dbo.belrator_data (PCHardWareInfo,FirstStartTime,NowLoginDate,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,RegisterType,Virtual,IsStop ) ");
            strDb.Append(" SELECT PCHardWareInfo,FirstStartTime,NowLoginDate,RegisterTime,RegisterEndTime,RegisterUsercount,RegisterHardWareInfo,Type,RegisterType,Virtual,IsStop  ");
            strDb.Append("  FROM  master.dbo.belrator_data  ORDER BY num ");
            DbHelperSQL.ExecuteSqltestNew(strDb.ToString());

            // The result does not reflect whether any statement changed rows or failed inside
            // DbHelperSQL.
            return true;
        }
    }
}
