/*
 * Brings a SQL Server database up to the current schema and seeds its configuration, catalog and
 * mapping tables during installation or upgrade. It calls a stored procedure, widens price columns
 * and adds missing columns. It inserts guide and template settings rows and the document type
 * catalog, then copies the template settings into the live settings table. It rebuilds the voucher
 * type mapping for the given edition, resets three sign-in flags, reseeds price priorities when
 * none remain, and ends with InstallBase. Each group of statements goes to DbHelperSQL as one
 * batch, and the order matters because later batches read what earlier ones wrote.
 */
using System;
using System.Data;
using Maticsoft.DBUtility;
using System.Text;
using System.Collections.Generic;
using System.Management;
using Model;

namespace LanvaTro
{
    /// <summary>
    /// 系统安装
    /// </summary>
    public partial class Install
    {
        /// <summary>
        /// 基本方法升级语句
        /// </summary>
        public bool SQLTableInstallData(string SqlDbs, string SerVer, string SerEdition, string EditionName, string name)
        {
            //设计管家婆业务上下移动、订货的处理器调用
            IDataParameter[] param =new IDataParameter[]{
					new System.Data.SqlClient.SqlParameter("@SysType","0"),
					new System.Data.SqlClient.SqlParameter("@XiWaMaxNum","0")
                    };

            Dictionary<string, object> dics = new Dictionary<string, object>();
            // The stored procedure runs before any schema change in this method. Both parameters
            // are passed as the string "0", not the number 0.
            DbHelperSQL.IsRunProcedure("pr_Belrator_Updateunitsprice", param);

            // BoolUpdatein is reassigned after almost every batch, and each new value replaces the
            // old one. The method therefore returns only the outcome of the last assignment, the
            // sign-in flag update near the end: true when ExecuteSql reports more than 1 for that
            // statement.
            StringBuilder sqlc = new StringBuilder();
            bool BoolUpdatein = false;

            // This prefix is spliced directly into the text of the guide rows and settings rows
            // below, so changing it changes the stored descriptions, not any key.
            string ivid = "物联管家";

            // The three price columns are altered on every call with no existence check, so the
            // table and columns must already exist. The new scale of 8 decimals is wider than the
            // 4 decimals that the PricePoint, DiscountPoint and TotalPoint settings seeded later
            // in this method call for.
            sqlc = new StringBuilder();
            sqlc.Append(" Alter Table Belrator_Billindex_List ALTER COLUMN PDAPrice numeric(28, 8); ");
            sqlc.Append(" Alter Table Belrator_Billindex_List ALTER COLUMN PDADistPrice numeric(28, 8);  ");
            sqlc.Append(" Alter Table Belrator_Billindex_List ALTER COLUMN UnitPrice numeric(28, 8);  ");
            DbHelperSQL.ExecuteSql(sqlc.ToString());

            sqlc = new StringBuilder();
            // The check looks only for TypeClass in the user table ('U') Belrator_Sysdata.
            // ValueType and FullName are added in the same block, so they are created only when
            // TypeClass is missing. In SQL Server, adding a nullable column with a DEFAULT leaves
            // existing rows NULL unless WITH VALUES is used, so only new rows get ''.
            sqlc.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            sqlc.Append(" a.name='Belrator_Sysdata' And a.xtype='U' and b.name='TypeClass')");
            sqlc.Append(" Begin ");
            sqlc.Append(" Alter Table Belrator_Sysdata add TypeClass [varchar] (120) default '';");
            sqlc.Append(" Alter table Belrator_Sysdata  add ValueType varchar(200)  default '';");
            sqlc.Append(" Alter table Belrator_Sysdata  add FullName varchar(200)  default '';");
            sqlc.Append(" End ");
            // When the IF finds the column, the batch runs no ALTER, and the comparison result is
            // replaced by the next batch anyway.
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;

            sqlc = new StringBuilder();
            // Comment and Say are guarded only by the Comment check, just like the block above.
            // The Say column of Belrator_Sysdata must exist before the metadata update further
            // down copies Say into it.
            sqlc.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            sqlc.Append(" a.name='Belrator_Sysdata' And a.xtype='U' and b.name='Comment')");
            sqlc.Append(" Begin ");
            sqlc.Append(" Alter Table Belrator_Sysdata add Comment [varchar] (500) default '';");
            sqlc.Append(" Alter Table Belrator_Sysdata add Say [varchar] (500) default '';");
            sqlc.Append(" End ");
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;

            sqlc = new StringBuilder();
            // TypeImage is an image column with no default, guarded on its own name, and the
            // result of this batch is not kept.
            sqlc.Append(" IF Not exists (Select * From sysobjects a,syscolumns b where a.id=b.id and ");
            sqlc.Append(" a.name='Belrator_Sysdata' And a.xtype='U' and b.name='TypeImage')");
            sqlc.Append(" Begin ");
            sqlc.Append(" Alter Table Belrator_Sysdata add TypeImage image ;");
            sqlc.Append(" End ");
            DbHelperSQL.ExecuteSql(sqlc.ToString());



            sqlc = new StringBuilder();
            // These three guide rows are plain INSERTs with no existence check. Whether a repeated
            // run adds them again or is rejected depends only on the constraints of
            // Belrator_SysguIde's table definition. Sort codes A01, A03 and G09 are fixed here.
            sqlc.Append(" Insert Into Belrator_SysGuide (Sort,TypeClass,TypeName,FullName,Say,Comment)   Select 'A01','SysUserCfg','" + ivid + "系统配置','" + ivid + "系统配置:公司名称、功能开关、用户默认配置。'" + "   ,'配置PDA设备显示的公司名称；用户全局默认配置；功能启用开关配置；打印功能配置等。','';");
            sqlc.Append(" Insert Into Belrator_SysGuide (Sort,TypeClass,TypeName,FullName,Say,Comment)  Select 'A03','Belrator_User','用户权限管理','" + ivid + "用户、权限管理'" + "  ,'配置使用" + ivid + "系统的操作员，并对操作员设备" + ivid + "系统、PDA系统功能权限。','';");

            sqlc.Append(" Insert Into Belrator_SysGuide (Sort,TypeClass,TypeName,FullName,Say,Comment)  Select 'G09','DataCenter','" + ivid + "数据中心','" + ivid + "数据中心，生成数据包，将数据上传至PDA设备。'" + "  ,'用户选择数据类型，生成数据包，最终上传至PDA设备，完成PDA数据初始化。PDA设备就可以正常使用了。','';");
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;

            //生成码
            string Callboda = "";

            // Every row in this batch gets TypeClass 'A' + Callboda, except UpdateDBTimer, which
            // gets 'B' + Callboda. All of them have SysValues '1'.
            Callboda = "服务器隐藏配置";
            sqlc = new StringBuilder();
            //帐套唯一值
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','ZtUnique','" + ivid + "帐套唯一值',NEWID(),'PDA提交单据,帐套一致性判断');");

            //Restore时间：2013-05-06 帐套唯一值，即有恢复时已存在记录
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','ZtUnique_Restore','" + ivid + "帐套唯一值Restore','','系统重建前赋值的帐套唯一ID');");

            // The FullName of this row is MD5Encrypt's output for today's date, formatted
            // yyyy-MM-dd with the key "ztsavete", followed by a text suffix. TypeValues is left
            // empty. Because the date is part of the input, runs on different days produce
            // different FullName text.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','BelratorTimesTamp','" + MD5Encrypt(DateTime.Now.ToString("yyyy-MM-dd"), "ztsavete") + "帐套时间戳','','');");

            // SqlDbs, EditionName, SerVer and SerEdition pass through SqlText before being placed
            // in quotes. A value such as ab'c is stored as ab''c in the SQL text, which the server
            // reads back as ab'c, and a null becomes ''.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','SqlDbs','" + ivid + "对接SQL数据库名','" + SqlText(SqlDbs) + "','');");

            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','EditionType','" + ivid + "对软件版本','" + SqlText(EditionName) + "','');");

            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','SerVer','服务器程序的版本','" + SqlText(SerVer) + "','');");

            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','SerEdition','服务器程序的版本号日期','" + SqlText(SerEdition) + "','');");

            // Both stored procedure version keys are seeded empty here. Nothing in this method
            // fills them.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','SqlProcedureVer','服务器存储过程版本','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','SqlProcedureEdition','服务器存储过程版本号','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','IfNot','CopyRightShow','" + ivid + "是否显示版权信息','是','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','LastTime','巡店通迟到时间','08:00','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','UserEditionType','版本类型','Normal','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','zhekou','单据折扣','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','tax','税率','','');");

            // UpdateDBTimer is the one row in this batch whose TypeClass starts with 'B' instead
            // of 'A'. DbDateTimer, just below, keeps the 'A' prefix.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','B" + Callboda + "','Char','UpdateDBTimer','最后生成数据包时间','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','DbDateTimer','数据包生成时间','','');");

            // The hardware value is GetPCMACaddress(name) converted to a trimmed string and passed
            // through MD5Encrypt with the key "RHardWar". Both helpers belong to Install but are
            // not in this method. If GetPCMACaddress returns null, the ToString call throws before
            // the batch is sent.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('1','A" + Callboda + "','Char','RegisterHardWareInfo','电脑唯一值','" + MD5Encrypt(GetPCMACaddress(name).ToString().Trim(), "RHardWar") + "','');");

            // All the rows appended since the last reset go to the server as one batch, so they
            // share a single ExecuteSql result.
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;
            // From here on Callboda holds the complete TypeClass, with no letter added in front.
            // These rows use SysValues '0' and also fill the Say column.
            Callboda = "B系统功能控制";
            sqlc = new StringBuilder();

            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','GNumberPDate','启用出入库中批号、生产日期应用','否','对接版本有此功能才生效','使用非移动加权成本算法版本支持，目前支持：管家婆分销6.3、8.2');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','UniqueIsUsed','启用商品序列号应用','否','部分版本支持!', '当前支持：物联管家通用版！');");

