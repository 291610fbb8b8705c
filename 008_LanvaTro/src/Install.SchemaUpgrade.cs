/*
 * Upgrades an existing SQL Server database in place and makes sure the current Windows user's
 * registry holds an identifier for a virtual server name. CreateDB handles the registry first and
 * swallows any failure there. It then sends a long, fixed sequence of T-SQL batches through
 * DbHelperSQL, most of them guarded by lookups in syscolumns, sysobjects or sysindexes so that a
 * rerun skips finished work. A few steps first read back a count or a constraint name and let C#
 * decide whether a follow-up batch runs. Order matters: renames come before the indexes and
 * columns that depend on them, and added columns are filled in separate batches.
 */
using System;
using System.Data;
using System.Text;
using Maticsoft.DBUtility;
using Microsoft.Win32;

namespace LanvaTro
{
    /// <summary>
    /// 数据层安装数据库代码
    /// </summary>
    public partial class Install
    {
        /// <summary>
        /// Runs the whole upgrade and returns true once the last batch has been sent. The registry
        /// part cannot stop the method, but nothing here catches an exception thrown by a
        /// DbHelperSQL call. If one is thrown, the call ends at that step and the later batches are
        /// not sent. Most steps test the catalog before changing it, so a second call mostly skips
        /// work already done. The unguarded ALTER COLUMN steps further down run again on every
        /// call.
        /// </summary>
        public bool CreateDB(string virtualname)
        {
            //在注册表中写入GUID
            try
            {
                RegistryKey a;
                string virtuals = "";
                // The name is trimmed only for this emptiness test. "" or "   " selects the fixed
                // key name WID, while " Shop1 " is used as given, spaces included, and so gets a
                // different key from "Shop1". A null name throws on Trim. The empty catch below
                // swallows that, and the database steps still run without a registry entry.
                if (virtualname.Trim() == "")
                {
                    virtuals = "WID";
                }
                else
                {
                    virtuals = virtualname;
                }
                // The true argument opens the key for writing. OpenSubKey returns null when the
                // key is missing, and only then is an identifier generated. An existing key is
                // left untouched, so a GUID written by an earlier run stays the same across
                // upgrades. A key that exists but has no GUID value is not filled in.
                a = Registry.CurrentUser.OpenSubKey("Software\\WGUID\\" + virtuals, true);
                if (a == null)
                {
                    // Whatever GenerateId returns is stored as the value named GUID. CreateSubKey
                    // creates every missing level of Software\WGUID\<name> in one call, so the
                    // parent keys need not exist beforehand.
                    string guid = GenerateId();
                    RegistryKey wguid = Registry.CurrentUser.CreateSubKey("Software\\WGUID\\" + virtuals);
                    wguid.SetValue("GUID", guid);
                    // Releases the handle to the newly created key once the single value has been
                    // written.
                    wguid.Close();
                }
            }
            catch (Exception)
            {
            }

            #region 调用数据库升级程序（修正数据）---升级的表先放于这里
            //调用数据库升级程序（修正数据）
            //需要升级表先放于这里
            //升级文件要求：每次升级的时间要求为上一次升级文件的时间往上扩充
            //给升级的文件进行了数据时间格式，在后面加!开头，时间格式 2018-10-01 09:02:50，合成为2018-10-01 09:02:50!

            //小票BELRATOR_BILLINDEX 小票修改记录
            /*
                BillID   单号
                Virtual  虚拟服务器编码
                Etypeid  服务人员ID
                Statues  1:已审核 0:未审核(注意:查询数据后只能修改为1,不能修改为0,不能删除)
                InsertDate(系统时间)  xiwamaxtime(数据库时间)
                用于修改记录历史，其他需要做升级的时间都这样处理
            */
            StringBuilder strsql = new StringBuilder();
            // These locals are reused by several later steps. tablename holds a query text and
            // tablenames a table name, and sb is a second builder used by the constraint and
            // image-type steps. Each batch is meant to start from an empty builder, made either by
            // new StringBuilder() or by setting Length = 0. Otherwise the previous batch's text
            // would be sent again ahead of the new one.
            string tablename = string.Empty;
            string tablenames = string.Empty;
            StringBuilder sb = new StringBuilder();
            strsql = new StringBuilder();
            // This is the timestamp pattern repeated for many tables below. A varchar xiwamaxtime
            // column is added only when syscolumns shows it missing. Its default is the current
            // time as yyyy-MM-dd HH:mm:ss, 19 characters, written into the statement as a literal.
            // Rows inserted later without a value therefore get the time of this upgrade, not
            // their own insert time. If the table itself is absent, object_id yields NULL, the
            // check passes and the ALTER is attempted, so the table must already exist.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_UserRight') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_UserRight add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            // When SQL Server adds a nullable column with a default, it does not write that
            // default into rows that already exist, so those rows hold NULL. This update gives
            // them the current time. It matches only NULLs, so on later runs rows that already
            // carry a time keep it.
            strsql.Append(" update  Belrator_UserRight set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //考勤日期表增加考勤组ID
            strsql = new StringBuilder();
            // Joining sysobjects to syscolumns with xtype='U' limits the test to a user table of
            // that name, so a view with the same name would not count. The index is created only
            // when sysindexes has no index of that name on the table. This lets the two parts of
            // the batch run independently on later calls once the column exists.
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_UserKaoQinDate' And a.xtype='U' and b.name='TeamID') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_UserKaoQinDate add [TeamID] [varchar] (100)  DEFAULT '' ; ");
            strsql.Append(" End ; ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_UserKaoQinDate') and name='Belrator_UserKaoQinDate_TeamID') ");
            strsql.Append(" CREATE INDEX Belrator_UserKaoQinDate_TeamID ON Belrator_UserKaoQinDate(TeamID);");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //考勤数据表增加考勤组ID
            strsql = new StringBuilder();
            // COUNT(*) always returns exactly one row, so Rows[0][0] exists even when the table is
            // missing. In that case object_id gives NULL and the count is 0. The value comes back
            // as an int, which the (int) unboxing cast depends on. Zero means TeamID is absent, so
            // the block below runs in only one pass.
            strsql.Append("select COUNT(*) from syscolumns where id = object_id('Belrator_UserKaoQinData') and name = 'TeamID'");
            if ((int)DbHelperSQL.Query(strsql.ToString()).Tables[0].Rows[0][0] < 1)
            {
                // The column is added in its own batch before the UPDATE. SQL Server compiles a
                // whole batch before running it, and an UPDATE that names a column added earlier
                // in the same batch fails to compile.
                strsql = new StringBuilder();
                strsql.Append("   ALTER TABLE Belrator_UserKaoQinData ADD TeamID VARCHAR(100) DEFAULT '';");
                DbHelperSQL.ExecuteSql(strsql.ToString());
                strsql = new StringBuilder();
                // Every attendance data row that exists at upgrade time is assigned group 1 before
                // the index is built. Rows inserted later without a TeamID get the empty-string
                // default instead.
                strsql.Append("   UPDATE Belrator_UserKaoQinData SET TeamID=1;");
                strsql.Append("   CREATE INDEX Belrator_UserKaoQinData_TeamID ON Belrator_UserKaoQinData(TeamID);");
                DbHelperSQL.ExecuteSql(strsql.ToString());
            }

            //考勤设置表增加考勤组信息
            strsql = new StringBuilder();
            // This uses the same one-time count gate as Belrator_UserKaoQinData, but here four
            // columns are added together. If TeamID already exists, TeamCode, TeamName and Deleted
            // are assumed present and are not checked one by one.
            strsql.Append("select COUNT(*) from syscolumns where id = object_id('Belrator_UserKaoQinSet') and name = 'TeamID'");
            int teamCount = (int)DbHelperSQL.Query(strsql.ToString()).Tables[0].Rows[0][0];
            if (teamCount < 1)
            {
                strsql = new StringBuilder();
                strsql.Append("   ALTER TABLE Belrator_UserKaoQinSet ADD TeamID VARCHAR(100) DEFAULT '';");
                strsql.Append("   ALTER TABLE Belrator_UserKaoQinSet ADD TeamCode VARCHAR(300) DEFAULT '';");
                strsql.Append("   ALTER TABLE Belrator_UserKaoQinSet ADD TeamName VARCHAR(1000) DEFAULT '';");
                strsql.Append("   ALTER TABLE Belrator_UserKaoQinSet ADD Deleted INT DEFAULT 0;");
                DbHelperSQL.ExecuteSql(strsql.ToString());
                strsql = new StringBuilder();
                // Each existing setting row becomes its own group. TeamID copies the row's Num,
                // and every row gets code '000', the default group name and Deleted=0. For
                // example, two rows with Num 3 and 7 end with TeamID '3' and '7', because the
                // value is converted to text on the varchar column.
                strsql.Append("   UPDATE Belrator_UserKaoQinSet SET TeamID=Num,TeamCode='000',TeamName='默认考勤组',Deleted=0;");
                strsql.Append("   CREATE INDEX Belrator_UserKaoQinSet_TeamID ON Belrator_UserKaoQinSet(TeamID);");
                DbHelperSQL.ExecuteSql(strsql.ToString());
            }


            //调拨BTYPELODE 调拨修改记录
            strsql.Length = 0;
            // The outer existence check lets this step pass quietly on databases that lack
            // Belrator_BtypeLode. Without it, the ALTER would raise an error.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_BtypeLode')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_BtypeLode' And a.xtype='U' and b.name='Date') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_BtypeLode add Date [varchar] (150) default ''; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            strsql.Append(" a.name='Belrator_BtypeLode' And a.xtype='U' and b.name='LodeTemplate')");
            strsql.Append("BEGIN ");
            // LodeTemplate is nvarchar, unlike the varchar columns around it, so it can hold
            // Unicode text up to 200 characters. New rows default to an empty string.
            strsql.Append("ALTER TABLE Belrator_BtypeLode ADD [LodeTemplate] [nvarchar] (200) DEFAULT ''; ");
            strsql.Append("END ;");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            strsql = new StringBuilder();
            // The transfer-record table gets the timestamp column and the NULL fill after its Date
            // and LodeTemplate columns. Neither of those depends on it, so this order is not
            // significant here.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_BtypeLode') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_BtypeLode add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_BtypeLode set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //往来单位修改BTYPECUSLODE
            strsql = new StringBuilder();
            // Belrator_BtypeCusLode gets three separately guarded columns: the timestamp, a Date
            // text column defaulting to an empty string, and an int Sort column. Each check stands
            // alone, so a table that already has some of them receives only the missing ones.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_BtypeCusLode') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_BtypeCusLode add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_BtypeCusLode set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_BtypeCusLode') and name='Date') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_BtypeCusLode add Date varchar(1000) default (''); ");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //添加排序字段
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_BtypeCusLode') and name='Sort') ");
            strsql.Append(" Begin  ");
            // Sort has no default. Existing rows, and inserts that omit it, hold NULL, so code
            // that orders by Sort sees those rows as NULL.
            strsql.Append(" alter table Belrator_BtypeCusLode add Sort int ; ");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //促销单修改记录Belrator_PromoRule
            strsql = new StringBuilder();
            // Promotion rules get the timestamp column and its NULL fill first, ahead of their
            // index and SumQty steps.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoRule') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoRule add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PromoRule set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            


            strsql.Length=0;
            // This is the index pattern used throughout. The outer EXISTS on sysobjects skips the
            // whole step when the table is absent. The inner test on sysindexes, by index name,
            // stops a later run from trying to create the same index again, which SQL Server would
            // reject with an error.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoRule'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoRule') and      ");
            strsql.Append(" name='Belrator_PromoRule_BillNumberID'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoRule_BillNumberID  on Belrator_PromoRule(BillNumberID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoRule') and name='SumQty') ");
            strsql.Append(" Begin  ");
            // SumQty is text, varchar(100), not a numeric column. It defaults to an empty string
            // for rows inserted without it.
            strsql.Append(" alter table Belrator_PromoRule  add SumQty varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            tablename = @" SELECT name FROM SYSCOLUMNS WHERE ID=OBJECT_ID('Belrator_PromoRule')   AND name='SumQty'";
            // The lookup returns one row per column named SumQty on Belrator_PromoRule, so a count
            // of 0 means the column is absent. Only then does the block add the column without a
            // default and back-fill it from Belrator_Promoptype.
            int aa = DbHelperSQL.Query(tablename).Tables[0].Rows.Count;
            if (aa <= 0)
            {
                strsql = new StringBuilder();
                strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
                strsql.Append(" a.name='Belrator_PromoRule' And a.xtype='U' and b.name='SumQty')");
                strsql.Append(" Begin ");
                
                strsql.Append(" Alter Table Belrator_PromoRule add SumQty [varchar] (100)  ;");
                strsql.Append(" End ;  ");
                DbHelperSQL.ExecuteSql(strsql.ToString());
                strsql = new StringBuilder();
                // Back-fills SumQty from the QTY of the matching Belrator_Promoptype row, joined
                // on BillNumberID. Only rows with PromoType 1 are taken. Promo rules with no match
                // keep NULL.
                strsql.Append(" Update Belrator_PromoRule  set SumQty=a2.QTY From Belrator_Promoptype a2 WHere a2.BillNumberID=Belrator_PromoRule.BillNumberID  and PromoType=1;");
                DbHelperSQL.ExecuteSql(strsql.ToString());

            }
            
            //促销单修改主档记录Belrator_PromoRule_list
            strsql = new StringBuilder();
            strsql = new StringBuilder();
            // The promotion detail table gets the same timestamp column and NULL fill as the rule
            // table above.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoRule_list') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoRule_list add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PromoRule_list set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //调用数据库升级程序（修正数据）
            //需要升级表先放于这里
            //Belrator_PromoRule_list 促销单创建索引
            strsql.Length = 0;
            // The BillNumberID and GiftId indexes each get their own batch and their own name
            // check. An index that already exists therefore does not stop the other from being
            // created.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoRule_list'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoRule_list') and      ");
            strsql.Append(" name='Belrator_PromoRule_list_BillNumberID'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoRule_list_BillNumberID  on Belrator_PromoRule_list(BillNumberID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoRule_list'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoRule_list') and      ");
            strsql.Append(" name='Belrator_PromoRule_list_GiftId'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoRule_list_GiftId  on Belrator_PromoRule_list(GiftId);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //其他需要调整字段的方式用下面这种方式
            strsql = new StringBuilder();
            // unitid, unitname and UnitRate are each checked alone and added as varchar(100) with
            // an empty default. A partly upgraded table receives only the missing ones.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoRule_LIST') and name='unitid') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoRule_LIST add unitid varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoRule_LIST') and name='unitname') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoRule_LIST add unitname varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoRule_list') and name='UnitRate') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoRule_list  add UnitRate varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //促销品添加修改记录tablename=Belrator_PromoStock
            strsql = new StringBuilder();
            // Belrator_PromoStock follows a sequence that the next two promotion tables repeat:
            // timestamp column, NULL fill, an index on BillNumberID, a second index, then a
            // varchar(20) type column.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoStock') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoStock add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PromoStock set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //其他需要调整字段的方式用下面这种方式
            strsql.Length = 0;

            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoStock'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoStock') and      ");
            strsql.Append(" name='Belrator_PromoStock_BillNumberID'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoStock_BillNumberID  on Belrator_PromoStock(BillNumberID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoStock'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoStock') and      ");
            strsql.Append(" name='Belrator_PromoStock_KtypeID'  )  ");
            strsql.Append(" Begin     ");
            // The second index for this table is on KtypeID. It sits under the same outer table
            // guard as the BillNumberID index.
            strsql.Append(" create index Belrator_PromoStock_KtypeID  on Belrator_PromoStock(KtypeID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            strsql = new StringBuilder();
            strsql.Length = 0;
            // Resetting Length right after creating a new builder has no further effect, since the
            // builder starts empty. The outer EXISTS skips the type column entirely when
            // Belrator_PromoStock is missing.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoStock')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_PromoStock' And a.xtype='U' and b.name='type') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_PromoStock add type [varchar] (20) default ''; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //Belrator_PromoBtype       
            //其他需要调整字段的方式用下面这种方式
            strsql = new StringBuilder();
            // Belrator_PromoBtype repeats the Belrator_PromoStock sequence, with its second index
            // on BtypeID.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoBtype') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoBtype add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PromoBtype set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //其他需要调整字段的方式用下面这种方式
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoBtype'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoBtype') and      ");
            strsql.Append(" name='Belrator_PromoBtype_BillNumberID'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoBtype_BillNumberID  on Belrator_PromoBtype(BillNumberID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoBtype'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoBtype') and      ");
            strsql.Append(" name='Belrator_PromoBtype_BtypeID'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoBtype_BtypeID  on Belrator_PromoBtype(BtypeID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoBtype')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_PromoBtype' And a.xtype='U' and b.name='type') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_PromoBtype add type [varchar] (20) default ''; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //促销品添加修改记录Belrator_PromoEtype
            strsql = new StringBuilder();
            // Belrator_PromoEtype repeats the same sequence, with its second index on EtypeID.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoEtype') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoEtype add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PromoEtype set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //其他需要调整字段的方式用下面这种方式
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoEtype'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoEtype') and      ");
            strsql.Append(" name='Belrator_PromoEtype_BillNumberID'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoEtype_BillNumberID  on Belrator_PromoEtype(BillNumberID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoEtype'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoEtype') and      ");
            strsql.Append(" name='Belrator_PromoEtype_EtypeID'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoEtype_EtypeID  on Belrator_PromoEtype(EtypeID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoEtype')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_PromoEtype' And a.xtype='U' and b.name='type') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_PromoEtype add type [varchar] (20) default ''; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //促销品添加修改记录Belrator_PromoPtype
            //其他需要调整字段的方式用下面这种方式
            strsql.Length = 0;
            // Belrator_PromoPtype gets its indexes before its new columns. The indexes only cover
            // BillNumberID and PtypeID, neither of which is added here, so the order does not
            // affect them.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoPtype'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoPtype') and      ");
            strsql.Append(" name='Belrator_PromoPtype_BillNumberID'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoPtype_BillNumberID  on Belrator_PromoPtype(BillNumberID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoPtype'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PromoPtype') and      ");
            strsql.Append(" name='Belrator_PromoPtype_PtypeID'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" create index Belrator_PromoPtype_PtypeID  on Belrator_PromoPtype(PtypeID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //其他需要调整字段的方式用下面这种方式
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoPtype') and name='UnitRate') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoPtype  add UnitRate varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //其他需要调整字段的方式用下面这种方式
            strsql = new StringBuilder();
            // QTY is stored as varchar(100) with an empty default, so numeric quantities live here
            // as text.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoPtype') and name='QTY') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoPtype add QTY varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql.Length = 0;
            // The comment column uses the nested-guard form, so it is skipped when
            // Belrator_PromoPtype is missing. Existing rows receive NULL, while later inserts get
            // an empty string.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PromoPtype')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_PromoPtype' And a.xtype='U' and b.name='comment') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_PromoPtype add comment [varchar] (1000) default ''; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PromoPtype') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PromoPtype add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PromoPtype set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //设置页面表
            strsql = new StringBuilder();
            // Belrator_AutoSignSet, the product class table, the class relation table, the product
            // collection table and Belrator_Latitude each get the standard timestamp column and
            // NULL fill, one table per pair of batches.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_AutoSignSet') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_AutoSignSet add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_AutoSignSet set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //商品分类
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PtypeClass') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PtypeClass add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PtypeClass set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //商品分类关系
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PtypeClass_Related') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PtypeClass_Related add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PtypeClass_Related set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //商品组合关系
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PtypeCollection') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PtypeCollection add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PtypeCollection set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //位置数据
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Latitude') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Latitude add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_Latitude set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //虚拟服务器编码
            strsql = new StringBuilder();
            // Belrator_RegisterUser gets four separately checked columns. Deleted, logindate and
            // Virtual are text defaulting to '0', while UpID defaults to an empty string.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_RegisterUser') and name='Deleted') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_RegisterUser add Deleted varchar(100) default ('0')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //虚拟服务器修改登录状态
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_RegisterUser') and name='logindate') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_RegisterUser add logindate varchar(400) default ('0')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //虚拟服务器编码
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_RegisterUser') and name='Virtual') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_RegisterUser add Virtual varchar(1000) default ('0')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_RegisterUser') and name='UpID') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_RegisterUser add UpID varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //修正字段为空情况
            strsql.Append(" update Belrator_RegisterUser set virtual='0' where virtual=''; ");
            strsql.Append(" update Belrator_RegisterUser set deleted='0' where deleted=''; ");
            strsql.Append(" update Belrator_RegisterUser set logindate='0' where logindate=''; ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //创建索引 Belrator_PTypePricePriceType11
            strsql = new StringBuilder();
            // The index covers (PTypeID_, UnitID_) in that order. It serves lookups by PTypeID_
            // alone or by both columns, but not by UnitID_ alone.
            strsql.Append("if not exists(select * from sysindexes where id=object_id('Belrator_PTypePrice') and name='Belrator_PTypePricePriceType11') ");
            strsql.Append("    begin ");
            strsql.Append("        Create index Belrator_PTypePricePriceType11 on Belrator_PTypePrice(PTypeID_,UnitID_); ");
            strsql.Append("    end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //改表名
            strsql.Length = 0;
            // The block runs only while the legacy table exists. After sp_rename that name is
            // gone, so later runs skip it. sp_rename moves the table with its rows and indexes
            // under the new name.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Ralmevel_UserPriceLimit')) ");
            strsql.Append(" BEGIN  ");
            // The new-named table is dropped before the rename so that sp_rename does not collide
            // with an existing object. Rows already in Belrator_UserPriceLimit are lost and
            // replaced by the legacy table's rows. This only happens while Ralmevel_UserPriceLimit
            // still exists, so it runs once.
            strsql.Append(" drop table Belrator_UserPriceLimit; ");
            strsql.Append(" EXEC sp_rename 'Ralmevel_UserPriceLimit', 'Belrator_UserPriceLimit'; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //更改字段名
            strsql.Length = 0;
            // The column renames follow the table rename so that they also apply to the table just
            // taken over from Ralmevel_UserPriceLimit. Each rename is guarded by the old column
            // name, so once etypeid has become loginid the step is skipped.
            strsql.Append(" IF  EXISTS (SELECT * FROM syscolumns WHERE id=OBJECT_ID('Belrator_UserPriceLimit') and name='etypeid') ");
            strsql.Append(" BEGIN  ");
            strsql.Append(" EXEC sp_rename 'Belrator_UserPriceLimit.etypeid','loginid','column' ; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //更改字段名
            strsql.Length = 0;
            // PriceID becomes PriceType under the same one-time rule, still on
            // Belrator_UserPriceLimit.
            strsql.Append(" IF  EXISTS (SELECT * FROM syscolumns WHERE id=OBJECT_ID('Belrator_UserPriceLimit') and name='PriceID') ");
            strsql.Append(" BEGIN  ");
            strsql.Append(" EXEC sp_rename 'Belrator_UserPriceLimit.PriceID','PriceType','column' ; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //改表名Wlt_ARight
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Ralmevel_Aright')) ");
            strsql.Append(" BEGIN  ");
            // Same replace-by-rename rule as the price limit table. An existing Belrator_ARight is
            // dropped and the legacy Ralmevel_Aright takes its name along with its data.
            strsql.Append(" drop table Belrator_ARight; ");
            strsql.Append(" EXEC sp_rename 'Ralmevel_Aright', 'Belrator_ARight'; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //改表名Wlt_BRight
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Ralmevel_BRight')) ");
            strsql.Append(" BEGIN  ");
            // Legacy Ralmevel_BRight replaces Belrator_BRight. This must happen before the Track1 index
            // and the xiwamaxtime column are added further down, or those would be dropped with
            // the old table.
            strsql.Append(" drop table Belrator_BRight; ");
            // sp_rename here, as in the other right tables, renames only the table. Index and
            // constraint names created under the legacy table keep their old names.
            strsql.Append(" EXEC sp_rename 'Ralmevel_BRight', 'Belrator_BRight'; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //改表名Wlt_KRight
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Ralmevel_KRight')) ");
            strsql.Append(" BEGIN  ");
            // Legacy Ralmevel_KRight replaces Belrator_KRight, with the same ordering rule as BRight.
            strsql.Append(" drop table Belrator_KRight; ");
            strsql.Append(" EXEC sp_rename 'Ralmevel_KRight', 'Belrator_KRight'; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //改表名Wlt_PRight
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Ralmevel_PRight')) ");
            strsql.Append(" BEGIN  ");
            // Legacy Ralmevel_PRight replaces Belrator_PRight, with the same ordering rule as BRight.
            strsql.Append(" drop table Belrator_PRight; ");
            strsql.Append(" EXEC sp_rename 'Ralmevel_PRight', 'Belrator_PRight'; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //改字段名
            strsql.Length = 0;
            // For the right tables the rename goes the other way, from Loginid to Etypeid. It has
            // to run before the Track1 indexes further down, which name Etypeid and cannot be
            // built on a table that still uses Loginid.
            strsql.Append(" IF  EXISTS (SELECT * FROM syscolumns WHERE id=OBJECT_ID('Belrator_BRight') and name='Loginid') ");
            strsql.Append(" BEGIN  ");
            strsql.Append("  EXEC sp_rename 'Belrator_BRight.Loginid','Etypeid','column' ; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //改字段名
            strsql.Length = 0;
            // Belrator_SRight gets the column rename too, but it has no legacy table to take over
            // and no Track1 index below.
            strsql.Append(" IF  EXISTS (SELECT * FROM syscolumns WHERE id=OBJECT_ID('Belrator_SRight') and name='Loginid') ");
            strsql.Append(" BEGIN  ");
            strsql.Append("  EXEC sp_rename 'Belrator_SRight.Loginid','Etypeid','column' ; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //改字段名
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM syscolumns WHERE id=OBJECT_ID('Belrator_ARight') and name='Loginid') ");
            strsql.Append(" BEGIN  ");
            strsql.Append("  EXEC sp_rename 'Belrator_ARight.Loginid','Etypeid','column' ; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //改字段名
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM syscolumns WHERE id=OBJECT_ID('Belrator_KRight') and name='Loginid') ");
            strsql.Append(" BEGIN  ");
            strsql.Append("  EXEC sp_rename 'Belrator_KRight.Loginid','Etypeid','column' ; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //改字段名
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM syscolumns WHERE id=OBJECT_ID('Belrator_PRight') and name='Loginid') ");
            strsql.Append(" BEGIN  ");
            strsql.Append("  EXEC sp_rename 'Belrator_PRight.Loginid','Etypeid','column' ; ");
            strsql.Append("   end ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //Belrator_PTypeUnits 单位销售价格
            strsql.Length = 0;
            // nvarchar(4000) is the largest nvarchar size short of max. The outer guard skips the
            // step when Belrator_PTypeUnits is absent.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PTypeUnits')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_PTypeUnits' And a.xtype='U' and b.name='unitprice') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_PTypeUnits add unitprice [nvarchar] (4000) default ''; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //Belrator_PTypeUnits 单位商品id创建索引
            strsql.Length = 0;
            // In T-SQL an IF without BEGIN...END governs only the next statement. Each CREATE
            // INDEX here is paired with the check just before it, so the two indexes are created
            // independently within one batch.
            strsql.Append(" if not exists(select * from sysindexes where id=object_id('Belrator_PTypeUnits') and name='Belrator_PTypeUnits_PTypeID_') ");
            strsql.Append(" Create index Belrator_PTypeUnits_PTypeID_ on Belrator_PTypeUnits(PTypeID_);");
            strsql.Append(" if not exists(select * from sysindexes where id=object_id('Belrator_PTypeUnits') and name='Belrator_PTypeUnits_UnitID_') ");
            strsql.Append(" Create index Belrator_PTypeUnits_UnitID_ on Belrator_PTypeUnits(UnitID_);");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //Belrator_ManageNotice 个人管理通知增加群发多人信息
            strsql.Length = 0;
            // ReciveName and ReciveID are added under the outer table guard as varchar(4000)
            // columns with empty defaults. Existing notices receive NULL.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_ManageNotice')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_ManageNotice' And a.xtype='U' and b.name='ReciveName') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_ManageNotice add ReciveName [varchar] (4000) default ''; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //Belrator_ManageNotice 个人管理通知增加群发多人信息
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_ManageNotice')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_ManageNotice' And a.xtype='U' and b.name='ReciveID') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_ManageNotice add ReciveID [varchar] (4000) default ''; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //Belrator_ManageNotice 个人管理通知增加群发多人信息
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_ManageNotice')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_ManageNotice' And a.xtype='U' and b.name='ReciveName') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_ManageNotice add ReciveName [varchar] (4000) default ''; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //Belrator_ManageNotice 公司管理通知增加群发多人信息
            strsql = new StringBuilder();
            // DeleteD is nvarchar(10) defaulting to '0', a text flag, unlike the int Deleted
            // column added to Belrator_user further down.
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            strsql.Append(" a.name='BELRATOR_MANAGENOTICE' And a.xtype='U' and b.name='DeleteD')");
            strsql.Append("BEGIN ");
            strsql.Append("   ALTER TABLE BELRATOR_MANAGENOTICE ADD [DeleteD] [nvarchar] (10) DEFAULT '0'; ");
            strsql.Append("END; ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //创建索引
            strsql = new StringBuilder();
            // Each right table gets an index on (Etypeid, RightID). These indexes are built after
            // the table takeovers and column renames above, so they land on the surviving tables
            // and can name Etypeid.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_PRight'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_PRight') and      ");
            strsql.Append(" name='Belrator_PRightTrack1'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" Create index Belrator_PRightTrack1 on Belrator_PRight(Etypeid,RightID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PRight') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            // The timestamp pattern is applied to each right table right after its index. The
            // legacy tables have already been renamed into place at this point, so the column
            // lands on the surviving table.
            strsql.Append(" alter table Belrator_PRight add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_PRight set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //创建索引
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_BRight'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_BRight') and      ");
            strsql.Append(" name='Belrator_BRightTrack1'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" Create index Belrator_BRightTrack1 on Belrator_BRight(Etypeid,RightID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_BRight') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            // Belrator_BRight's timestamp column is varchar(100) rather than 1000. It is still
            // wide enough for the 19-character value.
            strsql.Append(" alter table Belrator_BRight add xiwamaxtime varchar(100) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_BRight set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //创建索引
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_KRight'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_KRight') and      ");
            strsql.Append(" name='Belrator_KRightTrack1'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" Create index Belrator_KRightTrack1 on Belrator_KRight(Etypeid,RightID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_KRight') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_KRight add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_KRight set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //创建索引
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_ARight'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (select * from sysindexes where id=object_id('Belrator_ARight') and      ");
            strsql.Append(" name='Belrator_ARightTrack1'  )  ");
            strsql.Append(" Begin     ");
            strsql.Append(" Create index Belrator_ARightTrack1 on Belrator_ARight(Etypeid,RightID);");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_ARight') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_ARight add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_ARight set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //Belrator_SRight
            //修正字段为空情况
            strsql = new StringBuilder();
            // Belrator_SRight gets the timestamp column and fill without an index step of its own.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_SRight') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_SRight add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_SRight set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //Belrator_UserPriceLimit
            strsql = new StringBuilder();
            // The price limit table's timestamp is added after its rename and column renames, so
            // it lands on the table that survives the takeover.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_UserPriceLimit') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_UserPriceLimit add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_UserPriceLimit set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //索引号
            strsql = new StringBuilder();
            // SortNum on Belrator_Sysdata is varchar(50) with an empty default, so sorting on it
            // compares text.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Sysdata') and name='SortNum') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Sysdata  add SortNum   varchar(50) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //标题
            strsql = new StringBuilder();
            // This step is gated on TypeClass alone. When TypeClass is missing, TypeClass,
            // ValueType and FullName are added together. When it exists, the other two are not
            // checked.
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            strsql.Append(" a.name='Belrator_Sysdata' And a.xtype='U' and b.name='TypeClass')");
            strsql.Append(" Begin ");
            strsql.Append(" Alter Table Belrator_Sysdata add TypeClass [varchar] (120) default '';");
            strsql.Append(" Alter table Belrator_Sysdata  add ValueType varchar(200)  default '';");
            strsql.Append(" Alter table Belrator_Sysdata  add FullName varchar(200)  default '';");
            strsql.Append(" End ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //普通备注，特殊备注
            strsql = new StringBuilder();
            // Comment and Say are gated on Comment in the same way and added together as
            // varchar(500) with empty defaults.
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            strsql.Append(" a.name='Belrator_Sysdata' And a.xtype='U' and b.name='Comment')");
            strsql.Append(" Begin ");
            strsql.Append(" Alter Table Belrator_Sysdata add Comment [varchar] (500) default '';");
            strsql.Append(" Alter Table Belrator_Sysdata add Say [varchar] (500) default '';");
            strsql.Append(" End ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Sysdata') and name='TypeImage') ");
            strsql.Append(" Begin  ");
            // TypeImage uses the image type with no default, so every existing row holds NULL.
            strsql.Append(" alter table Belrator_Sysdata  add TypeImage   image");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //修改belrator_sysdata
            tablenames = "Belrator_Sysdata";
            strsql.Length = 0;
            // tablenames is spliced into object_id(N'[dbo].[...]'), so the check looks for a user
            // table named Belrator_Sysdata in the dbo schema. The update touches only
            // UserPowerSaleTel rows whose TypeValues is an empty string. A configured value, or a
            // NULL one, is left alone.
            strsql.Append(" IF  exists (Select * From dbo.sysobjects where ");
            strsql.Append(" id = object_id(N'[dbo].[" + tablenames + "]') And xtype='U')");
            strsql.Append(" Begin ");
            strsql.Append(" update Belrator_Sysdata set TypeValues='4000000000',xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' where TypeName='UserPowerSaleTel' and TypeValues='' ");
            strsql.Append(" end");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //belrator_sysdata 增加修改时间修改记录
            strsql = new StringBuilder();
            // belrator_sysdata gets the standard timestamp column and NULL fill, with the table
            // name in lower case.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('belrator_sysdata') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table belrator_sysdata add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" update  belrator_sysdata set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //belrator_Units 增加修改时间修改记录
            strsql.Length = 0;
            // Belrator_Units gets the standard timestamp column and NULL fill.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Units') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Units add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_Units set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //增加图片上传修改记录和图片地区Belrator_PtypeImage
            strsql.Length = 0;
            // On Belrator_PtypeImage the timestamp column is varchar(500) with the default written
            // in plain DEFAULT form rather than in parentheses.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PtypeImage') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PtypeImage add xiwamaxtime  [varchar](500) DEFAULT '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' ; ");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //货品price增加是否直接修改价格billicode=Belrator_PriceType
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PriceType') and name='isDiscount ') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PriceType add isDiscount  varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //调用数据库升级程序（修正数据）
            //需要升级表先放于这里
            strsql.Length = 0;
            // This uses the short IF form, so only the CREATE INDEX depends on the check. The
            // index is on the PriceType column of Belrator_PriceType.
            strsql.Append(" if not exists(select * from sysindexes where id=object_id('Belrator_PriceType') and name='PriceType11') ");
            strsql.Append(" Create index PriceType11 on Belrator_PriceType(PriceType);");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //小票是否需要脱零设置
            strsql = new StringBuilder();
            // Both rounding columns are added together when RetailEffaceType is missing, each with
            // a text default.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_User') and name='RetailEffaceType') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_User  add RetailEffaceType  varchar(100) default ('不处理')");
            strsql.Append(" alter table Belrator_User  add RetailEffaceDigit  varchar(100) default ('元')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正原有的单位为元
            strsql = new StringBuilder();
            // This update fills rows that existed before the two columns were added. Only rows
            // where both columns are NULL change, so a row where either one is already set keeps
            // its values.
            strsql.Append("UPDATE Belrator_User SET RetailEffaceType='不处理',RetailEffaceDigit='元' WHERE RetailEffaceType IS NULL AND RetailEffaceDigit IS NULL");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //新增登录时间控制
            strsql = new StringBuilder();
            // LoginTimeControl is varchar(100) with an empty default, and its check does not
            // depend on the table guards used elsewhere.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_User') and name='LoginTimeControl') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_User  add LoginTimeControl  varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //belrator_User 
            strsql = new StringBuilder();
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_User')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_User' And a.xtype='U' and b.name='BindingPnoneMode') ");
            strsql.Append(" Begin  ");
            // BindingPnoneMode has no default, so existing and new rows hold NULL unless the code
            // writes a value.
            strsql.Append(" Alter Table Belrator_User add BindingPnoneMode [varchar] (1500)  ; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //新增业务员代码(修改登录页面转为业务员编码)
            strsql = new StringBuilder();
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            strsql.Append(" a.name='Belrator_User' And a.xtype='U' and b.name='LoginCode')");
            strsql.Append(" Begin ");
            strsql.Append(" Alter Table Belrator_User add LoginCode [varchar] (120) default '';");
            strsql.Append(" End ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //将业务员ID赋值给业务员代码
            strsql = new StringBuilder();
            // This runs on every call but fills only blank codes. A user with LoginID 'u01' and a
            // NULL LoginCode gets 'u01', while a user whose code was already changed keeps it.
            strsql.Append(" UPDATE Belrator_User SET LoginCode=LoginID WHERE (LoginCode='' or LoginCode is NULL)");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //调用数据库升级程序（修正数据）
            //需要升级表先放于这里

            //belrator_User 增加是否删除（用于隔断后在服务器上删除用户信息）
            strsql.Length = 0;
            // Deleted and IsStop are int flags defaulting to 0. Rows present at upgrade time still
            // hold NULL, because SQL Server writes the default only into rows inserted later.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_user')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_user' And a.xtype='U' and b.name='Deleted') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_user add Deleted [int] DEFAULT (0); ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //belrator_User 增加是否离职（用于隔断后在服务器上离职用户信息）
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_user')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_user' And a.xtype='U' and b.name='IsStop') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_user add IsStop [int] DEFAULT (0); ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //belrator_User 登录方式(用于手机端登录的状态)
            strsql.Length = 0;
            // loginset defaults to the text '1' for new rows. Existing rows hold NULL after the
            // ALTER.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_User')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_User' And a.xtype='U' and b.name='loginset') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_User add loginset [varchar] (100) default '1'; ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            strsql = new StringBuilder();
            // sqltoname receives a query that yields 1 only when WeiXinIsStop exists. The block
            // runs when the result is anything other than "1", which means the column has not been
            // added yet.
            tablename = "select 1 from syscolumns  where id=object_id('Belrator_User') and name='WeiXinIsStop'";
            if (DbHelperSQL.sqltoname(tablename, 0) != "1")
            {
                strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_User') and name='WeiXinIsStop') ");
                strsql.Append(" Begin  ");
                strsql.Append(" alter table Belrator_User add WeiXinIsStop varchar(100) default ('0')");
                strsql.Append(" End  ");
                DbHelperSQL.ExecuteSql(strsql.ToString());
                //为了新增字段单据状态增加判断
                string exsqlupdate = "update Belrator_User set WeiXinisstop='1'";
                // Every user present at upgrade time gets '1', while users inserted later get the
                // '0' default. With three existing users, all three end as '1'. The blanket update
                // runs only in the pass that adds the column, because the gate above fails once
                // the column exists.
                DbHelperSQL.ExecuteSql(exsqlupdate);
            }


            //增加修改时间修改记录belrator_User 
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_User') and name='xiwamaxtime') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_User add xiwamaxtime varchar(1000) default ('" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修正字段为空情况
            strsql = new StringBuilder();
            strsql.Append(" update  Belrator_User set xiwamaxtime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  where xiwamaxtime  is null ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //BELRATOR_BILLINDEX 财务类表增加字段
            strsql = new StringBuilder();
            // This step is gated on YRYPTotal only. The four NUMERIC(28,8) columns, with 20 digits
            // before the point and 8 after, are added together with default 0.
            strsql.Append("if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='YRYPTotal') \r\n" +
                                                "                                                Begin\r\n" +
                                                "                                                        alter table Belrator_Billindex  add YRYPTotal  NUMERIC(28,8) default (0);\r\n" +
                                                "                                                        alter table Belrator_Billindex  add BeforeARAPTotal  NUMERIC(28,8) default (0);\r\n" +
                                                "                                                        alter table Belrator_Billindex  add ARAPTotal  NUMERIC(28,8) default (0);\r\n" +
                                                "                                                        alter table Belrator_Billindex  add BillArrears  NUMERIC(28,8) default (0);\r\n" +
                                                "                                                End");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            strsql = new StringBuilder();
            // BillTypeCheck, EditBillID, SourceBillType, SourceBillCheckType, Explain and PHID
            // each have their own existence check. Each is added independently as varchar with an
            // empty default.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='BillTypeCheck') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Billindex  add BillTypeCheck  varchar(200) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='EditBillID') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Billindex  add EditBillID  varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='SourceBillType') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Billindex  add SourceBillType   varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='SourceBillCheckType') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Billindex  add SourceBillCheckType   varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='Explain') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Billindex  add Explain   varchar(300) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='PHID') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Billindex  add PHID   varchar(50) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //恢复单据日志类
            strsql = new StringBuilder();
            // The query finds the default constraint bound to PreferenceMoney through
            // syscolumns.cdefault. No row means either the column is missing or it exists without
            // a default. The inner check then adds the column only in the first case, as
            // numeric(24,8) with a default of 0.
            strsql.Append(" select  b.name from syscolumns a,sysobjects b where a.id=object_id('Belrator_Billindex') and b.id=a.cdefault and a.name='PreferenceMoney' ;  ");
            DataTable dt = DbHelperSQL.Query(strsql.ToString()).Tables[0];
            if (dt.Rows.Count == 0)
            {
                strsql = new StringBuilder();
                strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='PreferenceMoney') ");
                strsql.Append(" Alter Table Belrator_Billindex add PreferenceMoney  numeric(24,8) default ('0') ; ");
                DbHelperSQL.ExecuteSql(strsql.ToString());
            }


            //增加银联流水VipCardID=Belrator_BillIndex 
            strsql.Length = 0;
            // VipCardID, OrderCode and SaveTime are each added under their own outer table guard
            // as varchar columns with empty defaults.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and     ");
            strsql.Append(" a.name='Belrator_Billindex' And a.xtype='U' and b.name='VipCardID')  ");
            strsql.Append(" Begin     ");
            strsql.Append(" Alter Table Belrator_Billindex add VipCardID [varchar] (200) default '';  ");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //增加预约单OrderCode=Belrator_BillIndex
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and     ");
            strsql.Append(" a.name='Belrator_Billindex' And a.xtype='U' and b.name='OrderCode')  ");
            strsql.Append(" Begin     ");
            strsql.Append(" Alter Table Belrator_Billindex add OrderCode [varchar] (100) default '';   ");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //增加银联流水SaveTime=Belrator_BillIndex 
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and     ");
            strsql.Append(" a.name='Belrator_Billindex' And a.xtype='U' and b.name='SaveTime')  ");
            strsql.Append(" Begin     ");
            strsql.Append(" Alter Table Belrator_Billindex add SaveTime [varchar] (200) default '';  ");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //增加小票图片BELRATOR_BILLINDEX 
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and     ");
            strsql.Append(" a.name='Belrator_Billindex' And a.xtype='U' and b.name='Pictuers')  ");
            strsql.Append(" Begin     ");
            // Pictuers is a nullable image column with no default.
            strsql.Append(" Alter Table Belrator_Billindex add Pictuers [image] NULL ;  ");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //重建小票BillImage字段
            strsql = new StringBuilder();
            // Runs only when BillImage exists with a type other than image. It is then dropped and
            // added again by the next step as an image column, so stored image data is kept.
            strsql.Append(" if  exists(select 1 from syscolumns  where id=object_id('belrator_billindex') and name='BillImage' and xtype<>34) ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table belrator_billindex drop column BillImage");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            strsql = new StringBuilder();
            // Re-creates BillImage when the step above has dropped it. It comes back as an empty
            // nullable image column at the end of the table.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('belrator_billindex') and name='BillImage') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table belrator_billindex add BillImage Image");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //添加是否后台修改字段BELRATOR_BILLINDEX 
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('belrator_billindex') and name='IfEditBill') ");
            strsql.Append(" Begin  ");
            // IfEditBill is nvarchar(150) with the text default '0'.
            strsql.Append(" alter table belrator_billindex add IfEditBill [nvarchar](150) DEFAULT ('0') ; ");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //BELRATOR_BILLINDEX 增加POS机类型
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='PosID') ");
            strsql.Append(" Begin  ");
            // PosID is varchar(100) with an empty default.
            strsql.Append(" alter table Belrator_Billindex add PosID varchar(100) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());



            //BELRATOR_BILLINDEX PayMoney
            strsql.Length = 0;
            strsql.Append(" if   exists(select 1 from syscolumns  where id=object_id('Belrator_BillIndex') and name='PayMoney') ");
            strsql.Append(" Begin  ");
            //小票卡券
            strsql.Append(" ALTER TABLE dbo.Belrator_BillIndex alter column PayMoney varchar(2000)");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //修改款项金额长度，和修改小票pay，和修改小票字段内容 表层
            strsql = new StringBuilder();
            // This query finds the name of PayMoney's default constraint. The DF% pattern matches
            // the names SQL Server generates for unnamed defaults. A column has at most one
            // default, so only the first row is used.
            strsql.Append(" select  b.name from syscolumns a,sysobjects b where a.id=object_id('Belrator_Billindex') and b.id=a.cdefault and a.name='PayMoney' and b.name like 'DF%';  ");
            DataTable trows = DbHelperSQL.Query(strsql.ToString()).Tables[0];
            if (trows.Rows.Count > 0)
            {
                strsql = new StringBuilder();
                // SQL Server refuses ALTER COLUMN on a column that a default constraint depends
                // on, so the constraint is dropped first. It is not re-created, so PayMoney has no
                // default afterwards.
                strsql.Append(" alter table Belrator_Billindex drop constraint " + trows.Rows[0][0].ToString());
                DbHelperSQL.ExecuteSql(strsql.ToString());

                strsql = new StringBuilder();
                strsql.Append(" Alter Table Belrator_Billindex ALTER COLUMN PayMoney [varchar] (2000); ");
                DbHelperSQL.ExecuteSql(strsql.ToString());
            }

            //增加后台修改(折扣操作)"CompleteBackOffice",
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex') and name='OrderLink') ");
            strsql.Append(" Begin  ");
            // OrderLink is varchar(50) defaulting to '0', stored as text rather than as a number.
            strsql.Append(" alter table Belrator_Billindex add OrderLink varchar(50) default ('0')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //BELRATOR_BILLINDEX_LIST 增加数据库字段
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_BillIndex_List') and name='SourceQty') ");
            strsql.Append(" Begin  ");
            // SourceQty keeps 6 decimal places, NUMERIC(28,6), with a default of 0.
            strsql.Append(" alter table Belrator_BillIndex_List add SourceQty NUMERIC(28,6) DEFAULT 0;");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //调用数据库升级程序（修正数据）
            //小票转化单时用
            strsql = new StringBuilder();
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='StockQty')");
            strsql.Append(" Begin ");
            // The default is written as the string '0', which SQL Server converts to numeric 0 for
            // the numeric(20,8) column.
            strsql.Append(" Alter Table Belrator_Billindex_List add StockQty [numeric] (20,8)  default '0';");
            strsql.Append(" End ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //BELRATOR_BILLINDEX_LIST 类型修改
            strsql = new StringBuilder();
            // These four ALTER COLUMN statements have no guard and run on every call. Altering a
            // column to the type it already has succeeds. The batch fails if any of the four
            // columns is missing or an existing value does not fit the new type. numeric(28,8)
            // allows 20 digits before the point and 8 after.
            strsql.Append(" Alter Table Belrator_Billindex_List ALTER COLUMN PDAPrice numeric(28, 8); ");
            strsql.Append(" Alter Table Belrator_Billindex_List ALTER COLUMN PDADistPrice numeric(28, 8);  ");
            strsql.Append(" Alter Table Belrator_Billindex_List ALTER COLUMN UnitPrice numeric(28, 8);  ");
            strsql.Append(" Alter Table Belrator_Billindex_List ALTER COLUMN PTypeName VARCHAR(1000);  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //BELRATOR_BILLINDEX_LIST 增加数据库字段
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex_List') and name='DetailType') ");
            strsql.Append(" Begin  ");
            // DetailType and UsedType are separate varchar(400) columns, each with its own check
            // and an empty default.
            strsql.Append(" alter table Belrator_Billindex_List add DetailType varchar(400) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //BELRATOR_BILLINDEX_LIST 增加数据库字段
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex_List') and name='UsedType') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_Billindex_List add UsedType varchar(400) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //修正服务人员序列号长度扩大
            sb.Length = 0;
            // This applies the same drop-then-widen sequence as PayMoney, this time to Serial. It
            // uses sb, so strsql is not touched. varchar(8000) is the largest varchar size short
            // of max, and the default is not re-created.
            sb.Append(" select  b.name from syscolumns a,sysobjects b where a.id=object_id('Belrator_Billindex_List') and b.id=a.cdefault and a.name='Serial' and b.name like 'DF%';  ");
            DataTable t = DbHelperSQL.Query(sb.ToString()).Tables[0];
            if (t.Rows.Count > 0)
            {
                sb = new StringBuilder();
                sb.Append(" alter table Belrator_Billindex_List drop constraint " + t.Rows[0][0].ToString());
                DbHelperSQL.ExecuteSql(sb.ToString());
                sb = new StringBuilder();
                sb.Append(" Alter Table Belrator_Billindex_List ALTER COLUMN Serial [varchar] (8000 ); ");
                DbHelperSQL.ExecuteSql(sb.ToString());
            }
            //belrator_Billindex_List 增加stockuniqueid（转化单ID与单据ID的关联ID） 
            strsql.Length = 0;
            // stockuniqueid, Feld3, ParBarcode, PackQty, Feld1 and Feld2 are each added as
            // varchar(3500) with no default, under their own outer table guard. Existing rows hold
            // NULL in all six.
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='stockuniqueid') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_Billindex_List add stockuniqueid [varchar] (3500); ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //belrator_Billindex_List 增加原条码字段 
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='Feld3') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_Billindex_List add Feld3 [varchar] (3500); ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //belrator_Billindex_List 增加父级条码字段 
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='ParBarcode') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_Billindex_List add ParBarcode [varchar] (3500); ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //Belrator_Billindex_List 新增大包装数量用于记录father条码的原始下单数量
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='PackQty') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_Billindex_List add PackQty [varchar] (3500); ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //belrator_Billindex_List 增加原条码字段 
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='Feld1') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_Billindex_List add Feld1 [varchar] (3500); ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //belrator_Billindex_List 增加父级条码字段 
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List')) ");
            strsql.Append(" BEGIN ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and  ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='Feld2') ");
            strsql.Append(" Begin  ");
            strsql.Append(" Alter Table Belrator_Billindex_List add Feld2 [varchar] (3500); ");
            strsql.Append(" End  ");
            strsql.Append(" END ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //belrator_Billindex_List 调整PDAQty类型
            strsql.Length = 0;
            // This runs unconditionally. numeric(10,4) holds values up to 999999.9999, 6 digits
            // before the point, so any existing PDAQty with a larger integer part makes this ALTER
            // fail.
            strsql.Append("   alter table  Belrator_Billindex_List   alter column PDAQty numeric(10,4) ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //BELRATOR_BILLINDEX_LIST 预约单号
            strsql = new StringBuilder();
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and     ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='OrderID')  ");
            strsql.Append(" Begin     ");
            // OrderID, GoodSorder and DlyOrder are each added as varchar(100) with an empty
            // default, under separate table guards.
            strsql.Append(" Alter Table Belrator_Billindex_List add OrderID [varchar] (100) default '';  ");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //BELRATOR_BILLINDEX_LIST 预约订货表ID(判断小票商品是否有查询到)
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and     ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='GoodSorder')  ");
            strsql.Append(" Begin     ");
            strsql.Append(" Alter Table Belrator_Billindex_List add GoodSorder [varchar] (100) default '';  ");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //BELRATOR_BILLINDEX_LIST 预约订货表ID(判断小票商品是否有查询到)
            strsql.Length = 0;
            strsql.Append(" IF  EXISTS (SELECT * FROM sysobjects WHERE id=OBJECT_ID('Belrator_Billindex_List'))   ");
            strsql.Append(" BEGIN    ");
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and     ");
            strsql.Append(" a.name='Belrator_Billindex_List' And a.xtype='U' and b.name='DlyOrder')  ");
            strsql.Append(" Begin     ");
            strsql.Append(" Alter Table Belrator_Billindex_List add DlyOrder [varchar] (100) default '';  ");
            strsql.Append(" End     ");
            strsql.Append(" END   ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //BELRATOR_BILLINDEX_LIST 增加退款金额(DistTotal=P-sellvalue;DiscountValue=sellvalue)
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_Billindex_List') and name='DistTotal') ");
            strsql.Append(" Begin  ");
            // DistTotal is text, varchar(1000), with an empty default, so amounts stored in it
            // arrive as strings.
            strsql.Append(" alter table Belrator_Billindex_List add DistTotal varchar(1000) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //BELRATOR_BILLINDEX_LIST 增加优惠金额
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_BillIndex_List') and name='PreferenTotal') ");
            strsql.Append(" Begin  ");
            // PreferenTotal is text as well, defaulting to '0' rather than to an empty string.
            strsql.Append(" alter table Belrator_BillIndex_List add PreferenTotal varchar(200) default ('0')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //Belrator_BillIndex_List 增加会员折扣及VIP折扣金额字段
            strsql = new StringBuilder();          
            // This step is gated on VipDiscount alone. VipDiscount defaults to 100 and
            // VipPreferenTotal to 0. With numeric(20,4), VipDiscount keeps 4 decimal places.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_BillIndex_List') and name='VipDiscount') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_BillIndex_List add VipDiscount NUMERIC(20,4) DEFAULT 100;");
            strsql.Append(" alter table Belrator_BillIndex_List add VipPreferenTotal NUMERIC(20,8) DEFAULT 0;");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //Belrator_BillIndex_List 增加原单信息
            strsql = new StringBuilder();
            // The four source-link columns are gated on SourceOrderBillID. The two bill IDs are
            // VARCHAR(300) defaulting to an empty string, and the two line numbers are INT
            // defaulting to 0.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_BillIndex_List') and name='SourceOrderBillID') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_BillIndex_List add SourceOrderBillID VARCHAR(300) DEFAULT '';");
            strsql.Append(" alter table Belrator_BillIndex_List add SourceOrderDlyOrder INT DEFAULT 0;");
            strsql.Append(" alter table Belrator_BillIndex_List add SourceNoticeBillID VARCHAR(300) DEFAULT '';");
            strsql.Append(" alter table Belrator_BillIndex_List add SourceNoticeDlyOrder INT DEFAULT 0;");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //修正PDADiscount类型
            sb.Length = 0;
            // The script finds PDADiscount's DF default, drops it through dynamic SQL, changes the
            // type to DECIMAL(28,10), then re-adds a default of 0 under the same name. The type
            // change runs on every call. If no default is found, @ConsName stays NULL and the ADD
            // CONSTRAINT text becomes NULL under the default null-concatenation setting. EXEC of
            // that does nothing, so no default is added. PRINT only echoes the statement as a
            // message.
            sb.Append(@"
                                            --类型调整的字段
                                            DECLARE @ConsName VARCHAR(50),@TabName VARCHAR(50),@ColumnName VARCHAR(50);
                                            DECLARE @SQL VARCHAR(8000);
                                            SET @TabName='Belrator_Billindex_List';
                                            SET @ColumnName='PDADiscount';

                                            SELECT @ConsName=b.name FROM syscolumns a,sysobjects b   
                                            WHERE a.id=object_id('Belrator_Billindex_List') AND b.id=a.cdefault AND a.name='PDADiscount' AND b.name LIKE 'DF%';  

                                            IF @ConsName IS NOT NULL 
                                            BEGIN
                                                --删除已有约束 
                                                EXEC('ALTER TABLE '+ @TabName + ' DROP CONSTRAINT '+@ConsName+'');  
                                            END  

                                            --修改字段定义  
                                            SET @SQL='ALTER TABLE '+ @TabName + ' ALTER COLUMN '+ @ColumnName + ' DECIMAL(28,10);';
                                            PRINT @SQL;
                                            EXEC(@SQL);
                                            --添加修改后的约束，注意此处空串的写法  
                                            SET @SQL='ALTER TABLE '+ @TabName + ' ADD CONSTRAINT '+ @ConsName + ' DEFAULT 0 FOR ['+@ColumnName +'];';
                                            EXEC(@SQL); ");
            DbHelperSQL.ExecuteSql(sb.ToString());

            //belrator_UserKaoQin 增加手机号
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_UserKaoQin') and name='PhoneNum') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_UserKaoQin add PhoneNum varchar(500) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            //Belrator_UserKaoQin数据库增加考勤组ID,排班ID
            strsql = new StringBuilder();
            // This uses the same one-row COUNT gate as the earlier attendance tables. The block
            // adds TeamID and TimeID, each with an empty default, plus an index on each.
            strsql.Append("select COUNT(*) from syscolumns where id = object_id('Belrator_UserKaoQin') and name = 'TeamID'");
            int ii = (int)DbHelperSQL.Query(strsql.ToString()).Tables[0].Rows[0][0];
            if (ii < 1)
            {
                strsql = new StringBuilder();
                strsql.Append("    ALTER TABLE Belrator_UserKaoQin ADD TeamID VARCHAR(100) DEFAULT '';");
                strsql.Append("    ALTER TABLE Belrator_UserKaoQin ADD TimeID VARCHAR(100) DEFAULT '';");
                strsql.Append("    CREATE INDEX Belrator_UserKaoQin_TeamID ON Belrator_UserKaoQin(TeamID);");
                strsql.Append("    CREATE INDEX Belrator_UserKaoQin_TimeID ON Belrator_UserKaoQin(TimeID);");
                DbHelperSQL.ExecuteSql(strsql.ToString());
            }

            //增加考勤图片Belrator_PtypeImage
            strsql = new StringBuilder();
            // ImageUrl is added to Belrator_PtypeImage as varchar(300) with an empty default.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_PtypeImage') and name='ImageUrl') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_PtypeImage  add ImageUrl   varchar(300) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //增加考勤表服务人员ID StoreID：Belrator_UserSignData
            strsql = new StringBuilder();
            // Belrator_UserSignData and Belrator_UpLoadImage each get their own StoreID column,
            // varchar(300) with an empty default, checked separately.
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_UserSignData') and name='StoreID') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_UserSignData  add StoreID   varchar(300) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //增加考勤表服务人员ID StoreID：Belrator_UpLoadImage
            strsql = new StringBuilder();
            strsql.Append(" if not exists(select 1 from syscolumns  where id=object_id('Belrator_UpLoadImage') and name='StoreID') ");
            strsql.Append(" Begin  ");
            strsql.Append(" alter table Belrator_UpLoadImage  add StoreID   varchar(300) default ('')");
            strsql.Append(" End  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());


            //添加签到拍照的类型
            sb = new StringBuilder();
            sb.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            sb.Append(" a.name='Belrator_ImageType' And a.xtype='U' and b.name='SortNum')");
            sb.Append("BEGIN ");
            // SortNum is added in its own batch before the updates that write it. This keeps the
            // column reference out of the batch that creates it.
            sb.Append("ALTER TABLE Belrator_ImageType ADD [SortNum] INT DEFAULT 0; ");
            sb.Append("END; ");
            DbHelperSQL.ExecuteSql(sb.ToString());

            sb = new StringBuilder();
            // These updates set a fixed display order for seven type ids: '00001'→2, '00004'→3,
            // '00005'→4, '00002'→5, '00003'→6, '00006'→7, '00000'→8. The quoted numbers are
            // converted to INT. Position 1 is left for the '99999' row inserted below, and ids not
            // listed keep their current SortNum.
            sb.Append(" update Belrator_ImageType set SortNum='2' where TypelId='00001';");
            sb.Append(" update Belrator_ImageType set SortNum='3' where TypelId='00004';");
            sb.Append(" update Belrator_ImageType set SortNum='4' where TypelId='00005';");
            sb.Append(" update Belrator_ImageType set SortNum='5' where TypelId='00002';");
            sb.Append(" update Belrator_ImageType set SortNum='6' where TypelId='00003';");
            sb.Append(" update Belrator_ImageType set SortNum='7' where TypelId='00006';");
            sb.Append(" update Belrator_ImageType set SortNum='8' where TypelId='00000';");
            DbHelperSQL.ExecuteSql(sb.ToString());

            sb = new StringBuilder();
            sb.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            sb.Append(" a.name='Belrator_ImageType' And a.xtype='U' and b.name='SysType')");
            sb.Append("BEGIN ");
            // SysType is an INT defaulting to 0. Rows present before this ALTER hold NULL until
            // the update below runs.
            sb.Append("ALTER TABLE Belrator_ImageType ADD [SysType] INT DEFAULT 0; ");
            sb.Append("END; ");
            DbHelperSQL.ExecuteSql(sb.ToString());
            strsql.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            strsql.Append(" a.name='Belrator_ImageType' And a.xtype='U' and b.name='SysType')");
            strsql.Append("BEGIN ");
            strsql.Append("ALTER TABLE Belrator_ImageType ADD [SysType] INT DEFAULT 0; ");
            strsql.Append("END; ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            sb = new StringBuilder();
            // Rows that predate SysType are set to 0. Delete-then-insert leaves exactly one
            // '99999' row, with SysType 1 and SortNum 1, however many times the method runs, and
            // any edits made to that row are replaced each time.
            sb.Append("UPDATE Belrator_ImageType SET SysType=0 WHERE SysType IS null; ");
            sb.Append("delete from Belrator_ImageType where TypelId='99999' ; ");
            sb.Append("INSERT INTO dbo.Belrator_ImageType ");
            sb.Append("(SysType,TypelId,TypeUserCode,TypeName,Comment,SortNum) ");
            sb.Append("SELECT '1','99999','qdpz','签到拍照','系统类型','1'; ");
            DbHelperSQL.ExecuteSql(sb.ToString());
        
            //复核数据格式恢复
            //添加小票反审核后复核删除索引
            strsql = new StringBuilder();
            // AppendFormat receives no arguments, and the text contains no braces, so it passes
            // through unchanged. Adding a { or } here would make the call throw FormatException.
            // The script turns CheckQty into VARCHAR(1000) using the same drop, alter and re-add
            // steps as PDADiscount. Inside the dynamic string, '''' yields '' in @SQL, so the
            // re-added default is an empty string.
            strsql.AppendFormat(@"                       
                                    --类型调整的字段
                                    DECLARE @ConsName VARCHAR(50),@TabName VARCHAR(50),@ColumnName VARCHAR(50);
                                    DECLARE @SQL VARCHAR(8000);
                                    SET @TabName='Belrator_BillCheck_PTypeSum';
                                    SET @ColumnName='CheckQty';

                                    SELECT @ConsName=b.name FROM syscolumns a,sysobjects b   
                                    WHERE a.id=object_id('Belrator_BillCheck_PTypeSum') AND b.id=a.cdefault AND a.name='CheckQty' AND b.name LIKE 'DF%';  

                                    IF @ConsName IS NOT NULL 
                                    BEGIN
                                        --删除已有约束 
                                        EXEC('ALTER TABLE '+ @TabName + ' DROP CONSTRAINT '+@ConsName+'');  
                                    END  

                                    --修改字段定义  
                                    SET @SQL='ALTER TABLE '+ @TabName + ' ALTER COLUMN '+ @ColumnName + ' VARCHAR(1000);';
                                    PRINT @SQL;
                                    EXEC(@SQL);
                                    --添加修改后的约束，注意此处空串的写法  
                                    SET @SQL='ALTER TABLE '+ @TabName + ' ADD CONSTRAINT '+ @ConsName + ' DEFAULT '''' FOR ['+@ColumnName +'];';
                                    EXEC(@SQL); ");
            DbHelperSQL.ExecuteSql(strsql.ToString());

            //添加加工单明细行ID
            strsql = new StringBuilder();
            // DetailID and RowNum are added together when DetailID is missing, both VARCHAR(100)
            // with empty defaults. There is no outer table guard here, so Belrator_AuditCheckData
            // must already exist.
            strsql.Append(" IF NOT EXISTS ( SELECT 1 FROM syscolumns WHERE  id = OBJECT_ID('Belrator_AuditCheckData') AND name = 'DetailID' ) ");
            strsql.Append(" BEGIN  ");
            strsql.Append(" ALTER TABLE Belrator_AuditCheckData  ADD DetailID   VARCHAR(100) DEFAULT ('') ");
            strsql.Append(" ALTER TABLE Belrator_AuditCheckData  ADD RowNum   VARCHAR(100) DEFAULT ('') ");
            strsql.Append(" END  ");
            DbHelperSQL.ExecuteSql(strsql.ToString());
            #endregion

            // Reached only when no step threw. The value does not report whether any particular
            // batch changed anything.
            return true;
        }
    }
}
