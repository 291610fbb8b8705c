/*
 * Builds the program's SQL Server schema. SQLInstallTable first makes sure the current user's
 * registry key Software\WGUID\<name> exists, storing a value from GenerateId when it has to create
 * it. It then sends dozens of T-SQL batches, one after another, through
 * Maticsoft.DBUtility.DbHelperSQL.ExecuteSql; each batch creates one table with its indexes, and a
 * few also add seed rows. Most batches first test sysobjects and keep their indexes and seed
 * inserts under that test, so a rerun adds only what is missing; the rest issue CREATE TABLE
 * directly. Registry errors are swallowed separately, while an exception from any SQL step makes
 * the method return false.
 */
using System;
namespace LanvaTro
{
    /// <summary>
    /// 创建表单等数据库结构
    /// </summary>
    public partial class Install
    {
        /// <summary>
        /// 创建表单
        /// </summary>
        /// <returns></returns>
        public bool SQLInstallTable(string pathname)
        {
            // The method returns true only after every ExecuteSql call below has returned. If any
            // call throws, control jumps to the final catch and the method returns false. No
            // transaction wraps the batches, so tables created before a failing batch stay in the
            // database, and the guarded batches skip them on a later call. The pathname argument
            // only selects the registry subkey; none of the SQL text depends on it, so two calls
            // with different names build the same schema.
            try
            {

                // Each table block below starts from a new or emptied builder before appending.
                // ExecuteSql receives the builder's whole text, so any text left over from the
                // previous block would be sent again, and its CREATE statements would run a second
                // time inside the next batch.
                System.Text.StringBuilder sbSql = new System.Text.StringBuilder();
                // str carries a table name into the blocks that build their OBJECT_ID test by
                // string concatenation. It must be set before those Append calls and must spell
                // the same table as the literal CREATE TABLE that follows. If the two disagree,
                // the test checks one name while the batch creates another.
                string str = null;

                // The registry step has its own try, so any failure here is discarded and the
                // schema work below still runs. Such failures include a key the account may not
                // write, or a null pathname that makes Trim throw a NullReferenceException.
                try
                {
                    Microsoft.Win32.RegistryKey regKey;
                    string strRegKey = "";
                    // Blank or whitespace-only input selects the default subkey, so "" and "   "
                    // both give WID. Any other input is used untrimmed: " shop " opens
                    // Software\WGUID\ shop with its spaces kept, which is a different key from
                    // Software\WGUID\shop.
                    if (pathname.Trim() == "")
                    {
                        strRegKey = "WID";
                    }
                    else
                    {
                        strRegKey = pathname;
                    }

                    // OpenSubKey returns null when the key does not exist, and the next test
                    // relies on that signal; the second argument asks for write access. The
                    // doubled backslashes in the literal are C# escapes, so with the default name
                    // the key is Software\WGUID\WID under HKEY_CURRENT_USER.
                    regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\WGUID\\" + strRegKey, true);
                    // A GUID value is written only when the subkey is missing. An existing subkey
                    // is left as it is, even one that holds no GUID value, so repeated installs
                    // under the same name keep the value stored by the first one.
                    if (regKey == null)
                    {
                        // GenerateId runs only on this branch, so its result is stored once per
                        // subkey and is not recomputed by later installs that find the key.
                        string strGUID = GenerateId();
                        // CreateSubKey also creates the parent Software\WGUID if it is missing, so
                        // the first run on a clean profile needs no separate step to make it.
                        Microsoft.Win32.RegistryKey rh = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\WGUID\\" + strRegKey);
                        rh.SetValue("GUID", strGUID);
                        // Close releases the handle returned by CreateSubKey once the GUID value
                        // has been set.
                        rh.Close();
                    }

                }
                catch (Exception)
                {
                }

                // Belrator_WXSend is created together with one seed row inside BEGIN...END, so the
                // row with SendID 00001 is inserted only in the run that creates the table. On
                // later runs the test finds the table and the whole block is skipped. A seed row
                // that users have since deleted is therefore not put back.
                sbSql = new System.Text.StringBuilder();
                // sysobjects lists every object in the database. The xtype 'U' condition makes
                // only a user table with this name count as present. OBJECT_ID given an
                // unqualified name resolves it in the caller's default schema, which is the same
                // schema the unqualified CREATE TABLE below uses.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_WXSend') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append("  CREATE TABLE [Belrator_WXSend]( ");
                sbSql.Append("  [SendID] [varchar](50) NOT NULL, ");
                sbSql.Append("  [SendName] [varchar](50)  NULL, ");
                sbSql.Append("  [MsgID] [varchar] (50) NULL, ");
                sbSql.Append("  [State] [varchar](50)  NULL,  ");
                sbSql.Append("  [Comment] [varchar] (500) NULL ");
                sbSql.Append(" ); ");
                // The seed values go into varchar columns, and State is the text '0' rather than a
                // number. The Chinese SendName literal has no N prefix, so it passes through the
                // database's code page and keeps its characters only when that code page can
                // represent them.
                sbSql.Append(" insert into Belrator_WXSend(SendID,SendName,MsgID,State,Comment)values('00001','今日抄货汇总','jrchhz','0','');");
                sbSql.Append(" End ");
                // Each ExecuteSql call sends one batch with no GO separators, so everything
                // appended must be valid as a single batch. The INSERT can name a table created
                // earlier in the same batch because SQL Server resolves a table that does not yet
                // exist when the statement runs, not when the batch is compiled.
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                sbSql = new System.Text.StringBuilder();
                // This test has no xtype filter, so an object of any type named
                // Belrator_WXSendDetail counts as present. Without BEGIN...END the IF governs only
                // the next statement, which here is the CREATE TABLE and the only statement in the
                // batch.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_WXSendDetail')) ");
                sbSql.Append("  CREATE TABLE [Belrator_WXSendDetail]( ");
                // SysID is NOT NULL but has no key or unique constraint, so the schema lets two
                // rows share a SysID; keeping it unique, where that matters, rests with the code
                // that inserts.
                sbSql.Append("  [SysID] [varchar](50) NOT NULL, ");
                sbSql.Append("  [SendID] [varchar](50)  NULL, ");
                sbSql.Append("  [UserSysID] [varchar] (50) NULL, ");
                sbSql.Append("  [SendTimer] [varchar] (50) NULL, ");
                sbSql.Append("  [Content] [varchar](1000)  NULL,  ");
                sbSql.Append("  [State] [varchar](50)  NULL,  ");
                sbSql.Append("  [Comment] [varchar] (500) NULL ");
                sbSql.Append(" ) ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_UserWeChat')) ");
                sbSql.Append("  CREATE TABLE [Belrator_UserWeChat]( ");
                sbSql.Append("  [SysID] [varchar](50) NOT NULL, ");
                // WeChatID is NOT NULL with no default, so every insert into Belrator_UserWeChat
                // has to supply it, and an insert that leaves it out is rejected. SysID is the
                // only other mandatory column.
                sbSql.Append("  [WeChatID] [varchar](1000) NOT NULL, ");
                sbSql.Append("  [LoginID] [varchar](50)  NULL, ");
                sbSql.Append("  [Mobile] [varchar] (50) NULL, ");
                sbSql.Append("  [Person] [varchar](50)  NULL,  ");
                sbSql.Append("  [State] [varchar] (50) NULL, ");
                sbSql.Append("  [cfilldt] [varchar](50)  NULL,  ");
                sbSql.Append("  [Comment] [varchar] (50) NULL ");
                sbSql.Append(" ) ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());



                sbSql = new System.Text.StringBuilder();
                sbSql.Append("  IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_UserSmallPro')) ");
                sbSql.Append("  CREATE TABLE [Belrator_UserSmallPro]( ");
                sbSql.Append("  [SysID] [varchar](50) NOT NULL, ");
                // As in Belrator_UserWeChat, the second column is NOT NULL with no default, so
                // inserts into Belrator_UserSmallPro must supply both SysID and PassWord. Every
                // other column may be left out and becomes NULL.
                sbSql.Append("  [PassWord] [varchar](1000) NOT NULL, ");
                sbSql.Append("  [LoginID] [varchar](50)  NULL, ");
                sbSql.Append("  [Mobile] [varchar] (50) NULL, ");
                sbSql.Append("  [Person] [varchar](50)  NULL,  ");
                sbSql.Append("  [State] [varchar] (50) NULL, ");
                sbSql.Append("  [Cfilldt] [varchar](50)  NULL,  ");
                sbSql.Append("  [Comment] [varchar] (50) NULL ");
                sbSql.Append(" ) ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                // 用户模块权限表
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // Here the name in the test is qualified with dbo, and the N prefix makes it a
                // Unicode literal, so the test looks for dbo.Belrator_UserRight. The CREATE TABLE
                // below uses an unqualified name and lands in the caller's default schema, so the
                // test and the CREATE agree when that default schema is dbo.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_UserRight]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_UserRight( ");
                // IDENTITY(1,1) numbers rows 1, 2, 3 and so on in insert order. Values used up by
                // failed inserts or freed by deletes are not reused, so Num can have gaps and
                // cannot be read as a row count.
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [LoginID] [nvarchar](100) DEFAULT (''),");
                sbSql.Append(" [RightID] [nvarchar](1000) DEFAULT (''),");
                sbSql.Append(" [xiwamaxtime] varchar(2000) default ('')");
                sbSql.Append(" );");
                sbSql.Append(" end");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                // The BEGIN...END keeps the CREATE INDEX under the check, so the index is built
                // only in the run that creates the table.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('belrator_userkaoqindate')) ");
                sbSql.Append(" Begin ");
                // The CREATE spells the table belrator_userkaoqindate in lower case, while the
                // CREATE INDEX after it writes Belrator_UserKaoQinDate. The two refer to the same
                // table only under a case-insensitive database collation.
                sbSql.Append(" CREATE TABLE belrator_userkaoqindate( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL, ");
                sbSql.Append(" [KaoqinDate] [varchar] (150),");
                sbSql.Append(" [xiwamaxtime] [varchar] (150),");
                // type and TeamID default to an empty string. KaoqinDate and xiwamaxtime have no
                // default, so they are NULL whenever an insert leaves them out, and a filter
                // comparing them with '' does not match those rows.
                sbSql.Append(" [type] [varchar] (150) default '',  ");
                sbSql.Append(" [TeamID] [varchar] (100)  DEFAULT '' )");
                sbSql.Append(" CREATE INDEX Belrator_UserKaoQinDate_TeamID ON Belrator_UserKaoQinDate(TeamID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //考勤日期
                sbSql = new System.Text.StringBuilder();
                // As with the block above, the BEGIN...END keeps the CREATE INDEX on TeamID under
                // the check.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('belrator_userkaoqindata')) ");
                sbSql.Append(" Begin ");
                // In Belrator_userkaoqindata, Kaoqinname and TeamID default to '', while
                // Kaoqinloginid and xiwamaxtime are NULL when omitted. Its CREATE INDEX also
                // relies on a case-insensitive collation to match belrator_userkaoqindata with
                // Belrator_UserKaoQinData.
                sbSql.Append(" CREATE TABLE belrator_userkaoqindata( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL, ");
                sbSql.Append(" [Kaoqinloginid] [varchar] (150),");
                sbSql.Append(" [xiwamaxtime] [varchar] (150),");
                sbSql.Append(" [Kaoqinname] [varchar] (150) default '' ,  ");
                sbSql.Append(" [TeamID] [varchar] (100) default '' )  ");
                sbSql.Append(" CREATE INDEX Belrator_UserKaoQinData_TeamID ON Belrator_UserKaoQinData(TeamID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                sbSql = new System.Text.StringBuilder();
                // The BEGIN...END keeps the index on TeamID below under the check as well.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('belrator_userkaoqinset')) ");
                sbSql.Append(" Begin ");
                // The weekday, time, address, coordinate and range settings are all varchar(150),
                // so the database compares them as text: '9:00' sorts after '10:00' unless values
                // are zero-padded. Any numeric test against Kaoqinrange or the coordinates needs
                // an explicit CAST first.
                sbSql.Append(" CREATE TABLE belrator_userkaoqinset( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL, ");
                sbSql.Append(" [KaoqinWeeks] [varchar] (150),");
                sbSql.Append(" [KaoqinEndTime] [varchar] (150),");
                sbSql.Append(" [KaoqinLAteTime] [varchar] (150),");
                sbSql.Append(" [KaoqinLAteTime2] [varchar] (150),");
                sbSql.Append(" [KaoqinoverTime] [varchar] (150),");
                sbSql.Append(" [KaoqinoverTime2] [varchar] (150),");
                sbSql.Append(" [Kaoqincompanyaddress] [varchar] (150),");
                sbSql.Append(" [Kaoqincompanylat] [varchar] (150),");
                sbSql.Append(" [Kaoqinrange] [varchar] (150),");
                sbSql.Append(" [ifPhoto] [varchar] (150),");
                sbSql.Append(" [xiwamaxtime] [varchar] (150),");
                sbSql.Append(" [KaoqinBeginTime] [varchar] (150) default '' ,  ");
                sbSql.Append(" [TeamID] [varchar] (100) DEFAULT '', ");
                sbSql.Append(" [TeamCode] [varchar] (300) DEFAULT '',  ");
                sbSql.Append(" [TeamName] [varchar] (1000) DEFAULT '' , ");
                // Deleted is the only integer column in this table and defaults to 0, so a row
                // inserted without it matches Deleted = 0. TeamCode and TeamName sit next to
                // TeamID and also default to ''.
                sbSql.Append(" [Deleted] [INT] DEFAULT 0) ");
                sbSql.Append(" CREATE INDEX Belrator_UserKaoQinSet_TeamID ON Belrator_UserKaoQinSet(TeamID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());


                //往来单位线路业务员关系中间表
                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE when Belrator_BtypeLode already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_BtypeLode') and xtype='U') ");
                // No BEGIN...END is needed because the batch holds a single CREATE TABLE statement
                // that runs from the table name to the closing parenthesis, and the IF covers it
                // whole.
                sbSql.Append(" CREATE TABLE [Belrator_BtypeLode] ( ");
                sbSql.Append(" [Num]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                // UserCode and FullName are nvarchar(60), so they hold up to 60 characters of any
                // script. ETypeId and the obligate columns are varchar and store only characters
                // the database code page supports.
                sbSql.Append(" [UserCode] [nvarchar](60) DEFAULT (''),");
                sbSql.Append(" [FullName] [nvarchar](60) DEFAULT (''),");
                sbSql.Append(" [Comment] [nvarchar] (500)  default '' ,");
                sbSql.Append(" [ETypeId] [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate1]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate2]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate3] [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate4]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate5]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate6]  [varchar] (100) default '', ");
                sbSql.Append(" [LodeTemplate]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [Date]  [varchar] (150) default '' ,  ");
                sbSql.Append(" [xiwamaxtime]  [varchar] (100) default ''  ");
                sbSql.Append("  );  ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //客户线路关系
                sbSql = new System.Text.StringBuilder();
                // The existence check uses the [dbo]-qualified name with xtype 'U', so only a user
                // table named dbo.Belrator_BtypeCusLode skips creation.
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_BtypeCusLode]') And xtype='U')");
                sbSql.Append(" Begin ");
                // Deleted is nvarchar with default '0', so it holds text and filters have to
                // compare it with the string '0'. Sort is a nullable int with no default, so it
                // stays NULL when an insert omits it, and NULLs come first in an ascending ORDER
                // BY Sort.
                sbSql.Append(" CREATE TABLE Belrator_BtypeCusLode( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [Btypeid] [nvarchar](100) DEFAULT (''),");
                sbSql.Append(" [Lodeid] [nvarchar](500) DEFAULT (''), ");
                sbSql.Append(" [loginid] [nvarchar](500) DEFAULT (''),");
                sbSql.Append(" [MonSignNum] [nvarchar](500) DEFAULT (''),");
                sbSql.Append(" [Deleted] [nvarchar](400) DEFAULT ('0'),");
                sbSql.Append(" [xiwamaxtime] [nvarchar](1000) DEFAULT (''),");
                sbSql.Append(" [Date] [nvarchar](1000) DEFAULT (''),");
                sbSql.Append(" [Sort] int");
                sbSql.Append(" );");
                sbSql.Append(" end");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //促销促销主表
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // The OBJECT_ID text here names the same table as the CREATE TABLE below.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_PromoRule]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_PromoRule] (  ");
                // Nub starts at 1 and rises by one per row. The scope, gift and product tables
                // below each carry a BillNumberID column and no column that refers to Nub.
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                sbSql.Append(" [BillNumberID]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [BillCode] [varchar] (500) default '' ,  ");
                sbSql.Append(" [PromoName]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [PromoType] [varchar] (100) default '' ,  ");
                sbSql.Append(" [Loginid]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [CreateDate]  [varchar](100) DEFAULT '',  ");
                sbSql.Append(" [StartDate]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [EndDate] [varchar] (100) default '' ,  ");
                sbSql.Append(" [PromoDays]  [varchar] (100) default '' ,  ");
                // PromoDayDetail and StartTime default to '0', while EndTime defaults to ''. An
                // insert that leaves out all three therefore stores '0', '0' and '' respectively.
                sbSql.Append(" [PromoDayDetail]  [varchar] (100) default '0' ,  ");
                sbSql.Append(" [StartTime]  [varchar] (100) default '0' ,  ");
                sbSql.Append(" [EndTime]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [PromoPtypeQty] [varchar] (100) default '' ,  ");
                sbSql.Append(" [Commet]  [varchar] (500) default '' ,  ");
                // deleted, isstop and the four Config columns are varchar(500) and default to the
                // text '0'. deleted = '0' matches the default. deleted = 0 also matches through
                // implicit conversion of the varchar side to int, but that conversion raises an
                // error when it reaches a row holding non-numeric text.
                sbSql.Append(" [deleted]  [varchar] (500) default '0' ,  ");
                sbSql.Append(" [isstop]  [varchar] (500) default '0' ,  ");
                sbSql.Append(" [PConfig]  [varchar] (500) default '0' ,  ");
                sbSql.Append(" [BConfig]  [varchar] (500) default '0' ,  ");
                sbSql.Append(" [SConfig]  [varchar] (500) default '0' ,  ");
                sbSql.Append(" [EConfig]  [varchar] (500) default '0' ,  ");
                sbSql.Append(" [obligate2]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate3] [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate4]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate5]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate6]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [SumQty]  [varchar] (100) default '',  ");
                sbSql.Append(" [xiwamaxtime]  [varchar] (1000) default '' );  ");
                // The index sits inside the same BEGIN...END as the CREATE, so it exists only on
                // databases where this batch created the table. A Belrator_PromoRule that already
                // existed gets no index from this method.
                sbSql.Append(" create index Belrator_PromoRule_BillNumberID  on Belrator_PromoRule(BillNumberID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());


                //促销促销赠品表
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // The OBJECT_ID text here names the same table as the CREATE TABLE below.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_PromoRule_list]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_PromoRule_list] (  ");
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                // BillNumberID is varchar(500) in every promotion table, matching
                // Belrator_PromoRule, so joins on it compare values of the same type with no
                // conversion.
                sbSql.Append(" [BillNumberID]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [PromoPrice]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [BuyCoditionQty] [varchar] (100) default '' ,  ");
                sbSql.Append(" [GiftId]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [GiftUsercode]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [GiftFullname]  [varchar](100) DEFAULT '',  ");
                sbSql.Append(" [GiftQty]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [Commet]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [obligate2]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate3] [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate4]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate5]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [obligate6]  [varchar] (100) default '',  ");
                // GiftQty and UnitRate are stored as text, so multiplying them means casting both
                // to a numeric type first. A CAST raises an error on any row whose text is not a
                // number.
                sbSql.Append(" [unitid] [varchar] (100) default '' ,  ");
                sbSql.Append(" [unitname]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [UnitRate]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [xiwamaxtime]  [varchar] (1000) default '' );  ");
                // Lookups go by BillNumberID, which links these rows to Belrator_PromoRule through
                // a text column. No foreign key enforces the link.
                sbSql.Append(" create index Belrator_PromoRule_list_BillNumberID  on Belrator_PromoRule_list(BillNumberID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());


                //促销促销作用仓库范围表
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // The OBJECT_ID text here names the same table as the CREATE TABLE below.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_PromoStock]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_PromoStock] (  ");
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                sbSql.Append(" [BillNumberID]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [KtypeID]  [varchar] (100) default '' ,  ");
                // type is only varchar(20). Under the default ANSI_WARNINGS setting, a longer
                // value is rejected with a truncation error rather than silently cut.
                sbSql.Append(" [type]  [varchar] (20) default '',  ");
                sbSql.Append(" [xiwamaxtime]  [varchar] (1000) default '' );  ");
                // The two indexes serve opposite lookups. BillNumberID lists the KtypeID rows of
                // one promotion, and KtypeID finds every promotion that lists a given KtypeID.
                sbSql.Append(" create index Belrator_PromoStock_BillNumberID  on Belrator_PromoStock(BillNumberID);");
                sbSql.Append(" create index Belrator_PromoStock_KtypeID  on Belrator_PromoStock(KtypeID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //促销促销作用往来范围表
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // The OBJECT_ID text here names the same table as the CREATE TABLE below.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_PromoBtype]') And xtype='U')");
                sbSql.Append(" Begin ");
                // Belrator_PromoBtype has the same shape as Belrator_PromoStock, with BtypeID in
                // place of KtypeID. Like that table, it gets both of its indexes only in the run
                // that creates it.
                sbSql.Append(" CREATE TABLE [Belrator_PromoBtype] (  ");
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                sbSql.Append(" [BillNumberID]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [BtypeID]  [varchar] (100) default '',  ");
                sbSql.Append(" [type]  [varchar] (20) default '' , ");
                sbSql.Append(" [xiwamaxtime]  [varchar] (1000) default '' );  ");
                sbSql.Append(" create index Belrator_PromoBtype_BillNumberID  on Belrator_PromoBtype(BillNumberID);");
                sbSql.Append(" create index Belrator_PromoBtype_BtypeID  on Belrator_PromoBtype(BtypeID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());


                //促销范围表
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // The OBJECT_ID text here names the same table as the CREATE TABLE below.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_PromoEtype]') And xtype='U')");
                sbSql.Append(" Begin ");
                // Belrator_PromoEtype repeats that shape with EtypeID. The three scope tables have
                // the same columns in the same order and differ only in the name of their second
                // ID column.
                sbSql.Append(" CREATE TABLE [Belrator_PromoEtype] (  ");
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                sbSql.Append(" [BillNumberID]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [EtypeID]  [varchar] (100) default '',  ");
                sbSql.Append(" [type]  [varchar] (20) default '' , ");
                sbSql.Append(" [xiwamaxtime]  [varchar] (1000) default '' );  ");
                sbSql.Append(" create index Belrator_PromoEtype_BillNumberID  on Belrator_PromoEtype(BillNumberID);");
                sbSql.Append(" create index Belrator_PromoEtype_EtypeID  on Belrator_PromoEtype(EtypeID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //促销商品范围表
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // Like the promotion blocks just above, this check has no space inside the
                // brackets.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_PromoPtype]') And xtype='U')");
                sbSql.Append(" Begin ");
                // price, QTY and UnitRate are stored as text, so sums and price comparisons need a
                // CAST. Ordering by price as text puts '100' before '9'.
                sbSql.Append(" CREATE TABLE [Belrator_PromoPtype] (  ");
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                sbSql.Append(" [BillNumberID]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [price]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [unitid]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [unitname]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [comment]  [varchar] (500) default '' ,  ");
                sbSql.Append(" [PtypeID]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [UnitRate]  [varchar] (100) default '',  ");
                sbSql.Append(" [QTY]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [xiwamaxtime]  [varchar] (1000) default '' );  ");
                sbSql.Append(" create index Belrator_PromoPtype_BillNumberID  on Belrator_PromoPtype(BillNumberID);");
                sbSql.Append(" create index Belrator_PromoPtype_PtypeID  on Belrator_PromoPtype(PtypeID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //签到类型表

                sbSql = new System.Text.StringBuilder();
                str = null;
                // The test below is built from str, while the CREATE names Belrator_SignType
                // literally, so renaming this table means changing both places.
                str = "Belrator_SignType";
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[" + str + "]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append("  CREATE TABLE [Belrator_SignType]( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [TypeId] [nvarchar](150),");
                sbSql.Append(" [Typeusercode] [nvarchar](150),");
                sbSql.Append(" [Typename] [varchar] (200)  default '' , ");
                sbSql.Append(" [COMMENT] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [deleted] [nvarchar](150) DEFAULT ('0'),");
                sbSql.Append(" [isstop] [nvarchar](150) DEFAULT ('0'),");
                sbSql.Append(" [obgate1] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [obgate2] [nvarchar](150) DEFAULT ('')");
                sbSql.Append(" );");

                // The three seed inserts are inside the same BEGIN...END as the CREATE, so they
                // run once, when the table is made. They get Num 1, 2 and 3 in insert order,
                // matching TypeId 00001, 00002 and 00003.
                sbSql.Append(" insert into Belrator_SignType(TypeId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('00001','zcqd','正常签到','','0','0'); ");

                sbSql.Append("  insert into Belrator_SignType(TypeId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('00002','qj','请假','','0','0'); ");

                sbSql.Append("  insert into Belrator_SignType(TypeId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('00003','cc','出差','','0','0'); ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //拍照类型表
                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE and its seed rows when Belrator_ImageType
                // already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_ImageType') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_ImageType( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                // SysType is an INT whose default is written as the string '0'. SQL Server
                // converts it to 0, just as it converts the '1' and '0' in the seed inserts below.
                sbSql.Append(" [SysType] INT DEFAULT '0' ,  ");//0拍照类型1签到拍照
                sbSql.Append(" [TypelId] [nvarchar](150),");
                sbSql.Append(" [Typeusercode] [nvarchar](150),");
                sbSql.Append(" [Typename] [varchar] (200)  default '' , ");
                sbSql.Append(" [COMMENT] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [deleted] [nvarchar](150) DEFAULT ('0'),");
                sbSql.Append(" [isstop] [nvarchar](150) DEFAULT ('0'),");
                sbSql.Append(" [obgate1] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [obgate2] [nvarchar](150) DEFAULT ('')");
                sbSql.Append(" );");
                sbSql.Append("  insert into Belrator_ImageType(SysType,TypelId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                // INSERT ... SELECT with no FROM clause adds exactly one row, the same as a VALUES
                // list. Eight rows are seeded in all, and Num follows insert order, not TypelId:
                // Num 1 gets TypelId 99999, Num 2 gets 00001, Num 3 gets 00004, and Num 8 gets
                // 00000.
                sbSql.Append(" SELECT '1','99999','qdpz','签到拍照','系统类型','0','0'; ");
                sbSql.Append("  insert into Belrator_ImageType(SysType,TypelId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('0','00001','hjcl','货架陈列','','0','0'); ");
                sbSql.Append("  insert into Belrator_ImageType(SysType,TypelId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('0','00004','mt','门头','','0','0'); ");
                sbSql.Append("  insert into Belrator_ImageType(SysType,TypelId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('0','00005','jp','竞品','','0','0'); ");
                sbSql.Append("  insert into Belrator_ImageType(SysType,TypelId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('0','00002','dtcl','堆头陈列','','0','0'); ");
                sbSql.Append("  insert into Belrator_ImageType(SysType,TypelId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('0','00003','cxp','促销品','','0','0'); ");
                sbSql.Append("  insert into Belrator_ImageType(SysType,TypelId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('0','00006','pop','POP','','0','0'); ");
                sbSql.Append("  insert into Belrator_ImageType(SysType,TypelId ,Typeusercode,Typename,COMMENT ,deleted ,isstop ) ");
                sbSql.Append(" values('0','00000','lssj','历史数据','','0','0'); ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                //自动签到设置

                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // SignBeginDate, SignEndDate and SignWeeks are nvarchar(500) and default to '', so
                // an unset range is stored as an empty string rather than NULL. Loginid and
                // Loginname are nvarchar(1000).
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_AutoSignSet]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_AutoSignSet( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [BillNumberID] [nvarchar](100) DEFAULT (''),");
                sbSql.Append(" [SignBeginDate] [nvarchar](500) DEFAULT (''), ");
                sbSql.Append(" [SignEndDate] [nvarchar](500) DEFAULT (''),");
                sbSql.Append(" [SignWeeks] [nvarchar](500) DEFAULT (''),");
                sbSql.Append(" [Loginname] [nvarchar](1000) DEFAULT (''),");
                sbSql.Append(" [Loginid] [nvarchar](1000) DEFAULT (''),");
                sbSql.Append(" [xiwamaxtime] [nvarchar](1000) DEFAULT ('')");
                sbSql.Append(" );");
                sbSql.Append(" end");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //商品类型表
                sbSql = new System.Text.StringBuilder();

                // Nub is varchar NOT NULL with no identity and no default, so the caller chooses
                // every key. No unique constraint exists to reject a repeated Nub.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PtypeClass')) ");
                sbSql.Append("  CREATE TABLE [Belrator_PtypeClass]( ");
                sbSql.Append("  [Nub] [varchar](50) NOT NULL, ");
                sbSql.Append("  [Classname] [varchar](50)  NULL, ");
                sbSql.Append("  [Classtype] [varchar] (50) NULL, ");
                sbSql.Append("  [Comment] [varchar](500)  NULL,  ");
                sbSql.Append("  [Deleted] [varchar] (50) NULL, ");
                sbSql.Append("  [Isstop] [varchar](10)  NULL,  ");
                sbSql.Append("  [xiwamaxtime] [varchar] (1000) NULL ");
                sbSql.Append(" ) ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                sbSql = new System.Text.StringBuilder();
                //商品分类类别表

                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PtypeClass_Related')) ");
                // xiwamaxtime is declared without NULL or NOT NULL, so its nullability follows the
                // session's ANSI null default. Under the usual client settings it accepts NULL,
                // like the columns marked NULL beside it.
                sbSql.Append("  CREATE TABLE [Belrator_PtypeClass_Related]( ");
                sbSql.Append("  [Nub] [varchar](50) NOT NULL, ");
                sbSql.Append("  [Ptypeid_] [varchar](50)  NULL, ");
                sbSql.Append("  [PtypeclassId] [varchar] (50) NULL, ");
                sbSql.Append("  [Comment] [varchar](500)  NULL,  ");
                sbSql.Append("  [xiwamaxtime] [varchar](500)  ,  ");
                sbSql.Append("  [Deleted] [varchar] (50) NULL ");
                sbSql.Append(" ) ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                sbSql = new System.Text.StringBuilder();
                //商品收藏表

                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PtypeCollection')) ");
                // No key covers LoginId and Ptypeid_, so the same product can be recorded twice
                // for one login. Preventing that is left to the code that inserts.
                sbSql.Append("  CREATE TABLE [Belrator_PtypeCollection]( ");
                sbSql.Append("  [Nub] [varchar](50) NOT NULL, ");
                sbSql.Append("  [LoginId] [varchar](50)  NULL, ");
                sbSql.Append("  [Ptypeid_] [varchar] (50) NULL, ");
                sbSql.Append("  [createdate] [varchar](50)  NULL,");
                sbSql.Append("  [xiwamaxtime] [varchar](1000)   ");
                sbSql.Append(" ) ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //签到地点经纬度表
                sbSql = new System.Text.StringBuilder();
                // Longitude and Latitude are text. Latitude defaults to '', while Longitude has no
                // default and becomes NULL when omitted, so a row with neither set stores NULL and
                // '' respectively. Distance calculations have to cast both to a numeric type
                // first.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Latitude')) ");
                sbSql.Append(" CREATE TABLE Belrator_Latitude( ");
                sbSql.Append(" [Btypeid] [nvarchar](150),");
                sbSql.Append(" [Longitude] [varchar] (150),");
                sbSql.Append(" [Latitude] [varchar] (150) default '' , ");
                sbSql.Append("  [xiwamaxtime] [varchar](1000) )  ");


                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //用户信息

                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE and its index when Belrator_Employee
                // already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Employee') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_Employee] (  ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL , ");
                // TypeID_ and ParID are NOT NULL with no default, so every insert must supply
                // both. The clustered primary key is on the identity Num, and TypeID_ gets its own
                // nonclustered index below.
                sbSql.Append(" [TypeID_] [varchar] (100) NOT NULL , ");
                sbSql.Append("  [ParID] [varchar] (100) NOT NULL , ");
                // numeric(5,0) holds whole numbers up to 99999. A value such as 2.6 is rounded to
                // 3 when stored, and 100000 is rejected with an overflow error.
                sbSql.Append(" [Leveal] [numeric] (5,0)  default '0' , ");
                sbSql.Append(" [Sonnum] [numeric] (5,0)  default '0' , ");
                sbSql.Append("  [Soncount] [numeric] (5,0)  default '0' , ");
                sbSql.Append(" [UserCode] [varchar] (100)  default '' , ");
                sbSql.Append(" [FullName] [varchar] (160)  default '' , ");
                sbSql.Append(" [NamePy] [varchar] (100)  default '' , ");
                sbSql.Append(" [Rec] [varchar] (20)  default '0' , ");
                sbSql.Append(" [ParRec] [varchar] (20)  default '0', ");
                sbSql.Append(" [IsUsed] [Int]  default '0' , ");
                sbSql.Append("  [Address] [varchar] (200)  default '' , ");
                sbSql.Append("  [Tel] [varchar] (100)  default '' , ");
                sbSql.Append("  [MoPhone] [varchar] (100)  default '' , ");
                sbSql.Append("  [Explain] [varchar] (200)  default '' , ");
                // A TimesTamp column is SQL Server's rowversion. The server fills it on every
                // insert and update with an increasing binary value that is unique within the
                // database, an insert may not supply a value for it, and a table may have only one
                // such column.
                sbSql.Append("  [DBTimesTamp] [TimesTamp], ");
                sbSql.Append("  [Comment] [varchar] (200)  default '' , ");
                sbSql.Append("  [obligate] [varchar] (200)  default '' , ");
                sbSql.Append(" [obligate1] [varchar] (200)  default '' , ");
                sbSql.Append(" [obligate2] [varchar] (200)  default '' ,");
                sbSql.Append(" [obligate3] [varchar] (200)  default '' , ");
                sbSql.Append(" [obligate4] [varchar] (200)  default '' , ");
                sbSql.Append(" [obligate5] [varchar] (200)  default '' , ");
                sbSql.Append(" [obligate6] [varchar] (200)  default '' , ");
                sbSql.Append(" [obligate7] [varchar] (200)  default '' , ");
                sbSql.Append(" [obligate8] [varchar] (200)  default '' , ");
                sbSql.Append(" [obligate9] [varchar] (200)  default ''  ");
                sbSql.Append("  CONSTRAINT [PK_Belrator_Employee] PRIMARY KEY ");
                sbSql.Append("  CLUSTERED  ([Num] )  ON [PRIMARY]  ) ON [PRIMARY]; ");
                sbSql.Append("  Create index Belrator_EmployeeIndex on Belrator_Employee(TypeID_); ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());


                //员工模块权限表

                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE and its index when Belrator_PRight
                // already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PRight') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_PRight( ");
                sbSql.Append(" [Etypeid] [nvarchar](150),");
                sbSql.Append(" [RightID] [nvarchar](150),");
                sbSql.Append(" xiwamaxtime varchar(100)    ,");
                sbSql.Append(" [RState] [varchar] (100) default '' );  ");
                // The composite index on (Etypeid, RightID) serves lookups by Etypeid alone or by
                // both columns. A search on RightID alone cannot seek on it, because RightID is
                // the second key column.
                sbSql.Append(" Create index Belrator_PRightTrack1 on Belrator_PRight(Etypeid,RightID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //印章表

                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_Seal]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_Seal] (  ");
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                // ImagesAddress uses the image type, which holds binary data of up to 2^31-1
                // bytes. Nub is the only other column, so each row carries at most one stored
                // image.
                sbSql.Append(" [ImagesAddress]  image );  ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());


                //极光推送设备表

                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_DevicePigeon]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_DevicePigeon] (  ");
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                // Every text column here defaults to '' except deleted, whose default is '0'. The
                // table has no index, so finding a device by LoginId or deviceToken scans the
                // whole table.
                sbSql.Append(" [IMIE]  [varchar] (1000) default '' ,  ");
                sbSql.Append(" [accessId]  [varchar] (1000) default '' ,  ");
                sbSql.Append(" [secretKey] [varchar] (1000) default '' ,  ");
                sbSql.Append(" [deviceToken]  [varchar] (1000) default '' ,  ");
                sbSql.Append(" [LoginId] [varchar] (1000) default '' ,  ");
                sbSql.Append(" [LoginName]  [varchar] (1000) default '' ,  ");
                sbSql.Append(" [TAG]  [varchar] (1000) default '',  ");
                sbSql.Append(" [deleted]  [varchar] (4000) default '0' ,  ");
                sbSql.Append(" [LOGINDATE]  [varchar] (150) default '' );  ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());


                //极光推送设置表

                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_PigeonConfig]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_PigeonConfig] (  ");
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                sbSql.Append(" [BillType]  [varchar] (1000) default '' ,  ");
                sbSql.Append(" [BillName]  [varchar] (1000) default '' ,  ");
                sbSql.Append(" [zt] [varchar] (1000) default '' ,  ");
                // loginname and loginid have no default, so rows that omit them hold NULL, unlike
                // BillType, BillName and zt, which fall back to ''. A filter such as loginid = ''
                // does not match those NULL rows.
                sbSql.Append(" [loginname] [varchar] (1000) ,  ");
                sbSql.Append(" [loginid]  [varchar] (1000) );  ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());


                //修改客户地址日志表

                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // The OBJECT_ID text here names the same table as the CREATE TABLE below.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_UpdateCustomer]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_UpdateCustomer] (  ");
                // Checkzt and Uploadzt default to the text '0', so a new log row starts with both
                // set to '0' until some later statement changes them. The old and new address and
                // price-type columns are nvarchar, up to 3000 and 500 characters.
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                sbSql.Append(" [Btypeid] [nvarchar] (500) default '' ,  ");
                sbSql.Append(" [loginid]  [nvarchar] (500) default '' ,  ");
                sbSql.Append(" [date]  [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [OldAddress]  [nvarchar] (3000) default '' ,  ");
                sbSql.Append(" [NewAddress] [nvarchar] (3000) default '' ,  ");
                sbSql.Append(" [UpdateReason]  [nvarchar] (3000) default '' ,  ");
                sbSql.Append(" [Checkid]  [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [CheckDate]  [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [Checkzt]  [nvarchar] (100) default '0' ,  ");
                sbSql.Append(" [Uploadzt]  [nvarchar] (100) default '0',  ");
                sbSql.Append(" [Person]  [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [Mobile] [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [Image1]  [nvarchar] (1000) default '' ,  ");
                sbSql.Append(" [Image2]  [nvarchar] (1000) default '' ,  ");
                sbSql.Append(" [Image3]  [nvarchar] (1000) default '' ,  ");
                sbSql.Append(" [Longitude]  [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [Latitude] [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [Distance]  [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [LineID]  [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [BtypeName]  [nvarchar] (1500) default '' ,  ");
                sbSql.Append(" [phone]  [nvarchar] (500) default '' ,  ");
                sbSql.Append(" [OldPriceType] [nvarchar] (500) default '' ,  ");
                sbSql.Append(" [PriceType]  [nvarchar] (500) default '' ,  ");
                sbSql.Append(" [ETypeID]  [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [ClassID]  [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [AreaID] [nvarchar] (100) default '' ,  ");
                sbSql.Append(" [VisitDay]  int  default '0',  ");
                // ARCredit is numeric(20,0), so it keeps whole numbers of up to 20 digits, and a
                // value such as 12.5 is rounded to 13 when stored. VisitDay is an int whose
                // default '0' is converted to 0.
                sbSql.Append(" [ARCredit]  [numeric](20, 0) NULL default 0,  ");
                sbSql.Append(" [LineName]  [nvarchar] (1000) default '' ,  ");
                sbSql.Append(" [LevelID]  [nvarchar] (100) default ''  ");
                sbSql.Append(" );  ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //商品组
                sbSql = new System.Text.StringBuilder();
                // Id is a nullable varchar, separate from the identity Num. Deleted is an int
                // whose default '0' is converted to 0, and xiwamaxtime is explicitly nullable.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_LimitGroup')) ");
                sbSql.Append(" CREATE TABLE Belrator_LimitGroup( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL, ");
                sbSql.Append(" [Id] [varchar](100) NULL, ");
                sbSql.Append(" [LimitCode] [varchar] (100),");
                sbSql.Append(" [LimitName] [varchar] (120),");
                sbSql.Append(" [Deleted] [int] DEFAULT '0',");
                sbSql.Append(" [Comment] [varchar] (150) default '' , ");
                sbSql.Append(" [xiwamaxtime] [varchar](1000) NULL )");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_LimitGroupSet')) ");
                sbSql.Append(" CREATE TABLE Belrator_LimitGroupSet( ");
                // Num is bigint here and int in Belrator_LimitGroup, so values copied between the
                // two need a bigint-to-int conversion.
                sbSql.Append("[Num] [bigint] IDENTITY(1,1) NOT NULL,");
                sbSql.Append("[LimitId] [varchar](120) NULL,");
                sbSql.Append("[Sort] [varchar](120) NULL,");
                sbSql.Append("[SortName] [varchar](120) NULL,");
                sbSql.Append("[LimitType] [nvarchar](120) NULL,");
                sbSql.Append("[LimitName] [nvarchar](120) NULL,");
                sbSql.Append("[LimitValue] [int] NULL,");
                // Deleted here is nullable with no default, so a row inserted without it holds
                // NULL and is matched by neither Deleted = 0 nor Deleted = 1. LimitValue is
                // likewise NULL when omitted.
                sbSql.Append("[Deleted] [int] NULL,");
                sbSql.Append("[Comment] [nvarchar](150) NULL,");
                sbSql.Append("[xiwamaxtime] [varchar](1000) NULL )");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //商品组
                sbSql = new System.Text.StringBuilder();
                // This block follows the same pattern as Belrator_LimitGroup above: no xtype
                // filter and an IF that covers only the CREATE.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PtypeGroup')) ");
                sbSql.Append(" CREATE TABLE Belrator_PtypeGroup( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL, ");
                sbSql.Append(" [Id] [varchar](100) NULL, ");
                sbSql.Append(" [PtypeCode] [varchar] (100),");
                sbSql.Append(" [PtypeName] [varchar] (120),");
                sbSql.Append(" [Deleted] [int] DEFAULT '0',");
                sbSql.Append(" [Comment] [varchar] (150) default '' , ");
                sbSql.Append(" [xiwamaxtime] [varchar](1000) NULL )");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PtypeGroupSet')) ");
                sbSql.Append(" CREATE TABLE Belrator_PtypeGroupSet( ");
                sbSql.Append("[Num] [bigint] IDENTITY(1,1) NOT NULL,");
                sbSql.Append(" [PtypeId] [varchar] (100),");
                sbSql.Append("[typeId] [varchar](120) NULL,");
                sbSql.Append("[parid] [nvarchar](120) NULL,");
                sbSql.Append("[fullname] [nvarchar](120) NULL,");
                sbSql.Append("[Deleted] [int] NULL,");
                sbSql.Append("[Comment] [nvarchar](150) NULL,");
                sbSql.Append("[xiwamaxtime] [varchar](1000) NULL )");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //价格优先级
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PricePriority')) ");
                sbSql.Append(" CREATE TABLE Belrator_PricePriority( ");
                sbSql.Append("[Num] [bigint] IDENTITY(1,1) NOT NULL,");
                sbSql.Append(" [PriceKey] [varchar] (100),");
                sbSql.Append("[PriceName] [varchar](120) NULL,");
                // Sort is nvarchar, so ORDER BY Sort is alphabetical and '10' comes before '2'.
                // Numeric order needs CAST(Sort AS INT) or values padded to equal width.
                sbSql.Append("[Sort] [nvarchar](120) NULL,");
                sbSql.Append("[Comment] [nvarchar](200) NULL)");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //注册用户信息

                sbSql = new System.Text.StringBuilder();
                // Deleted defaults to '0', but IsStop defaults to '', so a new row's IsStop is an
                // empty string and does not match IsStop = '0'. Every column besides Num is
                // nvarchar.
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_RegisterUser]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_RegisterUser( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [Guid] [nvarchar](100) DEFAULT (''),");
                sbSql.Append(" [Loginid] [nvarchar](500) DEFAULT (''), ");
                sbSql.Append(" [UserName] [nvarchar](500) DEFAULT (''),");
                sbSql.Append(" [UsePeople] [nvarchar](500) DEFAULT (''),");
                sbSql.Append(" [Imie] [nvarchar](1000) DEFAULT (''),");
                sbSql.Append(" [PhoneType] [nvarchar](1000) DEFAULT (''),");
                sbSql.Append(" [UniqueNum] [nvarchar](1000) DEFAULT (''),");
                sbSql.Append(" [PhoneTel] [nvarchar](1000) DEFAULT (''),");
                sbSql.Append(" [IsStop] [nvarchar](3000) DEFAULT (''),");
                sbSql.Append(" [UpID] [nvarchar](100) DEFAULT (''),");
                sbSql.Append(" [Deleted] [nvarchar](100) DEFAULT ('0'),");
                sbSql.Append(" [logindate] [nvarchar](400) DEFAULT (''),");
                sbSql.Append(" [Virtual] [nvarchar](1000) DEFAULT ('')");
                sbSql.Append(" );");
                sbSql.Append(" end");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                // Setting Length to 0 empties the builder and keeps its buffer. The text sent next
                // is the same as if a new StringBuilder had been assigned, as the other blocks do.
                sbSql.Length = 0;

                //用户信息
                str = "Belrator_User";
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // str was set just above, so the check and the CREATE both refer to Belrator_User.
                sbSql.Append(" id = object_id(N'[dbo].[" + str + "]') And xtype='U')");
                sbSql.Append(" Begin ");
                // Unlike most blocks, this CREATE names the dbo schema explicitly. The table is
                // therefore made where the dbo-qualified test looks for it, whatever the caller's
                // default schema is.
                sbSql.Append("CREATE TABLE [dbo].[Belrator_User] (");
                sbSql.Append("[Num] [bigint] IDENTITY (1, 1) NOT NULL , ");
                sbSql.Append("[SysType] [int] DEFAULT ('0'), ");
                sbSql.Append("[STypeID_] [varchar] (100)  default '' , ");
                sbSql.Append(" [LoginID] [varchar](100) DEFAULT (''),");
                sbSql.Append(" [LoginName] [nvarchar](60) DEFAULT (''),  ");
                sbSql.Append("[TypeID_] [varchar] (120)   DEFAULT (''), ");
                sbSql.Append("[PassWord] [nvarchar] (120)   DEFAULT (''),");
                sbSql.Append("[FullName] [nvarchar] (120)   DEFAULT (''),");
                sbSql.Append("[ETypeID_] [varchar] (120)   DEFAULT (''), ");
                sbSql.Append("[EFullName] [nvarchar] (120)   DEFAULT (''),");
                sbSql.Append("[IsStop] [int] DEFAULT (0), ");
                sbSql.Append("[Deleted] [int] DEFAULT (0),");
                sbSql.Append("[Say] [nvarchar] (120)   DEFAULT (''),");
                sbSql.Append(" WeiXinIsStop varchar(100)   DEFAULT ('0'),");
                sbSql.Append(" loginset varchar(100)   DEFAULT ('0'),");
                sbSql.Append(" xiwamaxtime varchar(100)   DEFAULT (''),");
                sbSql.Append(" LoginTimeControl varchar(100)   DEFAULT (''),");
                // RetailEffaceType and RetailEffaceDigit default to Chinese text in varchar
                // columns. Those characters survive only if the database code page can represent
                // them.
                sbSql.Append(" RetailEffaceType varchar(100)   DEFAULT ('不处理'),");
                sbSql.Append(" RetailEffaceDigit varchar(100)   DEFAULT ('元'),");
                sbSql.Append("[Comment] nvarchar (150) DEFAULT (''),");
                sbSql.Append("[BindingPnoneMode] nvarchar (1500) DEFAULT (''),");
                sbSql.Append("CONSTRAINT [PK_Belrator_User] PRIMARY KEY ");
                sbSql.Append("CLUSTERED   ([Num] )  ON [PRIMARY]  ) ON [PRIMARY];");

                // One row is seeded in the same BEGIN...END, so it exists only if this run created
                // the table. It gets Num 1, and the columns it omits take their defaults, such as
                // IsStop 0, Deleted 0 and WeiXinIsStop '0'. The string '8' is converted to the int
                // 8 for SysType.
                sbSql.Append(" Insert Into Belrator_User(SysType,TypeID_,FullName,PassWord) ");
                sbSql.Append(" Values('8','Admin','SuperUser','');");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE and its index when Belrator_Units
                // already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Units') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_Units( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [UnitID_] [nvarchar](150),");
                sbSql.Append(" [UserCode] [nvarchar](150) DEFAULT (''), ");
                sbSql.Append(" [FullName] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [xiwamaxtime] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [Comment] [nvarchar](150) DEFAULT ('')");
                sbSql.Append(" );");
                // UnitID_ is indexed, but no constraint makes it unique, so two rows can describe
                // the same unit ID. The index is built only when this batch creates the table.
                sbSql.Append(" Create index Units1 on Belrator_Units(UnitID_);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //商品图片表
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // The OBJECT_ID text here names the same table as the CREATE TABLE below.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_PtypeImage]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_PtypeImage] (  ");
                sbSql.Append(" [Nub]  [int] IDENTITY (1, 1) NOT NULL ,   ");
                // The table has no index, so lookups by PtypeID_ scan every row. NubCount is text,
                // so ordering by it numerically needs a CAST.
                sbSql.Append(" [PtypeID_]  [varchar] (3000) default '' ,  ");
                sbSql.Append(" [NubCount]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [Image] [image], ");
                sbSql.Append(" [xiwamaxtime] [nvarchar](1000) DEFAULT ('')");
                sbSql.Append("  );  ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE and its indexes when Belrator_PTypeUnits
                // already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PTypeUnits') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_PTypeUnits( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [PTypeID_] [nvarchar](150) DEFAULT '',");
                sbSql.Append(" [UnitID_] [nvarchar](150) DEFAULT '',");
                sbSql.Append(" [UnitNum] [nvarchar](150) DEFAULT '',");
                sbSql.Append(" [UnitName] [nvarchar](150) DEFAULT '',");
                // UnitRate defaults to the text '1' and IsDefault to '0', so a unit inserted with
                // neither value stores those strings. UnitPrice is nvarchar(4000), the widest
                // non-MAX nvarchar.
                sbSql.Append(" [UnitRate] [nvarchar](150) DEFAULT '1',");
                sbSql.Append(" [RateType] [nvarchar](150) DEFAULT '',");
                sbSql.Append(" [UnitPrice] [nvarchar](4000) DEFAULT '',");
                sbSql.Append(" [IsDefault] [nvarchar](150) DEFAULT '0',");
                sbSql.Append(" [Comment] [nvarchar](150) DEFAULT ''");
                sbSql.Append(" );");
                sbSql.Append(" Create index Belrator_PTypeUnits_PTypeID_ on Belrator_PTypeUnits(PTypeID_);");
                sbSql.Append(" Create index Belrator_PTypeUnits_UnitID_ on Belrator_PTypeUnits(UnitID_);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE and its indexes when Belrator_PriceType
                // already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PriceType') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_PriceType( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [PriceTypeID] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [PriceType] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [PriceName] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [Type] [nvarchar](150) DEFAULT (''), ");
                sbSql.Append(" [SaleOrBuy] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [FullName] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [IsUsed] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [isDiscount] [nvarchar](100) DEFAULT (''),");
                sbSql.Append(" [Comment] [nvarchar](150) DEFAULT ('')");
                sbSql.Append(" );");
                // PriceTypeID and PriceType each get an index, so lookups by either column can
                // seek; both indexes are built only with the table. IsUsed and isDiscount are
                // plain text flags defaulting to ''.
                sbSql.Append(" Create index Belrator_PriceType_PriceTypeID on Belrator_PriceType(PriceTypeID);");
                sbSql.Append(" Create index Belrator_PriceType_PriceType on Belrator_PriceType(PriceType);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE and its indexes when Belrator_PTypePrice
                // already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PTypePrice') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_PTypePrice( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [PTypeID_] [nvarchar](150) DEFAULT '',");
                sbSql.Append(" [UnitID_] [nvarchar](150) DEFAULT '',");
                sbSql.Append(" [PriceType] [nvarchar](150) DEFAULT '',");
                // Price is Numeric(18,4), so it holds up to 14 digits before the decimal point and
                // 4 after; 12.34567 is stored as 12.3457. The default is written as the string '0'
                // and converted to 0.
                sbSql.Append(" [Price] [Numeric](18,4) DEFAULT '0', ");
                sbSql.Append(" [Comment] [nvarchar](150) DEFAULT ''");
                sbSql.Append(" );");
                sbSql.Append(" Create index Belrator_PTypePrice_PTypeID_ on Belrator_PTypePrice(PTypeID_);");
                sbSql.Append(" Create index Belrator_PTypePrice_UnitID_ on Belrator_PTypePrice(UnitID_);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                //单据头表
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_Billindex] (  ");
                sbSql.Append(" [Num] BIGINT IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [BillNumberID] [varchar] (100) PRIMARY KEY NOT NULL , ");
                sbSql.Append(" [STypeID_] [varchar] (100)  default '' , ");
                sbSql.Append(" [STypeID2_] [varchar] (100)  default '' , ");
                sbSql.Append(" [LoginID] [varchar] (100)  default '' , ");
                sbSql.Append(" [LoginName] [varchar] (100)  default '' , ");
                sbSql.Append(" [UserTypeID] [varchar] (100)  default '' , ");
                sbSql.Append(" [UserFullName] [varchar] (100)  default '' , ");
                // LoginDate and ArriveDate are datetime columns with DEFAULT (''). SQL Server
                // converts the empty string to its base datetime value, so an insert that omits
                // them stores that value, not NULL.
                sbSql.Append(" [LoginDate] [datetime] NULL  DEFAULT (''), ");
                sbSql.Append(" [BillDate]  [varchar] (100) default '' ,  ");
                sbSql.Append(" [DeviceName] [varchar] (100)  default '' , ");
                sbSql.Append(" [BillType] [varchar] (100)  default '' , ");
                sbSql.Append(" [BillTypeID] [varchar] (100)  default '' ,");
                sbSql.Append(" [BillName] [varchar] (100)  default '' , ");
                sbSql.Append(" [VchCode] [VARCHAR] (50) DEFAULT '' ,");
                sbSql.Append(" [BillCode] [varchar] (100) default '' , ");
                sbSql.Append(" [BillCheckID] [varchar] (100) default '' , ");
                sbSql.Append(" [BillCheckCode] [varchar] (100) default '' , ");
                sbSql.Append(" [BTypeID_] [varchar] (100)  default '' , ");
                sbSql.Append(" [BTypeName] [varchar] (200)  default '' , ");
                sbSql.Append(" [KTypeID_] [varchar] (100)  default '' , ");
                sbSql.Append(" [KTypeName] [varchar] (100)  default '' , ");
                sbSql.Append(" [KTypeID2_] [varchar] (100)  default '' , ");
                sbSql.Append(" [KTypeName2] [varchar] (100)  default '' , ");
                sbSql.Append(" [ETypeID_] [varchar] (100)  default '' , ");
                sbSql.Append(" [ETypeName] [varchar] (100)  default '' , ");
                sbSql.Append(" [DTypeID_] [varchar] (100)  default '' , ");
                sbSql.Append(" [DTypeName] [varchar] (100)  default '' , ");
                sbSql.Append(" [ArriveDate] [datetime] NULL  DEFAULT (''),   ");
                sbSql.Append(" [BarterType]  [varchar] (300)  default '0' ,  ");
                // DlySumQty and DlySumTotal are numeric(20,8), which leaves 12 digits before the
                // decimal point and 8 after.
                sbSql.Append(" [DlySumQty] [numeric] (20,8)  default '0' ,  ");
                sbSql.Append(" [DlySumTotal] [numeric] (20,8)  default '0' ,");
                // PreferenceMoney is numeric(12,8), which leaves only 4 digits before the decimal
                // point. The largest value it holds is 9999.99999999, and storing 10000 fails with
                // an arithmetic overflow error.
                sbSql.Append(" [PreferenceMoney] [numeric] (12,8)  default '0' ,");
                sbSql.Append(" [PayATypeID_] [varchar] (2000)  default '' , ");
                sbSql.Append(" [PayATypeName] [varchar] (2000)  default '' , ");
                sbSql.Append(" [PayMoney] [varchar] (1000)  default '' ,");
                sbSql.Append(" [PriceTrack][varchar] (2) default '0',");
                sbSql.Append(" [Deleted] [Int] default '0' ,  ");
                sbSql.Append(" [State] [numeric] (5,0)  default '0' ,  ");
                sbSql.Append(" [Feld2] [varchar] (200)  default '' , ");
                sbSql.Append(" [VipCardID] [varchar] (200)  default '' , ");
                sbSql.Append(" [IfEditBill] [nvarchar] (100) default '' ,");
                sbSql.Append(" [OrderCode] [nvarchar] (100) default '' ,");
                sbSql.Append(" [Pictuers] [image] NULL, ");
                sbSql.Append(" [BillGuid] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [Size] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [DetailCounts] [numeric] (12,0)   default '0' , ");
                sbSql.Append(" [SaveTime] [varchar] (200) default '', ");
                sbSql.Append(" [BillTypeCheck] [varchar] (200) default '', ");
                sbSql.Append(" [PosID] [varchar] (100)   default '' , ");
                sbSql.Append(" [OrderLink] [varchar] (50)   default '0' , ");
                sbSql.Append(" [PHID] varchar(50) default ('') , ");
                sbSql.Append(" [EditBillID] varchar(100) default ('') , ");
                sbSql.Append(" [SourceBillCheckType] varchar(100) default (''),");
                sbSql.Append(" [SourceBillType] varchar(100) default ('') , ");
                sbSql.Append(" [BillImage] [image] , ");//图片缩略版
                //往来往来款
                sbSql.Append(" [YRYPTotal] NUMERIC(28,8) DEFAULT 0,");//预收预付款
                sbSql.Append(" [BeforeARAPTotal] NUMERIC(28,8) DEFAULT 0,");//之前往来款
                sbSql.Append(" [ARAPTotal] NUMERIC(28,8) DEFAULT 0,");//此单往来款
                sbSql.Append(" [BillArrears] NUMERIC(28,8) DEFAULT 0,");//单据欠款
                sbSql.Append(" [Explain]  varchar(300) default ('') , ");
                sbSql.Append(" [Comment] VARCHAR(300) DEFAULT '' ");
                sbSql.Append(" );");

                //创建索引
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_LoginID ON Belrator_BillIndex(LoginID); ");
                // These indexes name Belrator_BillIndex, while the CREATE writes
                // Belrator_Billindex, and SQL Server matches the two only under a case-insensitive
                // collation. They sit inside the BEGIN...END, so they are built once, with the
                // table.
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_BillType ON Belrator_BillIndex(BillType); ");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_STypeID_ ON Belrator_BillIndex(STypeID_); ");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_BTypeID_ ON Belrator_BillIndex(BTypeID_); ");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_KTypeID_ ON Belrator_BillIndex(KTypeID_); ");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_ETypeID_ ON Belrator_BillIndex(ETypeID_); ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //创建单据明细表
                sbSql = new System.Text.StringBuilder();
                // Detail rows reach their header through BillNumberID, which is NOT NULL here and
                // indexed below. No foreign key ties it to Belrator_Billindex, so a detail row
                // whose header is missing is still accepted. Num, a bigint identity, is this
                // table's primary key.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List') and xtype='U') ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_Billindex_List] ( ");
                sbSql.Append(" [Num] BIGINT IDENTITY(1, 1) PRIMARY KEY NOT NULL, ");
                sbSql.Append(" [BillNumberID] VARCHAR(100) NOT NULL, ");
                sbSql.Append(" [DetailRowID] INT DEFAULT '0', ");
                sbSql.Append(" [STypeID_] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [IsPayAType] NUMERIC(12, 0) DEFAULT '0', ");//前台使用
                sbSql.Append(" [PTypeID_] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [PTypeUserCode] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [PTypeName] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [KTypeID_] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [KTypeID2_] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [UnitID_] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [UintNum] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [UintName] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [UintRate] NUMERIC(16,6) DEFAULT '1', ");
                // PDAQty keeps two decimals (NUMERIC(12,2)), so 1.255 is stored as 1.26, while
                // BillQTY keeps four (NUMERIC(20,4)) and stores 1.255 as 1.2550. The same quantity
                // can therefore read differently in the two columns.
                sbSql.Append(" [PDAQty] NUMERIC(12, 2) DEFAULT '0', ");
                sbSql.Append(" [PDAPrice] NUMERIC(12, 4) DEFAULT '0', ");
                sbSql.Append(" [PDADiscount] NUMERIC(28, 8) DEFAULT '1', ");
                sbSql.Append(" [PDADistPrice] NUMERIC(12, 4) DEFAULT '0', ");
                sbSql.Append(" [UnitPrice] NUMERIC(12, 4) DEFAULT '0', ");
                sbSql.Append(" [GoodsNumber] VARCHAR(120) DEFAULT '', ");
                sbSql.Append(" [ProduceDate] VARCHAR(120) DEFAULT '', ");
                sbSql.Append(" [ValidDate] VARCHAR(120) DEFAULT '', ");
                // Serial is VARCHAR(8000), the largest length a non-MAX varchar allows. A longer
                // value is rejected with a truncation error rather than stored.
                sbSql.Append(" [Serial] VARCHAR(8000) DEFAULT '', ");
                sbSql.Append(" [ColorID] VARCHAR(50) DEFAULT '', ");
                sbSql.Append(" [ColorName] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [SizeID] VARCHAR(50) DEFAULT '', ");
                sbSql.Append(" [SizeName] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [OrderCode] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [OrderDlyID] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [OrderBakID] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [CostPrice] NUMERIC(20, 8) DEFAULT '0', ");
                sbSql.Append(" [StockQty] NUMERIC(20, 8) DEFAULT '0', ");
                sbSql.Append(" [RetailPrice] NUMERIC(20, 8) DEFAULT '0', ");
                sbSql.Append(" [Discount] NUMERIC(20, 8) DEFAULT '1', ");
                sbSql.Append(" [BillQTY] NUMERIC(20, 4) DEFAULT '0', ");
                sbSql.Append(" [BillPrice] NUMERIC(20, 8) DEFAULT '0', ");
                sbSql.Append(" [BillDistPrice] NUMERIC(20, 8) DEFAULT '0', ");
                sbSql.Append(" [BillTotal] NUMERIC(20, 8) DEFAULT '0', ");
                sbSql.Append(" [BillDistTotal] NUMERIC(20, 8) DEFAULT '0', ");
                sbSql.Append(" [TaxRate] NUMERIC(20, 8) DEFAULT '0', ");
                sbSql.Append(" [Tax] NUMERIC(20, 4) DEFAULT '0', ");
                sbSql.Append(" [TaxTotal] NUMERIC(20, 8) DEFAULT '0', ");
                sbSql.Append(" [PriceTrack]VARCHAR(2) DEFAULT '0', ");
                sbSql.Append(" [DlyOrder] VARCHAR(100) DEFAULT '', ");
                sbSql.Append(" [GoodSorder] VARCHAR(1000) DEFAULT '', ");//门店货品订单分配码
                sbSql.Append(" [OrderID] VARCHAR(100) DEFAULT '', ");//门店要货单的账号
                sbSql.Append(" [DetailType] VARCHAR(100) DEFAULT '', ");//明细类型
                sbSql.Append(" [UsedType] VARCHAR(100) DEFAULT '', ");//用途
                sbSql.Append(" [ParBarcode] VARCHAR(1000) DEFAULT '', ");//条码
                sbSql.Append(" [stockuniqueid] VARCHAR(1000) DEFAULT '', ");//库存唯一值
                sbSql.Append(" [PreferenTotal] NUMERIC(20,8) DEFAULT 0, ");//订单分配时优惠
                sbSql.Append(" [DistTotal] NUMERIC(20,8) DEFAULT 0, ");//优惠后金额
                // VipDiscount defaults to 100, while Discount and PDADiscount default to 1. A row
                // inserted without these columns therefore holds 100 in the first and 1 in the
                // other two.
                sbSql.Append(" [VipDiscount] NUMERIC(20, 4) DEFAULT 100, ");
                sbSql.Append(" [VipPreferenTotal] NUMERIC(20, 8) DEFAULT 0, ");
                sbSql.Append(" [PackQty] VARCHAR(1000) DEFAULT '', ");//包装信息
                sbSql.Append(" [Uint2Rate] NUMERIC(20, 8) DEFAULT '0', ");//传输过来计算的
                sbSql.Append(" [SourceQty] NUMERIC(20, 8) DEFAULT '0', ");//传输过来计算的
                sbSql.Append(" [SourceOrderBillID] VARCHAR(50) DEFAULT '', ");//源订单
                sbSql.Append(" [SourceOrderDlyOrder] INT DEFAULT 0, ");
                sbSql.Append(" [SourceNoticeBillID] VARCHAR(50) DEFAULT '' , ");//源下单通知单
                sbSql.Append(" [SourceNoticeDlyOrder] INT DEFAULT 0 , ");
                sbSql.Append(" [Feld1] VARCHAR(100) DEFAULT '' , ");
                sbSql.Append(" [Feld2] VARCHAR(100) DEFAULT '' , ");
                sbSql.Append(" [Feld3] VARCHAR(100) DEFAULT '' , ");
                sbSql.Append(" [Comment] VARCHAR(300) DEFAULT '' ");
                sbSql.Append(" );");
                //创建索引
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_List_BillNumberID ON Belrator_BillIndex_List(BillNumberID); ");
                // BillNumberID, PTypeID_, both warehouse ID columns, ColorID and SizeID each get a
                // single-column index. These are built once, inside the same BEGIN...END as the
                // table.
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_List_PTypeID_ ON Belrator_BillIndex_List(PTypeID_); ");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_List_KTypeID_ ON Belrator_BillIndex_List(KTypeID_); ");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_List_KTypeID2_ ON Belrator_BillIndex_List(KTypeID2_); ");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_List_ColorID ON Belrator_BillIndex_List(ColorID); ");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillIndex_List_SizeID ON Belrator_BillIndex_List(SizeID); ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //创建带负检查单据头
                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE when Belrator_BillCheckIndex
                // already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_BillCheckIndex') and xtype='U') ");
                // The IF governs this one CREATE TABLE statement, primary key constraint included,
                // so no BEGIN...END is needed. BillNumberID is NOT NULL, but the clustered key is
                // the identity Num, so the schema allows two rows with the same bill ID.
                sbSql.Append(" CREATE TABLE Belrator_BillCheckIndex(");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [BillNumberID] [nvarchar] (100) NOT NULL ,");
                sbSql.Append(" [STypeID_] [varchar] (100)  default '' , ");
                sbSql.Append(" [BillType] [nvarchar] (100) default '' ,");
                sbSql.Append(" [BillName] [nvarchar] (100) default '' ,");
                sbSql.Append(" [BillDate]  [nvarchar] (100) default '' , ");
                sbSql.Append(" [BillCode] [nvarchar] (100) default '' ,");
                sbSql.Append(" [BTypeID_] [nvarchar] (100) default '' ,");
                sbSql.Append(" [BTypeName] [nvarchar] (200) default '' ,");
                sbSql.Append(" [KTypeID_] [nvarchar] (100) default '' ,");
                sbSql.Append(" [KTypeName] [nvarchar] (100) default '' ,");
                sbSql.Append(" [KTypeID2_] [nvarchar] (100) default '' ,");
                sbSql.Append(" [KTypeName2] [nvarchar] (100) default '' ,");
                sbSql.Append(" [ETypeID_] [nvarchar] (100) default '' ,");
                sbSql.Append(" [ETypeName] [nvarchar] (100) default '' ,");
                sbSql.Append(" [CheckID] [nvarchar] (100) default '' ,");
                sbSql.Append(" [CheckName] [nvarchar] (100) default '' ,");
                sbSql.Append(" [Comment] [nvarchar] (200) default '' ,");
                sbSql.Append(" [Deleted] [numeric] (5,0) default '0' , ");
                sbSql.Append(" [State] [numeric] (5,0)  default '0' , ");
                // Sum_Qty is numeric(12,2) and Sum_Total numeric(12,4), so they keep 2 and 4
                // decimals and at most 10 and 8 digits before the decimal point. A Sum_Total of
                // 100000000, which has nine digits, overflows.
                sbSql.Append(" [Sum_Qty] [numeric] (12,2)  default '0' ,");
                sbSql.Append(" [Sum_Total] [numeric] (12,4)  default '0' ,");
                sbSql.Append(" [Feld1] [nvarchar] (200) default '' ,");
                sbSql.Append(" [Feld2] [nvarchar] (200) default '' ,");
                sbSql.Append(" [Feld3] [nvarchar] (200) default '' ,");
                sbSql.Append(" [Feld4] [nvarchar] (200) default '' ,");
                sbSql.Append(" [Feld5] [nvarchar] (200) default '',");
                sbSql.Append(" CONSTRAINT [PK_Belrator_BillCheckIndex] PRIMARY KEY ");
                sbSql.Append(" CLUSTERED   ([Num] )  ON [PRIMARY]  ) ON [PRIMARY] ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //创建带负检查单据明细表
                sbSql = new System.Text.StringBuilder();
                // The existence check skips the CREATE when Belrator_BillCheckIndex_List
                // already exists.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_BillCheckIndex_List') and xtype='U') ");
                // Unlike the header, BillNumberID here is nullable and defaults to ''. The table
                // gets no index besides its clustered key on Num, so fetching one bill's lines
                // scans the table.
                sbSql.Append(" CREATE TABLE Belrator_BillCheckIndex_List ( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [BillNumberID] [nvarchar] (100) default '' ,");
                sbSql.Append(" [STypeID_] [varchar] (100)  default '' , ");
                sbSql.Append(" [BillType] [nvarchar] (100) default '' ,");
                sbSql.Append(" [BarCode] [nvarchar] (100) default '' ,");
                sbSql.Append(" [PTypeID_] [nvarchar] (100) default '' ,");
                sbSql.Append(" [PUserCode] [nvarchar] (100) default '' ,");
                sbSql.Append(" [PFullName] [nvarchar] (100) default '' ,");
                sbSql.Append(" [KTypeID_] [nvarchar] (100) default '' ,");
                sbSql.Append(" [KFullName] [nvarchar] (100) default '',");
                sbSql.Append(" [KTypeID2_] [nvarchar] (100) default '' ,");
                sbSql.Append(" [KFullName2] [nvarchar] (100) default '' ,");
                sbSql.Append(" [UintNum] [nvarchar] (100)  default '' ,");
                sbSql.Append(" [UintName] [nvarchar] (100) default '' ,");
                sbSql.Append(" [UintRate] [numeric] (20,8) default '0' ,");
                sbSql.Append(" [UnitQty] [numeric] (12,2) default '0' ,");
                sbSql.Append(" [PassQty] [numeric] (12,2) default '0' ,");
                sbSql.Append(" [UnitPrice] [numeric] (12,4) default '0' ,");
                sbSql.Append(" [Total] [numeric] (12,4) default '0' ,");
                sbSql.Append(" [BigUintName] [nvarchar] (100) default '' ,");
                // BigUintRate is numeric(12,0), so a rate of 2.5 is stored as 3, while UintRate is
                // numeric(20,8) and keeps 2.5 exactly.
                sbSql.Append(" [BigUintRate] [numeric] (12,0) default '0' ,");
                sbSql.Append(" [BigUnitQty] [numeric] (12,2) default '0' ,");
                sbSql.Append(" [InOutFactoryDate] [nvarchar] (120) default '' ,  ");
                sbSql.Append(" [GoodsNumber] [nvarchar] (120) default '' ,  ");
                sbSql.Append(" [ProduceDate] [nvarchar] (120) default '' ,  ");
                sbSql.Append(" [ValidDate] [nvarchar] (120) default '' ,  ");
                sbSql.Append(" [Serial] [varchar] (8000) default '' ,  ");
                sbSql.Append(" [ColorID] [nvarchar] (100) default '' ,");
                sbSql.Append(" [ColorName] [nvarchar] (100) default '' ,");
                sbSql.Append(" [SizeID] [nvarchar] (100) default '' ,");
                sbSql.Append(" [SizeName] [nvarchar] (100) default '',");
                sbSql.Append(" [State] [numeric] (5,0)  default '0' , ");
                sbSql.Append(" [Comment] [nvarchar] (500)  default '' ,");
                sbSql.Append(" [Feld1] [nvarchar] (200) default '' ,");
                sbSql.Append(" [Feld2] [nvarchar] (200) default '' ,");
                sbSql.Append(" [Feld3] [nvarchar] (200) default '' ,");
                sbSql.Append(" [Feld4] [nvarchar] (200) default '',");
                sbSql.Append(" [Feld5] [nvarchar] (200) default '',");
                sbSql.Append(" CONSTRAINT [PK_Belrator_BillCheckIndex_List] PRIMARY KEY ");
                sbSql.Append(" CLUSTERED   ([Num] )  ON [PRIMARY]  ) ON [PRIMARY] ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                // str is reassigned here and the test below reads it, so the name checked is
                // Belrator_BillCheck_PTypeSum, the same table the dbo-qualified CREATE makes.
                str = "Belrator_BillCheck_PTypeSum";
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[" + str + "]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [dbo].[Belrator_BillCheck_PTypeSum] (");
                sbSql.Append(" [Num] [bigint] IDENTITY (1, 1) NOT NULL , ");
                sbSql.Append(" [BillNumberID] [nvarchar] (500)   DEFAULT (''),");
                sbSql.Append(" [BillCheckID] [nvarchar] (120)   DEFAULT (''),");
                // CheckQty is nvarchar, so totals over it need a CAST, and that CAST raises an
                // error when it reaches a row holding non-numeric text.
                sbSql.Append(" [CheckQty] [nvarchar] (120)   DEFAULT (''),");
                sbSql.Append(" [PTypeID_] [nvarchar] (120)   DEFAULT (''),");
                sbSql.Append(" [CargoID] [nvarchar] (120)   DEFAULT (''),");
                sbSql.Append(" [GoodsNumber] [nvarchar] (120)   DEFAULT (''),");
                sbSql.Append(" [ColorID] [nvarchar] (120)   DEFAULT (''),");
                sbSql.Append(" [Feld1] [varchar] (120)   DEFAULT (''));");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                // This batch has no existence test, so it succeeds only on a database that has no
                // dbo.Belrator_SysdataType yet. The constraint name PK_Belrator_SysdataType_SysID
                // is itself a schema object, so no other table may use it.
                sbSql = new System.Text.StringBuilder();
                //系统基础数据

                sbSql.Append(" CREATE TABLE [dbo].[Belrator_SysdataType] (  ");
                sbSql.Append(" [SysID] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [STypeID_] [varchar] (100)  default '' , ");
                sbSql.Append(" [TypeClass] [varchar] (120) default '' , ");
                sbSql.Append(" [SysValues] [Int]  default '0' , ");
                sbSql.Append(" [ValueType] [varchar] (120) default '' , ");
                sbSql.Append(" [Deleted] [Int]  default '0' , ");
                sbSql.Append(" [TypeName] [varchar] (200) default '' , ");
                sbSql.Append(" [FullName] [varchar] (200) default '' , ");
                sbSql.Append(" [TypeValues] [varchar] (1000) default '' , ");
                sbSql.Append(" [Comment] [varchar] (500) default '', ");
                sbSql.Append(" [Say] [varchar] (500) default '', ");
                sbSql.Append(" [Feld1] [varchar] (100) default '', ");
                sbSql.Append(" [Feld2] [varchar] (100) default '', ");
                sbSql.Append(" [Feld3] [varchar] (100) default '', ");
                sbSql.Append(" [SortNum] [varchar] (100) default '', ");
                sbSql.Append(" [TypeImage] [Image], ");
                sbSql.Append(" CONSTRAINT [PK_Belrator_SysdataType_SysID] PRIMARY KEY  ");
                sbSql.Append(" CLUSTERED  ([SysID] )  ON [PRIMARY]  ) ON [PRIMARY]; ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //系统字段
                sbSql = new System.Text.StringBuilder();
                // str now names Belrator_Sysdata for the check below.
                str = "Belrator_Sysdata";
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[" + str + "]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [dbo].[Belrator_Sysdata] (  ");
                sbSql.Append(" [SysID] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [TypeClass] [varchar] (120) default '' , ");
                sbSql.Append(" [SysValues] [Int]  default '0' , ");
                sbSql.Append(" [ValueType] [varchar] (120) default '' , ");
                sbSql.Append(" [Deleted] [Int]  default '0' , ");
                sbSql.Append(" [TypeName] [varchar] (200) default '' , ");
                sbSql.Append(" [FullName] [varchar] (200) default '' , ");
                sbSql.Append(" [TypeValues] [varchar] (1000) default '' , ");
                sbSql.Append(" [Comment] [varchar] (500) default '', ");
                sbSql.Append(" [Say] [varchar] (500) default '', ");
                sbSql.Append(" [Feld1] [varchar] (100) default '', ");
                sbSql.Append(" [Feld2] [varchar] (100) default '', ");
                // xiwamaxtime sits between Feld2 and Feld3 here, and this table has no STypeID_,
                // so its column order differs from Belrator_SysdataType. An INSERT without a
                // column list, or INSERT ... SELECT * between the two tables, lines values up by
                // position and puts them in the wrong columns.
                sbSql.Append(" xiwamaxtime varchar(100)   ,");
                sbSql.Append(" [Feld3] [varchar] (100) default '', ");
                sbSql.Append(" [SortNum] [varchar] (100) default '', ");
                sbSql.Append(" [TypeImage] [Image], ");
                sbSql.Append(" CONSTRAINT [PK_Belrator_Sysdata_SysID] PRIMARY KEY  ");
                sbSql.Append(" CLUSTERED  ([SysID] )  ON [PRIMARY]  ) ON [PRIMARY]; ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //单据类型表
                sbSql = new System.Text.StringBuilder();
                // This CREATE also has no existence test, so the batch succeeds only when
                // dbo.Belrator_BillName is absent. Deleted is an int defaulting to 0, while Say
                // and Comment are nvarchar defaulting to ''.
                sbSql.Append(" CREATE TABLE [dbo].[Belrator_BillName] (  ");
                sbSql.Append(" [SysID] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [BillType] [varchar] (120)  default '' , ");
                sbSql.Append(" [BillTypeID] [varchar] (120) default '' , ");
                sbSql.Append(" [BillName] [varchar] (120)  default '' , ");
                sbSql.Append(" [BillHead] [varchar] (120)  default '' , ");
                sbSql.Append(" [SourceBillType] [varchar] (120)  default '' , ");
                sbSql.Append(" [ToBillType] [varchar] (120)  default '' , ");
                sbSql.Append(" [Type] [varchar] (120)  default '' , ");
                sbSql.Append(" [TypeName] [varchar] (120)  default '' , ");
                sbSql.Append(" [InOutType] [varchar] (120)  default '' , ");
                sbSql.Append(" [Deleted] [int] DEFAULT ('0'), ");
                sbSql.Append(" [Say] nvarchar (200) DEFAULT (''),");
                sbSql.Append(" [Comment] nvarchar (200) DEFAULT (''),");
                sbSql.Append(" CONSTRAINT [PK_Belrator_BillName_SysID] PRIMARY KEY  ");
                sbSql.Append(" CLUSTERED  ([SysID] )  ON [PRIMARY]  ) ON [PRIMARY]; ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //单据编码表
                sbSql = new System.Text.StringBuilder();
                str = "Belrator_BillCode_Seed";
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[" + str + "]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE [Belrator_BillCode_Seed] (");
                // _ID is the identity. Seed is numeric(18,0) NOT NULL with no default, so every
                // insert must supply a whole-number seed of up to 18 digits. BillTypeID and
                // STypeID_ each get an index, built only with the table.
                sbSql.Append(" [_ID] [int] IDENTITY(1,1) NOT NULL,");
                sbSql.Append(" [BillType] [varchar](100) DEFAULT (''),");
                sbSql.Append(" [BillTypeID] [varchar](100) DEFAULT (''),");
                sbSql.Append(" [STypeID_] [varchar](100) DEFAULT (''),");
                sbSql.Append(" [KTypeID_] [varchar](100) DEFAULT (''),");
                sbSql.Append(" [ETypeID_] [varchar](100) DEFAULT (''),");
                sbSql.Append(" [BillDate] [varchar](100) DEFAULT (''),");
                sbSql.Append(" [Seed] [numeric](18, 0) NOT NULL,");
                sbSql.Append(" [Comment] [nvarchar] (500)  default '');");
                sbSql.Append(" Create index G_BillCode1 on Belrator_BillCode_Seed(BillTypeID);");
                sbSql.Append(" Create index G_BillCode2 on Belrator_BillCode_Seed(STypeID_);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //通知公告


                sbSql = new System.Text.StringBuilder();
                // Belrator_ManageNotice is created with no existence test, so this batch succeeds
                // only on a database that lacks the table. Its DBTimesTamp rowversion column is
                // filled by the server on each insert and update, and NoticeID_ gets an index in
                // the same batch.
                sbSql.Append("  CREATE TABLE [Belrator_ManageNotice] (   ");
                sbSql.Append("  [Num] [int] IDENTITY (1, 1) NOT NULL ,   ");
                sbSql.Append("  [NoticeID_] [varchar] (100) default '' ,   ");
                sbSql.Append("   [NoticeTitle] [varchar] (160)  default '' ,   ");
                sbSql.Append("  [Content] [varchar] (3500)  default '' ,   ");
                sbSql.Append(" [NoticeTime] [varchar] (100)  default '' ,   ");
                sbSql.Append("   [Time] [varchar] (100)  default '' ,   ");
                sbSql.Append("  [EmployeeID] [varchar] (100)  default '' ,   ");
                sbSql.Append("  [EmployeeName] [varchar] (100)  default '' ,   ");
                sbSql.Append("  [Priority] [varchar] (100)  default '' ,   ");
                sbSql.Append("  [DBTimesTamp] [TimesTamp],   ");
                sbSql.Append(" [Comment] [varchar] (200)  default '' ,   ");
                sbSql.Append("  [obligate] [varchar] (200)  default '' ,   ");
                sbSql.Append(" [obligate1] [varchar] (200)  default '' ,   ");
                sbSql.Append("  [obligate2] [varchar] (200)  default '' ,  ");
                sbSql.Append("  [obligate3] [varchar] (200)  default '' ,   ");
                sbSql.Append("  [obligate4] [varchar] (200)  default '' ,   ");
                sbSql.Append("  [ReciveName] [varchar] (4000)  default '' ,  ");
                sbSql.Append("  [ReciveID] [varchar] (4000)  default '' ,   ");
                sbSql.Append("  [DeleteD] [varchar] (200)  default '0'    ");
                sbSql.Append("   CONSTRAINT [PK_Belrator_ManageNotice] PRIMARY KEY   ");
                sbSql.Append("   CLUSTERED  ([Num] )  ON [PRIMARY]  ) ON [PRIMARY];   ");
                sbSql.Append("   Create index Belrator_ManageNoticeIndex on Belrator_ManageNotice(NoticeID_);   ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //批发系统采购模块权限表

                sbSql = new System.Text.StringBuilder();
                // Belrator_BRight has no existence test, so its batch succeeds only when no
                // Belrator_BRight exists. Like Belrator_PRight, it indexes Etypeid and RightID
                // together, so a search by RightID alone cannot seek on that index.
                sbSql.Append(" CREATE TABLE Belrator_BRight( ");
                sbSql.Append(" [Etypeid] [nvarchar](150),");
                sbSql.Append(" [RightID] [nvarchar](150),");
                sbSql.Append(" xiwamaxtime varchar(100)    ,");
                sbSql.Append(" [RState] [varchar] (100) default '' );  ");
                sbSql.Append(" Create index Belrator_BRightTrack1 on Belrator_BRight(Etypeid,RightID);");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //批发系统商品模块权限表

                sbSql = new System.Text.StringBuilder();
                // Etypeid and RightID are both nullable with no default, so a row can carry NULL
                // in either, and the composite index still accepts it. No constraint stops the
                // same pair from appearing twice.
                sbSql.Append(" CREATE TABLE Belrator_KRight( ");
                sbSql.Append(" [Etypeid] [nvarchar](150),");
                sbSql.Append(" [RightID] [nvarchar](150),");
                sbSql.Append(" xiwamaxtime varchar(100)    ,");
                sbSql.Append(" [RState] [varchar] (100) default '' );  ");
                sbSql.Append(" Create index Belrator_KRightTrack1 on Belrator_KRight(Etypeid,RightID);");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //批发系统报表模块权限表

                sbSql = new System.Text.StringBuilder();
                // Belrator_ARight has the same layout again. RState defaults to '', while
                // xiwamaxtime has no default, so a row inserted without xiwamaxtime holds NULL
                // there.
                sbSql.Append(" CREATE TABLE Belrator_ARight( ");
                sbSql.Append(" [Etypeid] [nvarchar](150),");
                sbSql.Append(" [RightID] [nvarchar](150),");
                sbSql.Append(" xiwamaxtime varchar(100)    ,");
                sbSql.Append(" [RState] [varchar] (100) default '' );  ");
                sbSql.Append(" Create index Belrator_ARightTrack1 on Belrator_ARight(Etypeid,RightID);");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //批发系统仓库模块权限表

                sbSql = new System.Text.StringBuilder();
                // Belrator_SRight has the same columns, but no index is created for it, so every
                // lookup by Etypeid or RightID scans the table.
                sbSql.Append(" CREATE TABLE Belrator_SRight( ");
                sbSql.Append(" [Etypeid] [nvarchar](150),");
                sbSql.Append(" [RightID] [nvarchar](150),");
                sbSql.Append(" xiwamaxtime varchar(100)    ,");
                sbSql.Append(" [RState] [varchar] (100) default '' );  ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //价格权限
                sbSql = new System.Text.StringBuilder();
                // No key covers loginid and PriceType, so the same pair can be listed more than
                // once. The batch has no existence test and succeeds only when
                // Belrator_UserPriceLimit is absent.
                sbSql.Append(" CREATE TABLE Belrator_UserPriceLimit( ");
                sbSql.Append(" [loginid] [nvarchar](150),");
                sbSql.Append(" [PriceType] [nvarchar](150),");
                sbSql.Append(" xiwamaxtime varchar(100)    ,");
                sbSql.Append(" [FullName] [varchar] (100) default '' );  ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //计划
                sbSql = new System.Text.StringBuilder();
                // Nub INT PRIMARY KEY IDENTITY(1,1) makes the identity both the clustered key and
                // the plan number, starting at 1. Every other column is a nullable varchar with no
                // default, and Content holds up to 8000 characters. The batch has no existence
                // test.
                sbSql.Append("CREATE TABLE Belrator_Plan ( ");
                sbSql.Append("Nub  INT PRIMARY KEY IDENTITY(1,1), ");//计划单号


                sbSql.Append("EmployeeID  varchar(150), ");//员工编号
                sbSql.Append("EmployeeName  varchar(150), ");//员工姓名
                sbSql.Append("DepartmentID  varchar(150), ");//部门编号
                sbSql.Append("DepartmentName  varchar(150), ");//部门名称

                sbSql.Append("Theme varchar(150), ");//主题

                sbSql.Append("[Time]  varchar(150), ");//时间
                sbSql.Append("Content  varchar(8000), ");//内容

                sbSql.Append("CustomerID  varchar(150), ");//客户编号
                sbSql.Append("CustomerName  varchar(150), ");//客户名称

                sbSql.Append("obligate  varchar(150), ");//备用列
                sbSql.Append("obligate1  varchar(150), ");//备用列
                sbSql.Append("obligate2  varchar(150), ");//备用列
                sbSql.Append("obligate3  varchar(150), ");//备用列
                sbSql.Append("obligate4  varchar(150), ");//备用列
                sbSql.Append("obligate5  varchar(150) ");//备用列
                sbSql.Append("); ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //采购模块权限表

                sbSql = new System.Text.StringBuilder();
                // Belrator_ERight carries the same four columns as the other right tables, but its
                // xiwamaxtime is varchar(2000) defaulting to '', and it gets no index.
                sbSql.Append(" CREATE TABLE Belrator_ERight( ");
                sbSql.Append(" [Etypeid] [nvarchar](150),");
                sbSql.Append(" [RightID] [nvarchar](150),");
                sbSql.Append(" [RState] [varchar] (100) default '' ,  ");
                sbSql.Append(" [xiwamaxtime] [varchar] (2000) default '' );  ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());


                //单据付款细表
                sbSql = new System.Text.StringBuilder();
                // The test has no xtype filter, but it wraps CREATE TABLE and both indexes in
                // BEGIN...END, so the indexes are built only with the table. PayTotal is
                // NUMERIC(28,6), which leaves 22 digits before the decimal point and 6 after.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_BillPayData')) ");
                sbSql.Append(" BEGIN");
                sbSql.Append(" CREATE TABLE Belrator_BillPayData( ");
                sbSql.Append(" [Num] INT IDENTITY(1, 1) PRIMARY KEY, ");
                sbSql.Append(" [BillID] VARCHAR(100) DEFAULT '', ");//单据ID
                sbSql.Append(" [PayID] VARCHAR(500) DEFAULT '', ");//付款方式ID
                sbSql.Append(" [PayTotal] NUMERIC(28, 6) DEFAULT 0, ");//付款方式付款金额
                sbSql.Append(" [Comment] VARCHAR(1000) DEFAULT ''); ");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillPayData_BillID ON Belrator_BillPayData(BillID);");
                sbSql.Append(" CREATE INDEX Index_Belrator_BillPayData_PayID ON Belrator_BillPayData(PayID);");
                sbSql.Append(" END");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //考勤时间段设置
                sbSql = new System.Text.StringBuilder();
                // The BEGIN...END keeps the CREATE INDEX on TeamID under the check, so it runs
                // only with the table.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_UserKaoQinTime')) ");
                sbSql.Append(" Begin ");
                sbSql.Append(" CREATE TABLE Belrator_UserKaoQinTime( ");
                sbSql.Append(" [TimeID][int] IDENTITY(1, 1) NOT NULL, ");
                sbSql.Append(" [TeamID][varchar](100) DEFAULT '', ");
                sbSql.Append(" [TimeCode][varchar](100) DEFAULT '', ");
                sbSql.Append(" [TimeName][varchar](300) DEFAULT '', ");
                sbSql.Append(" [BeginTime][varchar](100) DEFAULT '', ");
                sbSql.Append(" [EndTime][varchar](100) DEFAULT '', ");
                sbSql.Append(" [Deleted][int] DEFAULT '0', ");
                sbSql.Append(" [Comment][nvarchar](2000) DEFAULT '', ");
                // The default CONVERT(VARCHAR(20), GETDATE(), 120) stores the server's local time
                // at insert as 'yyyy-mm-dd hh:mi:ss', 19 characters. Because the fields run from
                // year down to second in fixed widths, sorting these strings sorts the rows in
                // time order.
                sbSql.Append(" [XiWaMaxTime][varchar](100) DEFAULT CONVERT(VARCHAR(20), GETDATE(), 120) );");
                sbSql.Append(" CREATE INDEX Belrator_UserKaoQinTime_TeamID ON Belrator_UserKaoQinTime(TeamID);");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //员工实时签到信息
                sbSql = new System.Text.StringBuilder();
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                // The OBJECT_ID text here names the same table as the CREATE TABLE below.
                sbSql.Append(" id = object_id(N'[dbo].[Belrator_UserKaoQin]') And xtype='U')");
                sbSql.Append(" Begin ");
                sbSql.Append("  CREATE TABLE Belrator_UserKaoQin (  ");
                sbSql.Append("   [Num] [bigint] IDENTITY (1, 1) NOT NULL , ");
                // LoginID is nvarchar NOT NULL with no default, so each record must name its
                // login. The table has no index, so per-login queries scan it.
                sbSql.Append("   [LoginID] [nvarchar](100) NOT NULL , ");
                sbSql.Append("  [Date] [varchar](100) DEFAULT '', ");
                sbSql.Append("  [Week] [varchar](100) DEFAULT '',  ");
                // SignType defaults to 1 in this table, while Belrator_UserSignData below defaults
                // SignType to 0.
                sbSql.Append("  [SignType] [Int] default '1' , ");
                sbSql.Append("  [SignTimer]  [nvarchar](100) default '' ,  ");
                sbSql.Append("  [State]  [Int] default '0' ,  ");
                sbSql.Append("  [Longitude]  [nvarchar](100) default '' ,  ");
                sbSql.Append("  [Latitude]  [nvarchar](100) default '' ,  ");
                sbSql.Append("  [Address]  [nvarchar](100) default '' ,  ");
                sbSql.Append("  [Distance] [Int] default '0' ,  ");
                sbSql.Append("   [Say]  [nvarchar](200) default '' ,  ");
                sbSql.Append("  [Image1]  [nvarchar](200) default '' ,  ");
                sbSql.Append("  [Image2]  [nvarchar](200) default '' ,  ");
                sbSql.Append("  [Image3]  [nvarchar](200) default '' ,  ");
                sbSql.Append("  [PhoneNum]  [nvarchar](500) default '' ,  ");
                sbSql.Append("  [Comment]  [nvarchar](200) default '' ,  ");
                sbSql.Append("  [Obligate1] [nvarchar](200) default '',   ");
                sbSql.Append("  [Obligate2] [nvarchar](200) default '',  ");
                sbSql.Append("  [Obligate3] [nvarchar](200) default ''  ");
                sbSql.Append("  );  ");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //单据评论表
                sbSql = new System.Text.StringBuilder();
                // Without BEGIN...END this IF governs only the CREATE TABLE. The three CREATE
                // INDEX statements that follow run every time this batch runs, whether or not the
                // table was just created.
                sbSql.Append(" IF NOT EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_UpLoadImage_Reply')) ");
                sbSql.Append("    CREATE TABLE Belrator_UpLoadImage_Reply( ");
                sbSql.Append("    [Num][int] IDENTITY(1, 1) NOT NULL, ");
                sbSql.Append("    [BillID][varchar](100) DEFAULT '', ");
                sbSql.Append("    [ImageTypeID][varchar](100) DEFAULT '', ");
                sbSql.Append("    [LoginID][varchar](100) DEFAULT '', ");
                // As in Belrator_UserKaoQinTime, the DateTime default uses style 120, so a reply
                // inserted without DateTime records its insert time as text in 'yyyy-mm-dd
                // hh:mi:ss' form.
                sbSql.Append("    [DateTime][varchar](100) DEFAULT CONVERT(VARCHAR(20), GETDATE(), 120), ");
                sbSql.Append("    [Content][varchar](8000) DEFAULT '', ");
                sbSql.Append("    [Deleted][int] DEFAULT '0', ");
                sbSql.Append("    [Comment][varchar](1000) DEFAULT '');  ");
                sbSql.Append("    CREATE INDEX Belrator_UpLoadImage_Reply_BillID ON Belrator_UpLoadImage_Reply(BillID); ");
                sbSql.Append("    CREATE INDEX Belrator_UpLoadImage_Reply_ImageTypeID ON Belrator_UpLoadImage_Reply(ImageTypeID); ");
                sbSql.Append("    CREATE INDEX Belrator_UpLoadImage_Reply_LoginID ON Belrator_UpLoadImage_Reply(LoginID); ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //用户签到记录
                sbSql = new System.Text.StringBuilder();
                // The verbatim string keeps its line breaks, and those breaks end each --- comment
                // at the end of its own line. The same text joined from Append pieces without
                // newlines would let the first comment swallow the rest of the statement.
                // AppendFormat is called with no arguments and the text has no braces; adding a {
                // or } would make it throw a FormatException unless the brace is doubled.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_UserSignData') And xtype='U')
                                Begin
                                                    CREATE TABLE Belrator_UserSignData(  
                                                    [SysID] [INT] IDENTITY (1, 1) NOT NULL ,---系统自增长
                                                    [SignType] [INT] DEFAULT 0,---签到类型,0手动签到，1自动签到
                                                    [OffLine] [INT] DEFAULT 0,---离线签到，0在线，1离线
                                                    [LoginID] [VARCHAR] (100) DEFAULT '',---操作员ID，外键
                                                    [LodeID] [VARCHAR] (100) DEFAULT '',---线路ID，外键（定点签到）
                                                    [BTypeID] [VARCHAR] (100) DEFAULT '',---客户ID，外键（定点签到）
                                                    [DeviceID] [VARCHAR] (100) DEFAULT '',---设备ID，手机注册码
                                                    [SignTime] [VARCHAR] (50) DEFAULT '',---签到时间
                                                    [Longitude] [VARCHAR] (20) DEFAULT '',---签到GPS经度
                                                    [Latitude] [VARCHAR] (20) DEFAULT '',---签到GPS纬度
                                                    [Accuracy] [VARCHAR] (20) DEFAULT '',---签到GPS精度
                                                    [Address] [VARCHAR] (500) DEFAULT '',---签到地址
                                                    [Comment] [VARCHAR](1000) DEFAULT '',---签到备注
                                                    [SignOutTime] [VARCHAR] (50) DEFAULT '',---签退时间
                                                    [SignOutLongitude] [VARCHAR] (20) DEFAULT '',---签退GPS经度
                                                    [SignOutLatitude] [VARCHAR] (20) DEFAULT '',---签退GPS纬度
                                                    [SignOutAccuracy] [VARCHAR] (20) DEFAULT '',---签退GPS精度
                                                    [SignOutAddress] [VARCHAR] (500) DEFAULT '',---签退地址
                                                    [SignOutComment] [VARCHAR](1000) DEFAULT '',---签退备注
                                                    [Mileage] [NUMERIC](20, 2) DEFAULT 0,---距离上个点里程数（米）
                                                    [DayMileage] [NUMERIC](20, 2) DEFAULT 0,---今日至该点总里程（米）
                                                    [BetweenTime] [NUMERIC](20, 2) DEFAULT 0,---本客户的服务时间（分钟）
                                                    [LoadTime] [NUMERIC](20, 2) DEFAULT 0,---该点与上个客户签退时间差的在途时间分钟（分钟）
                                                    );
                                                    CREATE INDEX INDEX_UserSignData_LoginID ON Belrator_UserSignData(LoginID);
                                                    CREATE INDEX INDEX_UserSignData_LodeID ON Belrator_UserSignData(LodeID);
                                                    CREATE INDEX INDEX_UserSignData_BTypeID ON Belrator_UserSignData(BTypeID);
                                                    CREATE INDEX INDEX_UserSignData_DeviceID ON Belrator_UserSignData(DeviceID);
                                  End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //下载提交验货单据
                sbSql = new System.Text.StringBuilder();
                // DownLoadUser and SubmitUser hold comma-separated login lists in varchar(2000),
                // so each list is capped at 2000 characters, and finding one login inside it needs
                // string matching rather than an index. BillState defaults to 1, the first of the
                // states the inline comment lists.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_BillCheckFillState') And xtype='U')
                                Begin
                                        CREATE TABLE Belrator_BillCheckFillState(
                                            [SysID] [INT] IDENTITY (1, 1) NOT NULL ,---系统自增长  
                                            [BillItem] [INT] DEFAULT 0,---业务类别：1验货2补录
                                            [BillType] [VARCHAR] (100) DEFAULT '',---单据类型
                                            [BillNumberID] [VARCHAR] (100) DEFAULT '',---单据ID
                                            [BillState] [INT] DEFAULT 1,---单据状态:1正在进行中,2已操作未完成,3已操作已完成
                                            [DownLoadUser] [VARCHAR] (2000) DEFAULT '',---验货、补录下载过的操作员,逗号分隔
                                            [SubmitUser] [VARCHAR] (2000) DEFAULT '',---验货、补录提交过的操作员,逗号分隔
                                            [Comment] [VARCHAR](1000) DEFAULT ''---备注
                                        );
                                        CREATE INDEX Index_Belrator_BillCheckFillState_BillType ON Belrator_BillCheckFillState(BillType);
                                        CREATE INDEX Index_Belrator_BillCheckFillState_BillNumberID ON Belrator_BillCheckFillState(BillNumberID);
                                End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //提交过单据明细
                sbSql = new System.Text.StringBuilder();
                // Each row records one action of the SubType kind by one login on one bill.
                // BillType, BillNumberID and LoginID each get an index, built only when this batch
                // creates the table.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_BillCheckFillDetail') And xtype='U')
                                Begin
                                        CREATE TABLE Belrator_BillCheckFillDetail(
                                            [SysID] [INT] IDENTITY (1, 1) NOT NULL ,---系统自增长  
                                            [BillItem] [INT] DEFAULT 0,---业务类别：1验货2补录
                                            [BillType] [VARCHAR] (100) DEFAULT '',---单据类型
                                            [BillNumberID] [VARCHAR] (100) DEFAULT '',---单据ID
                                            [SubType][INT] DEFAULT 0,---操作类型：1下载2提交
                                            [CreateTime] [VARCHAR] (50) DEFAULT '',---操作时间
                                            [LoginID] [VARCHAR] (100) DEFAULT '',---操作员ID，外键
                                            [LoginName] [VARCHAR] (100) DEFAULT '',---操作员名称
                                            [Comment] [VARCHAR](1000) DEFAULT ''---备注
                                        );
                                        CREATE INDEX Index_Belrator_BillCheckFillDetail_BillType ON Belrator_BillCheckFillDetail(BillType);
                                        CREATE INDEX Index_Belrator_BillCheckFillDetail_BillNumberID ON Belrator_BillCheckFillDetail(BillNumberID);
                                        CREATE INDEX Index_Belrator_BillCheckFillDetail_LoginID ON Belrator_BillCheckFillDetail(LoginID);
                                End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //签到拍照表、拍照表
                sbSql = new System.Text.StringBuilder();
                // Belrator_UpLoadImage has no existence test, so its batch succeeds only when the
                // table and its four indexes are absent. The first index writes BillID while the
                // column is BillId; the two match only under a case-insensitive collation.
                sbSql.Append(" CREATE TABLE Belrator_UpLoadImage( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [BillId] [nvarchar](150),");
                sbSql.Append(" [Btypeid] [nvarchar](150) DEFAULT (''), ");
                sbSql.Append(" [ImageTypeID] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [billdate] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [DeviceID] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [GPS] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [address] [nvarchar](150) DEFAULT (''), ");
                sbSql.Append(" [etypeid] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [COMMENT] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [deleted] [nvarchar](150) DEFAULT ('0'),");
                sbSql.Append(" [isstop] [nvarchar](150) DEFAULT ('0'),");
                sbSql.Append(" [zt] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [obgate1] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [obgate2] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [SignID] [nvarchar](150) DEFAULT ('')");
                sbSql.Append(" );");
                sbSql.Append(" CREATE INDEX Belrator_UpLoadImage_BillID ON Belrator_UpLoadImage(BillID); ");
                sbSql.Append(" CREATE INDEX Belrator_UpLoadImage_SignID ON Belrator_UpLoadImage(SignID); ");
                sbSql.Append(" CREATE INDEX Belrator_UpLoadImage_Btypeid ON Belrator_UpLoadImage(Btypeid); ");
                sbSql.Append(" CREATE INDEX Belrator_UpLoadImage_etypeid ON Belrator_UpLoadImage(etypeid); ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //签到拍照表、拍照表
                sbSql = new System.Text.StringBuilder();
                // The list table also has no existence test, and both of its indexes are created
                // in the same batch, so the batch succeeds only on a database without this table.
                sbSql.Append(" CREATE TABLE Belrator_UpLoadImage_list( ");
                sbSql.Append(" [Num] [int] IDENTITY (1, 1) NOT NULL ,  ");
                sbSql.Append(" [BillId] [nvarchar](150),");
                sbSql.Append(" [ImageTypeID] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [Times] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [ImgIn] [varchar] (200)  default '' , ");
                sbSql.Append(" [DetailRowID] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [COMMENT] [varchar](500) DEFAULT (''),");
                sbSql.Append(" [deleted] [varchar](150) DEFAULT ('0'),");
                sbSql.Append(" [isstop] [nvarchar](150) DEFAULT ('0'),");
                sbSql.Append(" [obgate1] [nvarchar](150) DEFAULT (''),");
                sbSql.Append(" [obgate2] [nvarchar](150) DEFAULT ('')");
                sbSql.Append(" );");
                sbSql.Append(" Create index Ralmevel_Belrator_UpLoadImage_list_BillId on Belrator_UpLoadImage_list(BillId);");
                sbSql.Append(" Create index Ralmevel_Belrator_UpLoadImage_list_ImageTypeID on Belrator_UpLoadImage_list(ImageTypeID);");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());

                //PC设置
                sbSql = new System.Text.StringBuilder();
                // str now names Belrator_PcSet for the check below.
                str = "Belrator_PcSet";
                sbSql.Append(" IF Not exists (Select * From dbo.sysobjects where ");
                sbSql.Append(" id = object_id(N'[dbo].[" + str + "]') And xtype='U')");
                sbSql.Append(" Begin ");
                // FUllname has no default and becomes NULL when omitted, while IpAdd and Port
                // default to ''. Port is nvarchar(150), so it is stored as text and not checked as
                // a number.
                sbSql.Append("CREATE TABLE [dbo].[Belrator_PcSet] (");
                sbSql.Append("[Num] [bigint] IDENTITY (1, 1) NOT NULL , ");
                sbSql.Append("[FUllname] [varchar] (100), ");
                sbSql.Append("[IpAdd] [varchar] (100)  default '' , ");
                sbSql.Append("[Port] nvarchar (150) DEFAULT (''))");
                sbSql.Append(" End ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //单据评论表
                sbSql = new System.Text.StringBuilder();
                // The earlier Belrator_UpLoadImage_Reply batch in this method runs first, so by
                // the time this check runs the table normally exists and the whole block is
                // skipped. Its column definitions match the earlier ones exactly, so either batch
                // produces the same table.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_UpLoadImage_Reply') And xtype='U')
                                Begin
                                        CREATE TABLE Belrator_UpLoadImage_Reply(  
                                            [Num] [int] IDENTITY (1, 1) NOT NULL ,---系统自增长
                                            [BillID] [varchar] (100) DEFAULT '',---拍照单据ID，外键
                                            [ImageTypeID] [varchar] (100) DEFAULT '',---拍照类型ID，外键
                                            [LoginID] [varchar] (100) DEFAULT '',---物联通操作员ID，外键
                                            [DateTime] [varchar] (100) DEFAULT CONVERT(VARCHAR(20),GETDATE(),120),---评论时间
                                            [Content] [varchar](8000) DEFAULT '',---评论内容
                                            [Deleted] [int] DEFAULT '0',---是否删除，0正常1删除
                                            [Comment] [varchar](1000) DEFAULT ''---备注
                                        );
                                        CREATE INDEX Belrator_UpLoadImage_Reply_BillID ON Belrator_UpLoadImage_Reply(BillID);
                                        CREATE INDEX Belrator_UpLoadImage_Reply_ImageTypeID ON Belrator_UpLoadImage_Reply(ImageTypeID);
                                        CREATE INDEX Belrator_UpLoadImage_Reply_LoginID ON Belrator_UpLoadImage_Reply(LoginID);
                                End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //编辑客户主表
                sbSql = new System.Text.StringBuilder();
                // BillID is the primary key with DEFAULT '', so only one row can rely on that
                // default; a second insert that omits BillID repeats '' and is rejected as a
                // duplicate key. SysID is an identity but not a key.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_BTypeEditMain') And xtype='U')
                                Begin
                                        CREATE TABLE [Belrator_BTypeEditMain](
                                        [SysID] BIGINT IDENTITY (1,1),--自增长ID
                                        [BillID] [VARCHAR] (100) PRIMARY KEY DEFAULT '',--单据ID，主键
                                        [DataType] INT DEFAULT 0,--数据类型，0新增，1修改
                                        [CreateTime] [VARCHAR](50) DEFAULT CONVERT(VARCHAR(20),GETDATE(),120),--操作时间,yyyy-MM-dd HH:mm:ss
                                        [LoginID] [VARCHAR] (100) DEFAULT '',--操作员ID
                                        [ParID] [VARCHAR] (100) DEFAULT '',--父级ID（新增）
                                        [ParName] [VARCHAR] (200) DEFAULT '',--父级名称（新增）
                                        [BTypeID] [VARCHAR] (100) DEFAULT '',--往来单位ID,（修改）
                                        [BTypeCode] [VARCHAR] (100) DEFAULT '',--往来单位编号（新增）
                                        [BTypeName] [VARCHAR] (200) DEFAULT '',--往来单位名称（共有）
                                        [BTypeNameOld] [VARCHAR] (200) DEFAULT '',--往来单位修改前名称（修改）
                                        [Comment] [VARCHAR](2000) DEFAULT '',---备注（新增）
                                        [Deleted] INT DEFAULT 0,--删除状态,0未删除,1已删除
                                        [State] INT DEFAULT 0,--更新状态：0未更新管家婆，1已更新管家婆
                                        [IsAudt] INT DEFAULT 0,--审核状态：0未审核，1已审核
                                        [AudtTime] [VARCHAR](50) DEFAULT '',--审核时间,yyyy-MM-dd HH:mm:ss
                                     );
                                    CREATE INDEX Index_BTypeEditMain_BillID ON Belrator_BTypeEditMain(BillID);
                                    CREATE INDEX Index_BTypeEditMain_BTypeID ON Belrator_BTypeEditMain(BTypeID);
                                End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //商品辅助类型表
                sbSql = new System.Text.StringBuilder();
                // The six seed inserts run only together with the CREATE, so a new table starts
                // with SysID 1 to 6, each with AssistTypeID 0 after '0' is converted to INT. A
                // rerun finds the table and adds no more rows.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_PTypeUserDefined') And xtype='U')
                                Begin
                                      CREATE TABLE Belrator_PTypeUserDefined( 
                                            [SysID] BIGINT IDENTITY (1,1),--自增长ID
                                            [AssistTypeID] INT DEFAULT 0, --辅助类型ID（有值表示启用）
                                            [Comment] VARCHAR(1000) DEFAULT ''--备注
                                      );
                                    INSERT INTO Belrator_PTypeUserDefined (AssistTypeID) VALUES ('0');
                                    INSERT INTO Belrator_PTypeUserDefined (AssistTypeID) VALUES ('0');
                                    INSERT INTO Belrator_PTypeUserDefined (AssistTypeID) VALUES ('0');
                                    INSERT INTO Belrator_PTypeUserDefined (AssistTypeID) VALUES ('0');
                                    INSERT INTO Belrator_PTypeUserDefined (AssistTypeID) VALUES ('0');
                                    INSERT INTO Belrator_PTypeUserDefined (AssistTypeID) VALUES ('0');
                                End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //收付款账户表
                sbSql = new System.Text.StringBuilder();
                // PayTotal is stored as text, unlike the numeric PayTotal in Belrator_BillPayData.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_BillPay') And xtype='U')
                                Begin
                                      CREATE TABLE Belrator_BillPay( 
                                            [SysID] BIGINT IDENTITY (1,1),--自增长ID
                                            [BillNumberID] [VARCHAR](100),--单据ID
                                            [PayType] [VARCHAR](100),--付款账户类型：1收付账户，2VIP储值
                                            [PayID] [VARCHAR](100),--收付款账户ID
                                            [PayName] [VARCHAR](200),--收付款账户名称
                                            [PayTotal] [VARCHAR](100),--收付款金额
                                            [Comment] [VARCHAR](600) DEFAULT ''--备注
                                      );
                                    CREATE INDEX Belrator_BillPay_BillNumberID ON Belrator_BillPay(BillNumberID);
                                End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //校验单
                sbSql = new System.Text.StringBuilder();
                // The composite index on (PTypeID, ColorID, SizeID) can seek on PTypeID, on
                // PTypeID with ColorID, or on all three. A search by ColorID or SizeID alone
                // cannot use it. CheckQty and RowNum are NUMERIC(28,6) and keep six decimals.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_AuditCheckData') And xtype='U')
                                Begin
                                        CREATE TABLE Belrator_AuditCheckData(
                                        [SysID] BIGINT IDENTITY(1,1) NOT NULL,--自增长ID
                                        [AuditCheckBillID] VARCHAR(100) DEFAULT '',--前台审核校验单ID
                                        [LoginID] VARCHAR(100) DEFAULT '',--提交人ID
                                        [BillType] VARCHAR(100) DEFAULT '',--审核的单据类型
                                        [BillID] VARCHAR(100) DEFAULT '',--审核的单据ID
                                        [CreateTime] VARCHAR(50) DEFAULT CONVERT(VARCHAR(20),GETDATE(),120),--提交时间,yyyy-MM-dd HH:mm:ss
                                        [PTypeID] VARCHAR(100) DEFAULT '',--商品ID
                                        [ColorID] VARCHAR(100) DEFAULT '',--颜色ID
                                        [SizeID] VARCHAR(100) DEFAULT '',--尺码ID
                                        [CheckQty] NUMERIC(28,6) DEFAULT 0,--校验数量
                                        [DetailID] VARCHAR(100) DEFAULT '',
                                        [RowNum] NUMERIC(28,6) DEFAULT 0,
                                        [Comment] VARCHAR(1000) DEFAULT ''--备注内容
                                        );
                                        --索引
                                        CREATE INDEX Index_AuditCheckData_IndexMain ON Belrator_AuditCheckData(PTypeID,ColorID,SizeID);
                                End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //单据分类表
                sbSql = new System.Text.StringBuilder();
                // BillTypeID is INT here but varchar in Belrator_Billindex and Belrator_BillName.
                // Comparing them converts the varchar side to INT, which raises an error on any
                // value that is not a whole number.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_BillNameGrasp') And xtype='U')
                                Begin
                                     CREATE TABLE [dbo].[Belrator_BillNameGrasp](
                                            [SysID] [INT] IDENTITY(1,1) NOT NULL,--自增长ID
                                            [Type] INT DEFAULT 0,--单据分组,1、2、3...
                                            [TypeName] [VARCHAR](50) DEFAULT '',--单据分组名，采购类、销售类...
                                            [BillTypeID] INT DEFAULT 0,--单据类型ID
                                            [BillType] [VARCHAR](100) DEFAULT '',--单据类型英文
                                            [BillName] [VARCHAR](100) DEFAULT '',--单据名称中文
                                            [IndexTable] [VARCHAR](100) DEFAULT '',--对应主表名
                                            [DetailTable] [VARCHAR](100) DEFAULT '',--对应明细表名
                                            [Explain] [VARCHAR](1000) DEFAULT '',--说明内容
                                            [Comment] [VARCHAR](1000) DEFAULT ''--备注内容
                                        )
                                        --索引,BillTypeID
                                        CREATE INDEX Index_BillNameGrasp_BillTypeID ON Belrator_BillNameGrasp(BillTypeID);
                                        --索引,BillType
                                        CREATE INDEX Index_BillNameGrasp_BillType ON Belrator_BillNameGrasp(BillType);
                                End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //用户权限表
                sbSql = new System.Text.StringBuilder();
                // No existence test wraps this CREATE, so the batch succeeds only when
                // Belrator_UserLimitTeam is absent. TeamID is the primary key with DEFAULT '', so
                // at most one row can leave it out; SysID is an identity but not the key.
                sbSql.Append(@"
                                CREATE TABLE Belrator_UserLimitTeam(
                                    [SysID] BIGINT IDENTITY(1,1) NOT NULL,--自增长ID，主键
                                    [IsServer] INT DEFAULT 0,--是否后台权限：0前台，1后台
                                    [TeamID] VARCHAR(100) DEFAULT '' PRIMARY KEY,--组ID
                                    [ParID] VARCHAR(100) DEFAULT '',--父级ID
                                    [TeamCode] VARCHAR(200) DEFAULT '',--组编号（预留）
                                    [TeamName] VARCHAR(200) DEFAULT '',--组名称
                                    [Sonnum] INT DEFAULT 0,--子集个数
                                    [Soncount] INT DEFAULT 0,--子集
                                    [SortNum] INT DEFAULT 0,--排序值
                                    [Comment] VARCHAR(1000) DEFAULT ''--备注内容
                                );");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //功能模块权限
                sbSql = new System.Text.StringBuilder();
                // LimitID is the primary key, so each permission key appears once in this table.
                // The Has columns are INT flags defaulting to 0. The batch has no existence test.
                sbSql.Append(@"
                                CREATE TABLE Belrator_UserLimitModel(
                                    [SysID] BIGINT IDENTITY(1,1) NOT NULL,--自增长ID，主键
                                    [TeamID] VARCHAR(100) DEFAULT '',--组ID
                                    [LimitID] VARCHAR(100) DEFAULT '' PRIMARY KEY,--权限键名
                                    [LimitName] VARCHAR(100) DEFAULT '',--权限中文名
                                    [SortNum] INT DEFAULT 0,--排序值
                                    [BillTag] INT DEFAULT 0,--单据权限标记：0否，1是
                                    [HasMain] INT DEFAULT 0,--支持主权限（单据为：开单权限，其它为：模块权限）
                                    [HasBillEdit] INT DEFAULT 0,--支持单据编辑
                                    [HasBillAccount] INT DEFAULT 0,--支持单据过账
                                    [HasBillRedAccount] INT DEFAULT 0,--支持单据红冲
                                    [HasBillQuery] INT DEFAULT 0,--支持单据查询
                                    [HasBillCall] INT DEFAULT 0,--支持单据生单
                                    [HasBillShare] INT DEFAULT 0,--支持单据分享
                                    [HasBillAudit] INT DEFAULT 0,--支持单据审核
                                    [HasBillCheck] INT DEFAULT 0,--支持验货权限
                                    [HasBillPickCheck] INT DEFAULT 0,--支持配货验收
                                    [HeadquartersTag] INT DEFAULT 0,--操作员角色：总部支持（总部、内部）（服装S、NET）
                                    [SelfShopTag] INT DEFAULT 0,--操作员角色：自营店支持（服装S）
                                    [ShoppeTag] INT DEFAULT 0,--操作员角色：专柜支持（服装S）
                                    [JoinShopTag] INT DEFAULT 0,--操作员角色：加盟商支持（服装S、NET）
                                    [Explain] VARCHAR(1000) DEFAULT '',--说明内容
                                    [Comment] VARCHAR(1000) DEFAULT ''--备注内容
                                    );");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //用户权限表（既是预存表，也是实际表）
                sbSql = new System.Text.StringBuilder();
                // The ALTER TABLE runs in the same batch after the CREATE and adds a primary key
                // on (LoginID, LimitID). Both columns are declared NOT NULL because SQL Server
                // refuses a primary key on nullable columns. A second row with the same LoginID
                // and LimitID is rejected.
                sbSql.Append(@"
                                CREATE TABLE Belrator_UserLimitMain(
                                    [SysID] BIGINT IDENTITY(1,1) NOT NULL,--自增长ID，主键
                                    [LoginID] VARCHAR(100) DEFAULT '' NOT NULL,--操作员ID
                                    [LimitID] VARCHAR(100) DEFAULT '' NOT NULL,--权限键名
                                    [LimitName] VARCHAR(100) DEFAULT '',--权限中文名
                                    [BillTag] INT DEFAULT 0,--单据权限标记：0否，1是
                                    [Main] INT DEFAULT 0,--主权限（单据为：开单权限，其它为：模块权限）
                                    [BillEdit] INT DEFAULT 0,--单据编辑
                                    [BillAccount] INT DEFAULT 0,--单据过账
                                    [BillRedAccount] INT DEFAULT 0,--单据红冲
                                    [BillQuery] INT DEFAULT 0,--单据查询
                                    [BillCall] INT DEFAULT 0,--单据生单
                                    [BillShare] INT DEFAULT 0,--单据分享
                                    [BillAudit] INT DEFAULT 0,--单据审核
                                    [BillCheck] INT DEFAULT 0,--验货权限
                                    [BillPickCheck] INT DEFAULT 0,--配货验收
                                    [XiWaMaxTime] [varchar] (50) DEFAULT '',--XiWaMaxTime
                                    [Comment] VARCHAR(1000) DEFAULT ''--备注内容
                                );
                                ALTER TABLE Belrator_UserLimitMain ADD CONSTRAINT PK_Belrator_UserLimitMain PRIMARY KEY(LoginID,LimitID);");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //开单统计表
                sbSql = new System.Text.StringBuilder();
                // Belrator_UserPortrayal has no existence test and no index. UseDate is text, so
                // date-range filters compare strings and only work in date order when every value
                // keeps the fixed layout the inline comment gives.
                sbSql.Append(@"CREATE TABLE Belrator_UserPortrayal(
                                                        [SysID] INT IDENTITY(1,1) NOT NULL,--自增长ID，主键
                                                        [ModuleID] [VARCHAR](100) DEFAULT '',--模块ID
                                                        [UseDate] [VARCHAR](50) DEFAULT '',--使用日期：yyyy-MM-DD
                                                        [UseCount] [INT] DEFAULT 0,--使用累计使用次数
                                                        [Comment] [VARCHAR](1000) DEFAULT ''--备注
                                                    ) ");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //价格类型启用表
                sbSql = new System.Text.StringBuilder();
                // Only the table is guarded here. PriceType has no index or unique constraint, so
                // the same price type can be listed twice with different SortNum values.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_PriceTypeEnabled') And xtype='U')
                                Begin
                                        CREATE TABLE Belrator_PriceTypeEnabled(
                                            [SysID] BIGINT IDENTITY(1,1) NOT NULL,--自增长ID，主键
                                            [PriceType] VARCHAR(100) DEFAULT '',--价格类型
                                            [SortNum] INT DEFAULT 0,--价格类型顺序
                                            [XiWaMaxTime] [varchar] (50) DEFAULT '',--XiWaMaxTime
                                            [Comment] VARCHAR(1000) DEFAULT ''--备注内容
                                        );
                                End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                //单据验收主表
                sbSql = new System.Text.StringBuilder();
                // BillID is declared PRIMARY KEY with DEFAULT NULL. A primary key column cannot
                // hold NULL, so an insert that omits BillID fails, and every row has to supply its
                // own ID. The primary key also makes BillID the clustered index.
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_SendCheckBillIndex') And xtype='U')
                              Begin
                                    CREATE TABLE Belrator_SendCheckBillIndex(
                                            [SysID] BIGINT IDENTITY(1,1) NOT NULL,--自增长ID，主键
                                            [BillID] [VARCHAR](100) PRIMARY KEY DEFAULT NULL,--单据ID
                                            [BillType] [VARCHAR](100) DEFAULT '',--	单据类型枚举
                                            [SourceBillType] [VARCHAR](100) DEFAULT '',--源单据类型枚举
                                            [SourceBillID] [VARCHAR](100) DEFAULT '',--源单据ID
                                            [BillDate] [VARCHAR](100) DEFAULT '',--单据日期
                                            [CheckMode] [VARCHAR](100) DEFAULT '',--验收模式枚举
                                            [CheckUserID] [VARCHAR](100) DEFAULT '',--	验收人ID
                                            [CheckDate] [VARCHAR](100) DEFAULT '',--验收日期
                                            [Status] [INT] DEFAULT 0,--单据状态：0未处理，3处理成功
                                            [CreateTime] [VARCHAR](50) DEFAULT '',--创建时间,yyyy-MM-dd HH:mm:ss
                                            [Deleted] [INT] DEFAULT 0,--是否删除：0正常，1删除
                                            [Comment] [VARCHAR](1000) DEFAULT ''--备注
                                    );
                               End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                sbSql = new System.Text.StringBuilder();
                // Body rows link to Belrator_SendCheckBillIndex through BillID, which is indexed
                // here. No foreign key checks that the header exists. SourceQty and CheckQty are
                // NUMERIC(28,6).
                sbSql.AppendFormat(@"
                         IF Not exists (Select * From dbo.sysobjects where  id = object_id(N'Belrator_SendCheckBillBody') And xtype='U')
                         Begin
                            CREATE TABLE Belrator_SendCheckBillBody(
                                    [SysID] BIGINT IDENTITY(1,1) NOT NULL,--自增长ID，主键
                                    [BillID][VARCHAR](100) DEFAULT '',--单据ID
                                    [SourceDlyOrder][VARCHAR](100) DEFAULT '',--源单据明细ID
                                    [PTypeID][VARCHAR](100) DEFAULT '',--商品ID
                                    [UnitID][VARCHAR](100) DEFAULT '',--计量单位ID
                                    [UnitNum][VARCHAR](100) DEFAULT '',--单位序号
                                    [SourceQty] NUMERIC(28, 6) DEFAULT 0,--源单数量
                                    [CheckQty] NUMERIC(28, 6) DEFAULT 0,--验收数量
                                    [ColorID][VARCHAR](100) DEFAULT '',--颜色ID
                                    [SizeID][VARCHAR](100) DEFAULT '',--尺码ID
                                    [Comment][VARCHAR](1000) DEFAULT ''--备注
                            );
                            CREATE INDEX Index_SendCheckBillBody_BillID ON Belrator_SendCheckBillBody(BillID);
                        End");
                Maticsoft.DBUtility.DbHelperSQL.ExecuteSql(sbSql.ToString());
                // This is reached only when every ExecuteSql call above returned. A guarded batch
                // that found its table already present also counts as success, so true does not
                // mean anything new was created.
                return true;
            }
            catch 
            {
                // The exception is discarded, so the caller learns only that some step failed, not
                // which one. Tables created earlier in this run stay, and the guarded batches skip
                // them on a later call.
                return false;
            }

        }

    }
}