            // UniqueSet is the only '+Int' row and defaults to '0'. By its own Comment text, 0
            // turns the unique-code function off. In the serial-number case, the value is the
            // number of digits stripped from the right to get the barcode.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','+Int','UniqueSet','唯一码位数、序列号右侧扣除位数即条码!','0','启用商品序列号、唯一码功能有效。对接服装版有唯一码功能则为【唯一码功能】， 其它版本为【序列号功能】','【唯一码功能】:为0则不启用。【序列号功能】: 序列号包含商品条码，扫描序列号可识别商品。（位数）：从右开始去除位数即为商品条码。为0时，则不包含商品条码。');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','UniqueAllBill','启用业务单据，唯一码识别商品!','否','唯一码、序列号位数不为0才生效。', " +
                           "'此设置适用管家婆服装唯一码功能。');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','UserPower','启用基本信息授权控制','否','部分版本支持','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','UserPowerTimeSign','系统使用多时间点自动签到','否','部分版本支持','');");

            // UserPowerSale and UserPowerSaleTel are 'IfNot' rows whose defaults are free text, a
            // company name and a phone number, rather than a yes/no value.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','UserPowerSale','经销商公司名称','物联通服务商','用于在(安卓)手机登陆界面上显示','');");

            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','UserPowerSaleTel','经销商咨询电话','4000000000','','');");

            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','PtypeUpdateTime','商品更新时间','','','');");

            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','UserPowerBarCode','系统使用条码功能','否','部分版本支持','');");

            // Timeset stores two HH:mm times in one string, separated by a comma, in the order
            // shown: '08:30,17:30'.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','Timeset','上下班时间','08:30,17:30','','');");
            // SubmitAutoSign and SignMessage are seeded here, but the update near the end of the
            // method forces both to the no value on every run.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','SubmitAutoSign','启用提交单据后自动签到','否','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','SignMessage','定点签到时不用选择客户','是','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','BillPosting','启用过账功能','否','采购入库，销售出库','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','BillCodeFromGrasp','单据编号按管家婆系统生成','否','','');");
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;


            // The print settings rows list no Say column, so Say stays at the table's default for
            // them.
            Callboda = "C打印功能配置";
            sqlc = new StringBuilder();
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('0','" + Callboda + "','IfNot','PrintPTypeCode','打印时，商品位置打印商品编号。','否','是：则打印商品编号；否：则打印商品名称。');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('0','" + Callboda + "','IfNot','PrintBarCode','是否打印商品条形码。','否','条形码打印在金额后面，58MM的纸张将超出。');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment)" +
                           "  Values('0','" + Callboda + "','IfNot','UploadImageSeals','上传打印小票时所需图片','','打印小票时显示公司公章或二维码(建议尺寸:300*300)');");

            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;

            // Callboda is read when each Append runs. Reassigning it in the middle of the batch,
            // as done before BillExplainAutoGenerate, changes only the rows appended after that
            // point.
            sqlc = new StringBuilder();
            Callboda = "B系统功能控制";
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','MultStock','开单时启用多仓库出入库','否','','');");
            // QtyPoint, PricePoint, DiscountPoint and TotalPoint seed decimal place counts of 2,
            // 4, 4 and 4.
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','QtyPoint','数量小数位','2','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','PricePoint','单价小数位','4','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','DiscountPoint','折扣小数位','4','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','TotalPoint','金额小数位','4','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','RetailNotPay','零售单允许欠款','否','','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','FZPadLoginImage','iPad端登陆界面图片上传','','图片建议尺寸：300*600内','');");
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('0','" + Callboda + "','IfNot','BraCodeType','数据包条码类型','系统码','','用于选择数据包中条码类型（系统码,厂家码,多条码）');");

            // BillExplainAutoGenerate is the only row in this batch with SysValues '1'. It gets
            // the TypeClass '业务录单配置'.
            Callboda = "业务录单配置";
            sqlc.Append(" insert into Belrator_SysdataType(SysValues,TypeClass,ValueType,TypeName,FullName,TypeValues,Comment,Say)" +
                           "  Values('1','" + Callboda + "','IfNot','BillExplainAutoGenerate','摘要中自动生成提交人、提交时间信息','是','','');");

            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;

            sqlc = new StringBuilder();
            // A template row is copied to the live table only when no non-deleted live row has its
            // TypeName. A row marked deleted='1' does not block the copy, so a second row with
            // that TypeName is added. If any live TypeName is NULL, NOT IN evaluates to unknown
            // for every row and nothing is copied. Say is not copied here.
            sqlc.Append(" insert into Belrator_Sysdata(SysValues,TypeClass,ValueType,Deleted,TypeName,FullName,TypeValues,Comment) " +
                          "  Select SysValues,TypeClass,ValueType,Deleted,TypeName,FullName,TypeValues,Comment From Belrator_SysdataType " +
                          "  Where TypeName Not IN (Select TypeName From Belrator_Sysdata where deleted!='1');");
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;


            sqlc = new StringBuilder();
            // Only these five keys have their TypeValues overwritten from the template, so they
            // follow the arguments of the current call. ZtUnique takes the NEWID value of the
            // template. Every other live setting keeps the value the user chose. If the template
            // holds several rows for one TypeName, UPDATE … FROM takes one of them with no defined
            // choice.
            sqlc.Append(" Update Belrator_Sysdata Set TypeValues=B.TypeValues From Belrator_SysdataType B " +
                          "  where B.TypeName=Belrator_Sysdata.TypeName and Belrator_Sysdata.TypeName in ('ZtUnique','SqlDbs','EditionType','SerVer','SerEdition');");

            // This refreshes the descriptive columns of every live row that matches a template
            // row, including Say, which the copy above skipped. TypeValues is left alone, which is
            // how user settings survive an upgrade while labels and classes are updated.
            sqlc.Append(" Update Belrator_Sysdata Set SysValues=B.SysValues,TypeClass=B.TypeClass,ValueType=B.ValueType, "+
                          "  FullName=B.FullName,Comment=B.Comment,Say=B.Say From Belrator_SysdataType B where B.TypeName=Belrator_Sysdata.TypeName;");
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;



            sqlc = new StringBuilder();
            // One PDA template row with RegID '888888' is inserted on each call, with no existence
            // check.
            sqlc.Append(" insert into Belrator_PDAInFo(Sys,FullName,RegID,Comment) Values('1','PDA配置模板','888888','');");
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;

            //单据名称说明;
            sqlc = new StringBuilder();
            //订货
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('BuyOrder','7','采购订单','JHDD_RALMEVEL','0','订单类','Nothing','');");
            // Type groups the rows as 0 order, 1 purchase, 2 sale, 3 storage, 4 distribution, 5
            // check, 6 money and 7. BillTypeID holds the numeric voucher id of the host, or '-1'
            // when a type has none. The check rows below use ids with a 'C' suffix, such as '8C'.
            // The mapping rebuild later joins on the BillType column of these rows.
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SaleOrder','8','销售订单','XSDD_RALMEVEL','0','订单类','Nothing','');");


            //进货
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('Buy','34','采购入库','JHD_RALMEVEL','1','进货类','In','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('BuyBack','6','采购退货','JHTD_RALMEVEL','1','进货类','Out','');");


            //销售
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('Sale','11','销售出库','XSD_RALMEVEL','2','销售类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SaleBack','45','销售退货','XSTD_RALMEVEL','2','销售类','In','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SaleBackChange','24','销售退换货','XSTHD_RALMEVEL','2','销售类','In','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('Largess','139','赠送单','ZSD_RALMEVEL','2','销售类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('Retail','12','零售单','LSD_RALMEVEL','2','销售类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('PosRetail','13','Pos零售单','POSD_RALMEVEL','2','销售类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('CZDBill','40','拆装单','CZD_RALMEVEL','2','销售类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SCZZBill','41','生产组装','SCZZ_RALMEVEL','2','销售类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('ShopRetail','100','商场专柜零售单','SCZGLSD_RALMEVEL','2','销售类','Out','');");

            //仓储
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SameMove','17','同价调拨','DBD_RALMEVEL','3','仓储类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('DistinctMove','18','变价调拨单','BJDBD_RALMEVEL','3','仓储类','Out','');");

            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('StockCheck','202','存货盘点','PDD_RALMEVEL','3','仓储类','In','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('StockCheckJoin','203','加盟店盘点','JMDPD_RALMEVEL','3','仓储类','In','');");

            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('LoseBill','9','报损单','BSD_RALMEVEL','3','仓储类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('OverFlowBill','14','报溢单','BYD_RALMEVEL','3','仓储类','In','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('OtherInBill','141','其它入库单','QTIn#','3','仓储类','In','');");

            //配货
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SameSendCheck','212','要货验收','ZYDPH_RALMEVEL','4','配货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SendOrder','211','配货申请','ZYDPH_RALMEVEL','4','配货类','Out','');");

            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('JoinOrder','221','加盟店配货订单','JMDPHDD_RALMEVEL','4','配货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('JoinBackOrder','223','加盟店退货订单','JMDTHDD_RALMEVEL','4','配货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('JoinPickBack','234','加盟店退货单','JMDTH_RALMEVEL','4','配货类','In','');");

            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('JoinPick','222','加盟店配货单','JMDPH_RALMEVEL','4','配货类','Out','');");

            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SamePick','218','同价配货','TJPHD_RALMEVEL','4','配货类','In','');");
            // Type is written as an unquoted 4 in these two rows and '4' in the others.
            // JoinBackSendCheck has Type 4 but TypeName '验货类'.
            sqlc.Append(" insert into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment)" +
                           "VALUES('DistinctPick', '213', '变价配货单', 'ZYDBJPH_RALMEVEL', 4, '配货类', 'In', '');");
            sqlc.Append(" insert into Belrator_BillName(BillType, BillTypeID, BillName, BillHead, Type, TypeName, InOutType, Comment)" +
                            "VALUES('JoinBackSendCheck', '-1', '加盟退货验收单', 'JMTHYSD_RALMEVEL', 4, '验货类', 'In', '');");

            //验货
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                          " Values('SaleOrderCheck','8C','销售订单验货','XSDD_Y_RALMEVEL','SaleOrder','Sale','5','验货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                          " Values('BuyOrderCheck','7C','采购订单验货','JHDD_Y_RALMEVEL','BuyOrder','Buy','5','验货类','In','');");

            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                          " Values('SaleCheck','11C','销售出库验货','XSD_Y_RALMEVEL','Sale','','5','验货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                          " Values('SaleBackCheck','45C','销售退货验货','XSTD_Y_RALMEVEL','SaleBack','','5','验货类','In','');");

            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                          " Values('BuyCheck','34C','采购入库验货','JHD_Y_RALMEVEL','Buy','','5','验货类','In','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                          " Values('BuyBackCheck','6C','采购退货验货','JHTD_Y_RALMEVEL','BuyBack','','5','验货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                          " Values('JoinOrderCheck','223C','加盟订单验货','JMDPHDD_Y_RALMEVEL','JoinOrder','JoinPick','5','验货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                          " Values('JoinPickCheck','222C','加盟配货验货','JMDPH_Y_RALMEVEL','JoinPick','','5','验货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                         " Values('SendOrderCheck','212C','自营订单验货','TJPHDDD_Y_RALMEVEL','SendOrder','SamePick','5','验货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,SourceBillType,ToBillType,Type,TypeName,InOutType,Comment) " +
                         " Values('SamePickCheck','211C','自营配货验货','TJPHD_Y_RALMEVEL','SamePick','','5','验货类','Out','');");

            //钱流单
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('CollectionBill','4','收款单','SKD_RALMEVEL','6','钱流类','In','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('PayBill','66','付款单','FKD_RALMEVEL','6','钱流类','In','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('MoneyBill','36','一般费用单','YBFYD_RALMEVEL','6','钱流类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('CashBill','35','现金费用单','XJFYD_RALMEVEL','6','钱流类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('MoveMoneyBill','77','内部转款单','NBZKD_RALMEVEL','6','钱流类','Out','');");

            //通知单
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('BuyBackNotice','-1','采购退货通知','CGTHTZ_RALMEVEL','1','进货类','Nothing','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SaleBackNotice','-1','销售退货通知','XSTHTZ_RALMEVEL','2','销售类','Nothing','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('BuyNotice','-1','采购入库通知','CGRKTZ_RALMEVEL','3','进货类','Nothing','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SaleNotice','-1','销售出库通知','XSCKTZ_RALMEVEL','4','销售类','Nothing','');");

            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('Voucher','-1','会计凭证','KJPZ_RALMEVEL','5','凭证类','Nothing','');");


            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('FixedAssetsBuy','-1','固定资产购置','GDZCGZ_RALMEVEL','6','固定资产','Nothing','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('FixedAssetsSell','-1','固定资产变卖','GDZCBM_RALMEVEL','7','固定资产','Nothing','');");

            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('DistinctSendCheck','-1','变价配货验收','BJPHYS_RALMEVEL','6','配货类','Out','');");
            sqlc.Append(" Insert Into Belrator_BillName(BillType,BillTypeID,BillName,BillHead,Type,TypeName,InOutType,Comment) Values('SendDifference','-1','配货差额单','PHCED_RALMEVEL','7','配货类','Out','');");


            // The whole document type catalog goes out as one batch. This must happen before the
            // mapping rebuild so that its LEFT JOIN can find the names.
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;

            //增加验货清单
            sqlc = new StringBuilder();
            // The mapping from host voucher types is emptied and rebuilt on every run, so it
            // always matches the current edition branch and the current VchType table. It joins to
            // Belrator_BillName, so the document type inserts above must already have run.
            sqlc.Append("TRUNCATE TABLE Belrator_BillNameGrasp;");
            // The branch is chosen by a case-insensitive substring test, so any EditionName
            // containing fznet in any letter case takes it. SqlText made a null EditionName safe
            // for the insert earlier, but ToLower here throws on null.
            if (EditionName.ToLower().Contains("fznet"))
            {
                // Each host voucher type in the IN list gets one row. Its name comes from
                // Belrator_BillName when a matching BillType exists, and from the host's own name
                // otherwise. A number listed in IN but with no WHEN branch gets BillType ''. A
                // host type missing from VchType gets no row at all.
                sqlc.Append(@"INSERT Belrator_BillNameGrasp(  BillTypeID, BillType, BillName )
                                                SELECT T.Vchtype BillTypeID,t.EshBillType BillType,CASE WHEN wb.BillName IS NOT NULL THEN wb.BillName ELSE t.Name END BillName
                                                    FROM 
                                                (
	                                                SELECT Name,Vchtype,
	                                                    CASE WHEN Vchtype=34 THEN 'Buy'
                                                            WHEN Vchtype=230 THEN 'SendDifference'
                                                            WHEN Vchtype=223 THEN 'JoinBackOrder'
	                                                        WHEN Vchtype=234 THEN 'JoinPickBack'
                                                            WHEN Vchtype=9 THEN 'LoseBill'
                                                            WHEN Vchtype=14 THEN 'OverFlowBill'
		                                                    WHEN Vchtype=6 THEN 'BuyBack'
		                                                    WHEN Vchtype=11 THEN 'Sale'
		                                                    WHEN Vchtype=45 THEN 'SaleBack'
		                                                    WHEN Vchtype=234 THEN 'SaleBack'
		                                                    WHEN Vchtype=222 THEN 'JoinPick'
		                                                    WHEN Vchtype=7 THEN 'BuyOrder'
		                                                    WHEN Vchtype=8 THEN 'SaleOrder'
		                                                    WHEN Vchtype=17 THEN 'SameMove'
		                                                    WHEN Vchtype=4 THEN 'CollectionBill'
		                                                    WHEN Vchtype=35 THEN 'CashBill'
		                                                    WHEN Vchtype=24 THEN 'SaleBackChange'
		                                                    WHEN Vchtype=211 THEN 'SendOrder'
		                                                    WHEN Vchtype=12 THEN 'Retail'
		                                                    WHEN Vchtype=226 THEN 'SamePick'
		                                                    WHEN Vchtype=221 THEN 'JoinOrder'
		                                                    WHEN Vchtype=36 THEN 'MoneyBill'
		                                                    WHEN Vchtype=100 THEN 'ShopRetail'
		                                                    WHEN Vchtype=66 THEN 'PayBill'
		                                                    WHEN Vchtype=225 THEN 'DistinctPick'
		                                                    WHEN Vchtype=235 THEN 'DistinctSendCheck'
		                                                    WHEN Vchtype=236 THEN 'SameSendCheck'
		                                                    WHEN Vchtype=132 THEN 'BuyBackNotice'
		                                                    WHEN Vchtype=134 THEN 'SaleBackNotice'
		                                                    WHEN Vchtype=131 THEN 'BuyNotice'
		                                                    WHEN Vchtype=133 THEN 'SaleNotice'
		                                                    WHEN Vchtype=125 THEN 'Voucher'
                                                            WHEN Vchtype=77 THEN 'MoveMoneyBill'
		                                                    WHEN Vchtype=84 THEN 'FixedAssetsBuy'
		                                                    WHEN Vchtype=85 THEN 'FixedAssetsSell'
                                                            WHEN Vchtype=224 THEN 'JoinBackSendCheck'
		                                                    ELSE '' END AS EshBillType
	                                                FROM dbo.VchType 
	                                                WHERE Vchtype IN(224,77,230,223,234,9,14,34,6,11,234,45,222,7,8,17,4,35,24,211,12,226,221,36,100,66,225,235,236,132,134,131,133,125,84,85)
                                                ) T
                                                LEFT JOIN Belrator_BillName wb ON wb.BillType=T.EshBillType
                                                    ORDER BY  Vchtype");
            }
            else
            {
                // This branch maps 212 to DistinctPick and 218 to SamePick, and it leaves out the
                // notice types and 225, 226, 235 and 236. Those catalog rows therefore get no
                // mapping here. For example, a VchType row 218 picks up BillName '同价配货' from the
                // catalog. A host type whose BillType has no catalog row keeps the host's own
                // Name.
                sqlc.Append(@"INSERT Belrator_BillNameGrasp(  BillTypeID, BillType, BillName )
                                                        SELECT T.Vchtype BillTypeID,t.EshBillType BillType,CASE WHEN wb.BillName IS NOT NULL THEN wb.BillName ELSE t.Name END BillName
                                                        FROM 
                                                        (  SELECT Name,Vchtype,
                                                            CASE WHEN Vchtype=34 THEN 'Buy'
                                                                WHEN Vchtype=230 THEN 'SendDifference'
                                                                WHEN Vchtype=212 THEN 'DistinctPick'
                                                                WHEN Vchtype=218 THEN 'SamePick'
                                                                WHEN Vchtype=6 THEN 'BuyBack'
                                                                WHEN Vchtype=223 THEN 'JoinBackOrder'
	                                                            WHEN Vchtype=234 THEN 'JoinPickBack'
                                                                WHEN Vchtype=9 THEN 'LoseBill'
                                                                WHEN Vchtype=14 THEN 'OverFlowBill'
	                                                            WHEN Vchtype=11 THEN 'Sale'
	                                                            WHEN Vchtype=45 THEN 'SaleBack'
	                                                            WHEN Vchtype=7 THEN 'BuyOrder'
	                                                            WHEN Vchtype=8 THEN 'SaleOrder'
	                                                            WHEN Vchtype=17 THEN 'SameMove'
	                                                            WHEN Vchtype=4 THEN 'CollectionBill'
	                                                            WHEN Vchtype=35 THEN 'CashBill'
	                                                            WHEN Vchtype=24 THEN 'SaleBackChange'
	                                                            WHEN Vchtype=211 THEN 'SendOrder'
	                                                            WHEN Vchtype=12 THEN 'Retail'
	                                                            WHEN Vchtype=36 THEN 'MoneyBill'
	                                                            WHEN Vchtype=100 THEN 'ShopRetail'
	                                                            WHEN Vchtype=66 THEN 'PayBill'
	                                                            WHEN Vchtype=221 THEN 'JoinOrder'
	                                                            WHEN Vchtype=222 THEN 'JoinPick'
	                                                            WHEN Vchtype=125 THEN 'Voucher'
                                                                WHEN Vchtype=77 THEN 'MoveMoneyBill'
                                                                WHEN Vchtype=84 THEN 'FixedAssetsBuy'
		                                                        WHEN Vchtype=85 THEN 'FixedAssetsSell'
                                                                WHEN Vchtype=224 THEN 'JoinBackSendCheck'
	                                                            ELSE '' END AS EshBillType
                                                        FROM dbo.VchType 
                                                        WHERE Vchtype IN(4,6,7,8,9,11,12,14,17,24,34,35,36,45,66,77,84,85,100,125,211,212,218,221,222,223,224,230,234)
                                                    ) T
                                                    LEFT JOIN Belrator_BillName wb ON wb.BillType=T.EshBillType
                                                    ORDER BY  Vchtype");
            }
            // The TRUNCATE and the INSERT are sent together, so the mapping is emptied and
            // refilled by one ExecuteSql call.
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;

            //升级时，删除自动签到的处理
            sqlc = new StringBuilder();
            // On every run this forces the three sign-in keys to the no value, overriding whatever
            // the user set. BillBeforeSign is not seeded anywhere in this method. This is the last
            // assignment of BoolUpdatein, so its result becomes the method's return value.
            sqlc.Append("  update belrator_sysdata set typevalues='否' where (typename='BillBeforeSign'  or typename='SubmitAutoSign'  or typename='SignMessage' )");
            BoolUpdatein = DbHelperSQL.ExecuteSql(sqlc.ToString()) > 1 ? true : false;
            #region 出现重复的价格优先级，需要清空，一般是同步时出现的
            sqlc = new StringBuilder();
            // The DELETE and the SELECT run in one batch. DELETE produces no result set, so
            // Tables[0] holds the price priority rows that remain after removing PromoPrice.
            sqlc.Append(" DELETE Belrator_PricePriority WHERE PriceKey='PromoPrice';select  * from Belrator_PricePriority ");
            DataTable dtpri = DbHelperSQL.Query(sqlc.ToString()).Tables[0];
            // Defaults are seeded only when the table is completely empty. For example, a table
            // that held only a PromoPrice row is emptied by the DELETE and then gets PriceTrack,
            // BTypePrice and DefaultPrice with Sort 1, 2 and 3. A table with any other row left
            // gets nothing added, even if some of these keys are missing.
            if (dtpri.Rows.Count == 0)
            {
                sqlc = new StringBuilder();
                sqlc.Append(" insert into Belrator_PricePriority(PriceKey,PriceName,Sort,Comment)  Values('PriceTrack','价格跟踪','1','');");
                sqlc.Append(" insert into Belrator_PricePriority(PriceKey,PriceName,Sort,Comment)  Values('BTypePrice','客户适用价','2','');");
                sqlc.Append(" insert into Belrator_PricePriority(PriceKey,PriceName,Sort,Comment)  Values('DefaultPrice','默认开单价','3','');");
                DbHelperSQL.ExecuteSql(sqlc.ToString());
            }
            #endregion

            // InstallBase runs after every batch above. Nothing it produces is assigned to
            // BoolUpdatein, but an exception from it still ends the method without a return value.
            InstallBase(EditionName);

            return BoolUpdatein;
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted SQL literal by doubling each quote, and turns
        /// null into "". For example, it's becomes it''s. It does nothing beyond quote doubling, so
        /// the caller still wraps the result in quotes.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}
